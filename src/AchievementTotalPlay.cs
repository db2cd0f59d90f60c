/*
 * Completes once Tracker.Instance.TotalPlay reaches targetPlay, reporting 100 percent to the
 * Social service and saving; a completed achievement skips later checks. Persistence covers only
 * the claimed flag, which InitData restores and SaveData writes after Claim. Claim also returns
 * point.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;
  
public class AchievementTotalPlay : IAchievementQuavilio 
{
    public int currentPlay;
    public int targetPlay;

    public int nameAchievement;

    public AchievementTotalPlay(string nameAc, string id, int count)
    {
        name = nameAc;
        idGoogle = id;
        targetPlay = count;
        isComplete = false;	
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        // Restores only the claim flag, stored under idGoogle followed by "grab".
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
    }

    public void SaveData()
    {
        // No write happens until the points are claimed.
        string nameKey = idGoogle + "grab";
        if (isClaimPoint)
        {
            EncryptedPlayerPrefs.SetInt(nameKey, isClaimPoint? 1 :0);

        }
    }

    public string description { get; set; }

    public int Progress()
    {
        return 0;
    }

    public void Check()
    {
        // InitData does not restore isComplete, so after a restart the first Check recomputes it
        // and reports again if the total still meets the target.
        if (isComplete)
        {
            return;
        }

        currentPlay = Tracker.Instance.TotalPlay;
        // Inclusive comparison: with targetPlay 100, any TotalPlay of 100 or more completes.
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

    public string imageName { get; set; }
    #endregion
}
