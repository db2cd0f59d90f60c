/*
 * Routes clicks on leaderboard buttons by the clicked object's name: day, week and all time pick a
 * tab, the five mode buttons pick a game mode through ResetShow, and back loads the menu, while
 * the friend and send buttons do nothing.
 */
using UnityEngine;

using System.Collections.Generic;

using Utility;

public class LeaderBoardButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnMouseDown(){
		switch(gameObject.name){
		case "btn_day":
			LeaderBoard.instance.Show(0);
			break;
		case "btn_week":
			LeaderBoard.instance.Show(1);
			break;
		case "btn_all":
			LeaderBoard.instance.Show(2);
			break;
		case "btn_sendiri":
			LeaderBoard.instance.ResetShow(0);
			break;
		case "btn_bung":
			LeaderBoard.instance.ResetShow(1);
			break;
		case "btn_combo":
			LeaderBoard.instance.ResetShow(2);
			break;
		case "btn_timer":
			LeaderBoard.instance.ResetShow(3);
			break;
		case "btn_sudden":
			LeaderBoard.instance.ResetShow(4);
			break;
		case "btn_back":
			GamePlayManager.LoadScene("Menu");
			break;
		case "btn_friend":
			break;
		case "btn_sendFB":
			break;
		}
	}

}
