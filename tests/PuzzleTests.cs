using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    /// <summary>Tile number -> grid slot (row-major from the bottom-left), read from `show`.</summary>
    static Dictionary<int, int> Tiles(int dim)
    {
        float w = 600f / dim / 100f;
        var tiles = new Dictionary<int, int>();
        foreach (Match m in Regex.Matches(GameRun.Run("wait 0.6", "show"), @"image-(\d+): \[sprite \w+\] at \((-?[\d.]+), (-?[\d.]+)\)"))
        {
            int col = (int)System.Math.Round((float.Parse(m.Groups[2].Value) + w * dim / 2) / w);
            int row = (int)System.Math.Round((float.Parse(m.Groups[3].Value) + w * dim / 2) / w);
            tiles[int.Parse(m.Groups[1].Value)] = row * dim + col;
        }
        return tiles;
    }

    static int Gap(Dictionary<int, int> tiles, int dim) { return Enumerable.Range(0, dim * dim).Except(tiles.Values).Single(); }

    [Fact]
    public void SolvingTheGridWinsAndStoresTheLevel()
    {
        GameRun.Start(1);
        GameRun.Run("scene Puzzle 0 2");
        Assert.False(Tiles(2).All(t => t.Key == t.Value));
        string won = GameRun.Run("swipe right", "swipe down", "swipe left", "wait 4", "show");
        Assert.Contains("winText: level1", won);
        Assert.Contains("panelWin: [sprite panel_win] at (0, 0.2)", won);
        Assert.Contains("blackPanel:", won);
        Assert.Equal(1, PlayerPrefs.GetInt("DataLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel-0"));
        Assert.True(PlayerPrefs.HasKey("HighScore-0-ModeRegular"));
        string next = GameRun.Run("tap btnNext", "wait 1", "show");
        Assert.Contains("scene: Puzzle", next);
        Assert.Contains("[sprite level2]", next);
        Assert.DoesNotContain("winText", next);
    }

    [Fact]
    public void TheRecordIsTheFastestSolveInSeconds()
    {
        GameRun.Start(1);
        foreach (var (wait, record) in new[] { (5, 5), (2, 2), (4, 2) })
        {
            GameRun.Restart(1);
            GameRun.Run("scene Puzzle 0 2", "wait " + wait, "swipe right", "swipe down", "swipe left", "wait 1");
            Assert.Equal(record, PlayerPrefs.GetInt("HighScore-0-ModeRegular"));
        }
    }

    [Fact]
    public void SwipesMoveTheTileBesideTheGapAndStopAtTheEdges()
    {
        GameRun.Start(3);
        GameRun.Run("scene Puzzle 1 3");
        var tiles = Tiles(3);
        int moves = 0, refused = 0;
        // Three of a kind in a row always drive the gap into an edge of the 3x3 grid.
        foreach (var dir in "left left left down down down right right right up up up left down".Split(' '))
        {
            int gap = Gap(tiles, 3), col = gap % 3, row = gap / 3;
            // A swipe moves the tile on the far side of the gap into it: left takes the tile right of the gap.
            int from = dir == "left" ? (col < 2 ? gap + 1 : -1) : dir == "right" ? (col > 0 ? gap - 1 : -1)
                     : dir == "down" ? (row < 2 ? gap + 3 : -1) : (row > 0 ? gap - 3 : -1);
            GameRun.Run("swipe " + dir);
            var after = Tiles(3);
            if (from < 0) { refused++; Assert.Equal(tiles, after); }
            else
            {
                moves++;
                int tile = tiles.Single(t => t.Value == from).Key;
                tiles[tile] = gap;
                Assert.Equal(tiles, after);
            }
            Assert.Contains("moveMesh: " + moves + "\n", GameRun.Run("show"));
        }
        Assert.True(refused >= 4);
    }

    [Fact]
    public void TheWinComesOnlyWhenEveryTileIsBackInPlace()
    {
        GameRun.Start(4);
        GameRun.Run("scene Puzzle 0 2");
        // Driving the gap round the 2x2 ring passes through every reachable layout.
        var ring = new[] { "up", "right", "down", "left" };
        bool won = false;
        for (int i = 0; i < 16 && !won; i++)
        {
            GameRun.Run("swipe " + ring[i % 4]);
            var tiles = Tiles(2);
            bool inPlace = tiles.All(t => t.Key == t.Value);
            won = GameRun.Run("show").Contains("winText: level1");
            Assert.Equal(inPlace, won);
        }
        Assert.True(won);
        var before = Tiles(2);
        GameRun.Run("swipe up", "swipe right");
        Assert.Equal(before, Tiles(2));
    }
}
