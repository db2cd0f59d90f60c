using System;
using System.IO;
using System.Linq;
using Assets.Scritps.Quavilio.Achievement;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// The line a completed achievement leaves in Social.Reported, e.g. "achievement
    /// ACHIEVEMENT_ID_01 100%".
    /// </summary>
    static string Reported(string id) { return "achievement " + id + " 100%"; }

    /// <summary>The GameOver screen for the mode, its buttons' slide-in done.</summary>
    static void GameOverScreen(ModeGame mode, ExtensionMode ext, bool win = false, int score = 0, int bonus = 0)
    {
        GameRun.Run("scene Menu");
        // The values are set between the two scene loads, so GameOver finds them when it loads.
        GameStateManager.Score = score; GameStateManager.BonusScore = bonus;
        GameStateManager.GetModeGame = mode; GameStateManager.GetExtensionMode = ext; GameStateManager.IsWin = win;
        GameRun.Run("scene GameOver", "wait 1");
    }

    [Fact]
    public void FirstLostGameOnNgShowsScoreBestBadgeReportsAndTotalsSurviveARestart()
    {
        GameRun.Start();
        Social.Reported.Clear();
        string over = GameRun.Run("wait 14", "scene SambungKata PlayerVSSelf PlayerCasual", "type rung", "key ok", "wait 1",
            "type r", "wait 13", "tap buttonClose", "wait 3", "show");
        Assert.Contains("scene: GameOver", over);
        // The one word played gives a score of 1, which is also the first best, so the new-record
        // badge shows.
        Assert.Contains("scoreText: 1\nbestScoreText: 1\nimgNewScore: [sprite new_record]", over);
        Assert.Contains(Reported("ACHIEVEMENT_ID_01"), Social.Reported);
        Assert.Contains(Reported("ACHIEVEMENT_ID_02"), Social.Reported);
        // Claiming ACHIEVEMENT_ID_01 before the restart lets the last assert check that the claim
        // is read back.
        GameStateManager.ListAchievement.Single(a => a.idGoogle == "ACHIEVEMENT_ID_01").Claim();

        GameRun.Restart();
        var t = Tracker.Instance;
        // Expected after the restart: one play, one game over, which was also with NG, none with
        // Ulang, and one classic play.
        Assert.Equal((1, 1, 1, 0, 1), (t.TotalPlay, t.TotalGameOver, t.TotalGameOverWithNG, t.TotalGameOverWithUlang, t.NPlayKlasik));
        Assert.Contains(new Word("sarung", "", ""), t.AllWords);
        // The claim of the first comes back, and only for it.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_01" }, GameStateManager.ListAchievement.Where(a => a.isClaimPoint).Select(a => a.idGoogle));
    }

    [Fact]
    public void WinCountsTheBonusIntoTheScoreAndIsNoGameOver()
    {
        GameRun.Start();
        GameOverScreen(ModeGame.ModeVSEnemy, ExtensionMode.PlayerCasual, true, 10, 5);
        string shown = GameRun.Run("show");
        Assert.Contains("scoreText: 10\n", shown);
        Assert.Contains("otherValue: KAMU MENANG", shown);
        // Five seconds later the shown score has risen from 10 to 15, the 10 plus the bonus of 5.
        Assert.Contains("scoreText: 15\n", GameRun.Run("wait 5", "show"));
        // The win counts as a play but not as a game over.
        Assert.Equal((1, 0), (Tracker.Instance.TotalPlay, Tracker.Instance.TotalGameOver));
    }

    [Theory]
    [InlineData(ModeGame.PlayerVSSelf, ExtensionMode.PlayerCasual, false, "SambungKata", "menyambung 0 kata dalam mode Klasik")]
    [InlineData(ModeGame.PlayerVSSelf, ExtensionMode.PlayerCombo, false, "SambungKataCombo", "total skor 0 dalam mode Raja Kombo")]
    [InlineData(ModeGame.PlayerVSSelf, ExtensionMode.PlayerSuddenDeath, false, "SambungKataSuddenDeath", "bertahan 0 kata dalam mode Sudden Death")]
    [InlineData(ModeGame.PlayerVSSelf, ExtensionMode.PlayerTimer, false, "SambungKataTimer", "menyambung 0 kata dalam waktu 60 Detik")]
    [InlineData(ModeGame.ModeVSEnemy, ExtensionMode.PlayerCasual, false, "SambungKataBung", "menyambung 0 kata melawan")]
    [InlineData(ModeGame.ModeVSEnemy, ExtensionMode.PlayerCasual, true, "SambungKataBung", "mati langkah di kata ke0")]
    [InlineData(ModeGame.ModeVSOnline, ExtensionMode.PlayerCasual, false, "OnlineWaiting", null)]
    public void ShareTellsTheModeAndRetryReloadsIt(ModeGame mode, ExtensionMode ext, bool win, string scene, string share)
    {
        GameRun.Start();
        GameOverScreen(mode, ext, win);
        // Only the online mode has no rekapButton. Its retry leads to OnlineWaiting, and its share
        // is not tapped.
        Assert.Equal(mode != ModeGame.ModeVSOnline, GameObject.Find("rekapButton") != null);
        if (share != null)
        {
            string said = GameRun.Said("tap shareButton");
            Assert.Contains("[share] Sambung Kata / aku ", said);
            Assert.Contains(share, said);
        }
        GameRun.Run("tap retryButton");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void ButtonsShowThePressedPictureIgnoreClicksWhileSlidingInThenMenuAndUnlockWork()
    {
        GameRun.Start();
        GameStateManager.GetModeGame = ModeGame.PlayerVSSelf;
        GameRun.Run("scene GameOver", "tap menuButton");
        // This tap comes before any wait, while the buttons are still sliding in, so it is ignored
        // and GameOver stays loaded.
        Assert.Equal("GameOver", Application.loadedLevelName);
        var menu = GameObject.Find("menuButton");
        // Sending the mouse messages directly shows the pressed picture _1 on down and _0 on up,
        // even while the buttons slide.
        menu.SendMessage("OnMouseDown");
        Assert.Equal("menuButton_1", menu.GetComponent<SpriteRenderer>().sprite.name);
        menu.SendMessage("OnMouseUp");
        Assert.Equal("menuButton_0", menu.GetComponent<SpriteRenderer>().sprite.name);
        GameRun.Run("wait 1", "tap unlockButton", "tap menuButton");
        Assert.Equal("Menu", Application.loadedLevelName);

        GameRun.Restart();
        GameRun.Run("wait 5");
        // The unlock tapped before the restart is expected to read as NengBunga being true in the
        // new run.
        Assert.True(GameStateManager.NengBunga);
    }

    [Fact]
    public void AWinLeftFromAWordGameEndsARegularRoundWithoutAnError()
    {
        GameRun.Start();
        // Tests of the GameOver screen and the achievement rules, run through GameRun scripts and
        // by setting GameStateManager and Tracker values directly. GameOverScreen loads Menu,
        // fills in the score, mode and win, and then loads GameOver, waiting one second before
        // anything is tapped. The achievement tests set Tracker's writable int properties by
        // reflection, call Check, and read the lines that Social.Reported collected. The restart
        // tests check which totals, words and claims a new run reads back.
        Assert.DoesNotContain("Exception", GameRun.Errors(() => GameOverScreen(ModeGame.ModeRegular, ExtensionMode.PlayerCasual, true)));
        GameRun.Run("tap menuButton", "wait 1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>Every other total far past any target, so only the achievement's own total counts.</summary>
    [Theory]
    [InlineData("ACHIEVEMENT_ID_01", "TotalGameOver", 1)]
    [InlineData("ACHIEVEMENT_ID_02", "TotalGameOverWithNG", 1)]
    [InlineData("ACHIEVEMENT_ID_03", "TotalGameOverWithUlang", 5)]
    [InlineData("ACHIEVEMENT_ID_08", "TotalPlay", 200)]
    [InlineData("ACHIEVEMENT_ID_10", "HiScoreKlasik", 200)]
    [InlineData("ACHIEVEMENT_ID_11", "HiScoreCombo", 1500)]
    [InlineData("ACHIEVEMENT_ID_12", "HiScoreSuddenDeath", 100)]
    [InlineData("ACHIEVEMENT_ID_13", "HiScoreTime", 50)]
    [InlineData("ACHIEVEMENT_ID_14", "HiScoreLawanPemain", 50)]
    [InlineData("ACHIEVEMENT_ID_15", "NPlayKlasik", 50)]
    [InlineData("ACHIEVEMENT_ID_16", "NPlayLawanPemain", 50)]
    [InlineData("ACHIEVEMENT_ID_17", "NPlayLawanBung", 50)]
    [InlineData("ACHIEVEMENT_ID_18", "NPlayCombo", 50)]
    [InlineData("ACHIEVEMENT_ID_19", "NPlayTime", 50)]
    [InlineData("ACHIEVEMENT_ID_20", "NPlaySuddenDeath", 50)]
    [InlineData("ACHIEVEMENT_ID_24", "AllWords", 300)]
    public void AchievementCompletesOnItsOwnTotalAtItsTarget(string id, string total, int target)
    {
        GameRun.Start();
        var ach = GameStateManager.ListAchievement.Single(a => a.idGoogle == id);
        var t = Tracker.Instance;
        var counters = typeof(Tracker).GetProperties().Where(p => p.PropertyType == typeof(int) && p.CanWrite).ToList();
        // Every writable int counter is set to 100000 except the one under test, which is set one
        // below its target. For example, TotalGameOverWithUlang at 4 of 5 must leave
        // ACHIEVEMENT_ID_03 incomplete.
        foreach (var p in counters) p.SetValue(t, p.Name == total ? target - 1 : 100000);
        // AllWords gets 1000 words, or target - 1 when the words themselves are the total under
        // test.
        AddWords(t, total == "AllWords" ? target - 1 : 1000);
        ach.Check();
        Assert.False(ach.isComplete);

        if (total == "AllWords") AddWords(t, target);
        else counters.Single(p => p.Name == total).SetValue(t, target);
        Social.Reported.Clear();
        // Check runs twice, yet Reported must hold one line, so a completed achievement reports
        // only once. Claim must then return its point.
        ach.Check();
        ach.Check();
        Assert.True(ach.isComplete);
        Assert.Equal(new[] { Reported(id) }, Social.Reported);
        Assert.Equal(ach.point, ach.Claim());
    }

    static void AddWords(Tracker t, int count)
    {
        t.AllWords.Clear();
        // Names w0, w1, … keep the added words distinct.
        for (int i = 0; i < count; i++) t.AllWords.Add(new Word("w" + i, "a", "m"));
    }

    /// <summary>
    /// ID_04 needs a win with a score of at most 10, and ID_05 a win with a score of at least 50. A
    /// loss completes neither, whatever the score.
    /// </summary>
    [Theory]
    [InlineData("ACHIEVEMENT_ID_04", true, 10, true)]
    [InlineData("ACHIEVEMENT_ID_04", true, 11, false)]
    [InlineData("ACHIEVEMENT_ID_05", true, 50, true)]
    [InlineData("ACHIEVEMENT_ID_05", true, 49, false)]
    [InlineData("ACHIEVEMENT_ID_04", false, 5, false)]
    public void KOBungNeedsAWinAtOrBelowOrAtOrAboveItsTarget(string id, bool won, int score, bool complete)
    {
        GameRun.Start();
        var ach = GameStateManager.ListAchievement.Single(a => a.idGoogle == id);
        Tracker.Instance.IsWin = won;
        Tracker.Instance.HiScoreWinBung = score;
        ach.Check();
        Assert.Equal(complete, ach.isComplete);
    }

    [Fact]
    public void TrackerKeepsCountersAndWordsWithLineBreaksAcrossARestart()
    {
        GameRun.Start();
        var t = Tracker.Instance;
        t.TotalPlay = 7; t.HiScoreCombo = 1200; t.IsWin = true;
        t.AllWords.Add(new Word("rasa", "sa", "n tanggapan indra\nv merasa \\ mengecap"));
        t.AllWords.Add(new Word("sapu", "pu", "n alat"));
        // Save writes the Tracker before Restart reads it back, with a line break and a backslash
        // in a meaning to test that they survive the round trip.
        t.Save();

        GameRun.Restart();
        t = Tracker.Instance;
        // IsWin comes back false after the restart, although it was true before the save.
        Assert.Equal((7, 1200, false), (t.TotalPlay, t.HiScoreCombo, t.IsWin));
        Assert.Equal(new[] { "rasa|sa|n tanggapan indra\nv merasa \\ mengecap", "sapu|pu|n alat" },
            t.AllWords.Select(w => w.baseWord + "|" + w.lastPiece + "|" + w.meaning));
    }
}
