/*
 * Drives one sliding-picture round: swipe signals go to the Pic9Puzzle on parentPic until the
 * round is won, and the move counter and stored best are mirrored into text meshes every frame.
 * CallWin records the result in the leaderboard and PlayerPrefs, then reveals the win panel. Start
 * must run before the first swipe because it resolves picPuzzle and loads the best value for the
 * current level and mode. The isWin and isGoingOut flags gate input and keep the exit prompt from
 * opening twice.
 */
using UnityEngine;
using Reign;
using DG.Tweening;
using System;

public class Game9Puzzle : MonoBehaviour
{

    public GameObject parentPic;
    Pic9Puzzle picPuzzle;
    public GameObject winText;
    public GameObject starParticle;
    public GameObject blackPanel;

    /// <summary>
    /// Set in Start so other scripts can reach the active round; it holds whichever instance
    /// started last.
    /// </summary>
    public static Game9Puzzle instance;

    public bool isWin;

    public TextMesh moveMesh;
    public TextMesh recordMesh;

    public GameObject panelWin;

    int movePuzzle;
    int highscore;

    bool isGoingOut;

    // Use this for initialization
    void Start()
    {
        winText.SetActive(false);
        blackPanel.SetActive(false);
        instance = this;
        picPuzzle = parentPic.GetComponent<Pic9Puzzle>();

        isWin = false;
        highscore = 0;

        // The key combines level and mode, e.g. level 2 in ModeRegular reads
        // "HighScore-2-ModeRegular"; without a stored key the best stays 0.
        if (PlayerPrefs.HasKey("HighScore-" + GameStateManager.IdLevel + "-" + GameStateManager.GetModeGame.ToString()))
        {
            highscore = PlayerPrefs.GetInt("HighScore-" + GameStateManager.IdLevel + "-" + GameStateManager.GetModeGame.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Copied from the puzzle every frame, so a value assigned to movePuzzle elsewhere is
        // replaced on the next Update.
        movePuzzle = picPuzzle.movePuzzle;

        if (moveMesh != null)
        {
            moveMesh.text = "" + movePuzzle;
        }
        if (recordMesh != null)
        {
            recordMesh.text = " " + highscore;
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            BackToMenu();
        }

    }

    [Signal]
    void GetSwipeLeft()
    {
        if (!isWin)
        {
            picPuzzle.SetMoveLeft();
        }

    }

    [Signal]
    void GetSwipeRight()
    {
        if (!isWin)
        {
            picPuzzle.SetMoveRight();
        }
    }

    [Signal]
    void GetSwipeUp()
    {
        if (!isWin)
        {
            picPuzzle.SetMoveUp();
        }
    }

    [Signal]
    void GetSwipeDown()
    {
        if (!isWin)
        {
            picPuzzle.SetMoveDown();
        }
    }

    [Signal]
    void BackToMenu()
    {
        // Stays true until the dialog callback resets it, so holding Escape, which GetKey reports
        // on every frame, opens only one confirmation; after a win nothing clears it because the
        // scene is being left.
        if (!isGoingOut)
        {
            isGoingOut = true;
            if (!isWin)
            {
                MessageBoxManager.Show("Back to menu", "Are you sure? \nThe progress will not be saved", MessageBoxTypes.OkCancel, callback);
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
        picPuzzle.Shuffle();
    }

    [Signal]
    void RestartPuzzle()
    {
        GamePlayManager.LoadScene("Puzzle");
    }

    [Signal]
    void ViewPuzzle()
    {
        picPuzzle.View();
    }

    [Signal]
    void ShareButtonClick()
    {
        int score = picPuzzle.movePuzzle;
        string namaGame = GameStateManager.ManifestData.gameName;
        string tautan = GameStateManager.ManifestData.linkGame;

        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.Quavilio.JokoBowo.MainActivity");
        mainActivityClass.CallStatic("shareText", activity, namaGame, "I got score " + score + " can you beat me?! " + tautan, "send via");
    }

    [Signal]
    void HomeButtonClick()
    {
        BackToMenu();
    }

    [Signal]
    void NextButtonClick()
    {
        var sprites = Resources.LoadAll<Sprite>("ImagesLevel");
        // The last level is sprites.Length - 1; from there the player is sent to the menu instead
        // of advancing.
        if (GameStateManager.IdLevel < (sprites.Length - 1))
        {
            GameStateManager.IdLevel++;
        }
        else
        {
            BackToMenu();
            return;
        }


        GameStateManager.CurrentSprite = sprites[GameStateManager.IdLevel];

        var arr = GameStateManager.Dimension * GameStateManager.Dimension;
        GameStateManager.CurrentSpriteArr = new Sprite[arr];

        Texture2D t = sprites[GameStateManager.IdLevel].texture;

        // Calculate the width and height of each tile
        float spriteWidth = t.width / GameStateManager.Dimension;
        // Tiles are square, using the width for the height; e.g. with Dimension 3 and a
        // 300-pixel-wide texture each tile is 100 by 100.
        float spriteHeight = spriteWidth;

        GameStateManager.WidthImage = spriteWidth;
        // Loop through the tiles on the sprite sheet
        for (int j = 0; j < arr; j++)
        {
            // Tile j sits at column j % Dimension and row j / Dimension, counted from the
            // texture's bottom-left; for Dimension 3, j = 4 gives the rect (100, 100, 100, 100) in
            // the example above.
            GameStateManager.CurrentSpriteArr[j] = Sprite.Create(t, new Rect((j % GameStateManager.Dimension) * spriteWidth, (j / GameStateManager.Dimension) * spriteWidth, spriteWidth, spriteHeight), new Vector2(0, 0));

        }

        GamePlayManager.LoadScene("Puzzle");
    }

    [Signal]
    void ButtonRestartClick()
    {
        panelWin.transform.DOMoveY(-8, 1).SetEase(Ease.InBack);
        // The one-second delay matches the panel's one-second slide-out before the scene reloads.
        Invoke("RestartPuzzle", 1);
    }

    void callback(MessageBoxResult result)
    {
        isGoingOut = false;
        if (result == MessageBoxResult.Ok)
        {
            GamePlayManager.LoadScene("Menu");
        }
    }

    public void CallWin()
    {

        string name = "player " + UnityEngine.Random.Range(0, 1000);

        if (EncryptedPlayerPrefs.HasKey("namethunder"))
        {
            name = EncryptedPlayerPrefs.GetString("namethunder");
        }

        int id = 0;
        // The leaderboard value is the whole seconds since the scene loaded, truncated by the int
        // cast; e.g. 73.9 s is sent as 73.
        movePuzzle = (int)Time.timeSinceLevelLoad;

        LeaderBoard.instance.SendDataID(name, movePuzzle, id);

        print("Nice Move");
        int levelData = 0;

        if (PlayerPrefs.HasKey("DataLevel"))
        {
            levelData = PlayerPrefs.GetInt("DataLevel");
        }

        // DataLevel only grows: winning level 2 raises it to at least 3 but never lowers a higher
        // stored value.
        if (levelData < (GameStateManager.IdLevel + 1))
        {
            levelData = GameStateManager.IdLevel + 1;
        }

        if (highscore > movePuzzle || highscore == 0)
        {
            highscore = movePuzzle;
        }

        PlayerPrefs.SetInt("DataLevel", levelData);
        PlayerPrefs.SetInt("UnlockLevel-" + GameStateManager.IdLevel, 1);
        PlayerPrefs.SetInt("HighScore-" + GameStateManager.IdLevel + "-" + GameStateManager.GetModeGame.ToString(), highscore);

        starParticle.particleSystem.Play();
        isWin = true;
        winText.SetActive(true);
        winText.GetComponent<TextMesh>().text = MainMenu.DataList[GameStateManager.IdLevel];
        winText.GetComponent<AnimateManager>().PlayTweens();

        // The panel appears two seconds after the win text starts its tweens.
        Invoke("CallWinPanel", 2);
    }

    void CallWinPanel()
    {
        blackPanel.SetActive(true);
        panelWin.transform.DOMoveY(0.2f, 1).SetEase(Ease.OutBack);

    }

    void GoBack()
    {
        GamePlayManager.LoadScene("Menu");
    }


}
