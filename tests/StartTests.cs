using Xunit;

public class StartTests
{
    [Fact]
    public void SplashGoesThroughLoadingToMenu()
    {
        GameRun.Start();
        Assert.Contains("scene: Splash", GameRun.Run("show"));
        string loading = GameRun.Run("wait 4", "show");
        Assert.Contains("scene: Loading", loading);
        Assert.Contains("title: ", loading);
        Assert.Contains("tips: ", loading);
        Assert.Contains("scene: Menu", GameRun.Run("wait 12", "show"));
        Assert.True(GameStateManager.IsLoaded);
        Assert.Equal(26, GameStateManager.DataListWord.Count);
    }
}
