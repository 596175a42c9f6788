/*
 * Drives the example game through the Player helpers to check the title, game and result buttons,
 * the screen-fitting adjusters and ad overlays, the edit-mode deployers, the object pool,
 * localization and text meshes, and assorted plug-in scripts. Small helpers build objects, set
 * private fields by name, resize the screen and click buttons. The ad checks read the recorded
 * plug-in calls. Each test starts from TestHost.Boot or TestHost.NewStart. Dispose puts the screen
 * back to 640×1136 and the device model back to "PC", so every test begins on the default device.
 */
using System.Linq;
using System.Reflection;
using ProBuilder2.Examples;
using UnityChan;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Player;
using static Xunit.Assert;

/// <summary>
/// Implements IDisposable so xUnit calls Dispose after every test here, undoing the screen size and
/// device model that several tests change.
/// </summary>
public class ScreenAndToolTests : System.IDisposable
{
    /// <summary>
    /// Pool entry that only counts its lifecycle calls, so the pool test can tell a reused instance
    /// (Init called again) from a fresh clone, and can see Release on return.
    /// </summary>
    class Shot : RecyclingObject
    {
        public int Inits, Releases;
        public override void Init() => Inits++;
        public override void Release() => Releases++;
    }

    static GameObject Go(string n, params System.Type[] t) => new GameObject(n, t);
    /// <summary>
    /// Builds a GameObject named after T with the extra component types first and T appended last,
    /// then returns the T. Components such as RectTransform or Text are therefore added before T.
    /// </summary>
    static T C<T>(params System.Type[] t) where T : Component => Go(typeof(T).Name, t.Append(typeof(T)).ToArray()).GetComponent<T>();
    /// <summary>
    /// Takes alternating field-name and value pairs; an odd count would read past the end of kv.
    /// </summary>
    static void Set(object o, params object[] kv)
    {
        for (int i = 0; i < kv.Length; i += 2) SetField(o, (string)kv[i], kv[i + 1]);
    }
    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    /// <summary>
    /// Local position of the i-th child, so the parent's own world position never affects the
    /// result.
    /// </summary>
    static Vector3 At(Transform p, int i) => p.GetChild(i).localPosition;
    static void Size(int w, int h) => (Screen.width, Screen.height) = (w, h);
    /// <summary>
    /// Calls OnValidate through SendMessage, which is how the adjusters, viewers and deployers here
    /// recompute without any frame running.
    /// </summary>
    static void Validate(params Component[] c) => c.ToList().ForEach(x => x.SendMessage("OnValidate"));
    static Button B(string n) => GameObject.Find(n).GetComponent<Button>();
    static void Click(Component b) => b.GetComponent<Button>().OnPointerClick(new PointerEventData());
    /// <summary>
    /// True when any updateAd call recorded since the last Calls.Clear had n as its first argument;
    /// callers clear the list first so calls from earlier scenes can't match.
    /// </summary>
    static bool Ad(int n) => AndroidJavaObject.Calls.Any(c => c.Method == "updateAd" && (int)c.Args[0] == n);
    static string Scene => SceneNavigator.Instance.CurrentSceneName;
    /// <summary>
    /// Calls the non-public static GetScreenSizeRate plus suffix m by reflection with arguments a,
    /// and unboxes the float it returns.
    /// </summary>
    static float Rate(string m, params object[] a) => (float)typeof(UIAdjuster).GetMethod("GetScreenSizeRate" + m, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, a);
    /// <summary>
    /// Creates a T host and parents one empty child per name in the given order with SetParent(p,
    /// false), so child index equals position in k and local coordinates are kept.
    /// </summary>
    static Transform Kids<T>(params string[] k) where T : Component
    {
        var p = C<T>().transform;
        foreach (var n in k) Go(n).transform.SetParent(p, false);
        return p;
    }

    public void Dispose()
    {
        // Restores the default 640×1136 reference screen and the "PC" model that the
        // screen-fitting and FPS checks measure against.
        Size(640, 1136);
        SystemInfo.deviceModel = "PC";
    }

