/*
 * Completes once Tracker.Instance.TotalWords reaches targetWords: Check marks the achievement
 * complete, reports 100 percent to the Social service and saves. Only the claimed flag is stored
 * and restored by InitData; Claim sets it, saves it and returns point.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;
  
public class AchievementUnlockWord : IAchievementQuavilio 
{
    public int currentWord;
    public int targetWords;

    public int nameAchievement;


    public AchievementUnlockWord(string nameAc, string id, int count)
    {
        name = nameAc;
        idGoogle = id;
        targetWords = count;
        isComplete = false;	
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        // Only the claim flag comes back from storage, under idGoogle followed by "grab".
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
    }

    public void SaveData()
    {
        string nameKey = idGoogle + "grab";
        // Saves only a claimed flag.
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
        // Completion is kept only in memory, so after a restart the next Check may report again.
        if (isComplete)
        {
            return;
        }

        currentWord = Tracker.Instance.TotalWords;
        // Inclusive: with targetWords 25, a TotalWords of 25 completes.
        if (currentWord >= targetWords)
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
