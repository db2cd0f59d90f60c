/*
 * Runs one scene's game flow in a Unity scene and acts as a shared singleton. Awake and the
 * instance getter decide which copy is current. Start uses the inspector-set gameStatus to choose
 * banner and interstitial ads, the fade transition and the music. Update sends Escape presses to a
 * scene change that depends on gameStatus and GameStateManager's mode values, and shows the rating
 * prompt on the intro screen. Scene changes go through LoadScene and TransitionEffect's fade, and
 * a few methods call an Android Java activity to prompt for or read back the player name.
 */
using UnityEngine;
using Reign;
using System.Runtime.CompilerServices;
using System;
using Utility;
using LorveVel;
using GoogleMobileAds.Api;

public class GamePlayManager : MonoBehaviour 
{

    #region Fields and Constant 
    
    //Number of Screens Played before being Show Ads
    private const int N_SCREENS_ADS = 2;

    //for Android Back Button
    bool isBack = false;

    /// <summary>
    /// Each scene's copy sets this in the inspector. Start and Update branch on it to pick ads,
    /// sounds and what the Escape key does.
    /// </summary>
    public GamePlayManager.GameStatus gameStatus = GameStatus.SplashScreen;

    //For Data Manager on Which First INI data
    int version = 0; // Version for Preview is Always 0

    //End

    static GamePlayManager _instance = null;

    //Blocks the name input prompt while set
    public static bool RunningSecond = false;

    //For Show Ads
    public static BannerView bannerView;
    //End

    //For Rating managemane
    [HideInInspector]
    public bool isOnRating = false;
    [HideInInspector]
    public bool isPanel = false;
    //End

    #endregion

    private InterstitialAd interstitial;

    #region Define property and Function

