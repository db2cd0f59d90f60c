/*
 * Fetches, caches and draws online leaderboards for several game modes, and posts new scores.
 * GetNewData starts three coroutines that download the daily, weekly and all-time lists for the
 * mode in App_ID. ProsesData parses each reply into its list field, and Show(int) builds up to ten
 * row objects from one list, plus the player's own row when it ranks lower. ResetShow and
 * SendDataID change App_ID, which every later request reads. Scores travel scaled by ten: SendData
 * multiplies before posting and ProsesData divides after reading.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

using Utility;
using DG.Tweening;

public class LeaderBoard : MonoBehaviour {
	/// <summary>
	/// JSON body of the latest score post, rebuilt by each SendData call.
	/// </summary>
	JSONNode dataSend;

	// This delegate defines the type of callback allowed.
	public delegate void SendingCallback(bool succes);
	public delegate void RetrieveCallback(int idRetrieve, bool succes);
	//Facebook
	private string fbName;

	/// <summary>
	/// Values 0 to 2 match the tab indexes Show(int) accepts for daily, weekly and all time;
	/// ProsesData uses them to pick the target list.
	/// </summary>
	public enum ScoreTime{
		Daily = 0,
		Weekly = 1,
		All_Time = 2
	}

	/// <summary>
	/// Filled by ProsesData from the server and null until the first successful fetch for each
	/// period, which Show(int) draws as No Result.
	/// </summary>
	public List<DataScore> scoresDaily;
	public List<DataScore> scoresWeekly;
	public List<DataScore> scoresAllTime;
	public List<DataScore> scoresFB;

	/// <summary>
	/// Set in Start; LeaderBoardButton reaches this component through it, so the buttons need Start
	/// to have run.
	/// </summary>
	public static LeaderBoard instance;

	/// <summary>
	/// Row prefab cloned for each displayed entry; it must have children named count, name, score
	/// and ribbon, which Show(int) looks up.
	/// </summary>
	public Transform scoreText;
	/// <summary>
	/// Row prefab for the friends tab; it also needs a pp child holding a SpriteRenderer for the
	/// picture.
	/// </summary>
	public Transform scoreTextFB;

	/// <summary>
	/// Rows currently on screen, destroyed at the start of each Show(int). Show() creates the list,
	/// so Show(int) and CallThis need Show() to have run first.
	/// </summary>
	List<Transform> scoreTexts;

	/// <summary>
	/// When true, scores are stored as normalizeScore minus the value, so a lower raw score becomes
	/// a higher stored one; SendData and ProsesData apply the same flip, so it cancels out on the
	/// round trip.
	/// </summary>
	private bool isLowerScore = false;

	static List<object> friends = null;
	static Dictionary<string, string> profile = null;
	static List<object> scores = null;
	static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();

	/// <summary>
	/// Mode id placed in every request URL; ResetShow and SendDataID change it.
	/// </summary>
	string App_ID = "75";
	/// <summary>
	/// Indexed by the option numbers passed to ResetShow and SendDataID, so valid indexes are 0 to
	/// 4 and any other index throws.
	/// </summary>
	string[] MultipleID = new string[]{
		"76", //MAIN SENDIRI CLASSIC
		"75", //LAWAN BUNG KATA
		"77", //RAJA KOMBO
		"78", //TIMER
		"79"  //SUDDEN DEATH
	};

	/// <summary>
	/// Tab last passed to Show(int), reused when data arrives or the mode changes.
	/// </summary>
	int currentIDShow;
	//text
	TextMesh SubHeaderText;
	TextMesh optionText;
	//Button
	SpriteEx daySprite;
	SpriteEx weekSprite;
	SpriteEx AlltimeSprite;

	SpriteEx easySprite;
	SpriteEx normalSprite;
	SpriteEx hardSprite; 

	SendingCallback sendingCallBack;
	SendingCallback retrieveCallBack;

	ScoreTime Time;

	/// <summary>
	/// Example with isLowerScore on: 9000 is sent as (10000 - 9000) * 10 = 10000 and read back as
	/// 10000 - 10000 / 10 = 9000.
	/// </summary>
	float normalizeScore = 10000;

	List<object> scoresData;


	// Use this for initialization
	void Start () {
		// The static instance is set before anything else so that buttons pressed later find this
		// component.
		instance = null;
		instance = this;
		SetCallBack(SendingResult);
		// Scene lookups and the first draw run only in the Leaderboard scene, where the named
		// objects exist.
		if(Application.loadedLevelName == "Leaderboard"){
			optionText = GameObject.Find("btn_option").GetComponentInChildren<TextMesh>();
			daySprite = GameObject.Find("btn_day").GetComponent<SpriteEx>();
			weekSprite = GameObject.Find("btn_week").GetComponent<SpriteEx>();
			AlltimeSprite = GameObject.Find("btn_all").GetComponent<SpriteEx>();
			Show();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	 
	/// <summary>
	/// Función para imprimir las puntuaciones obtenidas
	/// </summary>
	public void Show() {

		// Must exist before Show(int) reads its Count, so the delayed Call below depends on this
		// line.
		scoreTexts = new List<Transform>();

		SubHeaderText = GameObject.Find("text_subtitle").GetComponent<TextMesh>();
		SubHeaderText.text = "DAILY";

		// The download finishes asynchronously, so a placeholder text is shown and Call redraws
		// the current tab after one second; getDaily also redraws when its reply arrives.
		GetNewData();
		TextMesh txt = GetComponentInChildren<TextMesh>();
		txt.text = "getting data";
		Invoke("Call",1.0f);
		print("Okeokok");
	}
	
	/// <summary>
	/// Parameterless wrapper so that Invoke, which calls by method name, can redraw the current
	/// tab.
	/// </summary>
	public void Call(){
		Show(currentIDShow);
	}

	/// <summary>
	/// Redraws a tab: 0 daily, 1 weekly, 2 all time, 3 friends. Any other value keeps the empty
	/// list created below, so the screen shows No Result.
	/// </summary>
	public void Show(int idShow) {
		SetButton();
		currentIDShow = idShow;
		TextMesh txt = GetComponentInChildren<TextMesh>();
		float Offst = 2.0f;
		// Old rows are destroyed first so that tabs don't stack on top of each other.
		if(scoreTexts.Count > 0){
			foreach(Transform tm in scoreTexts){
				Destroy(tm.gameObject);
			}
		}
		scoreTexts = new List<Transform>();
		txt.text = string.Empty;
		List<DataScore> scores = new List<DataScore>();
		switch(idShow){
		case 0:
			scores = scoresDaily;
			SubHeaderText.text = "DAILY";
			daySprite.SetFrame(1);
			weekSprite.SetFrame(0);
			AlltimeSprite.SetFrame(0);
			break;
		case 1:
			scores = scoresWeekly;
			SubHeaderText.text = "WEEKLY";
			daySprite.SetFrame(0);
			weekSprite.SetFrame(1);
			AlltimeSprite.SetFrame(0);
			break;
		case 2:
			scores = scoresAllTime;
			SubHeaderText.text = "ALL TIME";
			daySprite.SetFrame(0);
			weekSprite.SetFrame(0);
			AlltimeSprite.SetFrame(1);
			break;
		// The friends tab leaves the day, week and all-time button frames as they were.
		case 3:
			scores = scoresFB;
			SubHeaderText.text = "FRIENDS";
			break;
		}

		if(scores != null){
			if(scores.Count > 0){
				// Only the top ten are drawn; rows start at y = 2 and step down by 0.5, so ten
				// rows end at y = -2.5.
				int count = scores.Count > 10?10: scores.Count;
				bool showMyScore = false;
				// The stored player name identifies the player's own entry; on the friends tab it
				// is replaced by fbName.
				string name = EncryptedPlayerPrefs.GetString ("namethunder");
				for(int i = 0; i < count; i++){
					
					DataScore entry = scores[i];
					print (entry.userName + "____ " + entry.score);
					Transform go;
					if(idShow != 3){
						go = Instantiate(scoreText) as Transform;
					}else{
						go = Instantiate(scoreTextFB) as Transform;
						name = fbName;
						if(entry.texture != null){
							Texture2D texture = entry.texture;
							Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
							go.FindChild("pp").GetComponent<SpriteRenderer>().sprite = sprite;
						}
					}

					TextMesh textNumber = go.FindChild("count").GetComponent<TextMesh>();
					textNumber.text = "#" + (i+1);
					TextMesh textName = go.FindChild("name").GetComponent<TextMesh>();
					textName.text = string.Empty + entry.userName;
					// Names are cut to 20 characters to fit the row.
					if(textName.text.Length > 20)
						textName.text = textName.text.Substring(0,20);
					TextMesh textScore = go.FindChild("score").GetComponent<TextMesh>();
					textScore.text =  string.Empty + entry.score;

					go.position = new Vector3(-2.1f, Offst, -1.0f);
					scoreTexts.Add(go);

					Offst -= 0.5f;

					// The player's own row is drawn in black with a > marker and keeps its ribbon;
					// every other row hides the ribbon.
					if(entry.userName == name){
						showMyScore = true;
						textNumber.color = new Color(0,0,0);
						textName.color = new Color(0,0,0);
						textScore.color = new Color(0,0,0);
						textNumber.text = ">#" + (i+1);
					}else{
						go.FindChild("ribbon").gameObject.SetActive(false);
					}
				}

				int id = 0;

				// When the player is outside the top ten, the whole list is searched and one extra
				// row, from the standard prefab even on the friends tab, goes below the others,
				// e.g. at y = -3.0 after ten rows. id counts positions from 1, so the 15th entry
				// shows as >#15; only the first match is drawn.
				if(!showMyScore){
					for(int i = 0; i < scores.Count; i++){
						id++;
						DataScore entry = scores[i];
						if(entry.userName == name){
							Transform go = Instantiate(scoreText) as Transform;
							
							TextMesh textNumber = go.FindChild("count").GetComponent<TextMesh>();
							textNumber.text = "#" + id;
							TextMesh textName = go.FindChild("name").GetComponent<TextMesh>();
							textName.text = string.Empty + entry.userName;
							if(textName.text.Length > 20)
								textName.text = textName.text.Substring(0,20);
							TextMesh textScore = go.FindChild("score").GetComponent<TextMesh>();
							textScore.text =  string.Empty + entry.score;
							
							go.position = new Vector3(-2.2f, Offst, -1.0f);
							scoreTexts.Add(go);
							
							Offst -= 0.5f;
							showMyScore = true;
							textNumber.color = new Color(0,0,0);
							textName.color = new Color(0,0,0);
							textScore.color = new Color(0,0,0);
							textNumber.text = ">#" + id;
							break;
						}
					}
				}
			}else{
				txt.text = "No Result";
			}
		}else{
			txt.text = "No Result";
		}
	}

	void SetButton(){
	}

	/// <summary>
	/// Switches game mode: sets the header text and frame, points App_ID at the mode's id and
	/// refetches. The immediate Show draws whatever the lists still hold, since the new downloads
	/// haven't returned yet; the delayed Call and getDaily draw the new data.
	/// </summary>
	public void ResetShow(int idOption){
		TextMesh titleText = GameObject.Find("text_header").GetComponent<TextMesh>();
		SpriteEx bg = GameObject.Find("header_bg").GetComponent<SpriteEx>();
		switch(idOption){
		case 0:
			titleText.text = "MAIN SENDIRI - KLASIK";
			bg.SetFrame(0);
			break;
		case 1:
			titleText.text = "LAWAN BUNG KATA";
			bg.SetFrame(1);
			break;
		case 2:
			titleText.text = "RAJA KOMBO";
			bg.SetFrame(2);
			break;
		case 3:
			titleText.text = "MAIN 1 MENIT";
			bg.SetFrame(3);
			break;
		case 4:
			titleText.text = "SUDDEN DEATH";
			bg.SetFrame(4);
			break;
		}
		// Must run before GetNewData, which builds its URLs from App_ID.
		App_ID = MultipleID[idOption];
		print ("cid :" + idOption);
		print ("id :" + App_ID);
		GetNewData();
		TextMesh txt = GetComponentInChildren<TextMesh>();
		txt.text = "getting data";
		Invoke("Call",1.0f);
		print("Okeokok");
		Show(currentIDShow);
	}
	
	/// <summary>
	/// Función para imprimir lad puntuaciones obtenidas
	/// </summary>
	public void CallThis() {
		// Draws the first ten daily entries without destroying existing rows or cutting long
		// names, and adds them to scoreTexts, which must already exist.
		TextMesh txt = GetComponentInChildren<TextMesh>();

		float Offst = 2.0f;

		if(scoresDaily != null){
			if(scoresDaily.Count > 0){
				txt.text = string.Empty;
				int count = scoresDaily.Count > 10?10: scoresDaily.Count;
				for(int i = 0; i < count; i++){
					DataScore entry = scoresDaily[i];
					Transform go = Instantiate(scoreText) as Transform;
					
					TextMesh textNumber = go.FindChild("count").GetComponent<TextMesh>();
					textNumber.text = "#" + (i+1);
					TextMesh textName = go.FindChild("name").GetComponent<TextMesh>();
					textName.text = string.Empty + entry.userName;
					TextMesh textScore = go.FindChild("score").GetComponent<TextMesh>();
					textScore.text =  string.Empty + entry.score;
					
					go.position = new Vector3(-2.2f, Offst, -1.0f);
					scoreTexts.Add(go);
					
					Offst -= 0.5f;
				}
			}else{
				txt.text = "No Result";
			}
		}else{
			txt.text = "No Result";
		}

	
	}


	/// <summary>
	/// Sets the call back.
	/// </summary>
	/// <param name="sc">Sc.</param>
	public void SetCallBack(SendingCallback sc) {
		// SendData invokes this with the post result, so it must be set before a post completes;
		// Start sets it to SendingResult.
		sendingCallBack = sc;
	}

	/// <summary>
	/// Función para devolver el resultado obtenido desde el servidor
	/// </summary>
	public void SendingResult(bool result) {
		// Default callback registered by Start; it takes no action for either outcome.
		if (result) {
		}
	}

	public int GetRandom(){
		// Returns 0 to 99; it is appended to each fetch URL's query string, so repeated requests
		// for one list usually differ in URL.
		return UnityEngine.Random.Range(0, 100);
	}
	/// <summary>
	/// Función para enviar las puntuades al servidor
	/// </summary>
	public void SendDataID(string username, float score, int id)
	{
		// App_ID is set before the coroutine starts because SendData reads it to build the URL;
		// the change also stays for later fetches.
		App_ID = MultipleID[id];
		StartCoroutine(SendData(username, score));
	}

	public IEnumerator SendData(string username, float score)
	{ 
		// The flip happens before scaling, which mirrors ProsesData: it divides by ten first and
		// flips afterwards.
		if(isLowerScore){
			score = normalizeScore - score;
		}

		// Example with isLowerScore off: 12.5 becomes 125 and is posted as the string "125".
		score = score * 10;
		string st_score = score.ToString();

		string postScoreURL = "http://scoreboard.example/score/push/" + App_ID;

		dataSend = JSON.Parse("{}");
		dataSend.Add("username", username);
		dataSend.Add("score", st_score);
		string jsonString = dataSend.ToString();

		UTF8Encoding encoding = new UTF8Encoding();  
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");
		// The length is the UTF-8 byte count, which matches the bytes passed as the body below.
		postHeader.Add("Content-Length", encoding.GetByteCount(jsonString).ToString());

		print("jsonString: " + jsonString);
		
		WWW request = new WWW(postScoreURL, encoding.GetBytes(jsonString), postHeader); 
		yield return request; 
		
		// On failure the callback gets false and all lists are refetched; on success only the
		// callback runs. A null sendingCallBack throws here.
		if(request.error != null)
		{ 
			sendingCallBack(false);
			Debug.Log("request error: " + request.error); 
			GetNewData();
		} 
		else 
		{ 
			sendingCallBack(true);
			Debug.Log("request success");
			Debug.Log("returned data" + request.data); 

		}
		request.Dispose();
	}
	
	/// <summary>
	/// Función para leer los puntajes disponibles
	/// </summary>
	public void GetNewData(){
		// Coroutines started by name can be stopped by name, so stopping first keeps an older
		// download, possibly for a previous App_ID, from finishing later and overwriting the new
		// lists.
		StopCoroutine("getDaily");
		StopCoroutine("getWeekly");
		StopCoroutine("getAllTime");
		//Daily
		StartCoroutine("getDaily");
		//Weekly
		StartCoroutine("getWeekly");
		//Alltime
		StartCoroutine("getAllTime");
	}

	/// <summary>
	/// Only the daily fetch redraws the screen on success; weekly and all-time replies update their
	/// lists and wait for the next Show.
	/// </summary>
	public IEnumerator getDaily(){
		string getScoreDaily = "http://scoreboard.example/score/daily/" + App_ID + "/TRUE?" + GetRandom();
		WWW request = null;

		request = new WWW(getScoreDaily);
		yield return request;
		
		// On failure the daily list keeps its previous contents.
		if(request.error == null)
		{
			Debug.Log ("Result Daily : " +request.text);
			ProsesData(request.text, ScoreTime.Daily);
			request.Dispose();
			if(Application.loadedLevelName == "Leaderboard") Show(currentIDShow);
		}
		else
		{
			Debug.Log ("Fail Daily"); 
			request.Dispose();
		}
	}

	public IEnumerator getWeekly(){
		string getScoreWeekly = "http://scoreboard.example/score/weekly/" + App_ID +"/TRUE?" + GetRandom();
		WWW request = null;
		request = new WWW(getScoreWeekly);
		yield return request;
		
		if(request.error == null)
		{
			Debug.Log ("Result weekly : " +request.text);
			ProsesData(request.text, ScoreTime.Weekly);
			request.Dispose();
		}
		else
		{
			Debug.Log ("Fail Weekly"); 
			request.Dispose();
		}
	}

	public IEnumerator getAllTime(){
		string getScoreAlltime = "http://scoreboard.example/score/alltime/" + App_ID + "/TRUE?" + GetRandom();
		WWW request = new WWW(getScoreAlltime);
		yield return request;
		
		if(request.error == null)
		{
			Debug.Log ("Result Alltime : " +request.text);
			ProsesData(request.text, ScoreTime.All_Time);
			request.Dispose();
		}
		else
		{
			Debug.Log ("Fail Alltime"); 
			request.Dispose();
		}
	}

	public IEnumerator getFriendScore(){
		yield return null;
	}


	/// <summary>
	/// Obtiene el puntaje del objeto indicado
	/// </summary>
	/// <returns>The from entry.</returns>
	/// <param name="obj">Object.</param>
	int getScoreFromEntry(object obj)
	{
		// Expects a dictionary with a score key; other objects throw on the cast, and a missing
		// key throws on lookup.
		Dictionary<string,object> entry = (Dictionary<string,object>)obj;
		return Convert.ToInt32(entry["score"]);
	}


	public void GetData(){
		// Refetches all three periods if any list is still null, e.g. after a failed download;
		// once all three have loaded, this does nothing.
		if(scoresDaily == null || scoresWeekly == null || scoresAllTime == null){
			GetNewData();
		}
	}

	/// <summary>
	/// Parses a server reply and replaces one period's list; a reply without a true status leaves
	/// the existing list unchanged.
	/// </summary>
	public void ProsesData(string text, ScoreTime sTime){
		JSONNode node = JSONNode.Parse(text);
		List<DataScore> result = new List<DataScore>();
		if(node["status"].AsBool){
			JSONArray data = node["data"].AsArray;
			Debug.Log(node.Count + "long");
			for(int i = 0; i < data.Count; i++){
				JSONNode item = data[i];
				// Server scores are integers ten times the displayed value, so 1234 becomes 123.4.
				float value = item["score"].AsInt / 10f;
				result.Add(new DataScore(){
					userName = item["username"].Value,
					timestamp = item["timestamp"].Value,
					score = isLowerScore ? normalizeScore - value : value
				});
				Debug.Log("data each :" + item.ToString());
			}
			// The whole list is replaced, not merged, so the reply's order is the order Show
			// draws.
			switch(sTime){
			case ScoreTime.All_Time:
				scoresAllTime = result;
				break;
			case ScoreTime.Weekly:
				scoresWeekly = result;
				break;
			case ScoreTime.Daily:
				scoresDaily = result;
				break;
			default:
				scoresDaily = result;
				break;
			}
		}else{
			Debug.Log("Fail To Proses Data");
		}
	}
}
