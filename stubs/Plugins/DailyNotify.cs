// Stand-in for the daily local-notification plug-in (DailyNotifyObject), not the plug-in itself:
// the daily reminder it would post is written as a console line.
using UnityEngine;

public class DailyNotifyObject : MonoBehaviour
{
    public string title, message;

    /// <summary>Readies the plug-in; nothing needs readying here.</summary>
    public void Init() { }

    /// <summary>Sets the text of the daily reminder.</summary>
    public void SetNotifyAppearance(string title, string message)
    {
        this.title = title; this.message = message;
        Engine.Say("notify", "daily: " + title + " - " + message);
    }
}
