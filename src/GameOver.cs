/*
 * Builds the end-of-round screen from GameStateManager state. Start fills in score and best, picks
 * the win or lose frame and sound by mode and outcome, schedules the bonus count-up, bumps Tracker
 * counters, rechecks achievements and saves the tracker. On a win, Update keeps the score and
 * bonus text in step with the running tweens.
 */
using Assets.Scritps.Quavilio.Achievement;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameOver : MonoBehaviour {

    public GameObject scoreText;
    public GameObject bestScoreText;
    public GameObject imgNewScore;
    public GameObject bungkata;

    public GameObject otherPanel;
    public GameObject otherPanel2;

    /// <summary>
    /// tmOPanel2 is assigned only in the win branch of non-regular modes.
    /// </summary>
    private TextMesh tmOPanel1, tmOPanel2, tmScore;

    List<Word> answerWord;

	// Use this for initialization
	void Start ()
    {

        tmScore = scoreText.GetComponent<TextMesh>();

        scoreText.GetComponent<TextMesh>().text = GameStateManager.Score.ToString();
        bestScoreText.GetComponent<TextMesh>().text = GameStateManager.HighScore.ToString();

        // The new-score badge is left as it is when a new score was reached and hidden otherwise.
        if (!GameStateManager.NewScore)
        {
            imgNewScore.SetActive(false);
        }

        if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
        {
            GameObject.Find("rekapButton").SetActive(false);
        }

        // Regular mode always shows frame 2 with the lose sound and hides both extra panels,
        // whatever the outcome.
        if (GameStateManager.GetModeGame == ModeGame.ModeRegular)
        {
            SoundEffectsHelper.instance.MakeLoseSound();
            bungkata.GetComponent<Utility.SpriteEx>().SetFrame(2);
            otherPanel.SetActive(false);
            otherPanel2.SetActive(false);
        }
        else
        {
            if (!GameStateManager.IsWin)
            {
                SoundEffectsHelper.instance.MakeLoseSound();
                // Later SetFrame calls override earlier ones, so for a loss online versus gets
                // frame 2, otherwise NengBunga gets 4, else 0.
                bungkata.GetComponent<Utility.SpriteEx>().SetFrame(0);
                if (GameStateManager.NengBunga)
                {
                    bungkata.GetComponent<Utility.SpriteEx>().SetFrame(4);
                }

                otherPanel.SetActive(false);
                otherPanel2.SetActive(false);

                if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
                {
                    bungkata.GetComponent<Utility.SpriteEx>().SetFrame(2);
                }
            }
            else
            {
                SoundEffectsHelper.instance.MakeWinSound();
                // Same override order for a win: online versus gets 3, otherwise NengBunga gets 5,
                // else 1.
                bungkata.GetComponent<Utility.SpriteEx>().SetFrame(1);
                if (GameStateManager.NengBunga)
                {
                    bungkata.GetComponent<Utility.SpriteEx>().SetFrame(5);
                }

                tmOPanel2 = otherPanel2.transform.FindChild("otherValue").GetComponent<TextMesh>();

                otherPanel.transform.FindChild("otherLabel").GetComponent<TextMesh>().text = "SELAMAT";
                otherPanel.transform.FindChild("otherValue").GetComponent<TextMesh>().text = "KAMU MENANG";

                if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
                {
                    bungkata.GetComponent<Utility.SpriteEx>().SetFrame(3);
                }


                otherPanel2.transform.FindChild("otherLabel").GetComponent<TextMesh>().text = "BONUS SCORE";

                // After a four-second delay both tweens run for one second: Score climbs by the
                // bonus while BonusScore drains to 0, e.g. score 120 and bonus 30 end as 150 and
                // 0. The target sum is captured now, before either tween starts.
                DOTween.To(()=> GameStateManager.Score, x=> GameStateManager.Score = x, GameStateManager.Score+GameStateManager.BonusScore, 1).SetDelay(4);
                DOTween.To(()=> GameStateManager.BonusScore, x=> GameStateManager.BonusScore = x, 0, 1).SetDelay(4);
            }
        }

        if (!GameStateManager.IsWin)
        {
            Tracker.Instance.TotalGameOver++;

            if (GameStateManager.isNG)
                Tracker.Instance.TotalGameOverWithNG++;

            if (GameStateManager.isUlang)
                Tracker.Instance.TotalGameOverWithUlang++;
        }

        // TotalPlay counts every finished round, whereas the game-over counters above count only
        // losses.
        Tracker.Instance.TotalPlay++;

        foreach (IAchievementQuavilio ach in GameStateManager.ListAchievement)
            ach.Check();


        AnalyticsManager.LogEvent("Score", GameStateManager.Score);
        
        Tracker.Instance.Save();
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (GameStateManager.IsWin && GameStateManager.GetModeGame != ModeGame.ModeRegular)
	    {
	        tmScore.text = GameStateManager.Score.ToString();
            tmOPanel2.text = GameStateManager.BonusScore.ToString();
	    }

	}

    public void CheckTracker()
    {
        foreach (IAchievementQuavilio ach in GameStateManager.ListAchievement)
        {
            ach.Check();
			ach.SaveData ();
        }
    }
}
