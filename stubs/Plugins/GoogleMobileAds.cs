// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not the plug-in itself: ads
// load at once and what they show is written as console lines.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public readonly int width, height;
        AdSize(int w, int h) { width = w; height = h; }
        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    /// <summary>A banner ad; it shows once loaded.</summary>
    public class BannerView
    {
        readonly string unitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded, visible = true;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unitId = adUnitId; size = adSize; this.position = position; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Say("ads", "banner loaded (" + unitId + ", " + size.width + "x" + size.height + ", " + position + ")");
            if (visible) Engine.Say("ads", "banner shown");
        }
        public void Show()
        {
            if (!visible && loaded) Engine.Say("ads", "banner shown");
            visible = true;
        }
        public void Hide()
        {
            if (visible && loaded) Engine.Say("ads", "banner hidden");
            visible = false;
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; Engine.Say("ads", "interstitial loaded (" + unitId + ")"); }
        public bool IsLoaded() { return loaded; }
        /// <summary>Shows the loaded ad once; it must be loaded again to show again.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Say("ads", "interstitial shown");
        }
    }
}
