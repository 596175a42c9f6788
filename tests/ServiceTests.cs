/*
 * Checks the sound, ad, ranking, sharing and analytics services by the calls they send to the
 * native plug-in, which Sent joins into one comparable string. Each test boots the example's
 * scenes and lets them run. It then calls a manager directly or moves between scenes, and compares
 * the exact call sequence or AudioSource state. Sent also clears the recorded calls, so each
 * assertion sees only what happened since the previous read. Tests often call it once just to
 * discard boot traffic.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    // The plug-in calls since the last read, as "method(args)" joined by ';'.
    static string Sent()
    {
        // Arguments are joined in their default string form, so 5 and "5" look alike; no calls
        // give the empty string.
        var sent = string.Join(";", AndroidJavaObject.Calls.Select(c => c.Method + "(" + string.Join(",", c.Args) + ")"));
        AndroidJavaObject.Calls.Clear();
        return sent;
    }

    // Boots the example's build list as a new start with empty prefs and runs it for a while.
    static void Boot(float seconds)
    {
        TestHost.Boot();
        Player.RunSeconds(seconds);
    }

    static void Move(string scene)
    {
        SceneNavigator.Instance.MoveSceneFade(scene);
        Player.RunSeconds(1);
    }

    static AudioSource Bgm => BGMManager.Instance.GetComponent<AudioSource>();

    /// <summary>
    /// The SE manager's first AudioSource is skipped; the remaining sources form the 30-source pool
    /// that PlaySE fills.
    /// </summary>
    static AudioSource[] Ses => SEManager.Instance.GetComponents<AudioSource>().Skip(1).ToArray();

    static void Click(string name) => GameObject.Find(name).GetComponent<Button>().OnPointerClick(new PointerEventData());

    [Fact]
    public void BgmPlaysByNameFadesToQueuedTrackPausesAndFollowsScenes()
    {
        // After boot the Title BGM loops at volume 0.25. Requesting the playing track keeps its
        // position. An empty or unknown name logs one warning each and leaves the track playing.
        Boot(0.5f);
        var bgm = BGMManager.Instance;
        var src = Bgm;
        Assert.Equal(("BGM_Title", true, true, 0.25f), (src.clip.name, src.isPlaying, src.loop, src.volume));
        var time = src.time;
        bgm.PlayBGM("BGM_Title");
        bgm.PlayBGM("");
        bgm.PlayBGM("BGM_None");
        Assert.Equal((time, "BGM_Title"), (src.time, src.clip.name));
        Assert.Equal(2, Debug.Logs.Count(l => l.StartsWith("Warning:")));
        // Asking again for the playing track cancels a fade and its queued track.
        bgm.FadeOutBGM("BGM_Result");
        Player.RunFrames(1);
        bgm.PlayBGM("BGM_Title");
        Player.RunSeconds(0.3f);
        Assert.Equal(("BGM_Title", true, 0.25f), (src.clip.name, src.isPlaying, src.volume));

        // A fade lowers the volume from the next frame and within 0.3 s switches to the queued
        // track at the full 0.25. FadeOutBGM() without a name stops playback with the volume
        // restored for the next play.
        bgm.FadeOutBGM("BGM_Result");
        Player.RunFrames(1);
        Assert.True(src.volume < 0.25f && src.isPlaying && src.clip.name == "BGM_Title");
        Player.RunSeconds(0.3f);
        Assert.Equal(("BGM_Result", true, 0.25f), (src.clip.name, src.isPlaying, src.volume));
        bgm.FadeOutBGM();
        Player.RunSeconds(0.3f);
        Assert.Equal((false, 0.25f), (src.isPlaying, src.volume));

        bgm.PlayBGM("BGM_InGame");
        Player.RunSeconds(0.2f);
        // Pause holds the playback position until Resume, while StopBGM stops outright.
        bgm.Pause();
        time = src.time;
        Player.RunSeconds(0.5f);
        Assert.Equal((false, time), (src.isPlaying, src.time));
        bgm.Resume();
        Assert.True(src.isPlaying);
        bgm.StopBGM();
        Assert.False(src.isPlaying);
        bgm.PlayBGM("BGM_InGame");
        // With loop off at pitch 2, the clip is still playing at 0.4 s and has ended by 0.6 s, and
        // the pitch stays set.
        bgm.ChangeLoop(false);
        bgm.ChangePitch(2f);
        Player.RunSeconds(0.4f);
        Assert.True(src.isPlaying);
        Player.RunSeconds(0.2f);
        Assert.Equal((false, 2f), (src.isPlaying, src.pitch));

        // Loop is switched back on before moving. Each scene picks its track: Game the in-game
        // BGM, Result its own, LevelSelect the title BGM.
        bgm.ChangeLoop(true);
        Move("Game");
        Assert.Equal(("BGM_InGame", true), (src.clip.name, src.isPlaying));
        Move("Result");
        Assert.Equal("BGM_Result", src.clip.name);
        Move("LevelSelect");
        Assert.Equal("BGM_Title", src.clip.name);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void SePlaysOnFirstIdleSourceLaterInScaledTimeDropsWhenAllBusyAndStopsByName()
    {
        // PlaySE takes name, delay, pitch and volume, with pitch and volume defaulting to 1. Each
        // call takes the first idle source, so the two clips land in src[0] and src[1]. StopSE
        // stops only the sources playing that name.
        Boot(0.5f);
        var se = SEManager.Instance;
        var src = Ses;
        Assert.Equal(30, src.Length);
        se.PlaySE("SE_Fall", 0, 1.5f, 0.5f);
        se.PlaySE("SE_Clear");
        Assert.Equal(("SE_Fall", true, 1.5f, 0.5f), (src[0].clip.name, src[0].isPlaying, src[0].pitch, src[0].volume));
        Assert.Equal(("SE_Clear", true, 1f, 1f), (src[1].clip.name, src[1].isPlaying, src[1].pitch, src[1].volume));
        se.StopSE("SE_Fall");
        Assert.Equal((false, true), (src[0].isPlaying, src[1].isPlaying));
        Player.RunSeconds(0.2f);

        // The 0.5 s delay runs in scaled time: a second at time scale 0 adds nothing, so the clip
        // is silent 0.45 s after resuming and plays in the first idle source by 0.55 s.
        Time.timeScale = 0;
        se.PlaySE("SE_GameOver", 0.5f);
        Player.RunSeconds(1f);
        Time.timeScale = 1;
        Player.RunSeconds(0.45f);
        Assert.DoesNotContain(src, s => s.isPlaying);
        Player.RunSeconds(0.1f);
        Assert.Equal(("SE_GameOver", true), (src[0].clip.name, src[0].isPlaying));
        Player.RunSeconds(0.2f);

        // Thirty SE_Fall calls fill every source, and the extra SE_Clear is dropped rather than
        // replacing one of them.
        for(var i = 0; i < 30; i++)
        {
            se.PlaySE("SE_Fall");
        }
        se.PlaySE("SE_Clear");
        Assert.All(src, s => Assert.Equal(("SE_Fall", true), (s.clip.name, s.isPlaying)));
    }

    [Fact]
    public void MuteStopsBgmAndSilencesSeUnmuteReplaysLastRequestedBgm()
    {
        Boot(0.5f);
        // Muting stops the current BGM at once. SE and BGM requests made while muted play nothing,
        // but the last BGM name is kept and starts on unmute.
        UserData.IsMute = true;
        Assert.False(Bgm.isPlaying);
        SEManager.Instance.PlaySE("SE_Fall");
        BGMManager.Instance.PlayBGM("BGM_Result");
        Assert.DoesNotContain(Ses, s => s.isPlaying);
        Assert.False(Bgm.isPlaying);
        UserData.IsMute = false;
        Assert.Equal(("BGM_Result", true), (Bgm.clip.name, Bgm.isPlaying));
    }

    [Fact]
    public void AdsNumberScenesSplashOnlyWhereAllowedAndMovieAdCallsBack()
    {
        // Booting into Title sends updateAd(0). Scene numbers are LevelSelect 1, Result 4 and an
        // unknown name 0, each followed by a splash request; Game 3 and Load 2 send no splash.
        Boot(0.01f);
        Assert.Equal("updateAd(0)", Sent());
        var ad = AdManager.Instance;
        ad.UpdateAdWithScene("LevelSelect");
        ad.UpdateAdWithScene("Result");
        ad.UpdateAdWithScene("Nowhere");
        ad.UpdateAdWithScene("Game");
        ad.UpdateAdWithScene("Load");
        Assert.Equal("updateAd(1);showSplashAd(1,0);updateAd(4);showSplashAd(4,0);updateAd(0);showSplashAd(0,0);updateAd(3);updateAd(2)", Sent());
        // Title help sends 1000 and pausing sends 10000; unpausing sends the game's 3 again.
        ad.UpdateAdWithTitleHelp();
        ad.UpdateAdWithPause(true);
        ad.UpdateAdWithPause(false);
        ad.ShowWallAd();
        Assert.Equal("updateAd(1000);updateAd(10000);updateAd(3);showWallAd()", Sent());

        // Reached through navigation, Result also reports PLAY_COUNT:1, and its splash request
        // carries 1 as the second argument instead of 0.
        Move("LevelSelect");
        Assert.Equal("updateAd(1)", Sent());
        Move("Result");
        Assert.Equal("reportToFlurry(PLAY_COUNT:1);updateAd(4);showSplashAd(4,1)", Sent());

        var native = GameObject.Find("NativeManager");
        bool? answer = null;
        // PreparedMovieAd marks the ad ready. Showing it sends showMovieAd() and stops the BGM,
        // and the callback waits for FinishedPlayingMovieAd, whose "true" or "false" it receives.
        // After "true" the ready flag is cleared.
        native.SendMessage("PreparedMovieAd", "");
        Assert.True(ad.IsPreparedMovieAd && Bgm.isPlaying);
        ad.ShowMovieAd(ok => answer = ok);
        Assert.Equal(("showMovieAd()", false, (bool?)null), (Sent(), Bgm.isPlaying, answer));
        native.SendMessage("FinishedPlayingMovieAd", "true");
        Assert.Equal(((bool?)true, false), (answer, ad.IsPreparedMovieAd));
        ad.ShowMovieAd(ok => answer = ok);
        native.SendMessage("FinishedPlayingMovieAd", "false");
        Assert.False(answer);
    }

    [Fact]
    public void RankingShowsLeaderBoardWithAdAndReportsTruncatedScores()
    {
        Boot(0.01f);
        Sent();
        var ranking = RankingManager.Instance;
        // Opening the leaderboard also requests the optional rank ad.
        ranking.ShowLeaderBoard();
        Assert.Equal("showLeaderBoard(0);showOptionalAdRank()", Sent());
        // Without a board number the score goes to board 1. Fractional values become whole numbers
        // before sending: 1.2345 as float or decimal gives 1230, and 5.67 on board 2 gives 50.
        ranking.ReportScore(2, 5);
        ranking.ReportScore(77);
        ranking.ReportScore(2, 5.67f);
        ranking.ReportScore(1.2345f);
        ranking.ReportScore(1.2345m);
        Assert.Equal("reportScore(2,5);reportScore(1,77);reportScore(2,50);reportScore(1,1230);reportScore(1,1230)", Sent());
    }

    [Fact]
    public void TweetButtonSharesTitleClearOrMissTextWithTagAndAndroidStoreUrl()
    {
        Boot(0.01f);
        var setting = UnityProjectSetting.Entity;
        // Every shared message ends with a newline, the settings tag, another newline and the
        // Android store address.
        var tail = "\n" + setting.Tag + "\nhttps://store.example/android-app)";
        Sent();
        Click("TweetButton");
        Assert.Equal("launchTwitterWithMessage(" + setting.ShareFormatDict[ShareLocation.Title] + tail, Sent());

        // On Result the format follows the cache: a clear fills the Clear format with stage 5's
        // name text, and a miss fills the Miss format with the stage number 3.
        Move("Result");
        Sent();
        CacheData.Entity.StageNo = 5;
        CacheData.Entity.IsClear = true;
        Click("TweetButton");
        Assert.Equal("launchTwitterWithMessage(" + string.Format(setting.ShareFormatDict[ShareLocation.Clear], "菊の間") + tail, Sent());
        CacheData.Entity.StageNo = 3;
        CacheData.Entity.IsClear = false;
        Click("TweetButton");
        Assert.Equal("launchTwitterWithMessage(" + string.Format(setting.ShareFormatDict[ShareLocation.Miss], 3) + tail, Sent());
    }

    [Fact]
    public void AnalyticsReportGameStartPlayCountsReviewAndClearWithoutAdUpdateBeforeTitleLeft()
    {
        Boot(0.01f);
        Sent();
        // Loading scene index 2 directly reports game start, and the exact match shows that no ad
        // update is sent with it.
        SceneManager.LoadScene(2);
        Assert.Equal("reportToFlurry(T_GAME_START)", Sent());
        // before is PlayCount prior to loading scene 3, which raises it by one. Only some new
        // counts are reported (1, 10, 20, 100, 300, 1000, 2000, 100000); 11, 45, 110, 311 and 2100
        // send nothing.
        foreach(var (before, sent) in new[] { (0, true), (9, true), (10, false), (19, true), (44, false), (99, true), (109, false), (299, true), (310, false), (999, true), (1999, true), (2099, false), (99999, true) })
        {
            UserData.PlayCount = before;
            SceneManager.LoadScene(3);
            Assert.Equal(before + 1, UserData.PlayCount);
            Assert.Equal(sent ? "reportToFlurry(PLAY_COUNT:" + (before + 1) + ")" : "", Sent());
        }
        // A new record makes the next scene-3 load end its calls with showReviewPopup().
        CacheData.Entity.IsNewRecored = true;
        SceneManager.LoadScene(3);
        Assert.EndsWith("showReviewPopup()", Sent());
        CommonNativeManager.Instance.ReportClearStageNo(4);
        Assert.Equal("reportToFlurry(STAGE_4_CLEAR)", Sent());
        // ShowAppStoreInApp is checked through the last log entry.
        CommonNativeManager.Instance.ShowAppStoreInApp(1);
        Assert.Equal("ShowAppStoreInApp", Debug.Logs[Debug.Logs.Count - 1]);
        Assert.Empty(Player.Exceptions);
    }
}
