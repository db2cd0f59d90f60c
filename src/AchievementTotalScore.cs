/*
 * Completes once the tracked high score for one mode reaches targetScore. Check chooses the
 * Tracker high score from tipeGame, and for PlayerVSSelf from subTipeGame as well, then logs it.
 * When the score meets the target, Check sets isComplete, reports 100 percent to the Social
 * service and saves. Only the claimed flag is stored; Claim sets it, saves it and returns point.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;

public class AchievementTotalScore : IAchievementQuavilio 
{
    public int currentScore;
    public int targetScore;

    public int nameAchievement;

    public ModeGame tipeGame;
    public ExtensionMode subTipeGame;


    public AchievementTotalScore(string nameAc, string id, int count, ModeGame tipe, ExtensionMode subTipe = ExtensionMode.PlayerCasual)
    {
        name = nameAc;
        idGoogle = id;
        targetScore = count;
        isComplete = false;	
        tipeGame = tipe;
        subTipeGame = subTipe;
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        // The key is the games-service id followed by "grab". Completion is not restored, so the
        // next Check recomputes it.
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
    }

    public void SaveData()
    {
        string nameKey = idGoogle + "grab";
        // Claimed flags only, so an unclaimed check never overwrites a stored claim.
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
            // Skips the read and the report once the achievement is complete in this session.
            return;
        }

        // A mode or sub-mode without a case leaves currentScore at its last value.
        switch (tipeGame)
        {
            case ModeGame.PlayerVSSelf:
            {
                // Each self-play sub-mode has its own high score; the other modes ignore
                // subTipeGame.
                switch (subTipeGame)
                {
                    case ExtensionMode.PlayerCasual:
                        currentScore = Tracker.Instance.HiScoreKlasik;
                        break;
                    case ExtensionMode.PlayerCombo:
                        currentScore = Tracker.Instance.HiScoreCombo;
                        break;
                    case ExtensionMode.PlayerSuddenDeath:
                        currentScore = Tracker.Instance.HiScoreSuddenDeath;
                        break;
                    case ExtensionMode.PlayerTimer:
                        currentScore = Tracker.Instance.HiScoreTime;
                        break;
                    default:
                        break;
                }

                break;
            }
            case ModeGame.ModeVSEnemy:
            {
                currentScore = Tracker.Instance.HiScoreLawanBung;
                break;
            }
            case ModeGame.ModeVSOnline:
            {
                currentScore = Tracker.Instance.HiScoreLawanPemain;
                break;
            }
            default:
            break;
        }


        Debug.Log("Current Skor" + currentScore + " - Tipe " + subTipeGame.ToString());
        // Inclusive: with targetScore 1000, a high score of 1000 completes.
        if (currentScore >= targetScore)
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
