/*
 * Plays one full run from a fresh boot through Program.PlayOneRun. It then checks what the run
 * leaves behind: the ad updates around the title's help, a cleared stage 1, a best time saved as
 * stage 1's high score and shown as mm:ss.ff, the share message, and a return to Title with no
 * exceptions.
 */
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

        // The title's help opened (its ad) and closed (the title's ad again) before the start.
        Assert.Equal("1000,0,3", string.Join(",", AndroidJavaObject.Calls.FindAll(call => call.Method == "updateAd").GetRange(1, 3).ConvertAll(call => call.Args[0])));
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
