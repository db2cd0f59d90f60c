// Stand-in for the Google Play Games plug-in and its turn-based match service (not the plug-in):
// sign-in succeeds as the player that GPG_PLAYER names (default "Player"), and matches pass between
// running copies of the game through the folder that GPG_MATCH_DIR names (default ./matches), one
// text file per match. Each frame hook (every ~0.5 s) reads the folder and calls the registered
// delegates when an invitation for this player appears or a match comes to this player (its turn,
// or ended by the other side); while no live object holds the delegate, the delivery waits. Only
// the members the game's scripts call, plus TakeTurn/Finish for OnlineManager and Invite for the
// host (the match-making screen is not in the source).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Events { internal class Placeholder { } }
namespace GooglePlayGames.BasicApi.SavedGame { internal class Placeholder { } }

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);

    public class Participant
    {
        public string ParticipantId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class Invitation
    {
        public string InvitationId { get; internal set; }
        public Participant Inviter { get; internal set; }
    }

    /// <summary>A snapshot of a match as this player sees it.</summary>
    public class TurnBasedMatch
    {
        public enum MatchStatus { Active, Complete, Cancelled }
        public enum MatchTurnStatus { Invited, MyTurn, TheirTurn }

        public string MatchId { get; internal set; }
        public byte[] Data { get; internal set; }
        public MatchStatus Status { get; internal set; }
        public MatchTurnStatus TurnStatus { get; internal set; }
        public List<Participant> Participants { get; internal set; }
        public string SelfParticipantId { get; internal set; }
        public string PendingParticipantId { get; internal set; }
    }

    public interface ITurnBasedMultiplayerClient
    {
        void AcceptInvitation(string invitationId, Action<bool, TurnBasedMatch> callback);
        void DeclineInvitation(string invitationId);
        void RegisterMatchDelegate(MatchDelegate del);
        /// <summary>Stores the data and gives the turn to the named participant.</summary>
        void TakeTurn(TurnBasedMatch match, byte[] data, string pendingParticipantId, Action<bool> callback);
        /// <summary>Ends the match, lost by this player; the other side receives it.</summary>
        void Finish(TurnBasedMatch match, byte[] data, Action<bool> callback);
    }
}

namespace GooglePlaySample
{
    public static class Util
    {
        public static string GetOpponentName(TurnBasedMatch match)
        {
            var p = match.Participants.FirstOrDefault(x => x.ParticipantId != match.SelfParticipantId);
            return p == null ? null : p.DisplayName;
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        readonly LocalUser user = new LocalUser();
        public ILocalUser localUser { get { return user; } }
        public ITurnBasedMultiplayerClient TurnBased { get { return TurnBasedStandIn.Client; } }

        /// <summary>Makes this the active social platform and starts reading the match folder.</summary>
        public static void Activate()
        {
            Social.Active = Instance;
            Engine.FrameHooks -= TurnBasedStandIn.Tick;
            Engine.FrameHooks += TurnBasedStandIn.Tick;
        }

        public void RegisterInvitationDelegate(InvitationReceivedDelegate del) { TurnBasedStandIn.invitationDelegate = del; }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName { get { return TurnBasedStandIn.Player; } }
            public Texture2D image { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                image = new Texture2D(96, 96) { name = "avatar" };
                Engine.Say("games", "signed in as " + userName);
                callback(true);
            }
        }
    }

    /// <summary>The match service: the folder, this player, and the host's Invite.</summary>
    public static class TurnBasedStandIn
    {
        public static string Player = Environment.GetEnvironmentVariable("GPG_PLAYER") ?? "Player";
        public static string Dir = Environment.GetEnvironmentVariable("GPG_MATCH_DIR") ?? Path.Combine(Environment.CurrentDirectory, "matches");
        internal static InvitationReceivedDelegate invitationDelegate;
        internal static MatchDelegate matchDelegate;
        internal static readonly ITurnBasedMultiplayerClient Client = new TurnClient();
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
        static float sincePoll;

        /// <summary>Creates a match with the opponent, whose turn comes first, and invites them.</summary>
        public static string Invite(string opponent)
        {
            var m = new Dictionary<string, string> {
                ["id"] = Guid.NewGuid().ToString("N").Substring(0, 8), ["players"] = Player + "," + opponent,
                ["inviter"] = Player, ["invited"] = opponent, ["turn"] = opponent,
                ["status"] = "Active", ["version"] = "0", ["data"] = "" };
            Write(m);
            Engine.Say("games", "invited " + opponent + " to match " + m["id"]);
            return m["id"];
        }

        internal static void Tick(float dt)
        {
            sincePoll += dt;
            if (sincePoll < 0.5f) return;
            sincePoll = 0;
            Poll();
        }

