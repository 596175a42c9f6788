using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ExampleRunTests
{
    [Fact]
    public void ExampleRunClearsStageOneAndSharesTheBestTime()
    {
        TestHost.Boot();
        var best = Program.PlayOneRun();

        Assert.True(CacheData.Entity.IsClear);
        Assert.Matches(@"^\d\d:\d\d\.\d\d$", best);
        Assert.Equal(best, StringUtility.TimeToText(UserData.GetHighScore(1)));
        Assert.True(UserData.GetHighScore(1) < 3599.59f);
        var tweet = AndroidJavaObject.Calls.Find(call => call.Method == "launchTwitterWithMessage");
        Assert.StartsWith("【ステージ1】\nカツラのセッティング完了！！", (string)tweet.Args[0]);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.Empty(Player.Exceptions);
    }
}
