// Stand-in for the engine's Social API (UnityEngine.Social and the SocialPlatforms interfaces), not
// the engine's code: the active platform (set by PlayGamesPlatform.Activate) gives the local user;
// scores and achievements are reported to the games service, which is not rebuilt, so each report is
// printed as a "[games] ..." line, kept in Reported, and answered as sent.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        /// <summary>Every report made, as printed (without the tag).</summary>
        public static readonly List<string> Reported = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback) { Report("score " + score + " to " + board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("achievement " + achievementID + " " + progress + "%", callback); }

        static void Report(string line, Action<bool> callback)
        {
            Reported.Add(line);
            Engine.Say("games", line);
            callback(true);
        }
    }
}