    [Fact]
    public void ButtonRules()
    {
        // In the Title scene, Start plays SE_Button at once, the button is disabled by the next
        // frame, and the fade reaches Game within a second.
        TestHost.Boot();
        var start = B("StartButton");
        Click(start);
        Contains(SEManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "SE_Button");
        RunFrames(1);
        False(start.interactable);
        RunSeconds(1);
        Equal("Game", Scene);
        // The help waits for a tap; no movie ad is ready.
        False(B("PauseButton").interactable || B("YesButton").interactable);
        Object.FindObjectOfType<GameHelp>().OnPointerDown(null);
        GameObject.Find("NativeManager").SendMessage("PreparedMovieAd", "");
        RunFrames(1);
        True(B("PauseButton").interactable && B("YesButton").interactable);
        // Leaving through BackTitleButton resets PLAY_TIMES to 1 and SHOW_VIDEO to 0 and sends
        // updateAd(3); Pause is disabled by the next frame.
        PlayerPrefs.SetInt("PLAY_TIMES", 3);
        PlayerPrefs.SetInt("SHOW_VIDEO", 1);
        AndroidJavaObject.Calls.Clear();
        Click(B("BackTitleButton"));
        True(PlayerPrefs.GetInt("PLAY_TIMES") == 1 && PlayerPrefs.GetInt("SHOW_VIDEO") == 0 && Ad(3));
        RunFrames(1);
        False(B("PauseButton").interactable);
        RunSeconds(1);
        Equal("Title", Scene);

        // A title help close button wired through private fields: the click hides the help canvas,
        // reactivates the main canvas switched off just before, and sends updateAd(0).
        var (main, help, close) = (GameObject.Find("MainCanvas"), Go("Help"), C<HelpCloseButtonAssistant>());
        Set(close, "_mainCanvas", main, "_helpCanvas", help);
        main.SetActive(false);
        AndroidJavaObject.Calls.Clear();
        Click(close);
        True(Ad(0) && !help.activeSelf && main.activeSelf);

        SceneNavigator.Instance.MoveSceneFade("Result");
        RunSeconds(1);
        var to = B("ToStageSelectButton");
        // A click made at time scale 0 restores it to 1, and with the game type loaded from
        // settings no fade is running yet when this is checked.
        Time.timeScale = 0;
        Click(to);
        True(Time.timeScale == 1 && !SceneNavigator.Instance.IsFading);
        // _gameType picks the destination: ModeSelect ends in a logged load failure naming the
        // scene, while LevelSelect reaches that scene.
        SetField(UnityProjectSetting.Entity, "_gameType", GameType.ModeSelect);
        Click(to);
        RunSeconds(1);
        // ModeSelect is not in the example's build list.
        Contains(Debug.Logs, l => l.Contains("'ModeSelect'"));
        SetField(UnityProjectSetting.Entity, "_gameType", GameType.LevelSelect);
        Click(to);
        RunSeconds(1);
        Equal("LevelSelect", Scene);

        // BackToTtle leaves PLAY_TIMES at 3, unlike the in-game back button, while still sending
        // updateAd(3) and returning to Title.
        PlayerPrefs.SetInt("PLAY_TIMES", 3);
        AndroidJavaObject.Calls.Clear();
        C<BackToTitle>().BackToTtle();
        RunSeconds(1);
        True(Scene == "Title" && PlayerPrefs.GetInt("PLAY_TIMES") == 3 && Ad(3));

        // OnClick sets the target's active state to state, so false deactivates it.
        var act = C<UIButtonActivate>();
        act.target = Go("T");
        act.state = false;
        act.SendMessage("OnClick");
        False(act.target.activeSelf);
    }

