/*
 * Runs the loading screen: it shows a random tip or loading message, swaps it every six seconds,
 * and starts reading the dictionary data 2.5 seconds after start. Once GameStateManager reports
 * the data loaded, it rewinds every AnimateManager tween in turn and then loads the Menu scene. It
 * also reads a stored flag that decides which mascot frame is shown.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	
	string[] wordTips = new string[]{
		"Perhatikan timebar di atas, kamu cuma punya waktu 10 detik untuk menyambung satu kata",
		"Hati-hati! Jika kamu mengulang kata atau menginput bukan kata dasar/baku kamu akan terkena penalti waktu 3 detik",
		"Banyak-banyaklah membaca kamus untuk memperkaya perbendaharaan kata kamu",
		"Di mode main sendiri, kamu akan menyambung kata terus menerus tanpa henti",
		"Di mode lawan Bung Kata, kamu akan bermain bergantian dengan Bung Kata, sampai salah satu dari kalian kehabisan kata-kata",
		"Kamu juga bisa bermain bergantian dengan temanmu di mode main sendiri. Caranya? Setiap menyambung satu kata, oper gadget kamu ke temanmu untuk menyambung kata selanjutnya :)",
		
	};
	
	string[] wordLoading = new string[]{
		"Sedang menyusun kamus",
		
	};
	
	int randCategory;
	int randID;
	
	bool stateTips = true;
	float TimerStep =6f;
	float timer;
	
	TextMesh tipsMesh;
	TextMesh titleMesh;
	
	// Use this for initialization
	void Start () {
		tipsMesh = GameObject.Find("tips").GetComponent<TextMesh>();
		titleMesh = GameObject.Find("title").GetComponent<TextMesh>();
		
		GetRandID();
		SetString();
		
		timer = 0;
		
		Invoke("BeginReadData",2.5f);
		
		// A missing flag is stored as 0; only a stored 1 switches the mascot to frame 1.
		if (!EncryptedPlayerPrefs.HasKey("nengneng"))
			EncryptedPlayerPrefs.SetInt("nengneng",0);
		
		GameStateManager.NengBunga = (EncryptedPlayerPrefs.GetInt("nengneng") == 1) ? true : false;
		
		if (GameStateManager.NengBunga){
			SetNengBunga(true);
		}
	}
	
	void SetNengBunga(bool isSet){
		if (isSet){
			GameObject.Find("mascot_loading").GetComponent<Utility.SpriteEx>().SetFrame(1);
		}
		else
		{
			GameObject.Find("mascot_loading").GetComponent<Utility.SpriteEx>().SetFrame(0);
			
		}
	}
	
	public void GetRandID(){
		// Returns 0 or 1, picking tips or loading messages with even odds; randID is then drawn
		// from the chosen array.
		randCategory = Random.Range(0,2);
		if (randCategory == 0)
		{
			randID = Random.Range(0,wordTips.Length);
		}
		else
		{
			randID = Random.Range(0,wordLoading.Length);
		}
	}
	
	public void SetString(){
		if (randCategory == 0){
			titleMesh.text = "Tips Bung Kata";
			tipsMesh.text = wordTips[randID];
		}
		else
		{
			titleMesh.text = "Harap Tunggu";
			tipsMesh.text = wordLoading[randID];
		}
		
		tipsMesh.GetComponent<Utility.TextEnter>().FormatString();
		
	}
	
	void BeginReadData(){
		GameStateManager.ReadDataKamus();
	}
	
	bool isTriggerLoad;
	
	void Update(){
	
		// isTriggerLoad keeps the exit sequence from starting more than once.
		if(!isTriggerLoad && GameStateManager.IsLoaded){
			isTriggerLoad= true;
			StartCoroutine(EndAnimate());
		}

		timer += Time.deltaTime;
		
		if (timer > TimerStep){
			timer = 0;
			GetRandID();
			SetString();
		}
	}
	
	IEnumerator EndAnimate(){
		AnimateManager[] arrAnimate = GameObject.FindObjectsOfType<AnimateManager>();
		int i = 0;
		// Tweens rewind 0.5 s apart. With three animators, the Menu scene loads about 3 s after
		// the data loads: 1.5 s of staggered rewinds plus the final 1.5 s wait.
		while (i < arrAnimate.Length){
			arrAnimate[i].ReBackTweens();
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel("Menu");
		
		GameStateManager.PrevScene = GameStateManager.ModePrevScene.Tips;		
	}
	
}
