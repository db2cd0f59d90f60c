/*
 * Tracks a game-over count achievement. Check reads one of three Tracker totals, chosen by isUseNG
 * first and then by isUlang. Once that total reaches targetGameover, Check marks the achievement
 * complete, reports 100 percent progress to the Social games service and saves. InitData restores
 * only the claimed flag from EncryptedPlayerPrefs, so completion lives in memory and is recomputed
 * by the next Check. Claim sets the claimed flag, persists it and returns point.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;

public class AchievementGameOver : IAchievementQuavilio
{
    public int currentGameover;
    public int targetGameover;

    public int nameAchievement;
    public bool isUseNG;
    public bool isUlang;

    public AchievementGameOver(string nameAc, string id, int count, bool useNG = false, bool Ulang = false)
    {
        name = nameAc;
        idGoogle = id;
        targetGameover = count;
        isComplete = false;

        isUseNG = useNG;
        isUlang = Ulang;
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        // Key is the games-service id followed by "grab", e.g. "ACHIEVEMENT_ID_03grab".
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
    }

    public void SaveData()
    {
        string nameKey = idGoogle + "grab";
        // Writes only a claimed flag, so a check before InitData does not clear a stored claim.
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
        // Once complete, later calls skip the Tracker read and do not report again in this
        // session.
        if (isComplete)
        {
            return;
        }

        // isUseNG wins when both flags are set; with neither set, the plain TotalGameOver total is
        // used.
        if (isUseNG)
        {
            currentGameover = Tracker.Instance.TotalGameOverWithNG;
        }
        else if (isUlang)
        {
            currentGameover = Tracker.Instance.TotalGameOverWithUlang;
        }
        else
        {
            currentGameover = Tracker.Instance.TotalGameOver;
        }

        // Inclusive test: with targetGameover 10, a tracked total of 10 completes.
        if (currentGameover >= targetGameover)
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