    [Fact]
    public void ScreenFittingAndOverlays()
    {
        TestHost.NewStart();
        // At 640×1136 the rate against the 960 reference is 1136/960 ≈ 1.1833. The flagged
        // overload returns the inverse. The distance is the difference of width/height ratios,
        // 640/960 − 640/1136 ≈ 0.1033, and zero against the 1136 reference.
        Equal(1136f / 960, UIAdjuster.GetScreenSizeRate(), 4);
        Equal(960f / 1136, Rate("", UIAdjuster.SCREEN_SIZE_640_960, true), 4);
        Equal(640f / 960 - 640f / 1136, Rate("Distance", UIAdjuster.SCREEN_SIZE_640_960), 4);
        Equal(0f, Rate("Distance", UIAdjuster.SCREEN_SIZE_640_1136), 4);
        Size(768, 1024);
        // 768×1024 has aspect 0.75, so the orthographic size is the base 6 × 0.5633803 (640/1136)
        // / 0.75 ≈ 4.507.
        Equal(6 * 0.5633803f / 0.75f, C<CameraSizeAdjuster>().GetComponent<Camera>().orthographicSize, 4);
        var pos = C<UIPositionAdjuster>(typeof(RectTransform));
        var sc = C<UIScaleAdjuster>(typeof(RectTransform));
        // The fields only take effect when OnValidate runs; the _iPad values stay unused until the
        // device model is an iPad.
        Set(pos, "_baseAspectRateType", 1, "_baisisPos", new Vector2(10, 20), "_moveDistance", new Vector2(0, 100), "_iPadBaisisPos", Vector2.one);
        Set(sc, "_baseAspectRateType", 1, "_scalingValue", 0.3f, "_iPadScale", 0.8f);
        Validate(pos, sc);
        var rt = (RectTransform)pos.transform;
        // Type 1 scales by the extra height ratio: num = 0.75 × 1136 / 640 − 1 = 0.33125, so the
        // anchored y becomes 20 + 100 × 0.33125 = 53.125 and the scale 1 + 0.3 × 0.33125 ≈ 1.0994.
        var num = 0.75f * 1136 / 640 - 1;
        True(rt.anchoredPosition == new Vector2(10, 20 + 100 * num));
        Equal(1 + 0.3f * num, sc.transform.localScale.x, 4);
        // No offset when narrower than the reference.
        Size(640, 1136);
        SetField(pos, "_baseAspectRateType", 0);
        Validate(pos);
        True(rt.anchoredPosition == new Vector2(10, 20));

        // Seven overlay images are created and wired by field name in this order. Banner type 5
        // with icon type 2 leaves topBanner, topBigBanner and helpIcon active, and every image
        // gets white at 0.8 alpha with unit scale.
        var v = C<AdRegionViewer>();
        var s = new[] { "_topBanner", "_bottomBanner", "_topBigBanner", "_topRectangle", "_bottomRectangle", "_titleIcon", "_helpIcon" }
            .Select(f => { var g = Go(f, typeof(Image)); SetField(v, f, g); return g; }).ToArray();
        Set(v, "_bannerType", 5, "_iconType", 2);
        Validate(v);
        Equal(new[] { true, false, true, false, false, false, true }, s.Select(g => g.activeSelf));
        All(s, g => True(g.GetComponent<Image>().color == new Color(1, 1, 1, 0.8f) && g.transform.localScale.x == 1));

        // On the iPad model every overlay halves its scale. The position adjuster switches to
        // _iPadBaisisPos (1,1), and the scale adjuster switches to the fixed _iPadScale 0.8
        // instead of the ratio formula.
        SystemInfo.deviceModel = "iPad7,3";
        Validate(v, pos, sc);
        All(s, g => Equal(0.5f, g.transform.localScale.x));
        True(rt.anchoredPosition == Vector2.one && sc.transform.localScale.x == 0.8f);

        // After a full Boot, a newly added AdRegionViewer is gone one frame later; Unity's
        // overloaded == makes a destroyed component compare equal to null.
        TestHost.Boot();
        v = C<AdRegionViewer>();
        RunFrames(1);
        True(v == null);

        // At 1280×2272, twice the reference, the label is drawn under a 2× scale matrix and
        // GUI.matrix is back to identity afterwards. The reading stays 0.00 for 19 frames and
        // becomes 60.00 on the 20th.
        Size(1280, 2272);
        SetField(C<FPSUI>(), "_fps", 0f);
        RunFrames(19);
        Equal("FPS : 0.00", GUI.Drawn.Single().Text);
        RunFrames(1);
        var l = GUI.Drawn.Single();
        Equal("FPS : 60.00", l.Text);
        True(l.Rect.y == 1036 && l.Style.normal.textColor == Color.blue);
        True(l.Matrix == Matrix4x4.Scale(V(2, 2, 1)) && GUI.matrix.isIdentity);
    }

