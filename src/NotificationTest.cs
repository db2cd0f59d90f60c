/*
 * Creates a DailyNotifyObject on a new GameObject when none is assigned, then initializes it and
 * sets its reminder title and message.
 */
using UnityEngine;

public class NotificationTest : MonoBehaviour {

    public DailyNotifyObject dailyNotifyObject = null;

    private void Awake()
    {
        if (dailyNotifyObject == null)
        {
            dailyNotifyObject = new GameObject("_testObj").AddComponent<DailyNotifyObject>();
        }

        dailyNotifyObject.Init();
        dailyNotifyObject.SetNotifyAppearance("Bung Kata", "Main lagi yuk?!");
    }
}