    /// <summary>
    /// Lazily resolves the singleton. It first searches the scene for an existing component, and if
    /// there is none it builds a new GameObject named "GameResManager" to host one. Either way the
    /// result is marked DontDestroyOnLoad, so it survives scene loads.
    /// </summary>
    public static GamePlayManager instance
    {
        get
        {
            if (_instance == null)
            {
                //if not found it find it in the script
                _instance = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));                
               
                if (_instance == null)
                {
                    //if can not find it then make it
                    GameObject go = new GameObject("GameResManager");
                    _instance = go.AddComponent<GamePlayManager>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    /// <summary>
    /// The first copy to wake becomes the instance. A later copy destroys the previous instance's
    /// GameObject and takes its place, so the newest scene's manager and its gameStatus win. That
    /// later copy is not marked DontDestroyOnLoad in this branch.
    /// </summary>
    void Awake()
    {

        if (_instance == null)
        {
            
            _instance = this;

            DontDestroyOnLoad(this);

            if (!EncryptedPlayerPrefs.HasKey("garuru"))
            {
                EncryptedPlayerPrefs.SetInt("garuru", 0);
            }

            // When the stored "garuru" value differs from version, "okelah" is reset to 0, which
            // lets Update show the rating prompt again. With version 0, the first run stores 0,
            // the values match, and nothing is reset.
            if (EncryptedPlayerPrefs.GetInt("garuru") != version)
            {
                EncryptedPlayerPrefs.SetInt("okelah", 0);

                EncryptedPlayerPrefs.SetInt("garuru", version);
            }
        }
        else if (this != _instance)
        {
            print("On This :" + gameStatus);
            Destroy(_instance.gameObject);  
            _instance = this;
            
        }
    }
    
    
    void Start()
    { 
        // Ads show only on Intro, Transition and GameOver, and every other status hides the
        // banner.
        if (gameStatus == GameStatus.Intro || gameStatus == GameStatus.Transition || gameStatus == GameStatus.GameOver)
        {
            
            if (gameStatus == GameStatus.GameOver)
            {
                 // The count is raised before CallAds so the interstitial check sees the new
                 // value. For example, a count of 5 becomes 6, 6 % 3 is 0, and an interstitial is
                 // requested.
                 GameStateManager .CountAds++;
            }

            CallAds();
        }
        else
        {
            HideAds();
        }
        
        if (gameStatus == GameStatus.SplashScreen)
        {
            
            
            TransitionEffect.instance.nextScene = string.Empty;
            TransitionEffect.instance.fadeDuration = 1f;
            // The splash fades out with no next scene, then the Loading fade starts after 4
            // seconds. Invoke finds the method by its string name, so renaming InvokeFadeToLoading
            // would silently break this.
            TransitionEffect.instance.StartFadeOut();

            Invoke("InvokeFadeToLoading", 4);
        }
        else
        {
            // Game over, and arriving back from the Tips scene, skip the fade-out and just hide
            // the overlay. All other scenes record Game as the previous scene and fade out.
            if (gameStatus != GameStatus.GameOver && GameStateManager.PrevScene != GameStateManager.ModePrevScene.Tips)
            {
                GameStateManager.PrevScene = GameStateManager.ModePrevScene.Game;
                TransitionEffect.instance.nextScene = string.Empty;
                TransitionEffect.instance.StartFadeOut();
            }
            else
            {
                TransitionEffect.instance.SetVisibleOff();
            }
        }

        if (gameStatus == GameStatus.Intro)
        {
            SoundManager.instance.ChangeSound(SoundStats.SoundMenu);
            SoundManager.instance.audio.loop = true;
        }

        if (gameStatus == GameStatus.Play)
        {
            SoundManager.instance.ChangeSound(SoundStats.SoundGame);
            SoundManager.instance.audio.loop = true;
        }

        if (gameStatus == GameStatus.Transition)        
            SoundEffectsHelper.instance.MakeTransSound();
        

        if (gameStatus == GameStatus.GradeUp)
            SoundEffectsHelper.instance.MakeGradeSound();

        

        if (gameStatus == GameStatus.GameOver)
        { 
            SoundEffectsHelper.instance.MakeGameOverSound();
            SoundManager.instance.ChangeSound(SoundStats.SoundMenu);
            SoundManager.instance.audio.loop = true;
        }
        
    }

    private void HideAds()
    {
        if (bannerView != null)
        {
            bannerView.Hide();            
        }
    }

    /// <summary>
    /// The banner is created and loaded once and kept in the static field, and later calls only
    /// re-show it. The interstitial is loaded here but shown from Update once IsLoaded reports
    /// true.
    /// </summary>
    private void CallAds()
    {
        if (bannerView == null)
        {            

            bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
            
        }
        else
        {
            bannerView.Show();
            
        }


        if (GameStateManager.CountAds % 3 == 0 && gameStatus == GameStatus.GameOver)
        {
            interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
    }

    void InvokeFadeToTitle()
    {   
        TransitionEffect.instance.StartFadeIn(0, "Menu");
    }

    void InvokeFadeToLoading()
    {
        TransitionEffect.instance.StartFadeIn(0, "Loading");
    }
    
    #endregion

    /// <summary>
    /// Asks the Android activity to show a name prompt, prefilled with the stored name or
    /// "playerAndro". It passes this object's name along with the prompt. RunningSecond suppresses
    /// the prompt while it is set.
    /// </summary>
    public void CallInputName()
    {
        if (!RunningSecond )
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            string username = "playerAndro";

            if (EncryptedPlayerPrefs.GetString("namethunder") != null)
            {
                username = EncryptedPlayerPrefs.GetString("namethunder");
            } 

            AndroidJavaClass TempObject = new AndroidJavaClass("com.Quavilio.JokoBowo.MainActivity");
            TempObject.CallStatic("ShowInputPrompt", jo, gameObject.name, "Input Name",
                                "Use for leaderboard", username);
        }
    }
    public static void Restart()
    {
        instance.gameStatus = GameStatus.Intro;
    }

    /// <summary>
    /// Schedules the GameOver scene after t seconds. StopInvoke cancels it by the same string name.
    /// </summary>
    public void StartInvoke(float t)
    {
        Invoke("GameOver", t);
    }

    public void StopInvoke()
    {
        CancelInvoke("GameOver");
    }
    void GameOver() { LoadScene("GameOver"); }

    void Update()
    {
        // Escape on the intro screen opens the rating box unless one is already open or the player
        // has accepted before ("okelah" is 1). mbcallback clears isOnRating again.
        if (instance.gameStatus == GameStatus.Intro && Input.GetKeyUp(KeyCode.Escape) && !isOnRating && EncryptedPlayerPrefs.GetInt("okelah") == 0)
        {
            isOnRating = true;
            MessageBoxManager.Show("Rate this game", "Enjoying the game? Rate it now! No will close the game.", MessageBoxTypes.YesNo, mbcallback);
        }
        // Intro returns here, so the Escape switch below and the interstitial display never run on
        // the intro screen.
        if (instance.gameStatus == GameStatus.Intro)
            return;
		
		if (interstitial != null)
        {
            // This is checked every frame, so the interstitial loaded by CallAds is shown as soon
            // as it finishes loading.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
		
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Once Escape has been handled, this copy ignores later presses. A newly woken
            // instance starts with isBack false.
            if (isBack)
                return;

            isBack = true;
            
            switch (instance.gameStatus)
            {
                case GameStatus.Intro :
                    break;
                case GameStatus.ChangeRoom :
                case GameStatus.Shop :
                    // These two branches call Application.LoadLevel directly and so skip the fade
                    // transition that LoadScene uses.
                    Application.LoadLevel("Barrack");
                    break;
                case GameStatus.BarrackRoom :
                        Application.LoadLevel("TitleScreen");
                        break;
                case GameStatus.GameOver :
                        // Game data is saved through SetData before returning to the menu from
                        // game over.
                        GameStateManager.Instance.SetData();
                        LoadScene("Menu");
                        SoundManager.instance.ChangeSound(SoundStats.SoundMenu);
                        break;
                case GameStatus.Win:
                        break;
                case GameStatus.Leaderboard :
                        LoadScene("Menu");
                        break;
                case GameStatus.Tutorial :
                        // From a tutorial, Escape goes wherever NextTutorialScene points. For the
                        // game case, the extension mode chooses the scene, and unmatched modes
                        // fall back to "SambungKataBung".
                        if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Menu)
                        {
                            LoadScene("Menu");
                        } 
                        else if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Game)
                        {
                            switch (GameStateManager.GetExtensionMode)
                            {
                                case ExtensionMode.PlayerCasual :
                                    LoadScene("SambungKata");
                                    break;
                                case ExtensionMode.PlayerCombo :
                                    LoadScene("SambungKataCombo");
                                    break;
                                case ExtensionMode.PlayerSuddenDeath :
                                    LoadScene("SambungKataSuddenDeath");
                                    break;
                                case ExtensionMode.PlayerTimer :
                                    LoadScene("SambungKataTimer");
                                    break;
                                default :
                                    LoadScene("SambungKataBung");
                                    break;
                            }   
                        }
                        else if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Online)
                        {
                            LoadScene("OnlineWaiting");
                        }
                        break;
                case GameStatus.Play :
                        // Only online versus play reacts to Escape, by going back to the waiting
                        // room with menu music. Other play modes ignore it.
                        if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
                        {
                            SoundManager.instance.ChangeSound(SoundStats.SoundMenu);
                            SoundManager.instance.audio.loop = true;
                            LoadScene("OnlineWaiting");
                        }

                        break;
                case GameStatus.OnlineWait:
                        LoadScene("Menu");
                        SoundManager.instance.ChangeSound(SoundStats.SoundMenu);
                        break;
                case GameStatus.GameBoard:
                        LoadScene("Menu");
                        break;
                default :
                    break;
            }            
        }
    }
    
    /// <summary>
    /// Every scene change in this class and in GameQuiz goes through this fade, with the target
    /// scene name passed through.
    /// </summary>
    public static void LoadScene (string NextScene)
    {   
        TransitionEffect.instance.StartFadeIn(0, NextScene);
    }

    /// <summary>
    /// Stores the chosen level id before loading IntroScreen. The parameterless overload loads a
    /// different scene, "IntroGame".
    /// </summary>
    public void LoadIntro (int id)
    {
        ApplicationData.currentLevel = id;
        LoadScene ("IntroScreen");
    }

    void LoadIntro ()
    {
        LoadScene ("IntroGame");
    }
    
    /// <summary>
    /// The id argument is not used. This only switches the game music according to the current rank
    /// level.
    /// </summary>
    public static void LoadGame (int id)
    {
        SoundManager.instance.ChangeSoundGame(GameStateManager.GetRankLevel());        
    }

    /// <summary>
    /// Yes stores "okelah" as 1 so the prompt stops appearing, then opens the Google Play page for
    /// the bundle id from the manifest data. No quits the application. Any other result only closes
    /// the prompt state.
    /// </summary>
    void mbcallback(Reign.MessageBoxResult result) 
    {
        isOnRating = false;

        if(result == MessageBoxResult.Yes) 
        {
            EncryptedPlayerPrefs.SetInt ("okelah", 1);

            MarketingDesc md = new MarketingDesc ();
            md.Editor_URL = "http://studio.example/";
            md.Win8_PackageFamilyName = string.Empty; //Windows 8.1 app link
            md.iOS_AppID = string.Empty; //iOS app Id
            md.BB10_AppID = string.Empty; //Blackberry 10 app Id
            md.Android_MarketingStore = MarketingStores.GooglePlay;
            md.Android_GooglePlay_BundleID = GameStateManager.ManifestData.bundleId;
            MarketingManager.OpenStoreForReview(md);
        }
        else if(result == MessageBoxResult.No) 
        {
            Debug.Log("How sad...");
            Application.Quit ();
        }
    }

    public void CallBackInput(string message)
    {
        // The result must equal "Succes" exactly. Only then is the typed name read from the
        // activity's static valueInput field and stored. Anything else stores the default
        // "playerAndro".
        if (message == "Succes")
        {

            AndroidJavaClass TempObject = new AndroidJavaClass("com.Quavilio.JokoBowo.MainActivity");

            string username = TempObject.GetStatic<string>("valueInput");

            EncryptedPlayerPrefs.SetString("namethunder", username);
        } 
        else
        {
            EncryptedPlayerPrefs.SetString("namethunder", "playerAndro");
        }
    }

    #region Define Enum

    public enum GameStatus
    {
        SplashScreen,
        Intro,
        CountDown,
        Play,
        Pause,
        GameOver,
        Transition,
        Credit,
        Loading,
        Leaderboard,
        Tutorial,
        ChangeRoom,
        Shop,
        GradeUp,
        Win,
        BarrackRoom,
        GameBoard,
        Rekap,
        OnlineWait
    }

    public enum SceneName {

        TitleScreen,
        GameOver,
        LeaderBoard,
        IntroGame,
        ScoreBoard,
        SplashScreen,
        Transtition,
        Barrack,
    }

    #endregion

}
