// The online match through the games-service stand-in. One engine plays both sides: the
// stand-in's player is switched between Ani and Budi, and each turn reaches the other side through
// the match folder and GooglePlay's popups, as with two running copies.
using System;
using System.IO;
using System.Linq;
using System.Text;
using GooglePlayGames;
using Xunit;

public class OnlineTests
{
    string dir;

    static string As(string player, params string[] lines)
    {
        TurnBasedStandIn.Player = player;
        return GameRun.Said(lines);
    }

    string Match(string key)
    {
        var line = File.ReadAllLines(Directory.GetFiles(dir, "*.match").Single()).Single(l => l.StartsWith(key + "="));
        return line.Substring(key.Length + 1);
    }

    string Payload() { return Encoding.UTF8.GetString(Convert.FromBase64String(Match("data"))); }

    /// <summary>A new user Ani, in the Menu, invites Budi (a fresh match folder).</summary>
    void Invite()
    {
        GameRun.Start(2);
        dir = Path.Combine(Path.GetTempPath(), "sk-online-" + Guid.NewGuid().ToString("N"));
        TurnBasedStandIn.Dir = dir;
        As("Ani", "wait 16", "invite Budi");
    }

    /// <summary>Budi accepts, gets "ular" and plays "larang"; Ani takes the match.</summary>
    string Opening()
    {
        Invite();
        string s = As("Budi", "wait 1", "show");
        Assert.Contains("titleInvite: Tantangan dari\nnamaText: Ani\n", s);
        s = As("Budi", "tap okInvite", "wait 1", "show");
        Assert.Contains("scene: SambungKataOnline", s);
        Assert.Contains("label: Giliran Budi", s); // signed in: the name and the blank picture
        Assert.Contains("ppImg: [sprite avatar]", s);
        Assert.Contains("currentText: ular\n", s);
        As("Budi", "type ang", "key ok", "wait 3");
        Assert.Equal("Ani", Match("turn"));
        s = As("Ani", "wait 1", "show");
        Assert.Contains("titleMatch: Giliranmu melawan\nnamaText: Budi\n", s);
        return As("Ani", "tap okMatch", "wait 4", "show");
    }

    [Fact]
    public void TurnsCarryTheWordsAndScoresAndARepeatIsCaught()
    {
        string s = Opening();
        string[] sent = Payload().Split(';');
        Assert.Equal(new[] { "u", "lar", "ang", "12898001", "12898000" }, sent.Take(5));
        Assert.Equal(2, sent[5].Split('-').Length); // ular, larang
        Assert.Contains("textMain: ula\n", s);
        Assert.Contains("currentText: larang\n", s);
        Assert.Contains("scoreValue: 0\n", s);
        Assert.Contains("label: Giliran Ani", s);

        As("Ani", "type ka", "key ok", "wait 3");
        Assert.Equal("ula;rang;ka;12898001;12898001", string.Join(";", Payload().Split(';').Take(5)));
        s = As("Budi", "wait 1", "tap okMatch", "wait 4", "show");
        Assert.Contains("currentText: rangka\n", s);
        Assert.Contains("scoreValue: 1\n", s);
        As("Budi", "type rang", "key ok", "wait 3");

        // Ani's earlier word comes back from the ids of Budi's turn
        s = As("Ani", "wait 1", "tap okMatch", "wait 4", "show");
        Assert.Contains("currentText: karang\n", s);
        Assert.Contains("scoreValue: 1\n", s);
        s = As("Ani", "type ka", "key ok", "wait 0.2", "show");
        Assert.Contains("notifText: Mengulang Kata rangka", s);
        Assert.Equal("Ani", Match("turn")); // nothing sent
    }

    [Fact]
    public void TheSideOutOfTimeLosesAndTheOtherWins()
    {
        Opening();
        string s = As("Ani", "wait 13", "show", "tap shareButton");
        Assert.Contains("[games] match lost to Budi", s);
        Assert.Contains("scene: GameOver", s);
        Assert.Contains("mascot: [sprite mascot_2]", s);
        Assert.Contains("[share] Sambung Kata / aku dikalahkan Budi di kata ke0 ", s);
        Assert.Equal("Complete", Match("status"));

        // this engine shows Ani's GameOver, where no GooglePlay listens: Budi's copy would be in the
        // match or the Menu
        s = As("Budi", "scene Menu", "wait 1", "tap okMatch", "wait 1.5", "show");
        Assert.Contains("notifText: Musuh Mati Langkah", s);
        s = As("Budi", "wait 2.5", "show", "tap shareButton");
        Assert.Contains("mascot: [sprite mascot_3]", s);
        Assert.Contains("otherValue: KAMU MENANG", s);
        Assert.Contains("[share] Sambung Kata / aku berhasil mengalahkan Ani di kata ke1 ", s);
    }

    [Fact]
    public void ARejectedInvitationCancelsTheMatch()
    {
        Invite();
        As("Budi", "wait 1", "tap rejectInvite", "wait 1");
        Assert.Equal("Cancelled", Match("status"));
        string s = As("Ani", "wait 1", "show");
        Assert.Equal("Menu", UnityEngine.Application.loadedLevelName);
        Assert.DoesNotContain("namaText", s);
    }
}
