/*
 * Holds the game's shared state in one MonoBehaviour that is found or created on demand, with
 * static properties that read and write its fields through Instance. SetData seeds lives, total
 * score, the saved level from PlayerPrefs and the manifest whenever an instance is set up.
 * Dictionary text under the Resources folders dictdata and dictword is parsed into lists of lines
 * in one of several ways: all at once by ReadWithOutLoad, one file per wait step by the
 * ReadWithLoad coroutine, from supplied assets by the second ReadDataKamus, or one definition file
 * at a time by DataArrayArtiAt. Achievements are built once into a static list, and each is
 * checked and initialised right after the list is complete.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;

public class GameStateManager : MonoBehaviour
{
    #region Singleton GameStateManager
    /// <summary>
    /// These are static, so they are read and written without touching Instance, and nothing in
    /// this class assigns NextTutorialScene or PrevScene.
    /// </summary>
    public enum ModeNextScene { Menu, Game, Online }
    public static ModeNextScene NextTutorialScene;

    public enum ModePrevScene { Game, Tips }
    public static ModePrevScene PrevScene;

    /// <summary>
    /// Awake sets this for the first component that wakes, and every Instance access reassigns it.
    /// </summary>
    private static GameStateManager _instance;

	/// <summary>
	/// Outer lists hold one entry per text file and inner lists one entry per line. dataListArti
	/// keeps whole lines, while dataListWord keeps only the first space-separated token of each
	/// line. Both stay null until a loader runs, which is the condition the lazy getters test.
	/// </summary>
	private List<List<string>> dataListArti, dataListWord;
	/// <summary>
	/// Every loader sets this to true when it finishes, and nothing here sets it back to false, so
	/// it stays true even while a later load is replacing the lists.
	/// </summary>
	public static bool IsLoaded = false;
	public List<Word> wordList;
	
	public static bool NewScore;
	
	/// <summary>
	/// SetData copies StartingScore and StartingLives into totalScore and lives, so changing them
	/// only affects instances set up afterwards.
	/// </summary>
	public static int StartingScore = 0;
	
	/*
	 * Data  
	 */
	[SerializeField]
	private int lives;
	[SerializeField]
	private int score;
	[SerializeField]
	private int totalScore;
	[SerializeField]
	private int bonusScore;
	[SerializeField]
	private int money;
    [SerializeField]
    private int diamond;
	[SerializeField]
	private int reviveItem;
	[SerializeField]
	private int passItem;

	
	public static int StartingLives = 3;
	
	Sprite currentSprite;
	Sprite[] currentSpriteArr;
	
	int dimension;
	float widthImage;
	
	private ModeGame modeGame;
	private ExtensionMode extensionGame;
	
	private ManifestData manifestData;
	/// <summary>
	/// Nullable, so an unset high score can be told apart from one that was set; HighScore reports
	/// 0 until something assigns it.
	/// </summary>
	private int? highScore;
	
	[SerializeField]
	private bool sound = true;
	[SerializeField]
	private bool music = true;
	[SerializeField]
	private bool keyboardCustom = true;
	
	
	[SerializeField]
	private int level;
	[SerializeField]
	private int idLevel;
	
	private bool isWin;
	
	private bool isSkip;
	
	private int freePass;
	
	private int freeRevive;
	
	[SerializeField]
	private bool nengBunga;
	
	public static int CountAds = 0;
	
	/// <summary>
	/// Lazy getter: on the first read, while the list is null, it runs the synchronous
	/// ReadWithOutLoad, which rebuilds both the definition and word lists. A list that is non-null
	/// but empty, such as the one ReadWithLoad leaves in dataListArti, is returned as is without
	/// loading.
	/// </summary>
	public static List<List<string>> DataListArti
	{
		get{
			if(Instance.dataListArti == null){
				Instance.ReadWithOutLoad();
			}
			return Instance.dataListArti;
		}
		set{
			Instance.dataListArti = value;
		}
	}
	/// <summary>
	/// Per-id cache of definition files, filled by DataArrayArtiAt. It has 72 slots, so valid ids
	/// are 0 to 71.
	/// </summary>
	public List<string>[] dataArrayArti = new List<string>[72];
	
	/// <summary>
	/// Follows the same lazy rule as DataListArti. ReadWithLoad assigns a new list before its first
	/// yield, so a read while that coroutine runs returns only the files parsed so far.
	/// </summary>
	public static List<List<string>> DataListWord
	{
		get{
			if(Instance.dataListWord == null){
				Instance.ReadWithOutLoad();
			}
			return Instance.dataListWord;
		}
		set{
			Instance.dataListWord = value;
		}
	}
	/// <summary>
	/// Loads the definition file for an id on its first request and serves the cached list
	/// afterwards. An id below zero or of 72 or more falls outside dataArrayArti.
	/// </summary>
	public static List<string> DataArrayArtiAt(int id){
		if(Instance.dataArrayArti[id] == null){
			Instance.dataArrayArti[id] = Instance.LoadArti(id);
		}
		return Instance.dataArrayArti[id];
	}
	List<string> LoadArti(int id){
		StringReader reader = null;
		// The id is zero-padded to two digits, so id 7 loads dictdata/arti_07 and id 12 loads
		// dictdata/arti_12.
		Object textObj = Resources.Load("dictdata/arti_"+string.Format("{0:00}",id), typeof(TextAsset));
		reader = new StringReader((textObj as TextAsset).text);
		
		List<string> listArti = new List<string>();
		if(reader == null)
		{
			Debug.Log("data not found or not readable");
		}else{
			
			string wordDat;
			// Each line is kept whole, unlike the word lists, which keep only the first token.
			while((wordDat = reader.ReadLine()) != null){
				listArti.Add(wordDat);
			}
		}
		
		return listArti;		
	}
	
	/// <summary>
	/// Coroutine that parses only the dictword files, yielding a short wait after each file so
	/// loading spreads over several frames. It resets dataListArti to an empty list and does not
	/// fill it. The parameterless ReadDataKamus starts it.
	/// </summary>
	IEnumerator ReadWithLoad(){
		StringReader reader = null;
		Instance.dataListWord = new List<List<string>>();
		Instance.dataListArti = new List<List<string>>();
		
		Object[] texts = Resources.LoadAll("dictword/", typeof(TextAsset));
		
		for(int k=0;k<texts.Length;k++){
			reader = new StringReader((texts[k] as TextAsset).text);
			
			List<string> wordList = new List<string>();
			if(reader == null)
			{
				Debug.Log("data not found or not readable");
			}else{
				
				string wordDat;
				while((wordDat = reader.ReadLine()) != null){
					// Only the text before the first space is kept: a line "abc def" stores "abc",
					// a line with no space is stored whole, and an empty line stores an empty
					// string.
					wordList.Add(wordDat.Split(' ')[0]);
				}
			}
			Instance.dataListWord.Add(wordList);
			yield return new WaitForSeconds(0.001f);
		}
		
		
		
		// IsLoaded turns true only after the last file, so callers polling it see the complete
		// word list.
		IsLoaded = true;
		yield return null;
	}
	
	/// <summary>
	/// Synchronous counterpart that fills both lists in one call: every dictdata file as whole
	/// lines, then every dictword file as first tokens. Both lists are replaced before parsing, so
	/// earlier contents are discarded.
	/// </summary>
	void ReadWithOutLoad(){
		StringReader reader = null;
		Instance.dataListWord = new List<List<string>>();
		Instance.dataListArti = new List<List<string>>();
		
		Object[] texts = Resources.LoadAll("dictdata/", typeof(TextAsset));
		
		for(int k=0;k<texts.Length;k++){
			reader = new StringReader((texts[k] as TextAsset).text);
			
			List<string> artiList = new List<string>();
			if(reader == null)
			{
				Debug.Log("data not found or not readable");
			}else{
				
				string wordDat;
				while((wordDat = reader.ReadLine()) != null){
					artiList.Add(wordDat);
				}
			}
			Instance.dataListArti.Add(artiList);
		}
		
		texts = Resources.LoadAll("dictword/", typeof(TextAsset));
		
		for(int k=0;k<texts.Length;k++){
			reader = new StringReader((texts[k] as TextAsset).text);
			
			List<string> wordList = new List<string>();
			if(reader == null)
			{
				Debug.Log("data not found or not readable");
			}else{
				
				string wordDat;
				while((wordDat = reader.ReadLine()) != null){
					wordList.Add(wordDat.Split(' ')[0]);
				}
			}
			Instance.dataListWord.Add(wordList);
		}
		
		IsLoaded = true;
	}
	/// <summary>
	/// Starts ReadWithLoad by its name, so renaming that method requires changing this string too.
	/// The call returns before loading finishes; IsLoaded signals completion.
	/// </summary>
	public static void ReadDataKamus(){
		//kita cuman butuh word list aja dan start game
		Instance.StartCoroutine("ReadWithLoad");
	}
	/// <summary>
	/// Builds both lists from the assets passed in rather than from Resources. dataDict entries
	/// become whole-line lists and dataWord entries become first-token lists, in array order, and
	/// each reader is closed after its file is parsed.
	/// </summary>
	public static void ReadDataKamus(TextAsset[] dataDict, TextAsset[] dataWord){
		StringReader reader = null;
		Instance.dataListWord = new List<List<string>>();
		Instance.dataListArti = new List<List<string>>();
		
		for(int k=0;k<dataDict.Length;k++){
			reader = new StringReader(dataDict[k].text);
			
			List<string> artiList = new List<string>();
			if(reader == null)
			{
				Debug.Log("data not found or not readable");
			}else{
				
				string wordDat;
				while((wordDat = reader.ReadLine()) != null){
					artiList.Add(wordDat);
				}
			}
			Instance.dataListArti.Add(artiList);
			reader.Close();
		}
		
		for(int k=0;k<dataWord.Length;k++){
			reader = new StringReader(dataWord[k].text);
			
			List<string> wordList = new List<string>();
			if(reader == null)
			{
				Debug.Log("data not found or not readable");
			}else{
				
				string wordDat;
				while((wordDat = reader.ReadLine()) != null){
					wordList.Add(wordDat.Split(' ')[0]);
				}
			}
			Instance.dataListWord.Add(wordList);
			reader.Close();
		}
		
		IsLoaded = true;
	}
	
	public static List<Word> WordList
	{
		get{
			return Instance.wordList;
		}
		set{
			Instance.wordList = value;	
		}
	}
	
	/// <summary>
	/// Inspector toggle that SetData copies into the static immortal. Later changes to Immortal do
	/// not reach immortal until SetData runs again.
	/// </summary>
	public bool Immortal;
	private static bool immortal;
	
	public static string FriendID{
		get{
			return Instance.friendID;
		}
		set{
			Instance.friendID = value;
		}
	}
	
	public static string FriendName{
		get{
			// Falls back to "Blue Guy" while no friend name is set, or after it is set to null.
			return Instance.friendName == null ? "Blue Guy" : Instance.friendName;
		}
		set{
			Instance.friendName = value;
		}
	}
	
	
	void Start(){
	}
	
	/// <summary>
	/// Resets the per-run values: lives and totalScore from the static starting values, and level
	/// from the PlayerPrefs key DataLevel, or 0 when that key is absent. It leaves score, money,
	/// diamond and the item counts untouched.
	/// </summary>
	public void SetData(){
		
		lives = StartingLives;
		totalScore = StartingScore;
		
		level = 0;
		
		if (PlayerPrefs.HasKey ("DataLevel")) {
			level = PlayerPrefs.GetInt ("DataLevel");
		}
		
		// Reloads the manifest from Resources each time SetData runs, replacing any value assigned
		// through ManifestData.
		manifestData = ManifestContainer.LoadFromResource("Manifest").manifestData;
		
		immortal = Instance.Immortal;
		// Clears ScoringLockout, whose static default is true, and resets Time.timeScale to 1 so a
		// paused or slowed time scale from an earlier scene does not carry over.
		ScoringLockout = false;
		Time.timeScale = 1f;
	}
	
	
	/// <summary>
	/// The first component to wake becomes the singleton and is set up; any later GameStateManager
	/// destroys its whole GameObject.
	/// </summary>
	void Awake(){
		if(_instance == null){
			_instance = this;
			
			SetData();
			
		}else if(this != _instance){
			Destroy(gameObject);
		}
		
	}
	
	/// <summary>
	/// Every access runs FindObjectOfType and stores the result, so all static properties resolve
	/// to whichever GameStateManager is in the scene. When none exists, the getter creates a new
	/// GameObject, sets it up with SetData and marks it DontDestroyOnLoad so it persists across
	/// scene loads.
	/// </summary>
	public static GameStateManager Instance{
		get{
			_instance = FindObjectOfType<GameStateManager>();
			
			if(_instance == null){
				GameObject go = new GameObject("GameStateManager");
				_instance = go.AddComponent<GameStateManager>();
				_instance.SetData();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
	#endregion
	
	#region Get Set Data
	/// <summary>
	/// From here on, the static properties pass straight through to instance fields via the
	/// Instance lookup above, so reading any of them can create the manager if none exists.
	/// </summary>
	public static int Score
	{
		get{
			return Instance.score;
		}
		set{
			Instance.score = value;	
		}
	}
	public static int Money
	{
		get{
			return Instance.money;
		}
		set{
			Instance.money = value;	
		}
	}
    public static int Diamond
    {
        get
        {
            return Instance.diamond;
        }
        set
        {
            Instance.diamond = value;
        }
    }
	public static int PassItem
	{
		get{
			return Instance.passItem;
		}
		set{
			Instance.passItem = value;	
		}
	}
	public static int ReviveItem
	{
		get{
			return Instance.reviveItem;
		}
		set{
			Instance.reviveItem = value;	
		}
	}
	public static int Dimension
	{
		get{
			return Instance.dimension;
		}
		set{
			Instance.dimension = value;	
		}
	}
	public static float WidthImage
	{
		get{
			return Instance.widthImage;
		}
		set{
			Instance.widthImage = value;	
		}
	}
	public static Sprite CurrentSprite
	{
		get{
			return Instance.currentSprite;
		}
		set{
			Instance.currentSprite = value;	
		}
	}
	public static Sprite[] CurrentSpriteArr
	{
		get{
			return Instance.currentSpriteArr;
		}
		set{
			Instance.currentSpriteArr = value;	
		}
	}
	
	public static ModeGame GetModeGame
	{
		get{
			return Instance.modeGame;
		}
		set{
			Instance.modeGame = value;	
		}
	}
	public static ExtensionMode GetExtensionMode
	{
		get{
			return Instance.extensionGame;
		}
		set{
			Instance.extensionGame = value;	
		}
	}
	public static ManifestData ManifestData
	{
		get{
			return Instance.manifestData;
		}
		set{
			Instance.manifestData = value;	
		}
	}
	public static int TotalScore
	{
		get{
			return Instance.totalScore;
		}
		set{
			Instance.totalScore = value;	
		}
	}
	public static int BonusScore
	{
		get{
			return Instance.bonusScore;
		}
		set{
			Instance.bonusScore = value;	
		}
	}
	public static bool NengBunga
	{
		get{
			return Instance.nengBunga;
		}
		set{
			Instance.nengBunga = value;	
		}
	}
	public static bool KeyboardCustom{
		get{
			return Instance.keyboardCustom;
		}
		set{
			Instance.keyboardCustom = value;	
		}
	}
	public static bool Sound
	{
		get{
			return Instance.sound;
		}
		set{
			Instance.sound = value;	
		}
	}
	public static bool Music
	{
		get{
			return Instance.music;
		}
		set{
			Instance.music = value;	
		}
	}
	public static int HighScore
	{
		get {
			return (Instance.highScore.HasValue ? Instance.highScore.Value : 0);
		}
		set{
			Instance.highScore = value;		
		}
	}
	public static int LivesRemaining
	{
		get { return Instance.lives; }
		set{
			Instance.lives = value;	
		}
	}
	
	private string username;
	public static string Username{
		get{
			return Instance.username;
		}
		set{
			Instance.username = value;	
		}
	}
	public static Texture2D UserTexture;
	public static Texture FriendTexture;
	private string friendName, friendID;
	
	public static int Level{
		get{
			return Instance.level;
		}
		set{
			Instance.level = value;	
		}
	}
	public static int IdLevel{
		get{
			return Instance.idLevel;
		}
		set{
			Instance.idLevel = value;	
		}
	}
	public static bool IsWin
	{
		get{
			return Instance.isWin;
		}
		set{
			Instance.isWin = value;
		}
	}
	public static bool IsSkip
	{
		get{
			return Instance.isSkip;
		}
		set{
			Instance.isSkip = value;
		}
	}
	
	public static bool ScoringLockout = true;
	public static bool IsFullscreen = false;
	
	#endregion
	

	/// <summary>
	/// Uses integer division by 3, so levels 0 to 2 give rank 0, levels 3 to 5 give rank 1, and
	/// level 7 gives rank 2.
	/// </summary>
	public static int GetRankLevel(){
		return Level / 3; 
	}
	public static int CelebFriend = -1;
	public static int ToSmash= -1;
	
	#region For Controller
	public static bool isNG{
		get;set;
	}
	public static bool isUlang{
		get;set;
	}
	#endregion

	
	/// <summary>
	/// SetAchievement builds this list once and keeps it in a static field, so it outlives any
	/// GameStateManager instance.
	/// </summary>
	private static List<IAchievementQuavilio> listAchievement;
	public static List<IAchievementQuavilio> ListAchievement{
		get{
			if(listAchievement == null){
				SetAchievement();			
			}
			return listAchievement;
		}
	}
	/// <summary>
	/// Returns at once if the list already exists, so calling it again neither rebuilds the list
	/// nor repeats the checks. Otherwise it adds 25 achievements grouped by type, each also given
	/// point, description and imageName through an object initializer.
	/// </summary>
	public static void SetAchievement(){
		if(listAchievement != null){
			return;
		}
		listAchievement = new List<IAchievementQuavilio>();
		
		listAchievement.Add(new AchievementGameOver("Speechless", "ACHIEVEMENT_ID_01", 1, false, false){point = 5, description = "Game over pertama kali", imageName = "achievement-speechless"});
		listAchievement.Add(new AchievementGameOver("Ngg....", "ACHIEVEMENT_ID_02", 1, true, false){point = 10, description = "Mati langkah karena ~ng~", imageName = "achievement-nggggg"});
		listAchievement.Add(new AchievementGameOver("Susah move on", "ACHIEVEMENT_ID_03", 5, false, true){point = 15, description = "5 x Game over karena mengulang kata", imageName = "achievement-susah_move_on"});
		
		listAchievement.Add(new AchievementKOBung("Beginners Luck", "ACHIEVEMENT_ID_04", 10, false){point = 100, description = "Mengalahkan Bung Kata dengan skor di bawah 10", imageName = "achievement-beginner_s_luck"});
		listAchievement.Add(new AchievementKOBung("Teman ngopi Bung Kata", "ACHIEVEMENT_ID_05", 50, true){point = 15, description = "Mengalahkan Bung Kata dengan skor di atas 50", imageName = "achievement-beginner_s_luck"});
		
		listAchievement.Add(new AchievementTotalPlay("Masih Coba Coba", "ACHIEVEMENT_ID_06", 50){point = 30, description = "Bermain total 50 kali", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementTotalPlay("Anak Rajin", "ACHIEVEMENT_ID_07", 100){point = 30, description = "Bermain total 100 kali", imageName = "achievement-x100_play"});
		listAchievement.Add(new AchievementTotalPlay("Anak Seloo", "ACHIEVEMENT_ID_08", 200){point = 50, description = "Bermain total 200 kali", imageName = "achievement-x200_play"});
		
		listAchievement.Add(new AchievementTotalScore("Master", "ACHIEVEMENT_ID_09", 100, ModeGame.PlayerVSSelf, ExtensionMode.PlayerCasual){point = 50, description = "Mendapatkan skor 100 atau lebih di mode klasic", imageName = "achievement-sendiri"});
		listAchievement.Add(new AchievementTotalScore("Pro", "ACHIEVEMENT_ID_10", 200, ModeGame.PlayerVSSelf, ExtensionMode.PlayerCasual){point = 100, description = "Mendapatkan skor 200 atau lebih di mode klasic", imageName = "achievement-sendiri"});
		listAchievement.Add(new AchievementTotalScore("Raja Kombo", "ACHIEVEMENT_ID_11", 1500, ModeGame.PlayerVSSelf, ExtensionMode.PlayerCombo){point = 50, description = "Mendapatkan skor 1500 atau lebih di mode sudden kombo", imageName = "achievement-combo"});
		listAchievement.Add(new AchievementTotalScore("Die Hard", "ACHIEVEMENT_ID_12", 100, ModeGame.PlayerVSSelf, ExtensionMode.PlayerSuddenDeath){point = 50, description = "Mendapatkan skor 100 atau lebih di mode sudden death", imageName = "achievement-suddendeath"});
		listAchievement.Add(new AchievementTotalScore("Sprinter", "ACHIEVEMENT_ID_13", 50, ModeGame.PlayerVSSelf, ExtensionMode.PlayerTimer){point = 50, description = "Mendapatkan skor 50 atau lebih di mode 60 s", imageName = "achievement-time"});
		listAchievement.Add(new AchievementTotalScore("Sabar Nunggu Giliran", "ACHIEVEMENT_ID_14", 50, ModeGame.ModeVSOnline, ExtensionMode.PlayerCasual){point = 50, description = "Mendapatkan skor 50 atau lebih di mode multiplayer", imageName = "achievement-multi"});
		
		listAchievement.Add(new AchievementPlay("Sudah Terlalu Lama Sendiri", "ACHIEVEMENT_ID_15", 50, ModeGame.PlayerVSSelf, ExtensionMode.PlayerCasual){point = 25, description = "Bermain total 50 kali di mode klasik", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementPlay("Gak Ada Loe Gak Rame", "ACHIEVEMENT_ID_16", 50, ModeGame.ModeVSOnline, ExtensionMode.PlayerTimer){point = 25, description = "Bermain total 50 kali di mode multiplayer", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementPlay("Sparring Partner Bung Kata", "ACHIEVEMENT_ID_17", 50, ModeGame.ModeVSEnemy, ExtensionMode.PlayerCasual){point = 25, description = "Bermain total 50 kali melawan Bung Kata", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementPlay("Combo Hunter", "ACHIEVEMENT_ID_18", 50, ModeGame.PlayerVSSelf, ExtensionMode.PlayerCombo){point = 25, description = "Bermain total 50 kali di mode raja kombo", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementPlay("Gak Pake Lama", "ACHIEVEMENT_ID_19", 50, ModeGame.PlayerVSSelf, ExtensionMode.PlayerTimer){point = 25, description = "Bermain total 50 kali di mode 60 detik", imageName = "achievement-x50_play"});
		listAchievement.Add(new AchievementPlay("Berani Mati", "ACHIEVEMENT_ID_20", 50, ModeGame.PlayerVSSelf, ExtensionMode.PlayerSuddenDeath){point = 25, description = "Bermain total 50 kali di mode sudden death", imageName = "achievement-x50_play"});
		
		listAchievement.Add(new AchievementUnlockWord("Anak SD", "ACHIEVEMENT_ID_21", 50){point = 20, description = "Menggunakan total 50 kata berbeda", imageName = "achievement-50_kata"});
		listAchievement.Add(new AchievementUnlockWord("Anak Jurusan Sastra", "ACHIEVEMENT_ID_22", 100){point = 40, description = "Menggunakan total 100 kata berbeda", imageName = "achievement-50_kata"});
		listAchievement.Add(new AchievementUnlockWord("Guru Bahasa Indonesia", "ACHIEVEMENT_ID_23", 200){point = 50, description = "Menggunakan total 200 kata berbeda", imageName = "achievement-75_kata"});
		listAchievement.Add(new AchievementUnlockWord("Profesor Bahasa", "ACHIEVEMENT_ID_24", 300){point = 75, description = "Menggunakan total 300 kata berbeda", imageName = "achievement-75_kata"});
		listAchievement.Add(new AchievementUnlockWord("Tim Penyusun KBBI", "ACHIEVEMENT_ID_25", 500){point = 100, description = "Menggunakan total 500 kata berbeda", imageName = "achievement-100_kata"});
		
		
		// For each achievement, in list order, Check runs before InitData, and only once the whole
		// list is built.
		foreach(IAchievementQuavilio each in listAchievement){
			each.Check();
			each.InitData();
		}
	}
}
