/*
 * Runs a two-choice quiz screen. A RandomImage found in the scene holds the score and judges
 * answers: the left and right buttons ask it to check choice 0 or 1, and a wrong answer ends the
 * game. Ending submits the score to the leaderboard, keeps the best score in PlayerPrefs and
 * GameStateManager, and loads the game-over scene. The class also drives puzzle-style levels:
 * NextButtonClick slices the next level image into square pieces, and CallWin records unlocks and
 * a time-based score before sliding in the win panel. Leaving for the menu asks for confirmation
 * unless the level is won.
 */
using LorveVel;
using UnityEngine;
using Reign;
using DG.Tweening;
public class GameQuiz : MonoBehaviour
{
    
    public GameObject parentPic;
	private RandomImage randomImage;
	public GameObject winText;
	public GameObject starParticle;
    public GameObject blackPanel;
    
    public static GameQuiz instance;

	public bool isWin = false;

	public TextMesh moveMesh;
	public TextMesh recordMesh;
	public GameObject panelWin;

    private int scoreGame = 0;
    private int highscore = 0;

    private bool isGoingOut = false;

	/// <summary>
	/// The stored "HighScore" is read once here. Without that key the best score starts at 0.
	/// </summary>
	void Start ()
	{
		winText.SetActive(false);
		blackPanel.SetActive(false);

		instance = this;
		randomImage = FindObjectOfType<RandomImage>();
		isWin = false;
        highscore = 0;
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highscore = PlayerPrefs.GetInt("HighScore");
        }
	}

	void Update ()
	{
        // The score is copied from RandomImage every frame, so the displayed text always follows
        // it.
        scoreGame = randomImage.score;
        if (moveMesh != null)
        {
            moveMesh.text = "" + scoreGame.ToString();
        }
        if (recordMesh != null)
        {
            recordMesh.text = " " + highscore.ToString();
        }


        // GetKey fires on every frame the key is held, but BackToMenu's isGoingOut flag lets only
        // the first call through until the dialog is answered.
        if (Input.GetKey(KeyCode.Escape))
        {
            BackToMenu();
        }
	}
	
	[Signal]
	void GetButtonLeft()
	{
        if (randomImage.CheckAnswer(0) == false)
        {
            GoToGameOverPage();
        }
	}
	
	[Signal]
	void GetButtonRight()
	{
        if (randomImage.CheckAnswer(1) == false)
        {
            GoToGameOverPage();
        }
	}

    public void GoToGameOverPage()
    {
        // The fallback name uses Random.Range with int bounds, which gives 0 to 999, so "player 0"
        // through "player 999" are possible.
        string username = "player " + Random.Range(0, 1000);
        if (EncryptedPlayerPrefs.HasKey("namethunder"))
        {
            username = EncryptedPlayerPrefs.GetString("namethunder");
        }
        scoreGame = randomImage.score;
        LeaderBoard.instance.SendDataID(username, scoreGame, 0);
        // A best score of 0 is always replaced. For example, with a best of 12, a score of 15
        // replaces it and a score of 9 leaves it.
        if (highscore < scoreGame || highscore == 0)
        {
            highscore = scoreGame;
        }

        // These are set before the scene change so the GameOver scene can read this run's score
        // and the best score.
        GameStateManager.HighScore = highscore;
        PlayerPrefs.SetInt("HighScore", highscore);
        GameStateManager.Score = randomImage.score;

        SoundEffectsHelper.instance.MakeWrongSound();
        GamePlayManager.LoadScene("GameOver");
    }

	[Signal]
    void BackToMenu()
    {
        // isGoingOut stays true until callback clears it, which stops a second dialog from
        // opening.
        if (!isGoingOut)
        {
            isGoingOut = true; 
            if (!isWin)
            {
                Reign.MessageBoxManager.Show("Back to menu", "Are you sure? \nThe progress will not be saved", MessageBoxTypes.YesNo, callback);
            }

            else
            {
                GamePlayManager.LoadScene("Menu");
            }
        }
    }

	[Signal]
	void ShufflePuzzle()
	{
        
	}
	
	[Signal]
    void RestartPuzzle()
    {
        GamePlayManager.LoadScene("Puzzle");
    }
	
	[Signal]
	void ViewPuzzle()
	{
		
	}
	
	[Signal]
	void ShareButtonClick()
	{

        // Posts the score and the game link from the manifest data through the activity's static
        // shareText method.
        int score = randomImage.score;
        string nameGame = GameStateManager.ManifestData.gameName;
        string linkGame = GameStateManager.ManifestData.linkGame;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass TempObject = new AndroidJavaClass("com.Quavilio.JokoBowo.MainActivity");

        TempObject.CallStatic("shareText", jo, nameGame, "I got score " + score + " can you beat me?! " + linkGame, "send via");
	

	}

	[Signal]
	void HomeButtonClick()
	{
		BackToMenu();
	}
	
	[Signal]
	void NextButtonClick()
	{


		Sprite[] spriteResources = Resources.LoadAll<Sprite>("ImagesLevel");
		
		// Advances only while a later image exists. On the last image it leaves for the menu
		// instead.
		if(GameStateManager.IdLevel < spriteResources.Length - 1)
		{
			GameStateManager.IdLevel++;
		}
		
		else
		{
			BackToMenu();
			return;
		}

		GameStateManager.CurrentSprite = spriteResources[GameStateManager.IdLevel];
		
		int countCurrentSprite = GameStateManager.Dimension * GameStateManager.Dimension;
		GameStateManager.CurrentSpriteArr = new Sprite[countCurrentSprite];
		Texture2D curTexture = spriteResources[GameStateManager.IdLevel].texture;
		// Both are ints, so the piece width is truncated. For example, a 512-pixel-wide texture
		// with Dimension 4 gives 128. Pieces are square, so a texture that is not square is cut
		// using its width only.
		float spriteWidth = curTexture.width/GameStateManager.Dimension;

        GameStateManager.WidthImage = spriteWidth;
		for(int i = 0; i < countCurrentSprite; i++)
		{
			// Piece i is cut at column i % Dimension and row i / Dimension, counted in texture
			// pixels from the bottom-left. For example, with Dimension 4, i = 5 gives the rect
			// (128, 128, 128, 128). The pivot is the bottom-left corner.
			GameStateManager.CurrentSpriteArr[i] =  (Sprite.Create(curTexture, 
			                                                       new Rect(
				i % GameStateManager.Dimension * spriteWidth, 
				i / GameStateManager.Dimension * spriteWidth, 
				spriteWidth, 
				spriteWidth), 
			                                                       new Vector2(0,0)));
		}
		
		GamePlayManager.LoadScene("Puzzle");
	}
	
	[Signal]
	private void ButtonRestartClick()
	{
		// The panel slides down for one second, and the restart is delayed by the same second so
		// the tween can finish first.
		panelWin.transform.DOMoveY(-8.0f,1.0f).SetEase(Ease.InOutElastic);
		Invoke("RestartPuzzle",1.0f);
	}

	void callback(Reign.MessageBoxResult result) {
        isGoingOut = false;
        if (result == MessageBoxResult.Yes)
        {
            GamePlayManager.LoadScene("Menu");
        }
	}
	
	
	public void CallWin()
	{
		string username = "player " + Random.Range(0,1000);
		if(EncryptedPlayerPrefs.HasKey("namethunder"))
		{
			username = EncryptedPlayerPrefs.GetString("namethunder");
		}
		int modeGame = 0;
		// Here the score is the whole seconds since the level loaded, not RandomImage's score.
		scoreGame = (int)Time.timeSinceLevelLoad;
		LeaderBoard.instance.SendDataID(username,scoreGame,modeGame);


        print("Nice Move");
       
        int currentData = 0;
		if(PlayerPrefs.HasKey("DataLevel"))
		{
			currentData = PlayerPrefs.GetInt("DataLevel");
		}
		
		// DataLevel only ever grows, to one past the highest level won. For example, winning level
		// 2 with DataLevel stored as 1 stores 3.
		if(currentData < GameStateManager.IdLevel + 1)
		{
			currentData = GameStateManager.IdLevel + 1;
		} 

        if (highscore < scoreGame || highscore == 0)
        {
            highscore = scoreGame;
        }
		
		PlayerPrefs.SetInt("DataLevel",currentData);
		PlayerPrefs.SetInt("UnlockLevel-" + GameStateManager.IdLevel,1);
		// The best score is stored per level and per game mode, under a key built from IdLevel and
		// the mode's name.
		PlayerPrefs.SetInt("HighScore-" + GameStateManager.IdLevel + "-" + GameStateManager.GetModeGame.ToString() ,highscore);

        starParticle.particleSystem.Play();
        isWin = true;
        winText.SetActive(true);
        winText.GetComponent<TextMesh>().text = MainMenu.DataList[GameStateManager.IdLevel];
        winText.GetComponent<AnimateManager>().PlayTweens();
        // The win text animates first, and the dark panel and win panel follow two seconds later
        // through the method named in Invoke.
        Invoke("CallWinPanel", 2);
	}
	
	void CallWinPanel()
	{
		blackPanel.SetActive(true);
		panelWin.transform.DOMoveY(0.2f, 1.0f).SetEase(Ease.InBack);
	}
	
	void GoBack()
	{
        GamePlayManager.LoadScene("Menu");
	}
}
