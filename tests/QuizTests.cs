using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class QuizTests
{
    static string Picture() { return Regex.Match(GameRun.Run("show"), @"picture: \[sprite (\w+)\]").Groups[1].Value; }

    /// <summary>The button that carries the picture's name (right) or the other one.</summary>
    static string Button(bool right)
    {
        bool leftIsRight = GameObject.Find("btn_left_text").GetComponent<TextMesh>().text == RandomImage.Instance.NameTrue;
        return leftIsRight == right ? "btn_left" : "btn_right";
    }

    [Fact]
    public void RightAnswersScoreAndAWrongOneEndsKeepingTheBest()
    {
        GameRun.Start(1);
        GameRun.Run("scene Quiz");
        for (int i = 1; i <= 3; i++)
        {
            string before = Picture();
            GameRun.Run("tap " + Button(true));
            Assert.NotEqual(before, Picture());
            Assert.Contains("moveMesh: " + i + "\n", GameRun.Run("show"));
        }
        string over = GameRun.Run("tap " + Button(false), "wait 0.5", "show");
        Assert.Contains("scene: GameOver", over);
        Assert.Contains("scoreText: 3\n", over);
        Assert.Contains("bestScoreText: 3\n", over);

        // A later, lower round keeps the stored best.
        GameRun.Restart(2);
        GameRun.Run("scene Quiz");
        Assert.Contains("recordMesh:  3", GameRun.Run("wait 0.1", "show"));
        over = GameRun.Run("tap " + Button(false), "wait 0.5", "show");
        Assert.Contains("scoreText: 0\n", over);
        Assert.Contains("bestScoreText: 3\n", over);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void NamesOnTheButtonsAreTheRightNameAndAWrongOneOfItsCategory()
    {
        GameRun.Start(5);
        GameRun.Run("scene Quiz");
        var names = System.IO.File.ReadAllLines(System.IO.Path.Combine(Resources.Root, "tex", "0_gambar.txt"));
        for (int i = 0; i < 6; i++)
        {
            string[] line = names[int.Parse(Picture().Split('_')[0])].Split(';');
            string right = line[0].Replace("/", "\n"), wrong = GameObject.Find(Button(false) + "_text").GetComponent<TextMesh>().text;
            Assert.Equal(right, GameObject.Find(Button(true) + "_text").GetComponent<TextMesh>().text);
            Assert.NotEqual(right, wrong);
            var category = System.IO.Directory.GetFiles(System.IO.Path.Combine(Resources.Root, "tex"), (int.Parse(line[1]) + 1) + "_*")[0];
            Assert.Contains(wrong.Replace("\n", "/"), System.IO.File.ReadAllLines(category));
            GameRun.Run("tap " + Button(true));
        }
    }

    [Fact]
    public void TheTimeBarRunsOutAndEachRightAnswerRestartsIt()
    {
        GameRun.Start(1);
        GameRun.Run("scene Quiz", "wait 6");
        GameRun.Run("tap " + Button(true));
        // 12 s in, but only 6 since the right answer refilled the 10 s bar.
        Assert.Contains("scene: Quiz", GameRun.Run("wait 6", "show"));
        string over = GameRun.Run("wait 4.5", "show");
        Assert.Contains("scene: GameOver", over);
        Assert.Contains("scoreText: 1\n", over);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }
}
