// The tutorial, the back key and scene flow, ads, the rate-or-quit dialog, the player's
// name, the daily reminder and the sound, through the example's scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests
{
    /// <summary>
    /// Passes the lines to GameRun.Said and returns its text, which the tests search with Contains
    /// and Matches.
    /// </summary>
    static string Said(params string[] lines) { return GameRun.Said(lines); }

    [Fact]
    public void TutorialPagesBySwipeAndDotThenBackToTheGame()
    {
        GameRun.Start();
        // The right swipe moves nothing, and the two left swipes, each followed by a one-second
        // wait, bring page_2 to (0, 0). Its dot shows frame_1 while dot_0 shows frame_0.
        string s = Said("scene Tutorial Game PlayerTimer", "swipe right", "swipe left", "wait 1", "swipe left", "wait 1", "show");
        Assert.Contains("page_2: [sprite tutorial_2] at (0, 0)", s); // no page before the first
        Assert.Contains("dot_2: [sprite frame_1]", s);
        Assert.Contains("dot_0: [sprite frame_0]", s);
        // a swipe while the page still slides is ignored; none after the last page
        s = Said("tap dot_3", "swipe left", "wait 1", "show");
        // Tapping dot_3 jumps straight to page_3, and the left swipe sent at once is dropped, so
        // after the wait page_3 is still the centred one.
        Assert.Contains("page_3: [sprite tutorial_3] at (0, 0)", s);
        // Of these two left swipes, the first reaches page_4 and the second has no page to go to,
        // so page_4 stays centred with its dot marked.
        s = Said("swipe left", "wait 1", "swipe left", "wait 1", "show");
        Assert.Contains("page_4: [sprite tutorial_4] at (0, 0)", s);
        Assert.Contains("dot_4: [sprite frame_1]", s);
        Said("tap backButton", "wait 0.1");
        // The back button leads to the game scene that matches the Game PlayerTimer arguments
        // given when the tutorial was loaded.
        Assert.Equal("SambungKataTimer", Application.loadedLevelName);
    }

    /// <summary>
    /// Each row loads a scene, presses back and reads the scene a tenth of a second later. From
    /// Menu, back opens the rating dialog instead, so Menu stays loaded.
    /// </summary>
    [Theory]
    [InlineData("Tutorial", "Menu")]
    [InlineData("Tutorial Game PlayerCombo", "SambungKataCombo")]
    [InlineData("Tutorial Online", "OnlineWaiting")]
    [InlineData("Leaderboard", "Menu")]
    [InlineData("OnlineWaiting", "Menu")]
    [InlineData("GameOver", "Menu")]
    [InlineData("Menu", "Menu")]
    public void BackKeyRoutes(string scene, string to)
    {
        GameRun.Start();
        Said("scene " + scene, "wait 0.1", "back", "wait 0.1");
        Assert.Equal(to, Application.loadedLevelName);
    }

    [Fact]
    public void BackDoesNothingInAnOfflineGameAndLeavesGameOverThroughSetDataToMenu()
    {
        GameRun.Start();
        // The offline casual game hides the banner and starts the game music when it loads.
        string s = Said("wait 14", "scene SambungKata PlayerVSSelf PlayerCasual", "back", "wait 0.1");
        Assert.Contains("[ads] banner hidden", s);
        Assert.Contains("[audio] music game", s);
        Assert.Equal("SambungKata", Application.loadedLevelName); // back does nothing in an offline game
        s = Said("scene GameOver", "wait 0.1");
        Time.timeScale = 0.5f; // as a paused game leaves it; SetData restores it on the way out
        s += Said("back", "wait 0.1");
        // A single back from GameOver brings the game-over sound, the menu music and the daily
        // reminder, and sets timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[audio] sound gameover", s);
        Assert.Contains("[audio] music menu", s);
        Assert.Contains("[notify] daily: Bung Kata - Main lagi yuk?!", s);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BackInAnOnlineGameGoesToTheWaitingRoomWithMenuMusic()
    {
        GameRun.Start(2);
        GooglePlayGames.TurnBasedStandIn.Dir = Path.Combine(Path.GetTempPath(), "sk-flow-" + Guid.NewGuid().ToString("N"));
        GooglePlayGames.TurnBasedStandIn.Player = "Ani";
        Said("wait 16", "invite Budi");
        GooglePlayGames.TurnBasedStandIn.Player = "Budi";
        // With Player switched to Budi, tapping okInvite accepts Ani's invite and opens the online
        // game.
        Said("wait 1", "tap okInvite", "wait 1");
        Assert.Equal("SambungKataOnline", Application.loadedLevelName);
        Assert.Contains("[audio] music menu", Said("back", "wait 0.1"));
        Assert.Equal("OnlineWaiting", Application.loadedLevelName);
    }

    [Fact]
    public void BannerOnMenuAndGameOverInterstitialEveryThirdGameOver()
    {
        GameRun.Start();
        string s = Said("scene Menu", "scene Tutorial", "scene GameOver");
        Assert.Matches(new System.Text.RegularExpressions.Regex("banner loaded.*banner shown.*banner hidden.*banner shown",
            System.Text.RegularExpressions.RegexOptions.Singleline), s);
        Assert.DoesNotContain("interstitial", s);
        // The GameOver above is the first, so the loop covers game overs 2 to 6, and an
        // interstitial must load and show only at 3 and 6.
        for (int over = 2; over <= 6; over++)
        {
            s = Said("scene GameOver", "wait 0.1");
            bool third = over % 3 == 0;
            Assert.Equal(third, s.Contains("[ads] interstitial loaded"));
            Assert.Equal(third, s.Contains("[ads] interstitial shown"));
        }
    }

    [Theory]
    [InlineData("No")]
    [InlineData("Yes")]
    public void BackOnMenuAsksForARatingNoQuitsYesOpensTheStore(string answer)
    {
        GameRun.Start();
        string s = Said("scene Menu", "back", "answer " + answer);
        Assert.Contains("[dialog] Rate this game", s);
        // Only No sets QuitRequested. Yes opens the store page for the bundle and saves 1 under
        // okelah, after which a restarted run shows no dialog on back.
        Assert.Equal(answer == "No", Engine.QuitRequested);
        if (answer == "No") return;
        Assert.Contains("[store] market://details?id=" + GameStateManager.ManifestData.bundleId, s);
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("okelah"));
        GameRun.Restart();
        Assert.DoesNotContain("[dialog]", Said("scene Menu", "back"));
        // another version's first start clears the flag, so the dialog comes again
        EncryptedPlayerPrefs.SetInt("garuru", 7);
        GameRun.Restart();
        Assert.Contains("[dialog] Rate this game", Said("scene Menu", "back"));
    }

    [Theory]
    [InlineData("prompt Sari", "Sari")]
    [InlineData("prompt cancel", "playerAndro")]
    public void NamePromptAnswerIsSavedAndShownNextTime(string answer, string name)
    {
        GameRun.Start();
        Assert.Contains("[prompt] Input Name", Said("scene Menu", "tap nameButton"));
        Said(answer);
        Assert.Equal(name, EncryptedPlayerPrefs.GetString("namethunder"));
        GameRun.Restart();
        // The name, whether typed or the playerAndro default left by cancel, is read back after a
        // restart and shown in the menu's text.
        Assert.Contains("text: " + name, Said("scene Menu", "wait 0.1", "show"));
    }

    [Fact]
    public void TypedNameIsSavedAndThenBlocksTheNativePrompt()
    {
        GameRun.Start();
        string s = Said("scene Menu", "tap textField", "key clear", "type Kurniawan Saputra", "key ok", "show");
        Assert.Contains("[keyboard] open: name?", s);
        Assert.Contains("text: Kurniawan Sap\n", s); // shown cut to 13 characters
        Assert.Equal("Kurniawan Saputra", EncryptedPlayerPrefs.GetString("namethunder"));
        // Once a name has been typed and saved, tapping nameButton opens no native prompt.
        Assert.DoesNotContain("[prompt]", Said("tap nameButton"));
    }
}
