/*
 * Counts games played in one mode and completes once that count reaches targetPlay. Check picks
 * the Tracker counter from tipeGame and, for PlayerVSSelf, also from subTipeGame, then logs it. On
 * reaching the target it marks the achievement complete, reports 100 percent to the Social service
 * and saves. Only the claimed flag is persisted: InitData reads it back, and SaveData writes it
 * once Claim has set it. Claim returns point.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;

public class AchievementPlay : IAchievementQuavilio 
{
    public int currentPlay;
    public int targetPlay;

    public int nameAchievement;

    public ModeGame tipeGame;
    public ExtensionMode subTipeGame;


    public AchievementPlay(string nameAc, string id, int count, ModeGame tipe, ExtensionMode subTipe = ExtensionMode.PlayerCasual)
    {
        name = nameAc;
        idGoogle = id;
        targetPlay = count;
        isComplete = false;	
        tipeGame = tipe;
        subTipeGame = subTipe;
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        // Key is the games-service id plus "grab". Completion is not restored.
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
    }

    public void SaveData()
    {
        string nameKey = idGoogle + "grab";
        // Writes only a claimed flag.
        if (isClaimPoint)
        {
            EncryptedPlayerPrefs.SetInt(nameKey, isClaimPoint? 1 :0);

        }
    }

    public int Progress()
    {
        return 0;
    }

    public void Check()
    {
        if (isComplete)
        {
            return;
        }

        // A mode or sub-mode without a case leaves currentPlay at its previous value, 0 until
        // assigned. With a positive targetPlay, such an achievement does not complete.
        switch (tipeGame)
        {
            // Self-play counts are split by sub-mode; the constructor's subTipe parameter defaults
            // to PlayerCasual.
            case ModeGame.PlayerVSSelf:
            {
                switch (subTipeGame)
                {
                    case ExtensionMode.PlayerCasual:
                        currentPlay = Tracker.Instance.NPlayKlasik;
                        break;
                    case ExtensionMode.PlayerCombo:
                        currentPlay = Tracker.Instance.NPlayCombo;
                        break;
                    case ExtensionMode.PlayerSuddenDeath:
                        currentPlay = Tracker.Instance.NPlaySuddenDeath;
                        break;
                    case ExtensionMode.PlayerTimer:
                        currentPlay = Tracker.Instance.NPlayTime;
                        break;
                    default:
                        break;
                }

                break;
            }
            // ModeVSEnemy and ModeVSOnline each use a single counter and ignore subTipeGame,
            // though the log below still prints it.
            case ModeGame.ModeVSEnemy:
            {
                currentPlay = Tracker.Instance.NPlayLawanBung;
                break;
            }
            case ModeGame.ModeVSOnline:
            {
                currentPlay = Tracker.Instance.NPlayLawanPemain;
                break;
            }
            default:
            break;
        }


        Debug.Log("Current Skor" + currentPlay + " - Tipe " + subTipeGame.ToString());
        // Inclusive: with targetPlay 50, the check where the counter reads 50 completes the
        // achievement.
        if (currentPlay >= targetPlay)
        {
            isComplete = true;
            Social.ReportProgress(idGoogle, 100, (bool success) =>
                {
                    Debug.Log("Succes Submit");
                });

            SaveData();
        }
    }

    public int Claim()
    {
        isClaimPoint = true;
        SaveData();

        return point;
    }
   

    public bool isComplete { get; set; }

    public bool isClaimPoint { get; set; }

    public int point { get; set; }

    public string description { get; set; }

    public string imageName { get; set; }

    #endregion
}
