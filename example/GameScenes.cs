/*
 * Each builder in BuildList creates one scene's root objects through Make, then fills their
 * private fields by name with Player.SetField. Button clicks are wired with lambdas that capture
 * the scene name or the canvases they act on. Boot registers the stage and somen prefab builders
 * under their resource paths, then hands BuildList to Player.Boot. Builders share no state: every
 * object and captured value is local to one call, so each run makes fresh objects. Prefab builders
 * return the root they built, while scene builders return nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host's scenes and prefabs, built in code with just the objects and serialized fields the
// scripts look up (Unity would load them from its scene and prefab files).
public static class GameScenes
{
    /// <summary>
    /// The buttons below move to scenes by these names, e.g. "Game" from StartButton and
    /// RetryButton; LevelSelect builds nothing but its log line.
    /// </summary>
    public static readonly (string name, Action build)[] BuildList =
    {
        ("Title", BuildTitle), ("LevelSelect", BuildLevelSelect), ("Game", BuildGame), ("Result", BuildResult)
    };

    // Boots the player with the build list and the two prefabs that "Game" loads.
    public static void Boot()
    {
        Player.RegisterPrefab("Prefab/Stage/Stage1", BuildStage1);
        Player.RegisterPrefab("Prefab/Object/Somen", BuildSomen);
        Player.Boot(BuildList);
    }

    /// <summary>
    /// The new object gets its Transform first and then the listed components in order. SetParent
    /// with false keeps the local position, rotation and scale as given, so values set afterwards
    /// are relative to the parent. A null parent leaves the object at the root.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        if(parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        return gameObject;
    }

    // A button whose click moves to a scene, as the title's own script would wire it.
    private static void MakeSceneButton(string name, string sceneName)
    {
        // The button sits at the scene root, and the lambda captures sceneName, so each button
        // keeps its own target.
        var assistant = Make(name, null, typeof(ButtonAssistant)).GetComponent<ButtonAssistant>();
        assistant.onClick += () => SceneNavigator.Instance.MoveSceneFade(sceneName);
    }

    private static void MakeTweetButton(ShareLocation location)
    {
        // _location tells the tweet button which screen it is on; Title and Result each build one.
        Player.SetField(Make("TweetButton", null, typeof(TweetButtonAssistant)).GetComponent<TweetButtonAssistant>(), "_location", location);
    }

    private static void MakeBackTitleButton(BackTitleButtonAssistant.Location location)
    {
        Player.SetField(Make("BackTitleButton", null, typeof(BackTitleButtonAssistant)).GetComponent<BackTitleButtonAssistant>(), "_location", location);
    }

    private static void MakeLabel<T>(string name, string textFormat) where T : Component
    {
        // Text is listed before T, so it already exists when T is added and gets its first
        // messages.
        var label = Make(name, null, typeof(Text), typeof(T));
        if(textFormat != null)
        {
            Player.SetField(label.GetComponent<T>(), "_textFormat", textFormat);
        }
    }

    public static void BuildTitle()
    {
        Console.WriteLine("[scene] Title");
        var mainCanvas = Make("MainCanvas", null, typeof(Canvas));
        MakeSceneButton("StartButton", "Game");
        MakeTweetButton(ShareLocation.Title);
        var helpCanvas = Make("HelpCanvas", null, typeof(Canvas));
        // The close button is a child of HelpCanvas and is given both canvases, the same two the
        // help button swaps below.
        var close = Make("HelpCloseButton", helpCanvas.transform, typeof(HelpCloseButtonAssistant)).GetComponent<HelpCloseButtonAssistant>();
        Player.SetField(close, "_mainCanvas", mainCanvas);
        Player.SetField(close, "_helpCanvas", helpCanvas);
        // Hiding HelpCanvas also hides its close button, since a child is active only while its
        // parent is.
        helpCanvas.SetActive(false);

        // The help button opens the help, as the title's own script would wire it.
        var help = Make("HelpButton", null, typeof(ButtonAssistant)).GetComponent<ButtonAssistant>();
        help.onClick += () =>
        {
            helpCanvas.SetActive(true);
            mainCanvas.SetActive(false);
            AdManager.Instance.UpdateAdWithTitleHelp();
        };
    }

    public static void BuildLevelSelect()
    {
        Console.WriteLine("[scene] LevelSelect");
    }

    public static void BuildGame()
    {
        Console.WriteLine("[scene] Game");
        var gameManager = Make("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
        // Two life icons, Life0 and Life1, go to the manager as one array, together with the
        // LifeOff sprite.
        var lifeIcons = new[] { Make("Life0", null, typeof(Image)).GetComponent<Image>(), Make("Life1", null, typeof(Image)).GetComponent<Image>() };
        var guide = Make("GuideButton", null, typeof(ButtonAssistant));
        Player.SetField(gameManager, "tapZone", Make("TapZone", null));
        Player.SetField(gameManager, "lifeIcon", lifeIcons);
        Player.SetField(gameManager, "lifeOff", new Sprite("LifeOff"));
        Player.SetField(gameManager, "_guideButtonAssistant", guide.GetComponent<ButtonAssistant>());

        Make("Main Camera", null, typeof(Camera), typeof(CameraController));
        Make("TouchEventHandler", null, typeof(TouchEventHandler));

        Make("GameHelp", null, typeof(Canvas), typeof(GameHelp));
        var movieAdWindow = Make("MovieAdWindow", null, typeof(Canvas), typeof(MovieAdWindow));
        // NoButton leaves _isYes at the component's default, and only YesButton sets it to true.
        // Both are children of the window, so hiding the window hides them.
        Make("NoButton", movieAdWindow.transform, typeof(MovieAdWindowButtonAssistant));
        Player.SetField(Make("YesButton", movieAdWindow.transform, typeof(MovieAdWindowButtonAssistant)).GetComponent<MovieAdWindowButtonAssistant>(), "_isYes", true);

        var clearLogo = Make("ClearLogo", null, typeof(Image), typeof(TweenScale), typeof(ClearLogo));
        // The clear logo starts hidden, with both its image and its scale tween disabled.
        clearLogo.GetComponent<Image>().enabled = false;
        clearLogo.GetComponent<TweenScale>().enabled = false;
        var logos = new List<Sprite>();
        // Eight sprites named ClearLogo1 to ClearLogo8; list index 0 holds ClearLogo1 and index 7
        // holds ClearLogo8.
        for(var stageNo = 1; stageNo <= 8; stageNo++)
        {
            logos.Add(new Sprite("ClearLogo" + stageNo));
        }
        Player.SetField(clearLogo.GetComponent<ClearLogo>(), "_logoList", logos);

        MakeLabel<GameTimeText>("GameTimeText", null);
        // A composite format: passed to string.Format with 3, "STAGE {0}" gives "STAGE 3".
        MakeLabel<GameStageNoLabel>("GameStageNoLabel", "STAGE {0}");
        var bar = Make("DistanceToGoalBar", null, typeof(Scrollbar), typeof(DistanceToGoalBar));
        Player.SetField(bar.GetComponent<DistanceToGoalBar>(), "_scrollbar", bar.GetComponent<Scrollbar>());
        Make("PauseButton", null, typeof(PauseButtonAssistant));
        MakeBackTitleButton(BackTitleButtonAssistant.Location.Game);
    }

    public static void BuildResult()
    {
        Console.WriteLine("[scene] Result");
        MakeLabel<BestLabel>("BestLabel", null);
        MakeLabel<GameStageNoLabel>("GameStageNoLabel", "STAGE {0}");
        MakeTweetButton(ShareLocation.Result);
        MakeBackTitleButton(BackTitleButtonAssistant.Location.Result);
        Make("ToStageSelectButton", null, typeof(ToStageSelectButtonAssistant));
        MakeSceneButton("RetryButton", "Game");
    }

    private static AreaChecker MakeArea(Transform map, int areaNo, Vector3 position)
    {
        // Areas are children of the map and placed by local position, so moving the stage moves
        // every area.
        var area = Make("Area_" + areaNo, map, typeof(AreaChecker)).GetComponent<AreaChecker>();
        area.transform.localPosition = position;
        Player.SetField(area, "_areaNo", areaNo);
        // Every area gets the same values: _spawanPoint 2 up, _areaSize 10 on each axis,
        // _cameraRotation 20 on x and _cameraTrackDistance (0, 5, -10).
        Player.SetField(area, "_spawanPoint", new Vector3(0f, 2f, 0f));
        Player.SetField(area, "_areaSize", new Vector3(10f, 10f, 10f));
        Player.SetField(area, "_cameraRotation", new Vector3(20f, 0f, 0f));
        Player.SetField(area, "_cameraTrackDistance", new Vector3(0f, 5f, -10f));
        return area;
    }

    // Area 0 holds a power-gauge shot and its help gesture, area 1 the goal basket; a limit wall lies below both.
    public static GameObject BuildStage1()
    {
        var stage = Make("Stage1", null, typeof(MapManager));
        var area0 = MakeArea(stage.transform, 0, Vector3.zero);
        var shot = Make("PowerGaugeShot", area0.transform, typeof(BoxCollider), typeof(TweenPosition), typeof(PowerGaugeShot));
        shot.GetComponent<BoxCollider>().isTrigger = true;
        shot.GetComponent<TweenPosition>().enabled = false;
        Player.SetField(shot.GetComponent<PowerGaugeShot>(), "_force", new Vector3(0f, 300f, 600f));
        Player.SetField(shot.GetComponent<PowerGaugeShot>(), "_powerRateChangeSpeed", 1f);
        // The gesture controller hangs from the stage rather than from area 0, and its one gesture
        // starts inactive.
        var helpGesture = Make("HelpGestureController", stage.transform, typeof(HelpGestureController)).GetComponent<HelpGestureController>();
        var gesture = Make("Gesture", helpGesture.transform);
        gesture.SetActive(false);
        Player.SetField(helpGesture, "_gestureList", new List<GameObject> { gesture });
        Player.SetField(helpGesture, "_powerGaugeGimmickList", new List<GimmickBase> { shot.GetComponent<PowerGaugeShot>() });

        var area1 = MakeArea(stage.transform, 1, new Vector3(0f, 0f, 20f));
        var basket = Make("BasketGoalEasy", area1.transform, typeof(Rigidbody), typeof(BoxCollider), typeof(BasketGoalEasy));
        // Trigger collider; SoupEffect, a child of the basket, starts inactive and is given to
        // BasketGoalEasy.
        basket.GetComponent<BoxCollider>().isTrigger = true;
        var soup = Make("SoupEffect", basket.transform);
        soup.SetActive(false);
        Player.SetField(basket.GetComponent<BasketGoalEasy>(), "_soupEffect", soup);

        var limitWall = Make("LimitWall", stage.transform, typeof(BoxCollider), typeof(LimitWall));
        // The wall's box is 100 by 1 by 100, centred 20 below at z 10. It therefore spans x from
        // -50 to 50 and z from -40 to 60, under both area 0 at z 0 and area 1 at z 20.
        limitWall.transform.localPosition = new Vector3(0f, -20f, 10f);
        limitWall.GetComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        return stage;
    }

    public static GameObject BuildSomen()
    {
        var somen = Make("Somen", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Somen));
        // The somen root is put on LayerType.Scene, and its Model child, given to _model, is
        // scaled to 0.3 on each axis.
        somen.layer = (int)LayerType.Scene;
        var model = Make("Model", somen.transform);
        model.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Player.SetField(somen.GetComponent<Somen>(), "_model", model);
        return somen;
    }
}
