/*
 * Completes an achievement after a won game by comparing Tracker.HiScoreWinBung with targetKOBung,
 * either as a minimum (isMoreThan true) or as a maximum (false). Check does nothing while the
 * achievement is complete or while Tracker.Instance.IsWin is false. On success it reports 100
 * percent to the Social service and saves. InitData restores the claimed flag from the idGoogle
 * key and the completed flag from a key built from nameAchievement, while SaveData and Claim write
 * only the claimed flag.
 */
using UnityEngine;
using Assets.Scritps.Quavilio.Achievement;

public class AchievementKOBung : IAchievementQuavilio 
{
    public int currentKOBung;
    public int targetKOBung;

    public int nameAchievement;
    public bool isMoreThan;

    public AchievementKOBung(string nameAc, string id, int count, bool isMore)
    {
        name = nameAc;
        idGoogle = id;
        targetKOBung = count;
        isComplete = false;	
        isMoreThan = isMore;
    }

    #region IAchievementQuavilio implementation

    public string name { get; set; }

    public string idGoogle { get; set; }

    public void InitData()
    {
        string nameKey = idGoogle + "grab";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isClaimPoint = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;

        }
        // nameAchievement is an int, so the key is its number followed by "complete"; for example,
        // 3 gives "3complete". Nothing in this class assigns the field.
        nameKey = nameAchievement + "complete";
        if (EncryptedPlayerPrefs.HasKey(nameKey))
        {
            isComplete = EncryptedPlayerPrefs.GetInt(nameKey) == 0 ? false : true;
        }
        
    }

    public void SaveData()
    {
        string nameKey = idGoogle + "grab";
        // Writes only a claimed flag. Nothing here writes the "complete" key that InitData
        // reads.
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

        // A loss leaves all state unchanged, so completion can only come from a check made after a
        // win.
        if (Tracker.Instance.IsWin)
        {
            currentKOBung = Tracker.Instance.HiScoreWinBung;
            if (isMoreThan)
            {
                // Inclusive minimum: with a target of 20, a best of 20 completes.
                if (currentKOBung >= targetKOBung)
                {
                    isComplete = true;
                    Social.ReportProgress(idGoogle, 100, (bool success) =>
                        {
                            Debug.Log("Succes Submit");
                        });

                    SaveData();
                }
            }
            else
            {
                // With isMoreThan false the target is a ceiling: with a target of 5, a best of 4
                // completes and a best of 6 does not.
                if (currentKOBung <= targetKOBung)
                {
                    isComplete = true;
                    Social.ReportProgress(idGoogle, 100, (bool success) =>
                        {
                            Debug.Log("Succes Submit");
                        });

                    SaveData();
                }
            }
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
