/*
 * Pages through tutorial screens five world units apart by tweening the Content object, and keeps
 * the dot row marking the current page. Tapping a dot jumps straight to its page, swipes step one
 * page, and Back picks the next scene from GameStateManager's stored destination and game mode.
 */
using UnityEngine;
using DG.Tweening;
using Reign;
public class Tutorial : MonoBehaviour {

	GameObject contentTutorial;
	GameObject dotObject;
	int idTutorial;

    public int lengthTutorial = 5;

	// Use this for initialization
	void Start () {
		contentTutorial = GameObject.Find("Content");
		dotObject = GameObject.Find("Dot");

		UpdateDot();
	}

	void UpdateDot()
	{
		// Expects children named dot_0 up to dot_(lengthTutorial-1) under Dot; frame 1 marks the
		// current page.
		for (int i = 0; i < lengthTutorial; i++)
		{
			if (i == idTutorial)
			{
                dotObject.transform.Find("dot_" + i).GetComponent<Utility.SpriteEx>().SetFrame(1);
				
			}
			else
			{
                dotObject.transform.Find("dot_" + i).GetComponent<Utility.SpriteEx>().SetFrame(0);
				
			}
		}
	}

    [Signal]
    private void PressDot(GameObject goDot)
    {
        // The page index is the part after the underscore, so dot_3 gives page 3 and moves Content
        // to x -15.
        int idDot = int.Parse(goDot.name.Split('_')[1]);
        idTutorial = idDot;
        contentTutorial.transform.DOMoveX(idTutorial * -5, 0.8f).SetEase(Ease.OutBack);
        UpdateDot();
        
    }
	
	[Signal]
	void SwipeLeft()
	{
        print("swipe Left");
		// Swipes move relative to the current position, so they are ignored while a slide is
		// running; otherwise a half-finished move would leave pages off their 5-unit steps.
		if (!DOTween.IsTweening(contentTutorial.transform) && idTutorial < lengthTutorial - 1)
		{
			idTutorial++;
			contentTutorial.transform.DOMoveX(contentTutorial.transform.GetPositionX() - 5, 0.8f).SetEase(Ease.OutBack);

			UpdateDot();
		}
	}
	
	[Signal]
	void SwipeRight()
	{
		if (!DOTween.IsTweening(contentTutorial.transform) && idTutorial > 0)
		{
			idTutorial--;
			contentTutorial.transform.DOMoveX(contentTutorial.transform.GetPositionX() + 5, 0.8f).SetEase(Ease.OutBack);

			UpdateDot();
		}
	}
	
	[Signal]
	void Back()
	{
        if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Menu)
        {
            GamePlayManager.LoadScene("Menu");
        }
        else if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Game)
        {

            // Loads the scene for the mode stored in GetExtensionMode; any other mode goes to
            // SambungKataBung.
            switch (GameStateManager.GetExtensionMode)
            {
                case ExtensionMode.PlayerCasual:
                    GamePlayManager.LoadScene("SambungKata");
                    break;
                case ExtensionMode.PlayerCombo:
                    GamePlayManager.LoadScene("SambungKataCombo");
                    break;
                case ExtensionMode.PlayerSuddenDeath:
                    GamePlayManager.LoadScene("SambungKataSuddenDeath");
                    break;
                case ExtensionMode.PlayerTimer:
                    GamePlayManager.LoadScene("SambungKataTimer");
                    break;
                default:
                    GamePlayManager.LoadScene("SambungKataBung");
                    break;
            }
        }
        else if (GameStateManager.NextTutorialScene == GameStateManager.ModeNextScene.Online)
        {
            GamePlayManager.LoadScene("OnlineWaiting");
        }
	}
}
