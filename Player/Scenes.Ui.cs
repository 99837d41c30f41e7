// Scene 1's UI as a scene file holds it: the UI camera with UIManager and UIStatesController, the
// screens with their buttons, texts and indicators, and the named states over them. Other areas add
// their screens with UiScreen/UiDialog and the element builders below. One world unit is one screen
// pixel, the origin at the centre of the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Set by Ui and read by UiScreen and AddToState, which other areas call later; before Ui runs
    /// it is null, and ui.transform in UiScreen throws.
    /// </summary>
    public static UIStatesController ui;
    /// <summary>
    /// The one click sound that each Button hands to its ButtonClick, so every button made here
    /// plays the same source.
    /// </summary>
    public static SoundClipWrap click;
    /// <summary>
    /// Counts dialogs made since Ui last ran. UiDialog increments it before use, so the first
    /// dialog's blocking layer gets depth -11, the second -12, and so on.
    /// </summary>
    static int dialogs;
    /// <summary>
    /// Controllers registered through Accessory; AddToState keeps these behind every other screen
    /// in a state's index list.
    /// </summary>
    static readonly HashSet<UIController> accessories = new HashSet<UIController>();

    /// <summary>
    /// States created up front, in this order. AddToState finds a state here by name and appends a
    /// new one for any name missing from the list.
    /// </summary>
    static readonly string[] uiStates =
    {
        "CubeSelect", "MissionSelect", "MissionDetails", "HUD", "InGame", "PauseScreen", "Resume", "GameOver",
        "MissionFailed", "MissionComplete", "DailyMissionComplete", "MissionFinished", "LastMission", "Shop",
        "Missions", "Trophies", "MagicBoxScreen", "Settings", "Question", "FBLoginDialog", "FBSuccessLogin",
        "CloverDialog", "LifesDialog", "ShieldDialog", "ZalroroPushQuestion", "ZalroroPushNotifocation"
    };

    static partial void Ui()
    {
        Camera camera = Make<Camera>("UICamera");
        // The camera sits 100 behind the origin and faces +z. Screens sit at local z 100 under it
        // (UiScreen), which puts them at world z 0 in front of it.
        camera.transform.position = new Vector3(0f, 0f, -100f);
        camera.orthographic = true;
        // Half the screen height. On an 800-pixel-high screen, a label at y 380 lies 20 pixels
        // under the top edge.
        camera.orthographicSize = Screen.height / 2f;
        camera.gameObject.AddComponent<AudioListener>();
        camera.gameObject.AddComponent<UIManager>();
        ui = camera.gameObject.AddComponent<UIStatesController>();
        // Each name gets a fresh, empty state; screens join them through AddToState.
        ui.states = uiStates.Select(n => new UIStatesController.State { name = n }).ToArray();
        // The statics outlive a build of the scene. Resetting them here restarts dialog depths at
        // -11 and drops the accessories of an earlier build.
        dialogs = 0;
        accessories.Clear();
        click = Make<SoundClipWrap>("ClickSound", camera.transform);
        click.gameObject.AddComponent<AudioSource>();
        click.gameObject.AddComponent<SoundController>();
        MusicHelper music = Make<MusicHelper>("Music");
        music.music = Make<AudioSource>("MusicSource", music.transform);
        music.ambient = Make<AudioSource>("AmbientSource", music.transform);
        // The reverb filter goes on the music source only; sources lists music first, then
        // ambient.
        music.reverb = music.music.gameObject.AddComponent<AudioReverbFilter>();
        music.sources = new[] { music.music, music.ambient };

        Camera cube = Make<Camera>("CubeCamera");
        // Made switched off; the Background screen holds it as its cube camera.
        cube.enabled = false;
        cube.gameObject.AddComponent<AspectHelper>().targetCamera = cube;
        cube.gameObject.AddComponent<SepiaToneEffect>().shader = Shader.Find("Hidden/Sepiatone Effect");
        // Background joins CubeSelect first in this method, and its extra components share its
        // object.
        Background background = UiScreen<Background>("Background", "CubeSelect");
        background.cubeCam = cube;
        background.gameObject.AddComponent<BackButtonExit>().view = background.view;
        SettingStatePanel record = background.gameObject.AddComponent<SettingStatePanel>();
        record.layer = background.view;
        // The record is centred at y 350; missions done and stars sit 100 pixels to either side at
        // y 300.
        record.hs = Text("Record", background, 0f, 350f);
        record.missions = Text("MissionsDone", background, -100f, 300f);
        record.stars = Text("Stars", background, 100f, 300f);
        // The run widgets are built here, so their controllers take the next slots in
        // ui.controllers after Background.
        RunWidgets();

        PlayerStatisticsScreen stats = UiScreen<PlayerStatisticsScreen>("Statistics", "Trophies");
        stats.highscoreLabel = Text("Highscore", stats, 0f, 350f);
        stats.maxCoinsLabel = Text("MaxCoins", stats, 0f, 310f);
        stats.scoreLabel = Text("LastScore", stats, 0f, 270f);
        stats.coinsLabel = Text("LastCoins", stats, 0f, 230f);
        ShowStateAniamtion popIn = stats.gameObject.AddComponent<ShowStateAniamtion>();
        popIn.view = stats.view;
        // The show animation scales only the highscore label, from half size to full, on that
        // label's own object.
        popIn.animations = new[] { Grow(stats.highscoreLabel, 0.5f, 1f) };
        // HighScores joins Trophies after Statistics, so Statistics stays that state's first
        // screen.
        HighScores();
        UISettingsPanel sound = UiScreen<UISettingsPanel>("SoundPanel", "Trophies");
        sound.soundButton = Button("Sound", sound, 150f, -350f);
        // Indicator states keep the given order, so state 0 is the text off and state 1 is on.
        sound.soundState = Indicator("SoundState", sound.soundButton, "off", "on");
        // The sound and reset panels are separate Trophies screens, 150 pixels to either side of
        // centre at y -350.
        UIResetButton reset = UiScreen<UIResetButton>("ResetPanel", "Trophies");
        reset.button = Button("Reset", reset, -150f, -350f);
        ObstaclePreviewController preview = UiScreen<ObstaclePreviewController>("ObstaclePreview", "MissionDetails");
        preview.background = Element<UIView>("PreviewImage", preview, 0f, 150f);
        ObstaclePreview obstacles = preview.gameObject.AddComponent<ObstaclePreview>();
        // A chained assignment: the one new Material becomes the image's sharedMaterial and also
        // the preview field, so both hold the same instance.
        obstacles.preview = preview.background.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
        // Each mission gets one blank 256 by 256 texture named after its identifier, and each info
        // lists only that mission; three missions give three infos.
        obstacles.obstacleInfos = missionManager.missions.Select(m => new ObstaclePreview.ObstacleInfo { texture = new Texture2D(256, 256) { name = m.identifier + " obstacles" }, missions = new[] { m.identifier } }).ToArray();
        UIBackButtonController magicBox = UiScreen<UIBackButtonController>("MagicBoxScreen", "MagicBoxScreen");
        magicBox.back = Button("Back", magicBox, 0f, -350f);
        UIBackButtonController trophiesBack = UiScreen<UIBackButtonController>("TrophiesBackPanel", "Trophies");
        trophiesBack.back = Button("TrophiesBack", trophiesBack, -200f, 380f);

        // This is the first dialog Ui makes, so its block depth is -11; the question dialog gets
        // -12 and the two notification dialogs get -13 and -14.
        SettingsDialog settings = UiDialog<SettingsDialog>("SettingsDialog", "Settings");
        settings.close = Button("Close", settings, 180f, 300f);
        // The switchers stack 100 pixels apart at x 0: sounds at 150, music at 50, notifications
        // at -50.
        settings.sounds = Switcher("Sounds", settings, 150f);
        settings.music = Switcher("Music", settings, 50f);
        settings.pushes = Switcher("Notifications", settings, -50f);
        settings.privacy = Button("Privacy", settings, 0f, -150f);
        settings.facebook = Button("Facebook", settings, 0f, -250f);

        UIQuestion question = UiDialog<UIQuestion>("QuestionDialog", "Question");
        question.label = Text("Question", question, 0f, 100f, "Are you sure?");
        // SoundClip parents the show sound directly to the dialog, so it does not sit under the
        // Block layer the way Element children do.
        question.gameObject.AddComponent<ElementShowSound>().soundClip = SoundClip("QuestionSound", question.transform);
        // The container goes under the Block layer. Both text buttons are made at its origin, and
        // ButtonsLocator sees them only through the buttons array, Yes first.
        ButtonsLocator answers = Element<UIContainer>("Answers", question, 0f, -100f).gameObject.AddComponent<ButtonsLocator>();
        question.agreeButton = TextButton("Yes", answers, "Yes");
        // The No button is the dialog's close button.
        question.close = TextButton("No", answers, "No");
        answers.buttons = new[] { question.agreeButton, question.close };

        UIDialog push = UiDialog<UIDialog>("PushQuestion", "ZalroroPushQuestion");
        Text("PushQuestionText", push, 0f, 100f, "Get a notification when your lives are full?");
        NotificationsQuestion ask = push.gameObject.AddComponent<NotificationsQuestion>();
        ask.yesBtn = Button("NotifyYes", push, -100f, -100f);
        ask.noBtn = Button("NotifyNo", push, 100f, -100f);
        // The variable is reused for the second dialog; the first one is already wired to its
        // question component.
        push = UiDialog<UIDialog>("PushInfo", "ZalroroPushNotifocation");
        Text("PushInfoText", push, 0f, 100f, "Notifications can be turned off in the settings.");
        push.gameObject.AddComponent<NotificationsInfo>().okBtn = Button("NotifyOk", push, 0f, -100f);
    }

    // What a run shows beside the HUD: the status bar with the buff bars and the
    // daily task bar; the buff slots the HUD switches on; the countdown of a resumed run.
    static void RunWidgets()
    {
        ResumeScreen resume = UiScreen<ResumeScreen>("ResumeScreen", "Resume");
        resume.countdownValue = 3;
        // Indicator names every state text after itself, so all four texts, holding 1, 2, 3 and 3,
        // are named Countdown.
        resume.count = Indicator("Countdown", resume, "1", "2", "3", "3");
        // Made with no states, so Accessory can register it before AddToState runs; joining
        // through UiScreen would place it among the main screens.
        StatusBar status = UiScreen<StatusBar>("StatusBar");
        Accessory(status, "HUD", "InGame", "Resume");
        // The three labels share y 380: distance at -150, coins at -20, multiplier at 80.
        status.distanceLabel = Text("Distance", status, -150f, 380f);
        status.coinlabel = Text("Coins", status, -20f, 380f);
        status.multiplyer = Text("Multiplier", status, 80f, 380f);
        // Reads the static set in BuildRun, so it is null if Ui runs before World.
        status.statistics = statistics;
        UIBarController buffBars = Element<UIBarController>("BuffBars", status, -150f, 250f);
        buffBars.bars = new List<UILinearProgressBar>();
        buffBars.barIcons = new List<UIView>();
        for (int i = 0; i < 2; i++)
        {
            // Bars stack downward 40 pixels apart from BuffBars: bar 0 at y 0 and bar 1 at y -40.
            // Each has its icon 60 pixels to its left, and both start hidden.
            UILinearProgressBar bar = Element<UILinearProgressBar>("BuffBar" + i, buffBars, 0f, -40f * i);
            // The fill is a bare child object, not a UI element, passed as the bar's fill
            // transform.
            bar.fill = Make("Fill", bar.transform).transform;
            bar.show = false;
            buffBars.bars.Add(bar);
            buffBars.barIcons.Add(Element<UIView>("BuffIcon" + i, bar, -60f, 0f));
        }
        UIFadingBar daily = Element<UIFadingBar>("DailyTaskBar", status, 0f, 300f);
        daily.text = Text("DailyTaskText", daily, 0f, 0f, "Daily task");
        daily.showBar = false;
        // Made straight under the UI camera with Make instead of UiScreen, so the slots have no
        // view and join no state. Their z of 100 matches the screens.
        BonusBarController slots = Make<BonusBarController>("BuffSlots", ui.transform);
        slots.transform.localPosition = new Vector3(0f, 0f, 100f);
        // i runs from 1 to 3, giving Bonus1 at x 70, Bonus2 at 0 and Bonus3 at -70, in that order
        // in bars.
        slots.bars = Enumerable.Range(1, 3).Select(i => BonusBar("Bonus" + i, slots, 140f - 70f * i)).ToArray();
    }

    // A buff slot: its icon, progress circle, count and blinking cooldown.
    static BonusBar BonusBar(string name, Component parent, float x)
    {
        BonusBar bar = Make<BonusBar>(name, parent.transform);
        // The view container sits at (x, -250) from the slots. The icon, progress circle, count
        // and cooldown are its children, and the count is offset (20, -20).
        bar.view = Element<UIContainer>(name + "View", bar, x, -250f);
        bar.icon = Element<UIView>(name + "Icon", bar.view, 0f, 0f);
        bar.icon.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        bar.progressBar = Element<UICircleProgressBar>(name + "Progress", bar.view, 0f, 0f);
        bar.count = Text(name + "Count", bar.view, 20f, -20f);
        bar.cooldown = Element<UIView>(name + "Cooldown", bar.view, 0f, 0f);
        // The cooldown indicator and the mesh editor it is given share the cooldown's object.
        bar.cooldown.gameObject.AddComponent<CooldownIndicator>().meshEditor = bar.cooldown.gameObject.AddComponent<MeshEditor>();
        // Every slot's view starts hidden.
        bar.view.show = false;
        return bar;
    }

    // The high scores screen: its pages swiped on a layer, a scrolled list with its scroll bar, a grid,
    // sparkles as it shows.
    static void HighScores()
    {
        HighScoresScreen scores = UiScreen<HighScoresScreen>("HighScores", "Trophies");
        scores.button = Button("MagicBox", scores, 0f, -250f);
        Effect sparkles = Make<Effect>("Sparkles");
        sparkles.gameObject.AddComponent<ParticleSystem>();
        // OnShowEffect holds the Effect of a prefab made from Sparkles, not the Sparkles object
        // itself.
        scores.gameObject.AddComponent<OnShowEffect>().effects = new[] { Engine.MakePrefab(sparkles.gameObject).GetComponent<Effect>() };
        UILayer layer = Layer("Pages", scores, 0f, 0f, 480f, 400f);
        PagesScroller pages = layer.gameObject.AddComponent<PagesScroller>();
        pages.layer = layer;
        // PagesScroller's own list starts empty. The two pages go to PageRegister instead: scores
        // at x 0 and trophies 900 to the right, both at y -51.1.
        pages.pages = new List<UILayer>();
        pages.switchTime = 0.5f;
        PageRegister register = layer.gameObject.AddComponent<PageRegister>();
        register.pagesCtrl = pages;
        register.pages = new[] { Layer("ScoresPage", layer, 0f, -51.1f, 480f, 300f), Layer("TrophiesPage", layer, 900f, -51.1f, 480f, 300f) };

        // A plain child of the scores page, made with Make instead of Element, so it keeps the
        // page's origin.
        UITouchScroller list = Make<UITouchScroller>("ScoreList", register.pages[0].transform);
        list.layer = register.pages[0];
        list.size = new Vector2(400f, 200f);
        list.yArea = new Interval(0f, 200f);
        Material row = new Material(Shader.Find("Unlit/Texture"));
        // Eight rows, Score1 to Score8, step down 50 pixels from y 80, so Score8 sits at -270. All
        // of them share the one material made above.
        for (int i = 0; i < 8; i++)
        {
            Text("Score" + (i + 1), list, 0f, 80f - 50f * i).gameObject.AddComponent<MeshRenderer>().sharedMaterial = row;
        }
        ScrollHelper clip = register.pages[0].gameObject.AddComponent<ScrollHelper>();
        clip.shader = Shader.Find("Custom/Clipped");
        clip.view = register.pages[0];
        clip.scroller = list;
        // The bar is 40 by 200 at x 220. Its handle starts at y 100, the top of the yMin..yMax
        // range of -100 to 100.
        UIScrollBar bar = Layer<UIScrollBar>("ScrollBar", register.pages[0], 220f, 0f, 40f, 200f);
        bar.scrollElement = Element<UIView>("Handle", bar, 0f, 100f);
        bar.barPoint = bar.scrollElement.transform;
        bar.yMin = -100f;
        bar.yMax = 100f;
        bar.deltaFactor = 1f;
        // The scroller and the bar refer to each other, and both links are set here.
        bar.scroler = list;
        list.bar = bar;

        // The trophy grid, 300 by 200 in three rows of two, is on the second page.
        UIGrid grid = Element<UIGrid>("TrophyGrid", register.pages[1], 0f, 0f);
        grid.size = new Vector2(300f, 200f);
        grid.rows = 3;
        grid.cols = 2;
    }

    // A screen: its controller and view on one object under the UI camera, in the given states; the
    // first screen of a state is its main one, whose view the back key goes to.
    public static T UiScreen<T>(string name, params string[] states) where T : UIController
    {
        T screen = Make<T>(name, ui.transform);
        screen.transform.localPosition = new Vector3(0f, 0f, 100f);
        // The view spans the full screen, as sized when the screen is made.
        screen.view = screen.gameObject.AddComponent<UIView>();
        screen.view.size = new Vector2(Screen.width, Screen.height);
        screen.rootControler = ui;
        // Animated controllers start with no show or hide animations; UiDialog fills them in
        // afterwards.
        if (screen is UIAnimatedController animated)
        {
            animated.showAnimations = new CurveAnimation[0];
            animated.hideAnimations = new CurveAnimation[0];
        }
        // A screen listed in several states takes the same slot of ui.controllers in each (see
        // AddToState).
        foreach (string state in states)
        {
            AddToState(screen, state);
        }
        return screen;
    }

    // A dialog laid over the current state: a full-screen layer that takes every touch under the
    // dialog (later dialogs lie above earlier ones), that grows in and shrinks out.
    public static T UiDialog<T>(string name, string state) where T : UIDialog
    {
        // The dialog joins its state as a main screen through UiScreen, then records that state's
        // name.
        T dialog = UiScreen<T>(name, state);
        dialog.dialogStateName = state;
        // The Block layer is the dialog's first element. Under finds no Block yet and puts it
        // under the dialog; every later Element on this dialog then goes under Block.
        UILayer block = Layer("Block", dialog, 0f, 0f, Screen.width, Screen.height);
        // This overrides the depth 5 set by Layer.
        block.depth = -10 - ++dialogs;
        // The collider spans the whole screen and is one unit deep.
        block.gameObject.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1f);
        block.gameObject.AddComponent<TouchBlock>();
        // Shows scale the Block layer, and so the elements under it, from half size to full; hides
        // scale it back to half.
        dialog.showAnimations = new[] { Grow(block, 0.5f, 1f) };
        dialog.hideAnimations = new[] { Grow(block, 1f, 0.5f) };
        dialog.hideDelay = 0.2f;
        return dialog;
    }

    static CurveAnimation Grow(Component target, float from, float to)
    {
        // Each call adds another CurveAnimation to the target. The curve's keys run from 0 at time
        // 0 to 1 at time 0.2, and from and to are uniform scales: 0.5 gives (0.5, 0.5, 0.5).
        CurveAnimation grow = target.gameObject.AddComponent<CurveAnimation>();
        grow.curve = AnimationCurve.Linear(0f, 0f, 0.2f, 1f);
        grow.scale = true;
        grow.from = Vector3.one * from;
        grow.to = Vector3.one * to;
        return grow;
    }

    // A screen that goes with the main screens of states (a status bar): listed after them.
    public static void Accessory(UIController controller, params string[] states)
    {
        // Registering before the states are joined is what makes AddToState put this controller
        // last.
        accessories.Add(controller);
        foreach (string state in states)
        {
            AddToState(controller, state);
        }
    }

    public static void AddToState(UIController controller, string stateName)
    {
        // A controller keeps one slot in ui.controllers however many states it joins: the first
        // call appends it, and later calls reuse that index.
        int index = Array.IndexOf(ui.controllers, controller);
        if (index < 0)
        {
            ui.controllers = ui.controllers.Append(controller).ToArray();
            index = ui.controllers.Length - 1;
        }
        // A name missing from uiStates makes a new state, which is appended at the end.
        UIStatesController.State state = ui.states.FirstOrDefault(s => s.name == stateName);
        if (state == null)
        {
            state = new UIStatesController.State { name = stateName };
            ui.states = ui.states.Append(state).ToArray();
        }
        List<int> indexes = state.indexes.ToList();
        // The index goes before the state's first accessory, or at the end if the state has none
        // or the controller is itself one. Example: HUD holds [StatusBar] and the HUD screen
        // joins; first is 0, giving [HUD, StatusBar].
        int first = indexes.FindIndex(i => accessories.Contains(ui.controllers[i]));
        indexes.Insert(first < 0 || accessories.Contains(controller) ? indexes.Count : first, index);
        state.indexes = indexes.ToArray();
    }

    // New elements of a dialog go on its blocking layer.
    static Transform Under(Component parent)
    {
        // Transform.Find with a plain name looks only at direct children. Parents without a Block
        // child take elements directly.
        Transform block = parent.transform.Find("Block");
        return block != null ? block : parent.transform;
    }

    public static T Element<T>(string name, Component parent, float x, float y) where T : UIElement
    {
        T element = Make<T>(name, Under(parent));
        // x and y are pixels from the parent's origin; local z stays 0.
        element.transform.localPosition = new Vector3(x, y, 0f);
        return element;
    }

    public static UIButton Button(string name, Component parent, float x, float y)
    {
        UIButton button = Element<UIButton>(name, parent, x, y);
        button.gameObject.AddComponent<ButtonClick>().sound = click;
        return button;
    }

    // A button whose look is a label and a Normal/Pressed/Disabled image.
    public static UIButton TextButton(string name, Component parent, string label)
    {
        UIButton button = Button(name, parent, 0f, 0f);
        UITextButtonView look = button.gameObject.AddComponent<UITextButtonView>();
        look.label = Text(name + "Label", button, 0f, 0f, label);
        // The three look images are made and listed in the order Normal, Pressed, Disabled, all at
        // the button's origin.
        look.states = new UIElement[] { Element<UIView>("Normal", button, 0f, 0f), Element<UIView>("Pressed", button, 0f, 0f), Element<UIView>("Disabled", button, 0f, 0f) };
        return button;
    }

    public static UIText Text(string name, Component parent, float x, float y, string text = "")
    {
        UIText label = Element<UIText>(name, parent, x, y);
        label.text = text;
        return label;
    }

    // An indicator whose states are texts named after it.
    public static UIIndicator Indicator(string name, Component parent, params string[] states)
    {
        UIIndicator indicator = Element<UIIndicator>(name, parent, 0f, 0f);
        // Each string becomes a text child named after the indicator, in the given order, so all
        // of an indicator's texts share one name.
        indicator.states = states.Select(s => (UIElement)Text(name, indicator, 0f, 0f, s)).ToArray();
        return indicator;
    }

    public static UILayer Layer(string name, Component parent, float x, float y, float width, float height)
    {
        return Layer<UILayer>(name, parent, x, y, width, height);
    }

    public static T Layer<T>(string name, Component parent, float x, float y, float width, float height) where T : UILayer
    {
        T layer = Element<T>(name, parent, x, y);
        layer.size = new Vector2(width, height);
        // Layers start at depth 5; UiDialog overrides this for its blocking layer.
        layer.depth = 5;
        return layer;
    }

    static ButtonSwitcher Switcher(string name, Component parent, float y)
    {
        // The switcher shares its object with the button it wraps, which is why GetComponent on
        // the next line finds that button.
        ButtonSwitcher switcher = Button(name, parent, 0f, y).gameObject.AddComponent<ButtonSwitcher>();
        switcher.button = switcher.GetComponent<UIButton>();
        switcher.indicator = Indicator(name + "State", switcher, "off", "on");
        return switcher;
    }

    static partial void UiCommands(Dictionary<string, Action<Game, string>> commands)
    {
        commands["tap"] = Tap;
        commands["back"] = (game, arg) =>
        {
            // The platform reports the Android back button as Escape; the command queues that key
            // and then waits 0.1.
            Input.QueueKey(KeyCode.Escape);
            game.Wait(0.1f);
        };
        commands["dialog"] = (game, arg) =>
        {
            // Answers the open native dialog with the given text. When that fails, a note is
            // printed, and the wait still follows.
            if (!EtceteraAndroid.Answer(arg))
            {
                Console.WriteLine("no native dialog with " + arg);
            }
            game.Wait(0.1f);
        };
        // Sends OnApplicationPause to every object, true here and false for resume, as the
        // platform does when the app leaves and returns.
        commands["pause"] = (game, arg) => Engine.SendToAll("OnApplicationPause", true);
        commands["resume"] = (game, arg) => Engine.SendToAll("OnApplicationPause", false);
    }

    // Touches the visible element named NAME where it is on the screen: pressed, then released.
    static void Tap(Game game, string name)
    {
        // Among visible elements with that name, a UIButton comes first; otherwise the first one
        // found wins. The same-named Countdown texts would all match.
        UIElement target = Visible<UIElement>().Where(e => e.name == name).OrderBy(e => e is UIButton ? 0 : 1).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("no visible " + name);
            return;
        }
        Vector2 point = ScreenPoint(target);
        // Both phases are queued at once at the same point with a tap count of 1; the wait then
        // lets the game take them in.
        Input.QueueTouch(new Touch { position = point, phase = TouchPhase.Began, tapCount = 1 });
        Input.QueueTouch(new Touch { position = point, phase = TouchPhase.Ended, tapCount = 1 });
        game.Wait(0.1f);
    }

    static Vector2 ScreenPoint(UIElement element)
    {
        Camera camera = UIManager.current ? UIManager.current.camera : null;
        // Without a current UI camera, the point is the screen's centre plus the element's world
        // position: on a 480 by 800 screen, (-150, 380) maps to (90, 780).
        return camera ? (Vector2)camera.WorldToScreenPoint(element.position) : new Vector2(Screen.width, Screen.height) / 2f + (Vector2)element.position;
    }

    // Elements shown, active and inside the screen.
    static IEnumerable<T> Visible<T>() where T : UIElement
    {
        // An element counts only if onScreen is set and its screen point falls inside the screen
        // rectangle, however much of it shows.
        return UnityEngine.Object.FindObjectsOfType<T>().Where(e => e.onScreen && new Rect(0f, 0f, Screen.width, Screen.height).Contains(ScreenPoint(e)));
    }

    static partial void DescribeUi(StringBuilder text)
    {
        UIStatesController root = UIStatesController.Find();
        // The state line is written only in level 1 and only when a UIStatesController is found.
        if (root && Application.loadedLevel == 1)
        {
            // If LastActive differs, it follows after a plus: current InGame with LastActive
            // PauseScreen prints "state InGame + PauseScreen".
            text.AppendLine("state " + root.currentState.name + (root.LastActive != root.currentState.name ? " + " + root.LastActive : ""));
        }
        foreach (UIText label in Visible<UIText>())
        {
            text.AppendLine("text " + label.name + ": " + label.text);
        }
        foreach (UIButton button in Visible<UIButton>())
        {
            text.AppendLine("button " + button.name + (button.disable ? " (disabled)" : ""));
        }
        if (EtceteraAndroid.alert != null)
        {
            // The native dialog's strings are joined with bars.
            text.AppendLine("native dialog " + string.Join(" | ", EtceteraAndroid.alert));
        }
    }
}
