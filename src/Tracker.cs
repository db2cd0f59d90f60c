using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Assets.Scritps.Quavilio.Achievement
{
    /// <summary>
    /// Running totals that the achievements rest on. Loaded from PlayerPrefs when first used and
    /// written back by Save, so they grow across runs: one key per counter ("Tracker.NAME") and
    /// the words used, one "base\tpiece\tmeaning" line each, under "Tracker.AllWords".
    /// </summary>
    public class Tracker
    {
        const string Prefix = "Tracker.";
        static Tracker instance;
        readonly Dictionary<string, int> counters = new Dictionary<string, int>();

        public static Tracker Instance { get { return instance ?? (instance = Load()); } }

        /// <summary>Set when the last game against the computer was won; not kept across runs.</summary>
        public bool IsWin { get; set; }
        public List<Word> AllWords { get; private set; }
        public int TotalWords { get { return AllWords.Count; } }

        public int TotalPlay { get { return Get(); } set { Set(value); } }
        public int TotalGameOver { get { return Get(); } set { Set(value); } }
        public int TotalGameOverWithNG { get { return Get(); } set { Set(value); } }
        public int TotalGameOverWithUlang { get { return Get(); } set { Set(value); } }
        public int NPlayKlasik { get { return Get(); } set { Set(value); } }
        public int NPlayCombo { get { return Get(); } set { Set(value); } }
        public int NPlaySuddenDeath { get { return Get(); } set { Set(value); } }
        public int NPlayTime { get { return Get(); } set { Set(value); } }
        public int NPlayLawanBung { get { return Get(); } set { Set(value); } }
        public int NPlayLawanPemain { get { return Get(); } set { Set(value); } }
        public int HiScoreKlasik { get { return Get(); } set { Set(value); } }
        public int HiScoreCombo { get { return Get(); } set { Set(value); } }
        public int HiScoreSuddenDeath { get { return Get(); } set { Set(value); } }
        public int HiScoreTime { get { return Get(); } set { Set(value); } }
        public int HiScoreWinBung { get { return Get(); } set { Set(value); } }
        public int HiScoreLawanBung { get { return Get(); } set { Set(value); } }
        public int HiScoreLawanPemain { get { return Get(); } set { Set(value); } }

        int Get([CallerMemberName] string key = null)
        {
            int v;
            if (!counters.TryGetValue(key, out v)) counters[key] = v = PlayerPrefs.GetInt(Prefix + key);
            return v;
        }
        void Set(int value, [CallerMemberName] string key = null) { counters[key] = value; }

        static Tracker Load()
        {
            var t = new Tracker { AllWords = new List<Word>() };
            foreach (var line in PlayerPrefs.GetString(Prefix + "AllWords").Split('\n'))
            {
                var f = line.Split(new[] { '\t' }, 3);
                if (f.Length == 3) t.AllWords.Add(new Word(Unescape(f[0]), Unescape(f[1]), Unescape(f[2])));
            }
            return t;
        }

        /// <summary>Writes every counter read or changed in this run, and the word list.</summary>
        public void Save()
        {
            foreach (var c in counters) PlayerPrefs.SetInt(Prefix + c.Key, c.Value);
            var lines = new List<string>();
            foreach (var w in AllWords) lines.Add(Escape(w.baseWord) + "\t" + Escape(w.lastPiece) + "\t" + Escape(w.meaning));
            PlayerPrefs.SetString(Prefix + "AllWords", string.Join("\n", lines.ToArray()));
        }

        /// <summary>A line break or backslash in a field is kept as \n or \\, so it can't split the line.</summary>
        static string Escape(string s) { return (s ?? "").Replace("\\", "\\\\").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 1 < s.Length) sb.Append(s[++i] == 'n' ? '\n' : s[i]);
                else sb.Append(s[i]);
            return sb.ToString();
        }
    }
}
