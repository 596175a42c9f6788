/*
 * Plays a stage through the Game scene, covering map loading, noodle and camera placement, the
 * start gate, the timer, area tracking and respawn, and misses by course-out or wall. It also
 * covers lives, movie-ad continues, clearing, moving baskets, camera tracking, the noodle's
 * squash, gesture help and HUD labels. Boot starts from the title with a Stage3 prefab built by
 * Map, while Stage3 boots a lone scene that already holds the map and plays at once. Helpers
 * teleport the noodle, run time, send trigger messages and native callbacks, and click buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
    static GameManager GM => GameManager.Instance;
    static Transform Noodle => Somen.Instance.transform;
    static Collider NoodleCol => Somen.Instance.GetComponent<Collider>();
    /// <summary>
    /// A new non-noodle collider on every read, used to show that triggers ignore anything but the
    /// noodle.
    /// </summary>
    static Collider Other => new GameObject("Ball", typeof(BoxCollider)).GetComponent<Collider>();
    static GameObject Find(string n) => GameObject.Find(n);
    static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    static string Scene => SceneManager.GetActiveScene().name;
    static string Txt(string n) => Find(n).GetComponent<Text>().text;
    static Image Life(int i) => Find("Life" + i).GetComponent<Image>();
    /// <summary>
    /// Missing keys read as 1.
    /// </summary>
    static int Pref(string k) => PlayerPrefs.GetInt(k, 1);
    /// <summary>
    /// Counts playing AudioSources on AudioManager with that clip.
    /// </summary>
    static int Sounds(string clip) => Find("AudioManager").GetComponents<AudioSource>().Count(a => a.isPlaying && a.clip.name == clip);
    /// <summary>
    /// Positions match within 0.001, with both vectors in the failure message.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, e + " != " + a);
    static void Tap() => Find("GameHelp").GetComponent<GameHelp>().OnPointerDown(new PointerEventData());
    static void Click(string n) => Find(n).GetComponent<Button>().OnPointerClick(new PointerEventData());
    static void Native(string m, string a) => Find("NativeManager").SendMessage(m, a);
    /// <summary>
    /// Hits the limit wall with the noodle's own collider.
    /// </summary>
    static void Wall() => Find("LimitWall").SendMessage("OnTriggerEnter", NoodleCol);
    /// <summary>
    /// One second covers the whole fade into the new scene.
    /// </summary>
    static void Go(string scene) { SceneNavigator.Instance.MoveSceneFade(scene); Player.RunSeconds(1); }
    /// <summary>
    /// Teleports the noodle to (0,2,z) and runs one frame so area checks see it, then runs s more
    /// seconds.
    /// </summary>
    static void MoveTo(float z, float s = 0) { Noodle.position = new Vector3(0, 2, z); Player.RunFrames(1); Player.RunSeconds(s); }

    // Stage1's map plus area 2 (z 11..21, overlapping area 1 at 15..25) tracking x only, rate 0.5, offset and rotation of its own.
    static GameObject Map()
    {
        // Area 2 gets its settings through private fields; as the highest number it wins wherever
        // it overlaps area 1.
        var map = GameScenes.BuildStage1();
        var area = GameScenes.Make("Area_2", map.transform, typeof(AreaChecker)).GetComponent<AreaChecker>();
        area.transform.localPosition = new Vector3(0, 0, 16);
        foreach (var (f, v) in new (string, object)[] { ("_areaNo", 2), ("_areaSize", Vector3.one * 10), ("_trackCoordinate", CoordinateAxes.X),
            ("_cameraLerpRate", 0.5f), ("_cameraRotation", new Vector3(40, 0, 0)), ("_cameraTrackDistance", new Vector3(0, 4, -6)) })
            Player.SetField(area, f, v);
        return map;
    }

    // Boots the example's scenes (Title loaded) with that map as Prefab/Stage/Stage3.
    static void Boot(int stageNo = 1)
    {
        TestHost.Boot();
        // Boot(3) loads this prefab, giving the map three areas.
        Player.RegisterPrefab("Prefab/Stage/Stage3", Map);
        CacheData.Entity.StageNo = stageNo;
    }

    // Boots a lone "Stage3" scene: the Game scene's objects with the map in the scene itself.
    static void Stage3(Action<GameObject> extra = null)
    {
        TestHost.NewStart();
        // Prefs are cleared and the noodle prefab registered before the scene is built, and extra
        // runs after Map so a test can add objects to the map.
        TestHost.ClearPrefs();
        Player.RegisterPrefab("Prefab/Object/Somen", GameScenes.BuildSomen);
        Player.Boot(("Stage3", () => { GameScenes.BuildGame(); var map = Map(); extra?.Invoke(map); }));
        Player.RunFrames(1);
    }

    [Fact]
    public void StageStartLoadsMapPlacesNoodleAndCameraAndShowsLives()
    {
        Boot();
        // With PLAY_TIMES 2, icon 0 shows LifeOff and icon 1 has no sprite; with 3, icon 1 is off
        // too.
        PlayerPrefs.SetInt("PLAY_TIMES", 2);
        Go("Game");
        Assert.NotNull(Find("Stage1(Clone)"));
        // Stage 1 starts the noodle at (0,2,0) and puts the camera at offset (0,5,−10), pitched
        // 20°.
        Near(new Vector3(0, 2, 0), Noodle.position);
        Near(new Vector3(0, 7, -10), Camera.main.transform.position);
        Assert.Equal(20f, Camera.main.transform.eulerAngles.x, 3);
        Assert.Equal("LifeOff", Life(0).sprite.name);
        Assert.Null(Life(1).sprite);

        Boot(3);
        PlayerPrefs.SetInt("PLAY_TIMES", 3);
        // A stored respawn area 1 starts the noodle at (0,2,20) with the stored time, and the
        // cache's respawn number goes back to −1.
        CacheData.Entity.RespawnAreaNo = 1;
        CacheData.Entity.CurrentTime = 5f;
        Go("Game");
        Assert.Equal(3, MapManager.Instance.AreaNum);
        Near(new Vector3(0, 2, 20), Noodle.position);
        Near(new Vector3(0, 7, 10), Camera.main.transform.position);
        Assert.Equal(5f, GM.CurrentTime);
        Assert.Equal(-1, CacheData.Entity.RespawnAreaNo);
        Assert.Equal("LifeOff", Life(1).sprite.name);

        // After the lone Stage3 scene boots, the cache's stage number is 3.
        Stage3();
        Assert.Equal(3, CacheData.Entity.StageNo);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void BeginWaitsForTapAfterTitleElseAtOnceAndInGameHelpCloseBegins()
    {
        // Coming from Title, the game waits at time scale 0 until the help is tapped. The tap
        // starts play and removes GameHelp, and loading Game again from Game starts play at once.
        Boot();
        Go("Game");
        Player.RunSeconds(0.5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GM.IsPlayingGame);
        Tap();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GM.IsPlayingGame);
        Assert.Null(Find("GameHelp"));
        Go("Game");
        Assert.True(GM.IsPlayingGame);

        Go("Title");
        Go("Game");
        // An in-game help close (_isTitleHelp false) also starts play and hides its canvas.
        GameObject canvas = null;
        Player.Build(() =>
        {
            canvas = GameScenes.Make("HelpCanvas", null);
            var close = GameScenes.Make("HelpClose", canvas.transform, typeof(HelpCloseButtonAssistant)).GetComponent<HelpCloseButtonAssistant>();
            Player.SetField(close, "_isTitleHelp", false);
            Player.SetField(close, "_helpCanvas", canvas);
        });
        Player.RunFrames(1);
        Click("HelpClose");
        Assert.True(GM.IsPlayingGame);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(canvas.activeSelf);

        Stage3();
        Assert.True(GM.IsPlayingGame);
    }

    [Fact]
    public void TimerRunsOnlyWhilePlayingCappedAndShownAsMinutesSecondsHundredths()
    {
        Boot();
        // Respawn area 0 restores the stored time, displayed truncated to hundredths: 75.256 shows
        // as 01:15.25. Coming from Title the clock waits for the tap, then one second adds about
        // 1.
        CacheData.Entity.RespawnAreaNo = 0;
        CacheData.Entity.CurrentTime = 75.256f;
        Go("Game");
        Assert.Equal(75.256f, GM.CurrentTime);
        Assert.Equal("01:15.25", Txt("GameTimeText"));
        Tap();
        Player.RunSeconds(1);
        Assert.InRange(GM.CurrentTime, 76.24f, 76.28f);

        // Loading from Game starts play at once, so a second running from 3599.5 reaches the cap
        // 3599.59, shown as 59:59.59.
        CacheData.Entity.RespawnAreaNo = 0;
        CacheData.Entity.CurrentTime = 3599.5f;
        Go("Game");
        Assert.Equal(3599.59f, GM.CurrentTime);
        Assert.Equal("59:59.59", Txt("GameTimeText"));
    }

    [Fact]
    public void AreasPickHighestHoldingNoodleRespawnAfterHoldAndSetAreaNoCaps()
    {
        Stage3();
        var map = MapManager.Instance;
        // z 18 lies in both area 1 (15..25) and area 2 (11..21), and the higher number wins. 25 is
        // still inside area 1, 25.01 is outside every area (−1), and −5 is in area 0.
        MoveTo(18);
        Assert.Equal(2, map.CurrentAreaNo);
        MoveTo(25);
        Assert.Equal(1, map.CurrentAreaNo);
        MoveTo(25.01f);
        Assert.Equal(-1, map.CurrentAreaNo);
        MoveTo(-5);
        Assert.Equal(0, map.CurrentAreaNo);

        // SetAreaNo(5) leaves both the current and the respawn area at 1 here.
        map.SetAreaNo(5);
        Assert.Equal(1, map.CurrentAreaNo);
        Assert.Equal(1, map.RespawnAreaNo);
        // Respawn follows the current area only once the noodle stays there: after a frame plus
        // 1.4 s in area 0 it is still 1, and 0.15 s later it is 0.
        MoveTo(0, 1.4f);
        Assert.Equal(1, map.RespawnAreaNo);
        Player.RunSeconds(0.15f);
        Assert.Equal(0, map.RespawnAreaNo);
    }

    [Fact]
    public void CourseOutAfterTwoSecondsOnceAndLimitWallOnlyForLayerTen()
    {
        Boot();
        Go("Game");
        Tap();
        int ends = 0;
        GM.OnGameEnd += clear => ends++;
        // The wall ignores the box collider, and the noodle ends the game with OnGameEnd fired
        // once.
        Find("LimitWall").SendMessage("OnTriggerEnter", Other);
        Assert.True(GM.IsPlayingGame);
        Wall();
        Assert.False(GM.IsPlayingGame);
        Assert.Equal(1, ends);

        // At z 100, outside every area, the game is still on after 1.9 s and has ended by 2.1 s,
        // as a miss. A later wall hit adds no further end.
        Player.RunSeconds(3);
        GM.OnGameEnd += clear => ends++;
        MoveTo(100, 1.9f);
        Assert.True(GM.IsPlayingGame);
        Player.RunSeconds(0.2f);
        Assert.False(GM.IsPlayingGame);
        Assert.False(CacheData.Entity.IsClear);
        Player.RunSeconds(1);
        Wall();
        Assert.Equal(2, ends);
    }

    [Fact]
    public void MissWithLivesBlinksIconThenReloadsAtRespawnAreaWithTime()
    {
        Boot(3);
        Go("Game");
        Tap();
        // Staying 1.6 s at z 23 makes area 1 the respawn area before the wall miss.
        MoveTo(23, 1.6f);
        Wall();
        var time = GM.CurrentTime;
        var icon = Life(0);
        // The life icon blinks with partial alpha at 0.25 s, then settles on LifeOff at full
        // alpha. PLAY_TIMES becomes 2 between 1.25 and 2.35 s. By 2.85 s the noodle is back at the
        // respawn point with the time kept within half a second.
        Player.RunSeconds(0.25f);
        Assert.InRange(icon.GetAlpha(), 0.1f, 0.9f);
        Player.RunSeconds(1);
        Assert.Equal("LifeOff", icon.sprite.name);
        Assert.Equal(1f, icon.GetAlpha());
        Assert.Equal(1, Pref("PLAY_TIMES"));
        Player.RunSeconds(1.1f);
        Assert.Equal(2, Pref("PLAY_TIMES"));
        Player.RunSeconds(0.5f);
        Near(new Vector3(0, 2, 20), Noodle.position);
        Assert.InRange(GM.CurrentTime, time, time + 0.5f);
        Assert.Null(Life(1).sprite);
    }

    // The third play's noodle hits the wall with a movie ad ready, and the miss has played out.
    static void MissLastLifeWithMovieAdReady()
    {
        PlayerPrefs.SetInt("PLAY_TIMES", 3);
        Native("PreparedMovieAd", "");
        Go("Game");
        Tap();
        Wall();
        // 2.5 s lets the miss play out until the movie-ad offer can appear.
        Player.RunSeconds(2.5f);
    }

    [Fact]
    public void LastMissOffersPreparedMovieAdOnceElseResetsCountersToResult()
    {
        Boot();
        MissLastLifeWithMovieAdReady();
        // The offer opens once: SHOW_VIDEO becomes 1 and the scene stays. A second miss with
        // SHOW_VIDEO at 1 goes to Result within 3 s and resets PLAY_TIMES to 1 and SHOW_VIDEO to
        // 0.
        Assert.True(MovieAdWindow.Instance.GetComponent<Canvas>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("SHOW_VIDEO"));
        Assert.Equal("Game", Scene);

        Go("Game");
        Wall();
        Player.RunSeconds(3);
        Assert.Equal("Result", Scene);
        Assert.Equal(1, Pref("PLAY_TIMES"));
        Assert.Equal(0, PlayerPrefs.GetInt("SHOW_VIDEO"));
    }

    [Fact]
    public void ContinueByMovieAdReloadsAtRespawnOnSuccessReopensOnFailureNoGoesToResult()
    {
        Boot(3);
        MissLastLifeWithMovieAdReady();
        // Declining goes to Result and resets the same two counters.
        Click("NoButton");
        Player.RunSeconds(1);
        Assert.Equal("Result", Scene);
        Assert.Equal(1, Pref("PLAY_TIMES"));
        Assert.Equal(0, PlayerPrefs.GetInt("SHOW_VIDEO"));

        PlayerPrefs.SetInt("PLAY_TIMES", 3);
        Go("Game");
        // Accepting sends showMovieAd and stops the in-game BGM. A new PreparedMovieAd makes the
        // window showable again. A successful ad reloads at the respawn point within a second of
        // the stored time, and play goes on.
        MoveTo(23, 1.6f);
        Wall();
        var time = GM.CurrentTime;
        Player.RunSeconds(2.5f);
        Click("YesButton");
        Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "showMovieAd");
        Assert.Equal(0, Sounds("BGM_InGame"));
        Native("FinishedPlayingMovieAd", "false");
        Player.RunFrames(1);
        // An unprepared ad leaves only the offer's decline open.
        Assert.Equal((false, true), (Find("YesButton").GetComponent<Button>().interactable, Find("NoButton").GetComponent<Button>().interactable));
        Native("PreparedMovieAd", "");
        Assert.True(MovieAdWindow.Instance.CanShow);
        Player.RunFrames(1);
        Click("YesButton");
        Native("FinishedPlayingMovieAd", "true");
        Player.RunSeconds(1);
        Near(new Vector3(0, 2, 20), Noodle.position);
        Assert.InRange(GM.CurrentTime, time, time + 1);
        Assert.True(GM.IsPlayingGame);
    }

    [Fact]
    public void ClearOnceKeepsLowerBestReportsScoreShowsLogoThenResult()
    {
        Boot(3);
        // The stored best of 20 is higher than 12.345, so the new time becomes the best and counts
        // as a new record. The box collider is ignored and only the first noodle hit counts,
        // giving one reportScore with 12.345 truncated to 12340.
        UserData.HighScoreDict["3"] = 20f;
        CacheData.Entity.RespawnAreaNo = 0;
        CacheData.Entity.CurrentTime = 12.345f;
        Go("Game");
        Tap();
        var basket = Get<BasketGoal>().gameObject;
        basket.SendMessage("OnTriggerEnter", Other);
        Assert.True(GM.IsPlayingGame);
        basket.SendMessage("OnTriggerEnter", NoodleCol);
        basket.SendMessage("OnTriggerEnter", NoodleCol);
        Assert.Equal(new object[] { 3, 12340 }, AndroidJavaObject.Calls.Single(c => c.Method == "reportScore").Args);
        Assert.Equal(12.345f, UserData.GetHighScore(3));
        Assert.True(CacheData.Entity.IsClear && CacheData.Entity.IsNewRecored);
        var logo = Find("ClearLogo").GetComponent<Image>();
        // The logo appears between 0.45 and 0.55 s with its scale tween, the stage's sprite and
        // one clear SE, and Result follows between 2.95 and 3.45 s.
        Player.RunSeconds(0.45f);
        Assert.False(logo.enabled);
        Player.RunSeconds(0.1f);
        Assert.True(logo.enabled && logo.GetComponent<TweenScale>().enabled);
        Assert.Equal("ClearLogo3", logo.sprite.name);
        Assert.Equal(1, Sounds("SE_Clear"));
        Player.RunSeconds(2.4f);
        Assert.Equal("Game", Scene);
        Player.RunSeconds(0.5f);
        Assert.Equal("Result", Scene);

        // A slower 50 s clear leaves the best at 12.345 and is not a new record.
        CacheData.Entity.RespawnAreaNo = 0;
        CacheData.Entity.CurrentTime = 50f;
        Go("Game");
        Get<BasketGoal>().SendMessage("OnTriggerEnter", NoodleCol);
        Assert.Equal(12.345f, UserData.GetHighScore(3));
        Assert.False(CacheData.Entity.IsNewRecored);
    }

    [Fact]
    public void BasketsSwingFollowCurveAndCycleButNotWhilePausedOrAfterGoal()
    {
        Boot();
        Go("Game");
        var easy = Get<BasketGoalEasy>();
        Transform normal = null, hard = null;
        Player.Build(() =>
        {
            normal = GameScenes.Make("Normal", null, typeof(Rigidbody), typeof(BezierCurve), typeof(BasketGoalNormal)).transform;
            var curve = normal.GetComponent<BezierCurve>();
            curve.points = new[] { Vector3.zero, Vector3.right, Vector3.right * 2, Vector3.right * 3 };
            Player.SetField(normal.GetComponent<BasketGoalNormal>(), "_bezierCurve", curve);
            Player.SetField(normal.GetComponent<BasketGoalNormal>(), "_moveSpeed", 0.3f);
            hard = GameScenes.Make("Hard", null, typeof(Rigidbody), typeof(BasketGoalHard)).transform;
            foreach (var (f, v) in new (string, object)[] { ("_riseDistance", new Vector3(0, 1, 2)), ("_riseNum", 2), ("_riseTime", 0.5f), ("_advanceTime", 0.5f), ("_fallTime", 0.5f) })
                Player.SetField(hard.GetComponent<BasketGoalHard>(), f, v);
        });
        // Before the tap none of the baskets move.
        Player.RunFrames(3);
        Assert.Equal(0f, easy.transform.localPosition.x);
        Near(Vector3.zero, normal.position);
        Near(Vector3.zero, hard.position);

        Tap();
        var xs = new List<float>();
        var path = new List<Vector3>();
        var hards = new List<Vector3>();
        for (int i = 0; i < 150; i++)
        {
            Player.RunFrames(1);
            xs.Add(easy.transform.localPosition.x);
            path.Add(normal.position);
            hards.Add(hard.position);
        }
        // Over 150 frames the easy basket swings between −3.5 and 3.5 in x.
        Assert.Equal(-3.5f, xs.Min());
        Assert.Equal(3.5f, xs.Max());
        var corners = new[] { new Vector3(0, 1, 2), new Vector3(0, 1, 0), new Vector3(0, 2, 2), new Vector3(0, 0, 2), Vector3.zero };
        // The hard basket reaches each listed corner on the last frame of each 30-frame phase. The
        // normal one advances 0.9 along x per frame and wraps past the curve's end of length 3:
        // 2.7 + 0.9 gives 0.6.
        for (int i = 0; i < 5; i++)
        {
            Near(corners[i], hards[30 * i + 29]);
            Near(Vector3.right * new[] { 0.9f, 1.8f, 2.7f, 0.6f, 1.5f }[i], path[i]);
        }

        // After a goal the easy basket stays where it is.
        easy.SendMessage("OnTriggerEnter", NoodleCol);
        var x = easy.transform.localPosition.x;
        Player.RunFrames(5);
        Assert.Equal(x, easy.transform.localPosition.x);
    }

    [Fact]
    public void CameraFollowsTrackedAxesAtAreaRateOffsetAndRotationStaysOutside()
    {
        Stage3();
        var cam = Camera.main.transform;
        Player.RunFrames(3);
        Near(new Vector3(0, 7, -10), cam.position);
        // At z 13 only area 2 holds the noodle. x follows it, while the other axes use the area's
        // position: the target is (2, 0+4, 16−6) = (2,4,10). Moving halfway from (0,7,−10) at rate
        // 0.5 gives (1,5.5,0), and the pitch goes halfway from 20 to 40, reaching 30.
        Noodle.position = new Vector3(2, 3, 13);
        Player.RunFrames(1);
        Near(new Vector3(1, 5.5f, 0), cam.position);
        Assert.Equal(30f, cam.eulerAngles.x, 2);
        // Outside every area the camera holds still.
        MoveTo(100);
        var at = cam.position;
        Player.RunFrames(5);
        Near(at, cam.position);
    }

    [Fact]
    public void NoodleSquashesByImpulseWithinLimitsSoundsOncePerObjectAndRelaxes()
    {
        Stage3();
        var model = Noodle.GetChild(0);
        var a = new GameObject("A");
        // The squash follows the impulse within limits. A tiny impulse already gives y 0.22, and a
        // larger one from the same object changes nothing and plays no second SE_Fall. A new
        // object's impulse reaches 0.15 with its own sound, and the model then relaxes back toward
        // 0.3.
        Somen.Instance.SendMessage("OnCollisionEnter", new Collision(a, new Vector3(0, 0.002f, 0)));
        Near(new Vector3(0.3f, 0.22f, 0.3f), model.localScale);
        Somen.Instance.SendMessage("OnCollisionEnter", new Collision(a, new Vector3(0, 1, 0)));
        Near(new Vector3(0.3f, 0.22f, 0.3f), model.localScale);
        Assert.Equal(1, Sounds("SE_Fall"));
        Somen.Instance.SendMessage("OnCollisionEnter", new Collision(new GameObject("B"), new Vector3(-1, 1, 0)));
        Near(new Vector3(0.3f, 0.15f, 0.3f), model.localScale);
        Assert.Equal(2, Sounds("SE_Fall"));
        Player.RunSeconds(0.1f);
        Assert.InRange(model.localScale.y, 0.16f, 0.2f);
        Player.RunSeconds(2);
        Assert.InRange(model.localScale.y, 0.298f, 0.3f);
    }

    [Fact]
    public void HelpGestureStopsPlayShowsUnseenGaugeGimmickAndGuideButtonForcesIt()
    {
        GameObject trigger = null, gesture = null;
        // The hook adds a gesture trigger with a 0.5 s delay to the map and takes the gesture
        // display from HelpGestureController's first child.
        Stage3(map =>
        {
            gesture = Get<HelpGestureController>().transform.GetChild(0).gameObject;
            trigger = GameScenes.Make("GestureTrigger", map.transform, typeof(GestureTrigger));
            Player.SetField(trigger.GetComponent<GestureTrigger>(), "_delay", 0.5f);
        });
        Player.RunFrames(1);
        Assert.NotNull(Find("GuideButton"));
        // Only the noodle stops play. The gesture appears between 0.45 and 0.55 s at time scale 0,
        // and a press resumes play and stores GimmickStatus_0 = 1.
        trigger.SendMessage("OnTriggerEnter", Other);
        Assert.True(GM.IsPlayingGame);
        trigger.SendMessage("OnTriggerEnter", NoodleCol);
        Assert.False(GM.IsPlayingGame);
        Player.RunSeconds(0.45f);
        Assert.False(gesture.activeSelf);
        Player.RunSeconds(0.1f);
        Assert.True(gesture.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Press();
        Assert.True(GM.IsPlayingGame && Time.timeScale == 1 && !gesture.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("GimmickStatus_0"));

        // Once seen, the same trigger neither shows the gesture nor stops play. GuideButton still
        // forces it open, and after a move to z 13 the guide button is gone.
        trigger.SendMessage("OnTriggerEnter", NoodleCol);
        Player.RunSeconds(0.6f);
        Assert.False(gesture.activeSelf);
        Assert.True(GM.IsPlayingGame);

        Click("GuideButton");
        Player.RunFrames(1);
        Assert.True(gesture.activeSelf && Time.timeScale == 0);
        Press();
        MoveTo(13, 0.1f);
        Assert.Null(Find("GuideButton"));
    }

    /// <summary>
    /// A press and a release at (320,568), the centre of the 640×1136 screen, each followed by one
    /// frame.
    /// </summary>
    static void Press()
    {
        Input.SetPointer(new Vector2(320, 568), true);
        Player.RunFrames(1);
        Input.SetPointer(new Vector2(320, 568), false);
        Player.RunFrames(1);
    }

    [Fact]
    public void HudShowsStageNoScoreBestBelowCapAndBarGrowsSlowlyNeverShrinking()
    {
        Stage3();
        // The stage number is zero-padded to two digits.
        Assert.Equal("STAGE 03", Txt("GameStageNoLabel"));
        // A best equal to the 3599.59 cap removes its label, and 83.5 shows as 01:23.50. The score
        // label fills its _textFormat with 0.
        UserData.HighScoreDict["3"] = 3599.59f;
        Label<BestLabel>("Best0");
        UserData.HighScoreDict["3"] = 83.5f;
        Label<BestLabel>("Best1");
        Label<GameScoreLabel>("Score", "SCORE {0}");
        Assert.Null(Find("Best0"));
        Assert.Equal("01:23.50", Txt("Best1"));
        Assert.Equal("SCORE 0", Txt("Score"));

        // The goal bar starts at 0 and reaches 0.5 after six seconds at z 23. A second at z 18
        // grows it to about 0.6, and going back to z 0 does not shrink it.
        var bar = Find("DistanceToGoalBar").GetComponent<Scrollbar>();
        Assert.Equal(0f, bar.size);
        MoveTo(23, 6);
        Assert.Equal(0.5f, bar.size);
        MoveTo(18, 1);
        Assert.InRange(bar.size, 0.59f, 0.61f);
        MoveTo(0, 1);
        Assert.InRange(bar.size, 0.59f, 0.61f);
    }

    /// <summary>
    /// Builds a Text plus T label during the scene build, with _textFormat set only when format is
    /// given, then runs one frame so the label fills in.
    /// </summary>
    static void Label<T>(string name, string format = null) where T : Component
    {
        Player.Build(() =>
        {
            var label = GameScenes.Make(name, null, typeof(Text), typeof(T)).GetComponent<T>();
            if (format != null) Player.SetField(label, "_textFormat", format);
        });
        Player.RunFrames(1);
    }
}