        /// <summary>Reads the folder and calls the delegates for what changed for this player.</summary>
        public static void Poll()
        {
            if (!Directory.Exists(Dir)) return;
            foreach (var file in Directory.GetFiles(Dir, "*.match").OrderBy(f => f))
            {
                var m = Read(file);
                if (m == null || !m["players"].Split(',').Contains(Player)) continue;
                string key = Player + "/" + m["id"];
                int v = int.Parse(m["version"]);
                if (seen.TryGetValue(key, out int old) && old == v) continue;
                if (m["invited"] == Player && m["status"] == "Active")
                {
                    if (Gone(invitationDelegate)) continue;
                    seen[key] = v;
                    invitationDelegate(new Invitation { InvitationId = m["id"], Inviter = Who(m["inviter"]) }, false);
                }
                else if (m["invited"] == "" && m["turn"] == Player && m["status"] != "Cancelled")
                {
                    if (Gone(matchDelegate)) continue;
                    seen[key] = v;
                    matchDelegate(Snapshot(m), false);
                }
                else seen[key] = v;
            }
        }

        /// <summary>No delegate, or its object was destroyed with its scene: the delivery waits.</summary>
        static bool Gone(Delegate d) { return d == null || (d.Target is UnityEngine.Object o && o == null); }

        static Participant Who(string name) { return new Participant { ParticipantId = name, DisplayName = name }; }

        static TurnBasedMatch Snapshot(Dictionary<string, string> m)
        {
            return new TurnBasedMatch {
                MatchId = m["id"], Data = m["data"] == "" ? null : Convert.FromBase64String(m["data"]),
                Status = Enum.Parse<TurnBasedMatch.MatchStatus>(m["status"]),
                TurnStatus = m["invited"] == Player ? TurnBasedMatch.MatchTurnStatus.Invited
                    : m["turn"] == Player ? TurnBasedMatch.MatchTurnStatus.MyTurn : TurnBasedMatch.MatchTurnStatus.TheirTurn,
                Participants = m["players"].Split(',').Select(Who).ToList(),
                SelfParticipantId = Player, PendingParticipantId = m["turn"] };
        }

        static string PathOf(string id) { return Path.Combine(Dir, id + ".match"); }

        internal static Dictionary<string, string> Read(string file)
        {
            if (!File.Exists(file)) return null;
            return File.ReadAllLines(file).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        /// <summary>Writes the match as a new version (whole file replaced at once); this copy has seen it.</summary>
        internal static void Write(Dictionary<string, string> m)
        {
            Directory.CreateDirectory(Dir);
            m["version"] = (int.Parse(m["version"]) + 1).ToString();
            string tmp = PathOf(m["id"]) + "." + Player + ".tmp";
            File.WriteAllLines(tmp, m.Select(kv => kv.Key + "=" + kv.Value));
            File.Move(tmp, PathOf(m["id"]), true);
            seen[Player + "/" + m["id"]] = int.Parse(m["version"]);
        }

        class TurnClient : ITurnBasedMultiplayerClient
        {
            public void RegisterMatchDelegate(MatchDelegate del) { matchDelegate = del; }

            public void AcceptInvitation(string invitationId, Action<bool, TurnBasedMatch> callback)
            {
                var m = Read(PathOf(invitationId));
                bool ok = m != null && m["invited"] == Player && m["status"] == "Active";
                if (ok) { m["invited"] = ""; Write(m); }
                callback(ok, ok ? Snapshot(m) : null);
            }

            public void DeclineInvitation(string invitationId)
            {
                var m = Read(PathOf(invitationId));
                if (m == null || m["invited"] != Player) return;
                m["invited"] = ""; m["status"] = "Cancelled";
                Write(m);
            }

            public void TakeTurn(TurnBasedMatch match, byte[] data, string pendingParticipantId, Action<bool> callback)
            {
                var m = Read(PathOf(match.MatchId));
                bool ok = m != null && m["status"] == "Active" && m["invited"] == "" && m["turn"] == Player
                          && pendingParticipantId != Player && m["players"].Split(',').Contains(pendingParticipantId);
                if (ok)
                {
                    m["data"] = Convert.ToBase64String(data); m["turn"] = pendingParticipantId;
                    Write(m);
                    match.Data = data; match.PendingParticipantId = pendingParticipantId;
                    match.TurnStatus = TurnBasedMatch.MatchTurnStatus.TheirTurn;
                    Engine.Say("games", "turn sent to " + pendingParticipantId);
                }
                callback(ok);
            }

            public void Finish(TurnBasedMatch match, byte[] data, Action<bool> callback)
            {
                var m = Read(PathOf(match.MatchId));
                bool ok = m != null && m["status"] == "Active" && m["players"].Split(',').Contains(Player);
                if (ok)
                {
                    string other = m["players"].Split(',').First(p => p != Player);
                    m["data"] = data == null ? "" : Convert.ToBase64String(data);
                    m["turn"] = other; m["status"] = "Complete";
                    Write(m);
                    match.Status = TurnBasedMatch.MatchStatus.Complete;
                    match.TurnStatus = TurnBasedMatch.MatchTurnStatus.TheirTurn;
                    Engine.Say("games", "match lost to " + other);
                }
                callback(ok);
            }
        }
    }
}