    [Fact]
    public void DeployersInEditMode()
    {
        TestHost.NewStart();
        // Children are placed clockwise from the top by name, not by index: A (index 1) top, B (3)
        // right, C (0) bottom, D (2) left. They sit at radius 2 in local space, so the parent's
        // (1,2) does not shift them.
        var c = Kids<CircleDeployer>("C", "A", "D", "B");
        c.position = V(1, 2);
        SetField(c.GetComponent<CircleDeployer>(), "_radius", 2f);
        Validate(c);
        True(At(c, 1) == V(0, 2) && At(c, 3) == V(2, 0) && At(c, 0) == V(0, -2) && At(c, 2) == V(-2, 0));

        // Seven children with default settings form one centered row at unit spacing, from −3 to
        // 3. Limit 3 wraps them into rows of three, with index 4 at the origin and index 6 at
        // (−1,1).
        var g = Kids<GridDeployer>("0", "1", "2", "3", "4", "5", "6");
        var d = g.GetComponent<GridDeployer>();
        d.Deploy();
        True(At(g, 0) == V(-3, 0) && At(g, 6) == V(3, 0));
        d.Limit = 3;
        d.Deploy();
        True(At(g, 6) == V(-1, 1) && At(g, 4) == Vector3.zero);
        // First pivots anchor the grid at its first cell instead of centering it, which moves
        // index 4 to (1,1).
        d.PreviousPivot = d.NextPivot = GridDeployer.PivotType.First;
        d.Deploy();
        True(At(g, 4) == V(1, 1));
        // y,y becomes y,x; a negative limit means one line.
        Set(d, "_previousDimension", 1, "_limit", -2);
        Validate(g);
        True(At(g, 6) == V(0, 6));
    }

    [Fact]
    public void PoolReusesOrClonesAndExcelColumns()
    {
        TestHost.Boot();
        // Get loads the prefab from Prefab/RecyclingObject/<name>, so the Shot factory is
        // registered under that path.
        RegisterPrefab("Prefab/RecyclingObject/Shot", () => Go("Shot", typeof(Shot)));
        var pool = C<RecyclingObjectPool>();
        Shot Get() => pool.Get("Shot").GetComponent<Shot>();
        var a = Get();
        // Release deactivates the object and calls Release. The next Get hands back that instance
        // and calls Init again. Only a Get with nothing idle makes a new one, named without a
        // (Clone) suffix.
        pool.Release(a.gameObject);
        True(!a.gameObject.activeSelf && a.Releases == 1);
        Same(a, Get());
        var b = Get();
        NotSame(a, b);
        True(a.gameObject.activeSelf && a.Inits == 2 && b.Inits == 1 && b.name == "Shot");
        // An unknown or empty name is logged and gets nothing.
        True(pool.Get("Ball") == null && pool.Get("") == null);

        // GetColumnDataList(1) collects the element at index 1 of each row, in row order.
        var x = ScriptableObject.CreateInstance<ExcelData>();
        foreach (var r in new[] { new[] { "a", "b" }, new[] { "c", "d" } }) x.RowDataList.Add(new ExcelData.RowData { DataList = r.ToList() });
        Equal(new[] { "b", "d" }, x.GetColumnDataList(1));
    }

    [Fact]
    public void LanguagePopupAndUiMeshes()
    {
        TestHost.Boot();
        // The CSV header's columns after KEY become the popup items. English is selected first,
        // and choosing Japanese switches Localization.language.
        Localization.LoadCSV("KEY,English,Japanese");
        var list = C<LanguageSelection>().GetComponent<UIPopupList>();
        RunFrames(1);
        Equal(new[] { "English", "Japanese" }, list.items);
        Equal("English", list.value);
        list.value = "Japanese";
        Equal("Japanese", Localization.language);
        Localization.LoadCSV(null);

        var t = C<LetterSpacing>(typeof(Text)).GetComponent<Text>();
        t.text = "ab\ncd";
        t.fontSize = 40;
        t.GetComponent<LetterSpacing>().spacing = 10;
        // Each character owns six vertices, so 0, 6, 18 and 24 are the first vertices of a, b, c
        // and d, with the newline at 12. Both lines get the same x values, and each alignment step
        // to the right shifts them by 8.
        foreach (var (a, x) in new[] { (TextAnchor.UpperLeft, new[] { -50f, -6 }), (TextAnchor.MiddleCenter, new[] { -42f, 2 }), (TextAnchor.LowerRight, new[] { -34f, 10 }) })
        {
            t.alignment = a;
            Equal(x.Concat(x), new[] { 0, 6, 18, 24 }.Select(i => t.Vertices[i].position.x));
        }

        // ButtonCollider produces a mesh with no vertices.
        Empty(C<ButtonCollider>().Vertices);
    }

