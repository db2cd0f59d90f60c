using System;
using UnityEngine;

/// <summary>
/// The rewarded-video panel of the second chance. ShowPanel opens it; its watch button calls the
/// game's own method, which calls ShowAds; its close and OK buttons call ClosePanel and OkPanel.
/// </summary>
public class VideoAdsManager : MonoBehaviour
{
    public GameObject panel;

    Action<bool> close;
    Action ok;
    bool watched;

    public void ShowPanel(Action<bool> close, Action<bool, int> result, Action ok)
    {
        this.close = close; this.ok = ok;
        watched = false;
        panel.SetActive(true);
    }

    /// <summary>Plays the video; result(true, reward) when it was watched to its end.</summary>
    public void ShowAds(Action<bool, int> result)
    {
        Pokkt.PokktManager.PlayRewardedVideo((done, reward) =>
        {
            watched = done;
            result(done, reward);
        });
    }

    /// <summary>Closing without a watched video ends the game (close(true)); after one it goes on as OK.</summary>
    [Signal]
    void ClosePanel()
    {
        if (watched) { OkPanel(); return; }
        panel.SetActive(false);
        close(true);
    }

    [Signal]
    void OkPanel()
    {
        panel.SetActive(false);
        ok();
    }
}
