/*
 * Sudden-death variant: every valid word adds exactly one point and pauses the turn, while a
 * repeated or invalid word ends the game. SetGameOverSuddenDeath zeroes the timer and pauses the
 * turn before SetGameOver runs 0.4 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Reign;
public class SambungKataSuddenDeath : GameSambungKata {

	// Use this for initialization
    protected override void StartSub () {
		GameStateManager.GetExtensionMode = ExtensionMode.PlayerSuddenDeath;
	}
	

    protected override void SendText()
    {
        string textSend = lastPiece + typedText;
        print("text :" + textSend);

        // An empty answer only shows a notice and does not end the game.
        if (typedText == string.Empty)
        {
            SoundEffectsHelper.instance.MakeWrongSound();

            notif = SambungKataWord.WORD_KALAH_NO_ANSWER;
            return;
        }
        
        if (answerList.Contains(textSend))
        {
            notif = SambungKataWord.WORD_KALAH_ULANG + textSend;
            SoundEffectsHelper.instance.MakeWrongSound();
            // Marks the loss as a repeat in GameStateManager before the delayed game over.
            GameStateManager.isUlang = true;
            // A repeat waits one second; an invalid word ends after only 0.1 s.
            Invoke("SetGameOverSuddenDeath", 1);
            return;
        }
        
        List<string> sameWords = GetSameWords(textSend); 
        if (sameWords.Count > 0)
        {
            
            score++;

            SoundEffectsHelper.instance.MakeCorrectSound();
            
            DeleteNotUsedWordPlayer(textSend);
            

            turnGame = Turn.PauseTurn;

        }
        else
        {
            print("go");
            notif = SambungKataWord.WORD_KALAH_BAKU;
            SoundEffectsHelper.instance.MakeWrongSound();
            Invoke("SetGameOverSuddenDeath", 0.1f);
        }
    }
}
