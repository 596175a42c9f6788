/*
 * Checks the persistent manager root and the scene flow. Boot builds one MainManager root whose
 * child managers survive scene loads until the next Boot replaces them. SceneNavigator's fade
 * changes scene on unscaled time, drops a second request made while fading, reloads on a repeat
 * request and can add scenes. User data is saved when leaving a scene by fade and on pause, but
 * not on resume. Each test ends by requiring no exceptions and no log line starting with Error.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests
{
    /// <summary>
    /// The tests rely on this order: 0 MainManager, 1 BGMManager, 4 SceneNavigator, 5
    /// FadeTransition. GetComponentInChildren also looks at the root itself.
    /// </summary>
    static Component[] Managers()
    {
        var root = GameObject.Find("MainManager");
        return new Component[] { root.GetComponent<MainManager>(), root.GetComponentInChildren<BGMManager>(), root.GetComponentInChildren<SEManager>(),
            root.GetComponentInChildren<AutoBGMSwitcher>(), root.GetComponentInChildren<SceneNavigator>(), root.GetComponentInChildren<FadeTransition>(),
            root.GetComponentInChildren<CommonNativeManager>(), root.GetComponentInChildren<RankingManager>(),
            root.GetComponentInChildren<ShareManager>(), root.GetComponentInChildren<AdManager>() };
    }

    static void NoErrors()
    {
        Assert.Empty(Player.Exceptions);
        Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Error"));
    }

    [Fact]
    public void BootBuildsPersistentRootThatSurvivesSceneLoadsAndNewStarts()
    {
        TestHost.Boot();
        var managers = Managers();
        // Assert.True on a component uses Unity's bool conversion, which is false for a destroyed
        // object.
        Assert.All(managers, c => Assert.True(c));
        Assert.Same(SceneNavigator.Instance.gameObject, managers[5].gameObject);
        Assert.Equal(1f, Time.timeScale);
        SceneManager.LoadScene("Result");
        Player.RunFrames(2);
        Assert.Null(GameObject.Find("StartButton"));
        // The arrays are compared element by element, so the same instances must still be found
        // after Result loads.
        Assert.Equal(managers, Managers());
        Assert.Same(managers[1], BGMManager.Instance);
        NoErrors();

        // A second boot destroys the old root, so its MainManager converts to false, and a new
        // SceneNavigator takes Instance.
        TestHost.Boot();
        Assert.False(managers[0]);
        Assert.NotSame(managers[4], SceneNavigator.Instance);
        Assert.True(SceneNavigator.Instance);
        NoErrors();
    }

    [Fact]
    public void MoveSceneFadeLoadsAfterUnscaledFadeDropsSecondRequestAndAddsScenes()
    {
        TestHost.Boot();
        var nav = SceneNavigator.Instance;
        // With time frozen the fade must still finish, in 12 or 13 frames, so it runs on unscaled
        // time. The Result request made while it fades is dropped.
        Time.timeScale = 0f;
        nav.MoveSceneFade("Game");
        nav.MoveSceneFade("Result");
        Assert.True(nav.IsFading);
        int frames = 0;
        for (; frames < 20 && nav.CurrentSceneName == "Title"; frames++) Player.RunFrames(1);
        Assert.InRange(frames, 12, 13);
        Assert.Equal("Game", nav.CurrentSceneName);
        Assert.Equal("Title", nav.BeforeSceneName);
        Assert.Equal(1, nav.TitleCount);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(nav.IsFading);

        var gameManager = GameManager.Instance;
        // Asking for the current scene reloads it: the old GameManager is destroyed and a new one
        // takes Instance, while TitleCount stays 1.
        nav.MoveSceneFade("Game");
        Player.RunSeconds(1);
        Assert.False(gameManager);
        Assert.True(GameManager.Instance);
        Assert.Equal("Game", nav.BeforeSceneName);
        Assert.Equal(1, nav.TitleCount);

        nav.AddScene("Result");
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.NotNull(GameObject.Find("BestLabel"));
        Assert.Equal("Game", nav.CurrentSceneName);
        NoErrors();
    }

    // The OS ends the process in the background: no OnApplicationQuit, nothing saved on the way.
    static int PlayCountAfterKill()
    {
        UnityEngine.Object.Destroy(MainManager.Instance.gameObject);
        Player.RunFrames(1);
        TestHost.NewStart();
        int count = UserData.PlayCount;
        GameScenes.Boot();
        return count;
    }

    [Fact]
    public void FadeOutPauseAndQuitSaveUserDataButResumeDoesNot()
    {
        TestHost.Boot();
        // 5 is saved by fading out to Game and 6 by the pause. 7, set after the resume, is lost. 8
        // survives NewStart, the quit path.
        UserData.PlayCount = 5;
        SceneNavigator.Instance.MoveSceneFade("Game");
        Player.RunSeconds(1);
        Assert.Equal(5, PlayCountAfterKill());
        UserData.PlayCount = 6;
        Player.Pause(true);
        Assert.Equal(6, PlayCountAfterKill());
        UserData.PlayCount = 7;
        Player.Pause(false);
        Assert.Equal(6, PlayCountAfterKill());
        UserData.PlayCount = 8;
        TestHost.NewStart();
        Assert.Equal(8, UserData.PlayCount);
        NoErrors();
    }
}