    [Fact]
    public void PlugInScriptsRaycastAndVelocity()
    {
        TestHost.Boot();
        // Five frames let boot finish before HueCube and the spring bones are added; one more
        // frame runs their first update at the recorded time.
        RunFrames(5);
        C<HueCube>();
        var bones = new[] { C<SpringBone>(), C<SpringBone>() };
        C<RandomWind>(typeof(SpringManager)).GetComponent<SpringManager>().springBones = bones;
        var time = Time.time;
        RunFrames(1);
        var pb = Object.FindObjectOfType<ProBuilder2.Common.pb_Object>();
        // h holds one RGB triple per shared vertex group, and every vertex index in group i must
        // carry colour (h[3i], h[3i+1], h[3i+2]).
        float[] h = { 1, 0, 0, 1, .75f, 0, .5f, 1, 0, 0, 1, .25f, 0, 1, 1, 0, .25f, 1, .5f, 0, 1, 1, 0, .75f };
        for (int i = 0; i < 8; i++)
            foreach (int k in pb.sharedIndices[i].array) True(pb.MeshColors[k] == new Color(h[3 * i], h[3 * i + 1], h[3 * i + 2]));
        // RandomWind pushes every bone along x with PerlinNoise(time, 0) × 0.005. Pressing at
        // (100,26) turns off its "Random Wind" toggle, and the force drops to zero.
        All(bones, b => True(b.springForce == V(Mathf.PerlinNoise(time, 0) * 0.005f, 0)));
        Input.SetPointer(new Vector2(100, 26), true);
        RunFrames(2);
        All(bones, b => True(b.springForce == Vector3.zero));
        Contains(GUI.Drawn, d => d.Text == "Random Wind" && !d.Value);

        var sc = C<SpringCollider>();
        sc.transform.position = V(1, 2, 3);
        Gizmos.Drawn.Clear();
        // OnDrawGizmosSelected draws exactly one green sphere of radius 0.5 at the collider's
        // position.
        sc.SendMessage("OnDrawGizmosSelected");
        var w = Gizmos.Drawn.Single();
        True(w.Center == V(1, 2, 3) && w.Radius == 0.5f && w.Color == Color.green);

        var sky = new Material("Sky");
        // A rotation of 90 about y must make _RotationMatrix map forward onto right.
        Build(() => Set(C<GalaxyBoxUpdater>(), "_galaxyBox", sky, "_rotation", V(0, 90)));
        True(sky.GetMatrix("_RotationMatrix").MultiplyVector(Vector3.forward) == Vector3.right);

        C<BoxCollider>().transform.position = V(0, 0, 5);
        Debug.Rays.Clear();
        // The unit box at z 5 is hit on its near face at z 4.5. A hit is drawn in blue from the
        // origin to the hit point without depth test; a miss is drawn in green for the full
        // distance 10 upward.
        var hit = PhysicsExtentsion.RaycastAndDraw(new Ray(Vector3.zero, Vector3.forward), 10, ~0);
        var miss = PhysicsExtentsion.RaycastAndDraw(Vector3.zero, Vector3.up, 10, ~0);
        True(hit.collider is BoxCollider && hit.point == V(0, 0, 4.5f) && miss.collider == null);
        var r = Debug.Rays;
        True(r[0].Direction == hit.point && r[0].Color == Color.blue && !r[0].DepthTest);
        True(r[1].Direction == V(0, 10) && r[1].Color == Color.green);

        var v = C<VelocityTmp>(typeof(Rigidbody));
        var v2 = C<Velocity2DTmp>(typeof(Rigidbody2D));
        var (rb, rb2) = (v.GetComponent<Rigidbody>(), v2.GetComponent<Rigidbody2D>());
        rb.velocity = rb.angularVelocity = rb2.velocity = Vector2.one;
        rb2.angularVelocity = 6;
        // The values read back after zeroing the bodies still match those at Set time: (1,1,0)
        // twice and 6.
        v.Set(rb);
        v2.Set(rb2);
        rb.velocity = rb2.velocity = Vector2.zero;
        True(v.Velocity == V(1, 1) && v.AngularVelocity == V(1, 1) && v2.Velocity == Vector2.one && v2.AngularVelocity == 6);
    }

    [Fact]
    public void SettingsAndCacheLoadFromResources()
    {
        TestHost.NewStart();
        var s = UnityProjectSetting.Entity;
        // With fresh state both assets load under their type names with these defaults: stage 6 to
        // load and one stage, and a cache at stage 1 with no respawn area (−1), not cleared, time
        // 0.
        True(s.name == "UnityProjectSetting" && s.GameType == GameType.Mini && s.LoadStageNo == 6 && s.StageNum == 1);
        var c = CacheData.Entity;
        True(c.name == "CacheData" && c.StageNo == 1 && c.RespawnAreaNo == -1 && !c.IsClear && c.CurrentTime == 0);
    }
}
