using UnityEngine;
using DG.Tweening;

public class ButtonManager : MonoBehaviour {

	public enum ButtonName
	{
		PlayTitleScreen,
		PlayIntroGame,
		Retry,
		Option,
		Help,
		Share,
		Reset,
        BackGameOver,
		BackMenu,
		BackOption,
		Sound,
		Music,
		Lead,
		Rate,
        Unlock,
        Rekap
	}

	public ButtonName buttonTipe;

	void OnMouseUpAsButton()
	{
        AnimateManager anim = GetComponent<AnimateManager>();
        if (anim != null)
        {
            if (anim.GetTweenLongest().IsActive())
            {
                return;
            }
        }
		switch (buttonTipe) 
		{
        case ButtonName.Unlock:
            MainMenu.instance.UnlockButton();
            break;

        case ButtonName.BackGameOver:
            AnalyticsManager.LogButton("Menu");
			GamePlayManager.LoadScene("Menu");
            break;
			
        case ButtonName.Share:
          
            AnalyticsManager.LogButton("Share");
            
            string message = string.Empty;
            int score = GameStateManager.Score;
            string subject = "Sambung Kata";

            if (GameStateManager.GetModeGame == ModeGame.ModeVSEnemy)
            {
                if (GameStateManager.IsWin)
                {
                    message = "aku berhasil membuat @wordpal_game mati langkah di kata ke" + score + "  #sambungkata ";
                }
                else
                {
                    message = "aku berhasil menyambung " + score + " kata melawan @wordpal_game di game #sambungkata ";
                }
            }
            else if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
            {
                if (GameStateManager.IsWin == false)
                {
					message = "aku dikalahkan " + GooglePlaySample.Util.GetOpponentName(OnlineManager.MatchData) + " di kata ke" + score + "  #sambungkata  cc:@wordpal_game ";
                }
                else
                {
					message = "aku berhasil mengalahkan " + GooglePlaySample.Util.GetOpponentName(OnlineManager.MatchData) + " di kata ke" + score + "  #sambungkata  cc:@wordpal_game ";
                }
            }
            else
            {
                switch (GameStateManager.GetExtensionMode)
                {
                    case ExtensionMode.PlayerCasual:
                        message = "aku berhasil menyambung " + score + " kata dalam mode Klasik di game #sambungkata cc: @wordpal_game ";
                        break;
                    case ExtensionMode.PlayerCombo:
                        message = "aku mendapatkan total skor " + score + " dalam mode Raja Kombo di game #sambungkata cc: @wordpal_game ";
                        break;
                    case ExtensionMode.PlayerSuddenDeath:
                        message = "aku berhasil bertahan " + score + " kata dalam mode Sudden Death di game #sambungkata cc: @wordpal_game ";
                        break;
                    case ExtensionMode.PlayerTimer:
                        message = "aku berhasil menyambung " + score + " kata dalam waktu 60 Detik di game #sambungkata cc: @wordpal_game ";
                        break;
                    default:
                        message = "aku berhasil mendapatkan " + score + " skor dalam mode Klasik di game #sambungkata cc: @wordpal_game ";
                        break;
                }

            }

            string url = "http://share.example/wordgame";

            #if UNITY_ANDROID
                AndroidJavaClass tempPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject curActivity = tempPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass customerClass = new AndroidJavaClass("com.Quavilio.JokoBowo.MainActivity");
                customerClass.CallStatic("shareText", curActivity, subject, (message + url), "send via");
            #endif
			break;

            case ButtonName.Retry:
                AnalyticsManager.LogButton("Retry");
                if (GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
                {
                    GamePlayManager.LoadScene("OnlineWaiting");
                }
                else if (GameStateManager.GetModeGame == ModeGame.ModeVSEnemy)
                {
                    GamePlayManager.LoadScene("SambungKataBung");
                }
                else
                {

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
                            GamePlayManager.LoadScene("SambungKata");
                            break;
                    }
                    
                }
			break;

            case ButtonName.Rekap:
                AnalyticsManager.LogButton("Rekap");
                 GamePlayManager.LoadScene("RekapKata");
            break;

		}
	}
}
