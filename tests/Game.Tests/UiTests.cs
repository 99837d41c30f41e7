/*
 * Drives the game's UI through a scripted Run. Each test sends command strings such as wait, tap,
 * back and screen to Run.Do and checks the text dump that screen returns, then reads component
 * fields directly for what the dump does not show. Started gives a run already past the
 * notification question, Named looks up a scene component by its GameObject name, and Touch turns
 * a UI element's world position into a queued screen touch so tests can tap and swipe at offsets.
 * Prefs and static managers are set before the waits that let the scene react, and every run is
 * disposed by its using block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
    // Scene 1 started, the notification question already answered.
    static Run Started()
    {
        // Prefs and notification state are set before PlayerData.Load and the one-second wait, so
        // the scene reads them as it comes up; the caller owns the returned run and must dispose
        // it.
        Run run = new Run();
        PlayerPrefs.SetInt("Shown", 1);
        NotificationManager.TurnOn();
        PlayerData.Load();
        run.Do("wait 1");
        return run;
    }

    /// <summary>
    /// Returns the first live component of type T whose GameObject name matches exactly; First
    /// throws when nothing matches, so a missing element fails the test, and with several matches
    /// the pick follows FindObjectsOfType's order.
    /// </summary>
    static T Named<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    /// <summary>
    /// Projects the element's world position through the UI camera to screen pixels and queues one
    /// touch there with a tap count of 1, shifted by dx pixels along x; a gesture takes one call
    /// per phase, Began first, then Moved or Ended.
    /// </summary>
    static void Touch(string name, TouchPhase phase, float dx = 0f)
    {
        Vector2 p = UIManager.current.camera.WorldToScreenPoint(Named<UIElement>(name).position);
        Input.QueueTouch(new Touch { position = p + new Vector2(dx, 0f), phase = phase, tapCount = 1 });
    }

    [Fact]
    public void TheScreenAdaptsAndTheLoaderShowsATipAndTheVersion()
    {
        using (Run run = new Run())
        {
            // A 0.05 s wait catches the loader before loading ends, so its tip, its version label
            // and a partly filled progress bar are still on screen.
            string loader = run.Do("wait 0.05", "screen");
            Assert.Contains("text VersionLabel: Version 1.0 build 1", loader);
            Assert.Contains("text Tip: Swipe", loader);
            Assert.True(Object.FindObjectsOfType<Loader>()[0].progressBar.progress > 0f);
            // The notification question is skipped the same way Started does it, and the wait lets
            // the menu come up and the screen adapt before the cube camera's field of view is
            // checked to two decimals.
            PlayerPrefs.SetInt("Shown", 1);
            NotificationManager.TurnOn();
            run.Do("wait 1");
            Assert.Equal(66.67f, Named<Camera>("CubeCamera").fieldOfView, 2);
            Assert.Contains("image effect Hidden/Sepiatone Effect", run.Do("screen"));
            // The UI camera is held before Play so the same object is checked in game and after
            // Pause: the Sepiatone image effect is gone once playing, the rendering path is
            // VertexLit during play and Forward once the pause screen is up.
            Camera camera = UIManager.current.camera;
            Assert.DoesNotContain("image effect", run.Do("tap Play", "wait 1", "screen"));
            Assert.Equal(RenderingPath.VertexLit, camera.renderingPath);
            run.Do("tap Pause");
            Assert.Equal(RenderingPath.Forward, camera.renderingPath);
        }
    }

    [Fact]
    public void TheStartScreenLeadsToTheTrophiesAndToARun()
    {
        using (Run run = MissionTests.Started(2))
        {
            // The highscore is set in memory before the wait, and the menu's Record text shows it
            // on the next screen dump.
            PlayerData.highscore = 700;
            string menu = run.Do("wait 0.1", "screen");
            Assert.Contains("text Record: 700", menu);
            Assert.Contains("button Play", menu);
            Assert.Contains("text MissionsDone: 1/5", menu);
            Assert.Contains("text Stars: 3/15", menu);
            // TrophiesBack returns to the menu; the 0.1 s wait lets that change finish before Play
            // is tapped and the HUD state is expected.
            Assert.Contains("state Trophies", run.Do("tap TrophiesButton", "screen"));
            run.Do("tap TrophiesBack");
            Assert.Contains("state HUD", run.Do("wait 0.1", "tap Play", "screen"));
        }
    }

    [Fact]
    public void TheHudShowsTheRunAndItsBuffs()
    {
        using (Run run = Started())
        {
            // Two seconds of play let the distance counter pass zero, which the pattern needs
            // because its first digit must be 1 to 9.
            string hud = run.Do("tap Play", "wait 2", "screen");
            Assert.Contains("state HUD", hud);
            Assert.Contains("button Pause", hud);
            Assert.Matches("text Distance: [1-9]", hud);
            Assert.Contains("text Multiplier: x1", hud);
            Assert.Equal(1f, Finder.Find<StatusBar>().multiplyer.alpha);
            Assert.True(Hero.Find().alive);
            // A bare Buff on a new GameObject, at progress 0.5, is registered by hand: it takes
            // the first bonus bar, whose progress bar shows the same 0.5, while the second bar
            // stays off screen; the pause screen then hides the first bar.
            Buff buff = new GameObject("Magnet").AddComponent<Buff>();
            buff.progress = 0.5f;
            BonusBarController.Find().RegisterBuff(buff);
            BonusBar bar = BonusBarController.Find().bars[0];
            Assert.True(bar.view.onScreen);
            Assert.Equal(0.5f, bar.progressBar.progress);
            Assert.False(BonusBarController.Find().bars[1].view.onScreen);
            Assert.Contains("state PauseScreen", run.Do("tap Pause", "screen"));
            Assert.False(bar.view.onScreen);
            // The run log must hold no exception text from anything in the sequence.
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void AResumedRunCountsDownInRealTimeAndAQuitNeedsAYes()
    {
        using (Run run = Started())
        {
            // The pause command brings up the pause screen, and the question dialog is then shown
            // over it as an overlay.
            run.Do("tap Play", "wait 1", "pause");
            Assert.Equal("PauseScreen", Scenes.ui.currentState.name);
            bool? answer = null;
            // The handler records the yes/no result, and it is reset to null between the two
            // dialogs so each check sees only its own answer: both the No button and the back key
            // answer false.
            UIQuestion.onCloseEx += (q, yes) => answer = yes;
            Scenes.ui.Show("Question", true);
            Assert.Contains("text Question: Are you sure?", run.Do("wait 0.5", "screen"));
            run.Do("tap No", "wait 0.5");
            Assert.False(answer);
            answer = null;
            Scenes.ui.Show("Question", true);
            run.Do("wait 0.5", "back", "wait 0.5");
            Assert.False(answer);
            // Game time is frozen and movement blocked before Resume is shown, so the countdown
            // has to run on real time: it reads 3 after 0.5 s and 2 after 1.5 s, and after 3.5 s
            // in all it has handed back to InGame with movement and a time scale of 1 restored.
            Time.timeScale = 0f;
            Movement.canMove = false;
            Scenes.ui.Show("Resume");
            Assert.Contains("text Countdown: 3", run.Do("wait 0.5", "screen"));
            Assert.Contains("text Countdown: 2", run.Do("wait 1", "screen"));
            run.Do("wait 2");
            Assert.Equal("InGame", Scenes.ui.currentState.name);
            Assert.True(Movement.canMove);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void NotificationsAreAskedForAtEachLaunchUntilAccepted()
    {
        // All three runs start from the prefs string taken from the first, so each later run is a
        // fresh launch on the saved preferences.
        string prefs;
        using (Run first = new Run())
        {
            prefs = first.prefs;
            string screen = first.Do("wait 1", "screen");
            // On the first launch the notification dialog lies over CubeSelect; Ok then No clears
            // it, and the newline right after CubeSelect in the dump, with carriage returns
            // stripped, shows that no overlay is left.
            Assert.Contains("state CubeSelect + ZalroroPushNotifocation", screen);
            Assert.Contains("button NotifyYes", screen);
            Assert.Contains("state CubeSelect\n", first.Do("tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5", "screen").Replace("\r", ""));
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            // The second launch asks again through the question dialog, and its Yes turns
            // notifications on.
            Assert.Contains("state CubeSelect + ZalroroPushQuestion", second.Do("wait 1", "screen"));
            second.Do("tap NotifyYes", "wait 0.5", "quit");
            Assert.True(NotificationManager.Enabled);
        }
        using (Run third = new Run(prefs))
        {
            // Once accepted, the third launch shows nothing with Notify in its name.
            Assert.DoesNotContain("Notify", third.Do("wait 1", "screen"));
        }
    }

    [Fact]
    public void SettingsSwitchesApplyAndAreSavedOnClose()
    {
        using (Run run = Started())
        {
            // Settings opens as an overlay; each of the three taps turns one switch off, and the
            // click sound, the audio listener and the music go off right away.
            Scenes.ui.Show("Settings", true);
            string screen = run.Do("wait 0.5", "tap Sounds", "tap Music", "tap Notifications", "screen");
            Assert.Contains("text SoundsState: off", screen);
            Assert.Contains("text MusicState: off", screen);
            Assert.Contains("text NotificationsState: off", screen);
            Assert.False(Scenes.click.audio.enabled);
            Assert.False(Finder.Find<AudioListener>().enabled);
            Assert.False(MusicHelper.Find().music.enabled);
            // The prefs are read after Close with a default of 1, so a key that was never written
            // would fail the check just as a stored 1 would.
            run.Do("tap Close", "wait 0.5");
            Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
            Assert.False(NotificationManager.Enabled);
            Assert.Contains("state CubeSelect\n", run.Do("screen").Replace("\r", ""));
            // Trophies has its own Sound switch, and tapping it turns the click sound back on and
            // stores 1.
            Scenes.ui.Show("Trophies");
            run.Do("wait 0.5", "tap Sound", "wait 0.1");
            Assert.True(Scenes.click.audio.enabled);
            Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
        }
    }

    [Fact]
    public void BackKeyOnTheMenuAsksToQuit()
    {
        using (Run run = Started())
        {
            // On the menu, back raises the platform quit dialog; No leaves the quit flag unset,
            // and a second back followed by Yes sets it.
            Assert.Contains("native dialog Quit | Do you want to quit? | Yes | No", run.Do("back", "screen"));
            run.Do("dialog No");
            Assert.False(run.game.quit);
            run.Do("back", "dialog Yes");
            Assert.True(run.game.quit);
        }
    }

    [Fact]
    public void BackKeyGoesToTheTopViewOnly()
    {
        using (Run run = Started())
        {
            Scenes.ui.Show("Settings", true);
            // Back after the Music tap closes only the Settings overlay, leaving plain CubeSelect
            // with no quit dialog, and the Music change is stored as it would be by Close.
            string screen = run.Do("wait 0.5", "tap Music", "back", "wait 0.5", "screen");
            Assert.Contains("state CubeSelect\n", screen.Replace("\r", ""));
            Assert.DoesNotContain("native dialog", screen);
            Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        }
    }

    [Fact]
    public void MiscScreensShowTheStatisticsTheMagicBoxAndTheMissionsObstacles()
    {
        using (Run run = Started())
        {
            // The highscore goes in through PlayerPrefs before Trophies is shown, and the
            // statistics screen reads 900 from it.
            PlayerPrefs.SetInt("Highscore", 900);
            Scenes.ui.Show("Trophies");
            string screen = run.Do("wait 0.5", "screen");
            Assert.Contains("text Highscore: 900", screen);
            Assert.Contains("state MagicBoxScreen", run.Do("tap MagicBox", "screen"));
            Assert.Contains("state Trophies", run.Do("tap Back", "screen"));
            // With the first mission made active before MissionDetails opens, the obstacle preview
            // loads the texture named after that mission.
            MissionManager.Find().activeMission = MissionManager.Find().missions[0];
            Scenes.ui.Show("MissionDetails");
            run.Do("wait 0.5");
            Assert.Equal("Mission0 obstacles", Named<ObstaclePreview>("ObstaclePreview").preview.mainTexture.name);
        }
    }

    [Fact]
    public void ADialogLiesOverTheStateAndTakesTheTouchesUnderIt()
    {
        using (Run run = Started())
        {
            // Trophies stays the state while Settings lies over it; the Sound tap reaches the
            // Settings overlay, and every controller indexed by the combined state is shown.
            Scenes.ui.Show("Trophies");
            Scenes.ui.Show("Settings", true);
            string screen = run.Do("wait 0.5", "tap Sound", "screen");
            Assert.Contains("state Trophies + Settings", screen);
            Assert.Contains("text SoundState: on", screen);
            Assert.True(Scenes.ui.currentState.indexes.All(i => Scenes.ui.controllers[i].show));
            // Showing a plain state replaces both the state and its overlay, and lastState keeps
            // the state that was underneath, not the overlay.
            Scenes.ui.Show("MagicBoxScreen");
            Assert.Contains("state MagicBoxScreen\n", run.Do("wait 0.5", "screen").Replace("\r", ""));
            Assert.Equal("Trophies", Scenes.ui.lastState);
        }
    }

    [Fact]
    public void BackReturnsThroughTheReplacedStates()
    {
        using (Run run = Started())
        {
            // Each Back steps one replaced state back, MagicBoxScreen to Trophies to CubeSelect,
            // and the menu's background is shown again at the end.
            Scenes.ui.Show("Trophies");
            Scenes.ui.Show("MagicBoxScreen");
            Scenes.ui.Back();
            Assert.Equal("Trophies", Scenes.ui.currentState.name);
            Scenes.ui.Back();
            Assert.Equal("CubeSelect", Scenes.ui.currentState.name);
            Assert.True(Named<Background>("Background").show);
        }
    }

    [Fact]
    public void ADisabledButtonTakesTheTouchWithoutClicking()
    {
        using (Run run = Started())
        {
            Scenes.ui.Show("Trophies");
            // A disabled button is listed with (disabled) and a tap on it leaves the state at
            // Trophies; the same tap after the button is enabled again opens MagicBoxScreen.
            UIButton magicBox = Named<UIButton>("MagicBox");
            magicBox.disable = true;
            Assert.Contains("button MagicBox (disabled)", run.Do("wait 0.5", "screen"));
            Assert.Contains("state Trophies", run.Do("tap MagicBox", "screen"));
            magicBox.disable = false;
            Assert.Contains("state MagicBoxScreen", run.Do("tap MagicBox", "screen"));
        }
    }

    [Fact]
    public void PagesTurnOnASwipeTheListScrollsWithItsBarAndTheGridTellsTheCell()
    {
        using (Run run = Started())
        {
            Scenes.ui.Show("Trophies");
            run.Do("wait 0.5");
            // A tap on the scroll bar's position with no movement puts the score list at y 100 and
            // leaves the handle at 0, both checked to one decimal.
            Touch("ScrollBar", TouchPhase.Began);
            Touch("ScrollBar", TouchPhase.Ended);
            run.Do("wait 0.1");
            Assert.Equal(100f, Named<UITouchScroller>("ScoreList").localPosition.y, 1);
            Assert.Equal(0f, Named<UIView>("Handle").localPosition.y, 1);
            PagesScroller pages = Named<PagesScroller>("Pages");
            // A swipe of 100 pixels to the left turns to page 1, and after a second the pages
            // container sits exactly at that page's local position.
            Touch("Pages", TouchPhase.Began);
            Touch("Pages", TouchPhase.Moved, -100f);
            Touch("Pages", TouchPhase.Ended, -100f);
            run.Do("wait 1");
            Assert.Equal(1, pages.currentPage);
            Assert.Equal(pages.currentPosition, pages.pages[1].localPosition);
            // The nullable cell stays null unless onCellTap fires; a tap 60 pixels right of the
            // grid's position must report row 2, and reading Value throws if no tap came through.
            UIGrid.Cell? tapped = null;
            Named<UIGrid>("TrophyGrid").onCellTap += (grid, cell) => tapped = cell;
            Touch("TrophyGrid", TouchPhase.Began, 60f);
            Touch("TrophyGrid", TouchPhase.Ended, 60f);
            run.Do("wait 0.1");
            Assert.Equal(2, tapped.Value.row);
        }
    }
}
