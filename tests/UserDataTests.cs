/*
 * Checks that best times, play count and mute flag written through UserData and saved come back
 * unchanged after a fresh start.
 */
using UnityEngine;
using Xunit;

public class UserDataTests
{
    [Fact]
    public void BestTimesPlayCountAndMuteRoundTripThroughPlayerPrefsFile()
    {
        TestHost.NewStart();
        TestHost.ClearPrefs();
        // With prefs cleared, an unstored key yields the default.
        Assert.Equal(UserData.HIGH_SCOER_DEFALUT, UserData.GetHighScore(2));
        UserData.HighScoreDict["2"] = 12.345678f;
        UserData.HighScoreDict["10"] = 0.1f;
        UserData.PlayCount = 7;
        UserData.IsMute = true;
        UserData.Save();

        // Restarting forces values to reload from saved data.
        TestHost.NewStart();
        Assert.Equal(12.345678f, UserData.GetHighScore(2));
        Assert.Equal(0.1f, UserData.GetHighScore(10));
        Assert.Equal(7, UserData.PlayCount);
        Assert.True(UserData.IsMute);
    }
}
