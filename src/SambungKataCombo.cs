/*
 * Combo variant of the word-chain game: a valid word scores the length points of its typed part
 * times a combo counter that grows while answers come quickly. An answer grows the combo only when
 * it arrives early in the turn; SetCombo then opens a combo window that UpdateSub runs down,
 * resetting the counter to 1 when it closes. Repeated words call Penalty and schedule a delayed
 * game over, and invalid words call Penalty. The best combo reached is logged on leaving for the
 * GameOver scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Reign;
public class SambungKataCombo : GameSambungKata {

    public int comboScore;
    public int bonusScore;
    public int comboCounter;
    public int maxCombo;
    int getScore;

    public GameObject comboObject;
	public GameObject bonusObject;

    TextMesh comboText;
	TextMesh bonusText;


    /// <summary>
    /// 75% of the first turn time; the combo window ends when currentTimerCombo falls to this.
    /// </summary>
    float TIMER_COMBO;
    float currentTimerCombo;

    float comboPercentage = 0.75f;

    // Use this for initialization
    protected override void StartSub () {
        comboText = comboObject.transform.FindChild("comboValue").gameObject.GetComponent<TextMesh>();
		bonusText = bonusObject.transform.FindChild("bonusValue").gameObject.GetComponent<TextMesh>();
		
		bonusObject.SetActive(false);
		
		GameStateManager.GetExtensionMode = ExtensionMode.PlayerCombo;

        // With a first turn time of 20 s this is 15, so a window started at 20 lasts about 5 s.
        TIMER_COMBO = TIMER_GAMES_ARR[0] * comboPercentage;
	}
	
	// Update is called once per frame
    protected override void UpdateSub () {
		bonusText.text = bonusScore.ToString();


        if (comboCounter > 1)
        {
            comboObject.SetActive(true);
            comboText.text = comboCounter.ToString();
        }
        else
        {
            comboObject.SetActive(false);
        }

        // Counts down only while above TIMER_COMBO; once at or below it the combo drops back to 1
        // and hides.
        if (currentTimerCombo > TIMER_COMBO)
        {
            currentTimerCombo -= Time.deltaTime;
        }
        else
        {
           comboCounter = 1;
           comboObject.SetActive(false);
        }

		
	}

    protected override void SendText()
    {
        string textSend = lastPiece + typedText;
        print("text :" + textSend);

        // An empty answer only shows a notice, with no penalty and no combo reset.
        if (typedText == string.Empty)
        {
            SoundEffectsHelper.instance.MakeWrongSound();

            notif = SambungKataWord.WORD_KALAH_NO_ANSWER;
            return;
        }

        if (answerList.Contains(textSend))
        {
            notif = SambungKataWord.WORD_KALAH_ULANG + textSend;

            Penalty();
            // Zeroing the window ends the combo on the next frame.
            currentTimerCombo = 0;

            SoundEffectsHelper.instance.MakeWrongSound();
            Invoke("SetGameOverSuddenDeath", 1);
            return;
        }

        List<string> sameWords = GetSameWords(textSend); 
        if (sameWords.Count > 0)
        {
            // Completing the running score tween jumps score to its target, so the new tween
            // starts from the full total instead of a midway value and no points are lost.
            if (DOTween.IsTweening("score"))
            {
                DOTween.Complete("score");
            }


            // Must run before the tween because it may raise comboCounter for this answer: 7 typed
            // letters give 3 points, and at combo 3 that adds 9.
            bonusScore = CalculateCombo(typedText);

            DOTween.To(() => score, x => score = x, score + (bonusScore * comboCounter), 1.5f).SetId("score");
            bonusObject.SetActive(true);
            bonusObject.transform.SetPositionY(0);

            // The popup starts fully opaque at y 0, rises to 2.1 over one second while fading out,
            // then hides; the rise shares the score id, so the next answer completes it.
            foreach (Transform child in bonusObject.transform)
            {
                child.gameObject.renderer.material.DOFade(1, 0);
            }
            bonusObject.transform.DOMoveY(2.1f, 1).SetEase(Ease.Linear).OnComplete(() => { bonusObject.SetActive(false); }).SetId("score");
            foreach (Transform child in bonusObject.transform)
            {
                child.gameObject.renderer.material.DOFade(0, 1);
            }

            SoundEffectsHelper.instance.MakeCorrectSound();

            DeleteNotUsedWordPlayer(textSend);

            turnGame = Turn.PlayerTurn;

        }
        else
        {
            currentTimerCombo = 0;

            print("go");
            notif = SambungKataWord.WORD_KALAH_BAKU;
            Penalty();
        }
    }

    /// <summary>
    /// Points by typed length: 1 to 3 letters give 1, 4 or 5 give 2, 6 to 8 give 3, more than 8
    /// give 4.
    /// </summary>
    int CalculateCombo(string typedText)
    {   
        int lenText = typedText.Length;

        int score;
        if (lenText > 8)
        {
            score = 4;
        }
        else if (lenText > 5)
        {
            score = 3;
        }
        else if (lenText > 3)
        {
            score = 2;
        }
        else
        {
            score = 1;
        }

        // The combo grows only while currentTimer is still above 75% of this turn's full time; a
        // slower answer resets it to 1.
        if (currentTimer > TIMER_GAMES_ARR[idTimer] * comboPercentage)
        {
            comboCounter++;

            maxCombo = comboCounter > maxCombo ? comboCounter : maxCombo;

            SetCombo();
        }
        else
        {
            comboCounter = 1;
        }

        return score; 
    }

    /// <summary>
    /// Restarts the combo window at the full first turn time.
    /// </summary>
    void SetCombo()
    {
        currentTimerCombo = TIMER_GAMES_ARR[0];

        if (comboObject.active)
        {
            // While shown, the number pops from zero to 1 + comboCounter/10 (1.4 at combo 4), and
            // once its scale has reached 1.5 it pops to a fixed 2.1 instead.
            if (comboText.gameObject.transform.localScale.x < 1.5f)
            {
                comboText.gameObject.transform.localScale = new Vector3(0, 0, 0);
                comboText.gameObject.transform.DOScale(new Vector3(1 + comboCounter / 10f, 1 + comboCounter / 10f, 1 + comboCounter / 10f), 0.2f).SetEase(Ease.OutBack);
            }
            else
            {
                comboText.gameObject.transform.localScale = new Vector3(0, 0, 0);
                comboText.gameObject.transform.DOScale(new Vector3(2.1f, 2.1f, 2.1f), 0.2f).SetEase(Ease.OutBack);
            }
        }
        else
        {
            // On the first combo the counter is forced to 2 and the object's AnimateManager tweens
            // play.
            comboObject.SetActive(true);
            comboCounter = 2;
            comboText.gameObject.transform.localScale = new Vector3(1 + comboCounter / 10f, 1 + comboCounter / 10f, 1 + comboCounter / 10f);

            comboObject.GetComponent<AnimateManager>().PlayTweens();

        }


    }

    public override void GoGameOverScreen()
    {
        AnalyticsManager.LogScore("Combo Max", maxCombo);

        // The keyboard is switched off only when one exists.
        if ( keyboard != null )
            keyboard.active = false;

        Application.LoadLevel("GameOver");
    }
}
