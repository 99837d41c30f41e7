/*
 * Drives the game's analytics, ads, achievements and rate-me prompt through whole runs and checks
 * what reaches the Flurry and Zalroro log lines, PlayerPrefs and the social service. Started is
 * the shared entry for these tests and for AnalyticsRuleTests: it seeds the coin total, marks the
 * notification question answered and waits a second for scene 1. OnService reads the service's
 * achievements through Social's callback. PlayTutorial plays or ends mission 0 and returns only
 * after LevelCompleted is heard. Passing a prefs path to a new Run carries saved state across a
 * quit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>
/// Analytics, ads, achievements and the rate-me prompt through the Player's scenes.
/// </summary>
public class AnalyticsTests
{
    // Scene 1 started, the notification question already answered.
    internal static Run Started(int coins = 0, string prefs = null)
    {
        // A null prefs path gives the run fresh prefs; a path carries an earlier run's file.
        Run run = new Run(prefs);
        PlayerPrefs.SetInt("CoinsTotal", coins);
        // With "Shown" set, the notification question is treated as answered, so no dialog blocks
        // the taps that follow.
        PlayerPrefs.SetInt("Shown", 1);
        NotificationManager.TurnOn();
        // The one-second wait lets the game reach scene 1, which
        // TheLoaderListenersLiveOnInTheGameAndEachHearsAnEvent asserts.
        run.Do("wait 1");
        return run;
    }

    internal static Achivement Achievement(string id)
    {
        // First throws if no achievement has this id, which fails the calling test.
        return Scenes.achievements.achivements.First(a => a.achivementId == id);
    }

    internal static IAchievement[] OnService(Run run)
    {
        IAchievement[] all = null;
        // The callback stores the service's list; the wait lets it run. Without that, all could
        // still be null on return.
        Social.LoadAchievements(a => all = a);
        run.Do("wait 0.05");
        return all;
    }

    /// <summary>
    /// Polls in 0.05 s game steps for up to the given seconds. The final assert fails the test
    /// instead of returning false when the condition never holds.
    /// </summary>
    static void WaitUntil(Run run, Func<bool> done, float seconds = 20)
    {
        for (float time = 0; time < seconds && !done(); time += 0.05f)
        {
            run.Do("wait 0.05");
        }
        Assert.True(done());
    }

    // The tutorial run, played through its steps (a double tap, a lane change, a jump) or ended at once
    // as its finish line would end it, to the counted results.
    internal static void PlayTutorial(Run run, bool steps = false)
    {
        UIIndicator hint = MissionTests.Named<UIIndicator>("TutorialHint");
        bool started = false, completed = false;
        // The hint is the registration owner, so both listeners are tied to an object of the
        // mission scene.
        EventDispatcher.RegisterEvent(AnalitycsEvents.LevelStated.ToString(), hint, o => started = true);
        EventDispatcher.RegisterEvent(AnalitycsEvents.LevelCompleted.ToString(), hint, o => completed = true);
        run.Do("tap MissionsButton", "tap Mission0Button", "tap PlayMission");
        // The gestures must wait for LevelStated, or they would land before the run begins.
        MissionTests.WaitUntil(run, () => started);
        if (steps)
        {
            // Each wait holds until the hint reaches the state in which the next gesture is
            // expected: double tap, then lane change, then jump.
            MissionTests.WaitUntil(run, () => hint.state == 4);
            run.Do("doubletap");
            MissionTests.WaitUntil(run, () => hint.state == 2);
            run.Do("wait 1", "swipe left", "wait 1");
            MissionTests.WaitUntil(run, () => hint.state == 0);
            run.Do("swipe up");
        }
        else
        {
            run.Do("wait 1");
            // Ends mission 0 as a success directly, as its finish line would, without playing the
            // steps.
            MissionTests.MissionAt(0).EndMission(true);
        }
        // Returns only once LevelCompleted was raised, so callers can read the completion reports
        // at once.
        MissionTests.WaitUntil(run, () => completed);
    }

    [Fact]
    public void TheLoaderListenersLiveOnInTheGameAndEachHearsAnEvent()
    {
        using (Run run = Started())
        {
            Assert.Equal(1, Application.loadedLevel);
            GameObject services = GameObject.Find("Services");
            Assert.NotNull(services.GetComponent<FluryAnalitycsProvider>());
            Assert.NotNull(services.GetComponent<ZalroroAnalitycsProvider>());
            // One tap on GoogleConnect must reach both providers, which the next two asserts
            // check.
            string log = run.Do("tap TrophiesButton", "tap GoogleConnect", "wait 0.1");
            Assert.Contains("Flurry event: Gpgs Login {", log);
            Assert.Contains("Zalroro server: Goggle play services login", log);
        }
    }

    [Fact]
    public void FlurryLogsEachEventWithThePlayersProfileItsAgeAndTimePlayedOverARestart()
    {
        string prefs;
        using (Run run = Started(120))
        {
            Assert.Contains("Flurry: session started", run.Log);
            string log = run.Do("tap TrophiesButton", "tap GoogleConnect", "wait 0.1");
            // On the first day Game-age is 0 and the highest level reached is 1.
            Assert.Matches("Flurry event: Gpgs Login \\{Time played so far=\\d+, Max level reached=1, Game-age=0,", log);
            Assert.Contains("Coin balance=120, Gender=, Lives count=10,", log);
            // FirstRun holds today's date, the base Game-age is measured from.
            Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("FirstRun")).Date);
            // The two-second wait adds played time; quit saves the prefs, whose path the second
            // run reuses.
            run.Do("wait 2", "quit");
            prefs = run.prefs;
        }
        using (Run run = new Run(prefs))
        {
            // After the restart, the played time is above zero and the coin balance of 120 carried
            // over.
            Assert.Matches("Flurry event: SocialLoginStart \\{Time played so far=[1-9]\\d*, Game-age=0, Coin balance=120,", run.Log);
        }
    }

    [Fact]
    public void ZalroroReportsCarryThePlayerStateAndFollowTheRateMeFlow()
    {
        using (Run run = Started(120))
        {
            RateMeDialog.ShowRateMe();
            string shown = run.Log;
            // The double space comes from the report having no fields: name, space, empty field
            // list, then the bar and variables.
            Assert.Contains("Zalroro server: RatingDialogShow  | ", shown);
            Assert.Contains("Coin balance=120, Lives count=", shown);
            Assert.Contains("OS=Android", shown);
            Assert.Contains("GameVersion=Beta1", shown);
            // Opening the prompt starts the "Rate me" flow at step 1 with a numeric flowId.
            Assert.Matches("FlowStep flow=Rate me, flowId=\\d+, step=open, stepNumber=1, previousStep=0, status=ok", shown);
            string rated = run.Do("dialog Rate");
            Assert.Contains("Zalroro server: RatingDialogYes", rated);
            Assert.Matches("FlowStep flow=Rate me, flowId=\\d+, step=button clicked, stepNumber=2, previousStep=1, status=rate now", rated);
            // Returning from a pause after Rate is step 3 of the same flow.
            Assert.Matches("FlowStep flow=Rate me, flowId=\\d+, step=return to the game, stepNumber=3, previousStep=2, status=ok", run.Do("pause", "resume"));
        }
    }

    [Fact]
    public void AnAdShowsWithTheInputOffAndGivesItBackWhenItEnds()
    {
        using (Run run = Started())
        {
            bool inputWhileShown = true;
            // The handler samples the input flag at the moment the ad is shown.
            Zalroro.Ads.Interstitials.Instance.OnShown += a => inputWhileShown = UIManager.enableInput;
            Assert.Contains("gui button: Show ads", run.Do("screen"));
            GUI.Press("Show ads");
            Assert.Contains("Ads: Gameplay interstitial shown and closed", run.Do("wait 0.1"));
            // Input was off while the ad showed.
            Assert.False(inputWhileShown);
            // Input is back on after the ad closed.
            Assert.True(UIManager.enableInput);
        }
    }

    [Fact]
    public void AFinishedMissionCompletesItsAchievementOnTheDeviceAndOnTheService()
    {
        using (Run run = Started())
        {
            // Signing in first lets the completed achievement reach the service as well as
            // PlayerPrefs.
            PlayServicesController.ConnectOrShowAchivements();
            run.Do("wait 0.1");
            PlayTutorial(run);
            // Locally the achievement is stored as a 0–1 fraction; the service reports 100
            // percent.
            Assert.Equal(1f, PlayerPrefs.GetFloat("achievement_first_mission"));
            Assert.Equal(100, OnService(run).First(a => a.id == "achievement_first_mission").percentCompleted);
            // It is unlocked once only.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Log, "AchievementUnlocked achievement=achievement_first_mission"));
        }
    }

    [Fact]
    public void TheServicesAchievementStateRaisesTheLocalOneAtSignIn()
    {
        // The service's file kept from an earlier install, the device's PlayerPrefs new.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        // The service's file sits next to the prefs file, with its extension changed, and holds
        // percentages 100 and 30 for two achievements.
        File.WriteAllText(Path.ChangeExtension(prefs, ".playgames.json"), "{\"achievement_first_mission\":100,\"achievement_coins_50\":30}");
        using (Run run = Started(0, prefs))
        {
            run.Do("tap TrophiesButton", "tap GoogleConnect", "wait 0.1");
            // At sign-in, 100 percent raises local progress to 1 and 30 percent to 0.3. An
            // achievement the file does not name stays at 0.
            Assert.Equal(1f, Achievement("achievement_first_mission").progress);
            Assert.Equal(0.3f, Achievement("achievement_coins_50").progress, 3);
            Assert.Equal(0f, Achievement("achievement_coins_5").progress);
            run.Do("quit");
        }
        using (Run run = new Run(prefs))
        {
            // In the new run the button is listed without "(disabled)", so the player is signed
            // out again, yet local progress kept the raised value.
            Assert.Contains("button GoogleConnect\n", run.Do("wait 1", "tap TrophiesButton", "wait 0.5", "screen").Replace("\r", ""));
            Assert.Equal(1f, Achievement("achievement_first_mission").progress);
        }
    }

    [Fact]
    public void TheGoogleButtonSignsInShowsTheAchievementsAndIsThenDisabled()
    {
        using (Run run = Started())
        {
            // Before sign-in the button line ends right after its name; carriage returns are
            // removed so the newline check works.
            string screen = run.Do("tap TrophiesButton", "screen");
            Assert.Contains("google play: signed out", screen);
            Assert.Contains("button GoogleConnect\n", screen.Replace("\r", ""));
            string log = run.Do("tap GoogleConnect", "wait 0.1", "screen");
            Assert.Contains("Social: achievements UI shows", log);
            Assert.Contains("google play: signed in as Local Player", log);
            Assert.Contains("button GoogleConnect (disabled)", log);
        }
    }

    [Fact]
    public void TheCoinsOfAFinishedMissionAreReportedAsWalletDeposits()
    {
        using (Run run = Started())
        {
            PlayTutorial(run);
            // Finishing the tutorial mission deposits 20 coins. Only filled fields appear in the
            // server line.
            Assert.Contains("Zalroro server: Wallet/operation=Deposite/amount=20/currency=Coins/source=Level completed/operationType=Coins for completed task/Result=Success ", run.Log);
            Assert.Contains("Flurry event: Wallet Operation {operation=Deposite, amount=20, currency=Coins, source=Level completed,", run.Log);
        }
    }

    [Fact]
    public void AMissionRunIsReportedFromTheHerosStartToTheCountedResultsAndPosted()
    {
        using (Run run = Started())
        {
            PlayTutorial(run);
            // The start report is sent at the hero's start, so time and distance are 0.
            Assert.Contains("Flurry event: Level Started {levelIndex=0, mission=Mission0, time=0, distance=0,", run.Log);
            Assert.Contains("Zalroro server: LevelStarted level=0 ", run.Log);
            Assert.Matches("Zalroro server: LevelCompleted level=0 \\| .*levelIndex=0, mission=Mission0, time=0\\.[1-9]\\d*, distance=[1-9]\\d+, coins=0, score=[1-9]\\d+, stars=\\d, tasks=1", run.Log);
            // The statistic is also posted through Parse as one "Statistic" object whose data
            // field is JSON starting with the level index.
            string posted = Parse.ParseObject.GetQuery("Statistic").FindAsync().Result.Single()["data"].ToString();
            Assert.StartsWith("{\"levelIndex\":0,\"mission\":\"Mission0\",\"time\":", posted);
        }
    }

    [Fact]
    public void TheTutorialFunnelGoesFromTheStartOverTheBlocksToTheFinish()
    {
        using (Run run = Started())
        {
            // The steps variant passes the tutorial blocks, so a progress step is reported between
            // start and finish.
            PlayTutorial(run, true);
            string[] steps = run.Log.Split('\n').Where(l => l.StartsWith("Zalroro server: FlowStep flow=Tutorial")).ToArray();
            Assert.Contains("step=start, stepNumber=1, previousStep=0", steps.First());
            Assert.Contains(steps, l => l.Contains("step=progress, stepNumber=2, previousStep=1, status=ok, progress="));
            Assert.Contains("step=finished, stepNumber=3, previousStep=2, status=success", steps.Last());
            Assert.Contains("Flurry event: Tutorial Success", run.Log);
            // The Flurry progress event carries a time of at least one second.
            Assert.Matches("Flurry event: Tutorial Progress \\{progress=[\\d.]+, time=[1-9]", run.Log);
        }
    }

    [Fact]
    public void TheResultsOfAFinishedMissionAskForAReview()
    {
        using (Run run = Started())
        {
            PlayTutorial(run);
            // The results screen opens the native review dialog with its three buttons.
            Assert.Contains("native dialog Do you like this game? | Please review the game if you do! | Rate | Later | Never", run.Do("screen"));
            Assert.Contains("Flurry event: RateMe Rate", run.Do("dialog Rate"));
            // Rate marks the prompt done in PlayerPrefs.
            Assert.Equal(1, PlayerPrefs.GetInt("RateMeDone"));
        }
    }
}
