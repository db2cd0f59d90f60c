using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class LeaderboardTests : IDisposable
{
    public void Dispose() { WWW.Proxy = GameRun.NoServer; }

    /// <summary>Runs the score server in-process on a free port with that data, and points WWW at it
    /// (with run = false the port is left without a server, as when it is stopped).</summary>
    static void Serve(string data = "[]", bool run = true)
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        WWW.Proxy = "http://127.0.0.1:" + port;
        if (!run) return;
        var file = Path.GetTempFileName();
        File.WriteAllText(file, data);
        var main = Assembly.Load("ScoreServer").EntryPoint;
        new Thread(() => main.Invoke(null, new object[] { new[] { "--port", port.ToString(), "--data", file } })) { IsBackground = true }.Start();
        for (int i = 0; i < 100; i++)
            try { new TcpClient("127.0.0.1", port).Dispose(); return; } catch (SocketException) { Thread.Sleep(20); }
    }

    static string[] Col(string show, string name)
    {
        return show.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();
    }

    [Fact]
    public void JsonParsesAndBuildsTheServersMessages()
    {
        var node = JSONNode.Parse(" {\"status\": true, \"data\": [ {\"username\":\"a\\\"b\\\\c\\n\\u00e9/\", \"score\":\"-125\", \"n\": 2.5e1}, [] ], \"e\":{}}");
        Assert.True(node["status"].AsBool);
        JSONArray data = node["data"].AsArray;
        Assert.Equal(2, data.Count);
        Assert.Equal("a\"b\\c\né/", data[0]["username"].Value);
        Assert.Equal(-125, data[0]["score"].AsInt);
        Assert.Equal(25f, data[0]["n"].AsFloat);
        Assert.Equal(0, data[1].Count);
        Assert.Null(data[2]);
        // A missing key reads empty, also deeper down, and becomes a real array once used as one.
        Assert.Equal("", node["nope"].Value);
        Assert.Equal(0, node["nope"]["deeper"].AsInt);
        Assert.False(node["nope"].AsBool);
        Assert.Equal(3, node.Count);
        node["list"].AsArray.Add(null, "x");
        Assert.Equal("x", node["list"][0].Value);
        // Round trip: the text written parses back to the same values.
        string text = node.ToString();
        var again = JSONNode.Parse(text);
        Assert.Equal(text, again.ToString());
        Assert.Equal("a\"b\\c\né/", again["data"][0]["username"].Value);
        // The push message as LeaderBoard builds it.
        var msg = JSON.Parse("{}");
        msg.Add("username", "Adé \"x\"\t");
        msg.Add("score", "45");
        Assert.Equal("{\"username\":\"Adé \\\"x\\\"\\t\", \"score\":\"45\"}", msg.ToString());
        Assert.Equal("Adé \"x\"\t", JSON.Parse(msg.ToString())["username"].Value);
        Assert.ThrowsAny<Exception>(() => JSONNode.Parse("{\"a\":}"));
        Assert.ThrowsAny<Exception>(() => JSONNode.Parse("[\"open"));
    }

    [Fact]
    public void PushedScoresShowBestFirstUnderTheirBoardAndPeriod()
    {
        string Old(string user, string score, int days) =>
            "{\"Board\":\"76\",\"Username\":\"" + user + "\",\"Score\":\"" + score + "\",\"Time\":\"" + DateTime.UtcNow.AddDays(-days).ToString("o") + "\"}";
        Serve("[" + Old("lama", "990", 3) + "," + Old("kuno", "980", 30) + "]");
        GameRun.Start();
        EncryptedPlayerPrefs.SetString("namethunder", "Adé");
        GameRun.Run("scene Leaderboard");
        for (int i = 1; i <= 11; i++) LeaderBoard.instance.SendDataID("p" + i, i, 0);
        LeaderBoard.instance.SendDataID("Adé", 0.5f, 0);
        LeaderBoard.instance.SendDataID("Adé", 7, 1);
        LeaderBoard.instance.SendDataID("bung", 9, 1);

        string daily = GameRun.Run("wait 0.1", "tap btn_sendiri", "wait 1.1", "show");
        Assert.Contains("text_header: MAIN SENDIRI - KLASIK", daily);
        Assert.Contains("text_subtitle: DAILY", daily);
        // Ten best, then the player's own row below them, marked.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "#" + i).Append(">#12"), Col(daily, "count"));
        Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => "p" + i).Append("Adé"), Col(daily, "name"));
        Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => i.ToString()).Append("0.5"), Col(daily, "score"));
        Assert.Single(Col(daily, "ribbon"));

        string weekly = GameRun.Run("tap btn_week", "show");
        Assert.Contains("text_subtitle: WEEKLY", weekly);
        Assert.Equal(new[] { "lama", "p11", "p10" }, Col(weekly, "name").Take(3));
        Assert.DoesNotContain("kuno", weekly);
        string all = GameRun.Run("tap btn_all", "show");
        Assert.Equal(new[] { "99", "98", "11" }, Col(all, "score").Take(3));

        string bung = GameRun.Run("tap btn_bung", "wait 1.1", "show");
        Assert.Contains("text_header: LAWAN BUNG KATA", bung);
        Assert.Equal(new[] { "bung", "Adé" }, Col(bung, "name"));
        Assert.Equal(new[] { "#1", ">#2" }, Col(bung, "count"));
    }

    [Fact]
    public void ArrivingScoresKeepTheShownTabAndOnlyTheLeaderboardDrawsThem()
    {
        Serve("[{\"Board\":\"77\",\"Username\":\"sari\",\"Score\":\"40\",\"Time\":\"" + DateTime.UtcNow.ToString("o") + "\"}]");
        GameRun.Start();
        string week = GameRun.Run("scene Leaderboard", "tap btn_week", "wait 1.1", "show");
        Assert.Contains("text_subtitle: WEEKLY", week);
        string combo = GameRun.Run("tap btn_combo", "wait 1.1", "show");
        Assert.Contains("text_subtitle: WEEKLY", combo);
        Assert.Equal(new[] { "sari" }, Col(combo, "name"));

        string errors = GameRun.Errors(() => { GameRun.Run("scene Quiz"); LeaderBoard.instance.GetData(); GameRun.Run("wait 0.5"); });
        Assert.DoesNotContain("Exception", errors);
        Assert.NotNull(LeaderBoard.instance.scoresDaily);
    }

    [Theory]
    [InlineData(true)]  // the board is empty
    [InlineData(false)] // the server is stopped: nothing is got, the push fails quietly
    public void NothingToShowSaysNoResult(bool serverRunning)
    {
        Serve(run: serverRunning);
        GameRun.Start();
        string show = GameRun.Run("scene Leaderboard", "show");
        Assert.Contains("scene: Leaderboard", show);
        Assert.Contains("status: getting data", show);
        LeaderBoard.instance.SendDataID("budi", 3, 2);
        show = GameRun.Run("wait 1.1", "show");
        Assert.Contains("status: No Result", show);
        Assert.Empty(Col(show, "count"));
        Assert.Equal(serverRunning, LeaderBoard.instance.scoresDaily != null);
    }
}
