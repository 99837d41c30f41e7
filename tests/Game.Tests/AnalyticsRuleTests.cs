/*
 * Checks the rules behind the analytics and achievements by firing game events, helpers and
 * dialogs in a started game, then counting matching lines in the run's log. Every test opens its
 * run through AnalyticsTests.Started, so the notification question is already answered. Each test
 * reads reports in the one-line form the analytics server prints: the report name, its fields, a
 * bar, then the custom variables. Count and the Split and StartsWith filters turn that log into
 * counts or ordered step lists, so the assertions depend on the exact wording of those lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the analytics and achievements rest on: flow steps, achievement chains, wallet operations,
/// the rate-me answers.
/// </summary>
public class AnalyticsRuleTests
{
    static int Count(string log, string text)
    {
        // Regex.Escape makes the text match literally, so dots, braces and slashes in a report
        // line are not read as patterns. The whole log is searched, not only the last command's
        // output.
        return Regex.Matches(log, Regex.Escape(text)).Count;
    }

    [Fact]
    public void FlowStepsFollowInOrderOnlyBetweenStartAndFinish()
    {
        using (Run run = AnalyticsTests.Started())
        {
            Dictionary<string, double> progress = new Dictionary<string, double> { { "progress", 0.5 }, { "time", 3 } };
            // A progress step sent before the flow has started must not be reported. That is why
            // the step list below holds three lines, not four.
            EventDispatcher.CallEvent(AnalitycsEvents.TutorialProgress.ToString(), progress);
            EventDispatcher.CallEvent(AnalitycsEvents.TutorialStart.ToString(), null);
            EventDispatcher.CallEvent(AnalitycsEvents.TutorialProgress.ToString(), progress);
            EventDispatcher.CallEvent(AnalitycsEvents.TutorialFinish.ToString(), null);
            // A progress step after the finish is dropped as well.
            EventDispatcher.CallEvent(AnalitycsEvents.TutorialProgress.ToString(), progress);
            string[] steps = run.Log.Split('\n').Where(l => l.StartsWith("Zalroro server: FlowStep flow=Tutorial")).ToArray();
            Assert.Equal(3, steps.Length);
            // The steps are numbered 1, 2, 3, and each previousStep names the one before. So
            // neither dropped progress call took a number.
            Assert.Contains("step=start, stepNumber=1, previousStep=0, status=ok", steps[0]);
            // The progress dictionary's values follow the status field, printed as 0.5 and 3.
            Assert.Contains("step=progress, stepNumber=2, previousStep=1, status=ok, progress=0.5, time=3", steps[1]);
            Assert.Contains("step=finished, stepNumber=3, previousStep=2, status=success", steps[2]);
        }
    }

    [Fact]
    public void AChainedAchievementIsKeptBackUntilThePreviousOneIsDone()
    {
        using (Run run = AnalyticsTests.Started())
        {
            // Signing in first lets achievement progress reach the service; the short wait lets
            // the sign-in complete.
            PlayServicesController.ConnectOrShowAchivements();
            run.Do("wait 0.1");
            for (int coin = 1; coin <= 6; coin++)
            {
                EventDispatcher.CallEvent("COIN_PICK", null);
                run.Do("wait 0.05");
                if (coin == 4)
                {
                    // After four coins the service holds a single achievement, at 80 percent (four
                    // of five). The chained fifty-coin achievement has no local progress yet.
                    Assert.Equal(80, AnalyticsTests.OnService(run).Single().percentCompleted, 3);
                    Assert.False(PlayerPrefs.HasKey("achievement_coins_50"));
                }
            }
            Assert.True(AnalyticsTests.OnService(run).First(a => a.id == "achievement_coins_50").percentCompleted >= 10);
            // 0.12 is six of fifty. Once released, the chained achievement holds all six picked
            // coins, and the service shows at least 10 percent.
            Assert.Equal(0.12f, PlayerPrefs.GetFloat("achievement_coins_50"), 3);
            // The five-coin achievement unlocks exactly once, although coins keep coming after it
            // is done.
            Assert.Equal(1, Count(run.Log, "Zalroro server: AchievementUnlocked achievement=achievement_coins_5 "));
        }
    }

    [Fact]
    public void AWalletOperationNamesItsFilledFieldsInAFixedOrder()
    {
        using (Run run = AnalyticsTests.Started())
        {
            // operationType and Reason are passed empty so the test can see how each report treats
            // empty fields.
            WalletHelper.FormOperation("Withrow", 30, "Clover", "Shop", "Purchase", "Shield", string.Empty, "Success", string.Empty);
            // Only filled fields appear, each as /key=value, in this fixed order. Empty
            // operationType and Reason are left out, and a space precedes the bar.
            Assert.Contains("Zalroro server: Wallet/operation=Withrow/amount=30/currency=Clover/source=Shop/flow=Purchase/item=Shield/Result=Success ", run.Log);
            // Flurry keeps every key, empty ones included, and appends the player profile after
            // Reason.
            Assert.Contains("Flurry event: Wallet Operation {operation=Withrow, amount=30, currency=Clover, source=Shop, flow=Purchase, item=Shield, operationType=, Result=Success, Reason=, Time played so far=", run.Log);
        }
    }

    [Fact]
    public void TheRatePromptComesBackAfterLaterButNotAfterNever()
    {
        using (Run run = AnalyticsTests.Started())
        {
            RateMeDialog.ShowRateMe();
            RateMeDialog.ShowRateMe();
            run.Do("dialog Later");
            Assert.Equal(1, Count(run.Log, "Flurry event: RateMe Later"));
            RateMeDialog.ShowRateMe();
            run.Do("dialog Never");
            RateMeDialog.ShowRateMe();
            // Four calls, three prompts shown: after Never, the last call shows nothing.
            Assert.Equal(3, Count(run.Log, "Flurry event: RateMe Shown"));
            Assert.Equal(1, Count(run.Log, "Flurry event: RateMe Never"));
            // After Never, no native alert is left open.
            Assert.Null(EtceteraAndroid.alert);
        }
    }

    [Fact]
    public void ARunCountsFromTheHerosStartAndAGiveUpFailsItWithItsCountsOnce()
    {
        using (Run run = AnalyticsTests.Started())
        {
            run.Do("tap MissionsButton", "tap Mission0Button", "wait 1");
            // Restarting the mission before play makes the run count from the hero's start.
            Scenes.missionManager.Restart();
            // The player gives up through Pause, Home and the Yes confirmation.
            run.Do("tap PlayMission", "wait 3", "tap Pause", "wait 0.5", "tap Home", "wait 1", "tap Yes", "wait 1");
            Finder.Find<StatisticCollector>().SendStatistic();
            // One LevelStarted although the mission was restarted, and one LevelFailed for the
            // give-up.
            Assert.Equal(1, Count(run.Log, "Zalroro server: LevelStarted"));
            Assert.Equal(1, Count(run.Log, "Zalroro server: LevelFailed"));
            // A failed run reports zero coins, score and stars, but a non-zero time and distance.
            Assert.Matches("Flurry event: Level Failed \\{levelIndex=0, mission=Mission0, time=[1-9][0-9.]*, distance=[1-9]\\d+, coins=0, score=0, stars=0, tasks=1,", run.Log);
        }
    }
}
