/*
 * Builds the game scene object by object, and because AddComponent runs each component's Awake at
 * once, every Awake sees only what was built before it. Build runs the whole sequence: the fade
 * cover and managers first, then the slingshot, level carousel, background, HUD canvas, window
 * canvas with its four windows, debug, loading and flash canvases, and last the custom level
 * canvas. The private builders return or fill references that later steps wire together. The HUD's
 * level select button and hint feed the tutorial and the custom level canvas, the score badge and
 * leaderboard button both end up in the one ButtonNotification, and the status panel must exist
 * before the level select window looks it up. Canvas sorting orders stack the layers: HUD and
 * debug 0, custom level 5, windows 10, loading 50, flash 90, fade cover 100.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scene 0, the game, built as the engine would load it from the scene file: every object and
/// component, the inspector's values and the button bindings. Creation order is load order.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Steps depend on earlier results, so move one only where no later step reads it: the level
    /// select lookup needs the status panel, BuildScoreWindow fills in the badges object, and the
    /// custom level canvas needs the tutorial window.
    /// </summary>
    public static void Build()
    {
        // Same messenger and camera setup that the editor scene starts with.
        Make.MessengerAndCamera();
        // Unity UI needs an EventSystem in the scene for any button, toggle or touch area below to
        // receive pointer input.
        Make.Add<EventSystem>(Make.Obj("EventSystem", null));

        // Sorting order 100 is the highest of any canvas built here, so the scene fade draws over
        // loading, flash and windows alike.
        Canvas coverCanvas = Make.Canvas("SceneController", 100);
        Image cover = Make.Add<Image>(coverCanvas.gameObject);
        // Black at alpha 0, so the cover starts fully transparent.
        cover.color = new Color(0, 0, 0, 0);
        SceneController sceneController = Make.Add<SceneController>(coverCanvas.gameObject);
        sceneController.fadeInTime = 0.5f;
        sceneController.fadeOutTime = 0.5f;
        Make.Add<UndestroyableComponent>(coverCanvas.gameObject);

        // Managers. LevelDataManager comes first: others read the level count in their Awake.
        GameObject managers = Make.Obj("GameManager", null);
        Make.Add<LevelDataManager>(managers);
        Make.Add<PoolingSystem>(managers).startupPools = Prefabs.Pools();
        AudioManager audio = Make.Add<AudioManager>(managers);
        audio.startPool = 4;
        // Make.Clip gives each clip 44100 samples per second, so click's 0.1 s becomes 4410
        // samples and bg_music's 60 s becomes 2,646,000. Only the music entry loops, at volume
        // 0.6, while every sound plays at 1.
        audio.gameAudios = new[]
        {
            new GameAudio { clip = Make.Clip("bg_music", 60), audioID = AudioID.BGMusic, audioType = AudioType.Music, isLoop = true, volume = 0.6f },
            new GameAudio { clip = Make.Clip("click", 0.1f), audioID = AudioID.Click, audioType = AudioType.Sound, volume = 1 },
            new GameAudio { clip = Make.Clip("ball_hit", 0.2f), audioID = AudioID.BallHit, audioType = AudioType.Sound, volume = 1 },
            new GameAudio { clip = Make.Clip("win", 1.5f), audioID = AudioID.Win, audioType = AudioType.Sound, volume = 1 },
            new GameAudio { clip = Make.Clip("slingshot", 0.3f), audioID = AudioID.Slingshot, audioType = AudioType.Sound, volume = 1 },
        };
        NotificationManager notifications = Make.Add<NotificationManager>(managers);
        notifications.notificationTitle = "Slingshot Puzzle";
        notifications.notificationMessage = "New levels are waiting for you!";
        notifications.notificationBGColor = new Color32(255, 160, 0, 255);
        GameManager gameManager = Make.Add<GameManager>(managers);
        gameManager.sprExit = Make.Sprite("exit", 100, 100);
        AdsManager ads = Make.Add<AdsManager>(managers);
        ads.androidAdsID = new AdsManager.PlatformAdsID
        {
            bannerID = "ca-app-pub-ZZZZZZZZZZZZZZZZ/BANNER_ID_C",
            interstitialID = "ca-app-pub-ZZZZZZZZZZZZZZZZ/INTERSTITIAL_ID_C",
            rewardedVideoID = "ca-app-pub-ZZZZZZZZZZZZZZZZ/REWARDED_VIDEO_ID_C"
        };
        // iOS gets the same three IDs as Android.
        ads.iOSAdsID = ads.androidAdsID;
        ShowAdsScript showAds = Make.Add<ShowAdsScript>(managers);
        showAds.startShowAdsRate = 30; showAds.increaseShowAdRate = 30; showAds.maxShowAdsRate = 60;
        SocialHelper social = Make.Add<SocialHelper>(managers);
        social.shareTitle = "Slingshot Puzzle";
        social.shareMessage = "I am playing Slingshot Puzzle, can you beat my score?";
        Make.Add<WindowsManager>(managers);
        SuggestRateGame rate = Make.Add<SuggestRateGame>(managers);
        rate.rateGameSprite = Make.Sprite("rate", 100, 100);
        rate.suggestRateGameAtLevel = 3;

        // The ball starts (and hides itself) before the carousel's Start reports the level ready.
        BuildSlingshot();

        // The carousel: three level roots; LevelBuilder's level list as the editor stored it.
        GameObject transitionObj = Make.Obj("LevelTransition", null);
        // Goes through the same helper as the editor scene, so the game starts from the same empty
        // list that LevelBuilder.OnValidate fills.
        Make.LevelBuilder(transitionObj);
        LevelTransition transition = Make.Add<LevelTransition>(transitionObj);
        // A fresh list of three roots, named Root_0 to Root_2 and parented under the transition
        // object.
        transition.rootLevels = new System.Collections.Generic.List<LevelRoot>();
        for (int i = 0; i < 3; i++)
            transition.rootLevels.Add(new LevelRoot { rootTransform = Make.Obj("Root_" + i, transitionObj.transform).transform });
        transition.focusSpeed = 40; transition.distanceAllowChangeLevel = 3; transition.timeAllowChangeLevel = 0.3f;
        transition.levelDistanceExtend = 2;
        transition.maxDragMagnitude = 1; transition.minDragMagnitude = 0.2f; transition.maxDragDistance = 10;

        GameObject background = Make.Obj("Background", null);
        BackgroundParallax parallax = Make.Add<BackgroundParallax>(background);
        // Mountains follow at ratio 0.3 with no speed of their own; clouds follow at 0.6 and also
        // drift at speed 0.2.
        parallax.backgroundLayers = new[] { Layer("Mountains", background.transform, 0.3f, 0), Layer("Clouds", background.transform, 0.6f, 0.2f) };

        Canvas hud = Make.Canvas("Canvas", 0);
        // The touch area covers the whole 1920 by 1080 canvas. Its Image at alpha 0 is invisible
        // but still a raycast target, and as the HUD's first child it lies under every later HUD
        // element, which therefore get clicks before it.
        GameObject touchArea = Make.Ui("TouchArea", hud.transform, 0, 0, 1920, 1080);
        Make.Add<Image>(touchArea).color = new Color(0, 0, 0, 0);
        Make.Add<TouchDetect>(touchArea);
        // No listener is bound here. LevelSelectManager gets this button as its open button, and
        // the tutorial and custom level canvas get its GameObject.
        Button levelSelectButton = Make.Button("LevelSelectButton", hud.transform, -860, 480);
        // Its click is bound later by BuildScoreWindow, to the score window's ActiveWindow.
        Button scoreButton = Make.Button("ScoreButton", hud.transform, -720, 480);
        // The 30 by 30 badge sits at the button's upper right, (40, 30), and becomes the
        // ButtonNotification's only child icon.
        GameObject scoreBadge = Make.Image("ScoreBadge", scoreButton.transform, 40, 30, 30, 30).gameObject;
        BuildSettings(hud.transform);
        // The hint starts hidden and is handed to the tutorial as its level select hint.
        GameObject hint = Make.Image("LevelSelectHint", hud.transform, -860, 380, 80, 80).gameObject;
        UIMoveAnimation hintMove = Make.Add<UIMoveAnimation>(hint);
        // Bobs 20 units up over 0.5 s; synchronizeUI refers to the animation itself.
        hintMove.moveTime = 0.5f; hintMove.moveDelta = new Vector2(0, 20); hintMove.synchronizeUI = hintMove;
        hint.SetActive(false);
        FixRectTransform fixRect = Make.Add<FixRectTransform>(hud.gameObject);
        // Only the score button is listed, shifted 20 down.
        fixRect.fixRectTransformObjs = new[] { new FixRectTransform.FixRectTransformObj { rectTransform = (RectTransform)scoreButton.transform, deltaPos = new Vector2(0, -20) } };

        // Its Button gets no listener here.
        GameObject statusPanel = Make.Ui("NextLevelStatusPanel", hud.transform, 0, -400, 300, 100);
        Make.Add<Image>(statusPanel);
        Make.Add<Button>(statusPanel);
        // The panel must be built before BuildLevelSelect, whose FindObjectOfType lookup would
        // otherwise return null.
        NextLevelStatusPanel status = Make.Add<NextLevelStatusPanel>(statusPanel);
        status.appearTime = 0.3f; status.hideTime = 0.3f;
        Make.Text("NextLevelText", statusPanel.transform, "Next level unlocked!");

        // The suggestion box sits at (700, -300) relative to the UnlockLevelAds root and starts
        // hidden. Its watch button has no listener here, and suggestTime is 20.
        UnlockLevelAds unlockAds = Make.Add<UnlockLevelAds>(Make.Ui("UnlockLevelAds", hud.transform));
        unlockAds.suggestObj = Make.Ui("SuggestUnlock", unlockAds.transform, 700, -300, 300, 200);
        Make.Text("SuggestText", unlockAds.suggestObj.transform, "Stuck? Watch a video to unlock the next level");
        unlockAds.btnWatchAds = Make.Button("WatchAdsButton", unlockAds.suggestObj.transform, 0, -60);
        unlockAds.errorAdsSprite = Make.Sprite("ads_error", 100, 100);
        unlockAds.suggestTime = 20;
        unlockAds.suggestObj.SetActive(false);

        BuildWinBanner(hud.transform);

        // The badge pulses between 0.9 and 1.2 of its size. Its focus button and focus icon stay
        // empty until BuildScoreWindow sets them, so this object must exist first.
        ButtonNotification badges = Make.Add<ButtonNotification>(Make.Ui("ButtonNotification", hud.transform));
        badges.maxSizeRatio = 1.2f; badges.minSizeRatio = 0.9f; badges.animationSpeed = 0.4f;
        badges.childNotificationIcon = new[] { scoreBadge };

        // Windows sort at 10, above the HUD (0) and the custom level canvas (5).
        Canvas windows = Make.Canvas("WindowCanvas", 10);
        BuildLevelSelect(windows.transform, levelSelectButton);
        // The returned tutorial window is kept for the custom level canvas at the end.
        WindowUIScript tutorial = BuildTutorial(windows.transform, levelSelectButton.gameObject, hint);
        BuildScoreWindow(windows.transform, scoreButton, badges);
        BuildConfirmWindow(windows.transform);

        Canvas debug = Make.Canvas("DebugCanvas", 0);
        // Debug buttons run along the bottom edge at y -480, stepping 140 left from x 860: 860,
        // 720, 580, 440, 300. The lambda reads SceneController.instance only when clicked, then
        // loads scene 1.
        Make.Button("EditorButton", debug.transform, 860, -480, () => SceneController.instance.LoadScene(1));
        Make.Button("ResetButton", debug.transform, 720, -480, gameManager.ResetPlayerPref);
        Make.Button("UnlockAllButton", debug.transform, 580, -480, gameManager.UnlockAllLevel);
        Make.Button("TestNotification1Button", debug.transform, 440, -480, notifications.TestNotification1);
        Make.Button("TestNotification2Button", debug.transform, 300, -480, notifications.TestNotification2);

        // Sorts at 50. The full screen loading panel starts hidden and carries a 600 by 30 bar at
        // y -300.
        Canvas loadingCanvas = Make.Canvas("Loading", 50);
        LoadGameScript loading = Make.Add<LoadGameScript>(loadingCanvas.gameObject);
        loading.loadingTime = 1.5f;
        GameObject loadingScreen = Make.Image("LoadingScreen", loadingCanvas.transform, 0, 0, 1920, 1080).gameObject;
        loading.imgLoadingBar = Make.Image("LoadingBar", loadingScreen.transform, 0, -300, 600, 30);
        loadingScreen.SetActive(false);

        Canvas flashCanvas = Make.Canvas("FlashScreen", 90);
        // White at alpha 0, so nothing shows until the flash fades in; in and out take 0.15 s
        // each.
        Make.Add<Image>(flashCanvas.gameObject).color = new Color(1, 1, 1, 0);
        FlashScreen flash = Make.Add<FlashScreen>(flashCanvas.gameObject);
        flash.fadeInTime = 0.15f; flash.fadeOutTime = 0.15f;

        // Built last because it needs both the HUD's level select button and the tutorial window.
        BuildCustomLevelCanvas(levelSelectButton.gameObject, tutorial);
    }

    /// <summary>
    /// Each layer is two copies of a 1600 by 900 pixel sprite at 100 pixels per unit, which is 16
    /// by 9 units. Copy A spans x -8 to 8 and copy B, at 16, spans 8 to 24, so the copies meet edge
    /// to edge; horizontalBound uses the same 16.
    /// </summary>
    static BackGroundLayer Layer(string name, Transform parent, float ratio, float speed)
    {
        Transform root = Make.Obj(name, parent).transform;
        Sprite sprite = Make.Sprite(name, 1600, 900);
        Make.SpriteObj(name + "_A", root, sprite, 0, 0);
        Make.SpriteObj(name + "_B", root, sprite, 16, 0);
        return new BackGroundLayer { root = root, horizontalBound = 16, moveRatio = ratio, moveSpeed = speed };
    }

    /// <summary>
    /// All three scripts share the slingshot root. The ball, both trajectory lines, the fade ball
    /// and the two circles are its children, while the ball indicator gets no parent.
    /// </summary>
    static void BuildSlingshot()
    {
        GameObject slingshot = Make.Obj("Slingshot", null);
        TrajectoryDrawer drawer = Make.Add<TrajectoryDrawer>(slingshot);
        SlingshotColor color = Make.Add<SlingshotColor>(slingshot);
        SlingshotControl control = Make.Add<SlingshotControl>(slingshot);
        control.maxForce = 10; control.maxDragDistance = 2; control.extendShootAreaSizeDetect = 0.5f;
        color.slingshotShootColor = Color.white; color.slingshotFadeColor = new Color(1, 1, 1, 0.8f);
        color.fadeTime = 0.5f; color.maxFadeAlpha = 0.3f;

        GameObject ball = Make.Obj("Ball", slingshot.transform);
        Make.Add<SpriteRenderer>(ball).sprite = Make.Sprite("ball", 40, 40);
        // The trajectory drawer reads this same Rigidbody2D.
        Rigidbody2D body = Make.Add<Rigidbody2D>(ball);
        // The 40 pixel ball sprite is 0.4 units wide, so radius 0.2 matches its edge.
        Make.Add<CircleCollider2D>(ball).radius = 0.2f;
        BallScript ballScript = Make.Add<BallScript>(ball);
        ballScript.rotationScale = 20; ballScript.boundExtend = 1;
        ballScript.ballSprites = new[] { Make.Sprite("ball_red", 40, 40), Make.Sprite("ball_blue", 40, 40) };
        ballScript.numDefaultSkin = 1;
        // Built at the scene root, 100 units up, outside the slingshot hierarchy.
        ballScript.ballIndicator = Make.SpriteObj("BallIndicator", null, Make.Sprite("indicator", 30, 30), 0, 100).transform;

        drawer.maxStrenghtWithMaxLineScale = 10; drawer.maxLineScale = 0.25f; drawer.minLineScale = 0.08f;
        drawer.sortingLayerName = "Default"; drawer.sortingOrder = 10; drawer.segmentScale = 0.1f;
        // The real and ghost lines each get their own child, because a GameObject can hold only
        // one Renderer.
        drawer.real_lineRenderer = Make.Add<LineRenderer>(Make.Obj("RealLine", slingshot.transform));
        drawer.ghost_lineRenderer = Make.Add<LineRenderer>(Make.Obj("GhostLine", slingshot.transform));
        drawer.ball_rigidbody2D = body;
        Sprite circle = Make.Sprite("circle", 50, 50);
        drawer.fadeBall_transform = Make.SpriteObj("FadeBall", slingshot.transform, Make.Sprite("ball", 40, 40)).transform;
        drawer.real_roundCircle = Make.SpriteObj("RealCircle", slingshot.transform, circle).transform;
        drawer.ghost_roundCircle = Make.SpriteObj("GhostCircle", slingshot.transform, circle).transform;
        // The fade ball and both circles start hidden.
        drawer.fadeBall_transform.gameObject.SetActive(false);
        drawer.real_roundCircle.gameObject.SetActive(false);
        drawer.ghost_roundCircle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds an 80 by 80 toggle at y 480 with On and Off icon children, which it returns through
    /// the out parameters, plus the push effect.
    /// </summary>
    static Toggle ToggleWithIcons(string name, Transform parent, float x, out GameObject on, out GameObject off)
    {
        GameObject go = Make.Ui(name, parent, x, 480, 80, 80);
        Make.Add<Image>(go);
        Toggle toggle = Make.Add<Toggle>(go);
        on = Make.Image(name + "On", go.transform).gameObject;
        off = Make.Image(name + "Off", go.transform).gameObject;
        Make.Add<ButtonPushScript>(go);
        return toggle;
    }

    static void BuildSettings(Transform hud)
    {
        SettingButtons settings = Make.Add<SettingButtons>(Make.Ui("SettingButtons", hud));
        // The out arguments write straight into the SettingButtons fields, so each icon is wired
        // as it is made. Sound sits at x 720 and music at 860, relative to the SettingButtons root
        // at the HUD centre.
        settings.tglSound = ToggleWithIcons("SoundToggle", settings.transform, 720, out settings.soundOn, out settings.soundOff);
        settings.tglMusic = ToggleWithIcons("MusicToggle", settings.transform, 860, out settings.musicOn, out settings.musicOff);
    }

    static void BuildWinBanner(Transform hud)
    {
        GameObject banner = Make.Ui("WinBanner", hud, 0, 300, 600, 150);
        // No controller is assigned to this Animator here.
        Make.Add<Animator>(banner);
        Make.Add<CanvasGroup>(banner);
        WinWindows win = Make.Add<WinWindows>(banner);
        win.panelImage = Make.Image("WinPanel", banner.transform, 0, 0, 600, 150);
        win.txtWin = Make.Text("WinText", banner.transform, "");
        Make.Add<Outline>(win.txtWin.gameObject);
        win.goodPanel = Make.Sprite("panel_good", 600, 150);
        win.perfectPanel = Make.Sprite("panel_perfect", 600, 150);
        win.incrediblePanel = Make.Sprite("panel_incredible", 600, 150);
        // There are three tiers of text colour, green, yellow and red; only incredible pairs its
        // red text with a white outline instead of black.
        win.goodText = new WinWindows.WinText { textColor = Color.green, outlineColor = Color.black };
        win.perfectText = new WinWindows.WinText { textColor = Color.yellow, outlineColor = Color.black };
        win.incredibleText = new WinWindows.WinText { textColor = Color.red, outlineColor = Color.white };
        // One showing lasts 0.2 + 1.5 + 0.3 = 2.0 s.
        win.fadeInTime = 0.2f; win.idleTime = 1.5f; win.fadeOutTime = 0.3f;
    }

    /// <summary>A window: WindowUIScript on the root, the zoom-fade panel as its first child and
    /// a background behind it.</summary>
    static WindowUIScript Window(string name, Transform parent, out GameObject panel)
    {
        // The root fills 1920 by 1080 as an overlay window. The 1200 by 800 panel carries the
        // Image, CanvasGroup and zoom fade, and the BG image is another child of the root that the
        // fade refers to.
        GameObject root = Make.Ui(name, parent, 0, 0, 1920, 1080);
        WindowUIScript window = Make.Add<WindowUIScript>(root);
        window.windowType = WindowsManager.WindowType.WINDOW_OVERLAY;
        panel = Make.Ui(name + "Panel", root.transform, 0, 0, 1200, 800);
        Make.Add<Image>(panel);
        Make.Add<CanvasGroup>(panel);
        WindowUITransition_ZoomFade fade = Make.Add<WindowUITransition_ZoomFade>(panel);
        // Zooms from 0.8 of full size in 0.25 s and back to 0.8 in 0.2 s.
        fade.fadeInSize = 0.8f; fade.fadeOutSize = 0.8f; fade.fadeInTime = 0.25f; fade.fadeOutTime = 0.2f;
        fade.bgObject = Make.Image(name + "BG", root.transform, 0, 0, 1920, 1080).gameObject;
        return window;
    }

    static void BuildLevelSelect(Transform parent, Button openButton)
    {
        GameObject panel;
        WindowUIScript window = Window("LevelSelect", parent, out panel);

        // The level button template is built with no parent. Its parts are added to the object
        // Host.MakePrefab returns, and that object goes to LevelSelectManager as levelButton.
        GameObject buttonPrefab = Host.MakePrefab(Make.Ui("LevelButton", null, 0, 0, 100, 100));
        Make.Add<Image>(buttonPrefab);
        Button button = Make.Add<Button>(buttonPrefab);
        LevelButton levelButton = Make.Add<LevelButton>(buttonPrefab);
        levelButton.t_button = button;
        levelButton.txtLevel = Make.Text("LevelText", buttonPrefab.transform, "");
        levelButton.imgIcon = Make.Image("LevelIcon", buttonPrefab.transform, 0, 0, 60, 60);
        Make.Add<ButtonPushScript>(buttonPrefab);
        // Seven styles: home, last and locked carry icons and the rest none; only locked has gray
        // text.
        levelButton.homeButton = Style("home", Color.white, true);
        levelButton.lastLevelButton = Style("last", Color.white, true);
        levelButton.lockedButton = Style("locked", Color.gray, true);
        levelButton.normalButton = Style("normal", Color.white, false);
        levelButton.goodButton = Style("good", Color.green, false);
        levelButton.perfectButton = Style("perfect", Color.yellow, false);
        levelButton.incredibleButton = Style("incredible", Color.red, false);
        levelButton.twoFontSize = 40; levelButton.threeFontSize = 30;

        // A 20 by 20 template for the page knobs, made the same way as the button template.
        GameObject knobPrefab = Host.MakePrefab(Make.Ui("PageKnob", null, 0, 0, 20, 20));
        Make.Add<Image>(knobPrefab);

        // The manager sits on the window root. The buttons and knobs go under their own roots
        // inside the panel, with the knob row at y -330.
        LevelSelectManager manager = Make.Add<LevelSelectManager>(window.gameObject);
        manager.levelButton = buttonPrefab;
        manager.pageKnob = knobPrefab;
        manager.knobHorizontalDistance = 40;
        // One row of four, 140 apart, which leaves a 40 gap between 100 wide buttons. The 110 by
        // 110 focus frame overhangs a button by 5 on each side.
        manager.numCol = 4; manager.numRow = 1;
        manager.horizontalDistance = 140; manager.verticleDistance = 140;
        manager.swithPageButtonDistance = 60;
        manager.rootLevelButtons = Make.Ui("LevelButtons", panel.transform).transform;
        manager.rootLevelKnobs = Make.Ui("LevelKnobs", panel.transform, 0, -330).transform;
        manager.pageKnobFocusImage = (RectTransform)Make.Image("PageKnobFocus", panel.transform, 0, 0, 24, 24).transform;
        manager.focusLevel = (RectTransform)Make.Image("FocusLevel", panel.transform, 0, 0, 110, 110).transform;
        // Both page buttons start at the panel centre; the manager holds swithPageButtonDistance
        // 60.
        manager.nextPageButton = Make.Button("NextPageButton", panel.transform, 0, 0).gameObject;
        manager.previousPageButton = Make.Button("PreviousPageButton", panel.transform, 0, 0).gameObject;
        // Opened through the HUD button passed in, and closed from the panel's upper right at
        // (540, 340).
        manager.btnOpenLevelSelect = openButton;
        manager.btnCloseLevelSelect = Make.Button("CloseLevelSelectButton", panel.transform, 540, 340);
        // Finds the status panel built earlier in Build; if this ran before that panel existed,
        // the lookup would return null.
        manager.nextLevelStatusPanel = Object.FindObjectOfType<NextLevelStatusPanel>();
    }

    /// <summary>
    /// For example, Style("locked", Color.gray, true) makes sprites level_locked and
    /// level_locked_pressed plus a 60 by 60 icon_locked. With icon false the icon is null.
    /// </summary>
    static LevelButton.UILevelButton Style(string name, Color text, bool icon)
    {
        return new LevelButton.UILevelButton
        {
            sprNormal = Make.Sprite("level_" + name, 100, 100),
            sprPressed = Make.Sprite("level_" + name + "_pressed", 100, 100),
            textColor = text,
            icon = icon ? Make.Sprite("icon_" + name, 60, 60) : null,
        };
    }

    static WindowUIScript BuildTutorial(Transform parent, GameObject levelSelectButton, GameObject hint)
    {
        GameObject panel;
        WindowUIScript window = Window("Tutorial", parent, out panel);
        TutorialManager tutorial = Make.Add<TutorialManager>(window.gameObject);
        // Sized 3 to match the three pages below; a fourth page without growing the array would
        // throw IndexOutOfRangeException.
        tutorial.tutorialPanels = new GameObject[3];
        string[] pages = { "Drag inside the dashed area to aim", "Release to shoot the ball into the box", "Collect every star for INCREDIBLE" };
        for (int i = 0; i < pages.Length; i++)
            tutorial.tutorialPanels[i] = Make.Text("TutorialPage" + (i + 1), panel.transform, pages[i]).gameObject;
        tutorial.btnLevelSelect = levelSelectButton;
        tutorial.levelSelectTutorial = hint;
        tutorial.btnNextTutorial = Make.Button("NextTutorialButton", panel.transform, 400, -300, tutorial.NextTutorial).gameObject;
        tutorial.btnPreviousTutorial = Make.Button("PreviousTutorialButton", panel.transform, -400, -300, tutorial.PreviousTutorial).gameObject;
        // Skip gets two listeners, which a UnityEvent runs in order: window.DeactiveWindow first,
        // then tutorial.EndTutorial.
        tutorial.btnSkipTutorial = Make.Button("SkipTutorialButton", panel.transform, 540, 340, window.DeactiveWindow, tutorial.EndTutorial);
        // A 20 by 20 knob template, spaced 50 apart under a root at y -340.
        GameObject knob = Host.MakePrefab(Make.Ui("TutorialKnob", null, 0, 0, 20, 20));
        Make.Add<Image>(knob);
        tutorial.pageKnob = knob;
        tutorial.knobHorizontalDistance = 50;
        tutorial.rootKnob = Make.Ui("TutorialKnobs", panel.transform, 0, -340).transform;
        tutorial.pageKnobFocusImage = (RectTransform)Make.Image("TutorialKnobFocus", panel.transform, 0, 0, 24, 24).transform;
        return window;
    }

    static void BuildScoreWindow(Transform parent, Button openButton, ButtonNotification badges)
    {
        GameObject panel;
        WindowUIScript window = Window("ScoreWindow", parent, out panel);
        // This binds the HUD score button left without a listener in Build.
        openButton.onClick.AddListener(window.ActiveWindow);
        // GameProgress and PlayerScore go on the panel, not on the window root.
        GameProgress progress = Make.Add<GameProgress>(panel);
        progress.txtGameProgress = Make.Text("ProgressText", panel.transform, "", 0, 200);
        progress.progressBar = Make.Image("ProgressBar", panel.transform, 0, 140, 600, 30);
        PlayerScore score = Make.Add<PlayerScore>(panel);
        score.txtScore = Make.Text("ScoreText", panel.transform, "", 0, 40);
        score.btnShare = Make.Button("ShareButton", panel.transform, -150, -150);
        score.btnLeaderboard = Make.Button("LeaderboardButton", panel.transform, 150, -150);
        // Completes the ButtonNotification from Build: the leaderboard button and its own badge
        // become the focus pair, next to the score badge already listed.
        badges.focusNotificationButton = score.btnLeaderboard;
        badges.focusNotificationIcon = Make.Image("LeaderboardBadge", score.btnLeaderboard.transform, 40, 30, 30, 30).gameObject;
        Make.Button("CloseScoreButton", panel.transform, 540, 340, window.DeactiveWindow);
    }

    static void BuildConfirmWindow(Transform parent)
    {
        GameObject panel;
        WindowUIScript window = Window("ConfirmWindow", parent, out panel);
        // ComfirmWindows sits on the window root. OK and Cancel get no listeners here, and the
        // extra image at y 250 sits above the text at y 100.
        ComfirmWindows confirm = Make.Add<ComfirmWindows>(window.gameObject);
        confirm.txtDesciption = Make.Text("ConfirmText", panel.transform, "", 0, 100);
        confirm.extraImage = Make.Image("ConfirmImage", panel.transform, 0, 250);
        confirm.btnOK = Make.Button("OKButton", panel.transform, -150, -200);
        confirm.btnCancel = Make.Button("CancelButton", panel.transform, 150, -200);
    }

    static void BuildCustomLevelCanvas(GameObject levelSelectButton, WindowUIScript tutorial)
    {
        // Built from Make.Ui with its own Canvas instead of Make.Canvas, so it is 1600 by 900
        // rather than 1920 by 1080. Sorting order 5 puts it between the HUD and the windows.
        GameObject canvasObj = Make.Ui("CustomLevelCanvas", null, 0, 0, 1600, 900);
        Make.Add<Canvas>(canvasObj).sortingOrder = 5;
        CustomLevelCanvas custom = Make.Add<CustomLevelCanvas>(canvasObj);
        // The first level root holds the title, a hidden focus background and the tutorial button;
        // the last level root holds the final text and the share and support buttons.
        custom.firstLevelRoot = Make.Ui("FirstLevelRoot", canvasObj.transform);
        Make.Text("TitleText", custom.firstLevelRoot.transform, "Slingshot Puzzle", 0, 200);
        custom.focusBG = Make.Image("FocusBG", custom.firstLevelRoot.transform, 0, 0, 1920, 1080).gameObject;
        custom.focusBG.SetActive(false);
        custom.btnOpenTutorial = Make.Button("TutorialButton", custom.firstLevelRoot.transform, 0, -100);
        // The tutorial button's Animator starts disabled.
        Make.Add<Animator>(custom.btnOpenTutorial.gameObject).enabled = false;
        custom.tutorialMenu = tutorial;
        custom.levelSelectButton = levelSelectButton;
        custom.lastLevelRoot = Make.Ui("LastLevelRoot", canvasObj.transform);
        Make.Text("FinalText", custom.lastLevelRoot.transform, "You finished every level!", 0, 200);
        custom.btnShare = Make.Button("ShareFinalButton", custom.lastLevelRoot.transform, -150, -100);
        custom.btnSupport = Make.Button("SupportButton", custom.lastLevelRoot.transform, 150, -100);
    }
}
