// Stand-in for the Pokkt video-ads plug-in (not the plug-in itself): a toast is a console line, and
// a rewarded video "plays" for VideoSeconds of frames, then reports that it was watched and the reward.
using System;
using UnityEngine;

namespace Pokkt
{
    public static class PokktManager
    {
        /// <summary>Length of a video, in seconds of frames.</summary>
        public static float VideoSeconds = 3f;
        /// <summary>The reward the ad network grants for a watched video.</summary>
        public static int Reward = 1;
        /// <summary>False when the network has no video to show: the call then fails at once.</summary>
        public static bool VideoAvailable = true;

        public static void ShowToast(string message) { Engine.Say("toast", message); }

        /// <summary>Plays a rewarded video; done(watched to the end, reward) is called when it ends.</summary>
        public static void PlayRewardedVideo(Action<bool, int> done)
        {
            if (!VideoAvailable) { Engine.Say("video", "no video available"); done(false, 0); return; }
            Engine.Say("video", "playing rewarded video");
            float left = VideoSeconds;
            Action<float> tick = null;
            tick = dt =>
            {
                left -= dt;
                if (left > 1e-4f) return;
                Engine.FrameHooks -= tick;
                Engine.Say("video", "watched, reward " + Reward);
                done(true, Reward);
            };
            Engine.FrameHooks += tick;
        }
    }
}
