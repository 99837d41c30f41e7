/*
 * Checks single mission rules by playing the game through a Run and the MissionTests helpers, then
 * reaching into components to raise task events, end missions or set fields, and asserting on
 * their state. Each test opens its own run with the missions before the given index already done.
 * Most tests brief that mission first, so its tasks and hero start are set before "tap
 * PlayMission" starts the run. Scenes, PlayerPrefs, PlayerData and the hero are reached through
 * statics, so a test reads whatever its own run and its own edits have put there.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the missions rest on: task counting and reset, the task event sources under their
/// conditions, compound conditions, the score multiplier, unlocking, the route, the daily streak
/// window, the tutorial's time ramp and input.
/// </summary>
public class MissionRuleTests
{
    // A magnet pickup from the road's power-ups taken by the hero.
    static void PickMagnet()
    {
        // First throws when the "Buff Sequence" lists no prefab named "Magnet Bonus", so a renamed
        // prefab fails the calling test here.
        GameObject magnet = MissionTests.Named<RandomSequence>("Buff Sequence").prefabs.First(p => p.name == "Magnet Bonus");
        // A fresh copy is entered with the hero's object as the one touching it, so the pickup
        // counts as taken wherever the hero is on the road; the first argument is passed as null.
        UnityEngine.Object.Instantiate(magnet).GetComponent<Item>().OnEnter(null, Hero.Find().gameObject);
    }

    [Fact]
    public void CountTasksCountCompleteFailOnOverrunAndResetWhenTheMissionFails()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            // Index 0 is the coin task and index 2 the hits task of mission 1, the briefing rows
            // "Coins to collect: 5" and "Hits allowed: 0".
            CountTask coins = (CountTask)MissionTests.TasksOf(1)[0];
            CountTask hits = (CountTask)MissionTests.TasksOf(1)[2];
            // Four of the five coins leave the task open, and its description counts down to what
            // is left: 5 - 4 = 1.
            for (int i = 0; i < 4; i++)
            {
                coins.DoEvent();
            }
            Assert.False(coins.completed);
            Assert.Equal("Coins to collect: 1", coins.description);
            coins.DoEvent();
            Assert.True(coins.completed);
            // A hits task that allows zero hits starts completed; the single hit below overruns
            // it, which turns completed off and failed on.
            Assert.True(hits.completed);
            hits.DoEvent();
            Assert.False(hits.completed);
            Assert.True(hits.failed);
            // Ending the mission as lost resets these tasks: the coin counter drops back to 0, the
            // hits task is completed again, and no mission is left active.
            MissionTests.MissionAt(1).EndMission(false);
            Assert.Equal(0, coins.counter);
            Assert.False(coins.completed);
            Assert.False(hits.failed);
            Assert.True(hits.completed);
            Assert.Null(Scenes.missionManager.activeMission);
        }
    }

    [Fact]
    public void AMissionWithFewerTasksThanRowsIsBriefedWithItsTasksOnly()
    {
        using (Run run = MissionTests.Started(1))
        {
            // Cutting the task list to two checks that the briefing fills only as many rows as
            // there are tasks and leaves the third row out entirely.
            TaskManager tasks = MissionTests.MissionAt(1).GetComponentInChildren<TaskManager>();
            tasks.tasks = tasks.tasks.Take(2).ToArray();
            string brief = MissionTests.Brief(run, 1);
            Assert.Contains("text MissionDetailsTask2Text: Distance to run: 2000", brief);
            Assert.DoesNotContain("MissionDetailsTask3", brief);
        }
    }

    [Fact]
    public void ACompoundConditionFoldsItsConditionsWithItsFunction()
    {
        using (Run run = MissionTests.Started())
        {
            // All conditions sit on one object; here the plain TaskCondition counts as met, and
            // the lane condition is met only while the hero runs in lane 2, which it does not at
            // this point.
            GameObject go = new GameObject("Conditions");
            LineCondition rightLane = go.AddComponent<LineCondition>();
            rightLane.line = 2;
            CompoundCondition compound = go.AddComponent<CompoundCondition>();
            compound.conditions = new TaskCondition[] { go.AddComponent<TaskCondition>(), rightLane };
            // Under the default function, one met and one unmet term fold to false; OR of the same
            // pair gives true, and so does XOR.
            Assert.False(compound.IsSaisfied());
            compound.func = LogicFunc.OR;
            Assert.True(compound.IsSaisfied());
            compound.func = LogicFunc.XOR;
            Assert.True(compound.IsSaisfied());
            // Moving the lane condition to the hero's own lane makes both terms met, so XOR now
            // folds to false.
            rightLane.line = Hero.Find().movementState.line;
            Assert.False(compound.IsSaisfied());
            // An empty list is met under XOR but not under OR, so the function alone decides the
            // result when there are no conditions.
            compound.conditions = new TaskCondition[0];
            Assert.True(compound.IsSaisfied());
            compound.func = LogicFunc.OR;
            Assert.False(compound.IsSaisfied());
        }
    }

    [Fact]
    public void TheScoreIsTheRunTimesTheValueOfTheCompletedTasksAndTheHighscoreOnlyGrows()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            // Three seconds of running put some distance on the run before the score is worked
            // out.
            run.Do("tap PlayMission", "wait 3");
            // Five coin events complete the coin task; with the hits task still completed, the
            // multiplier comes to 3.
            for (int i = 0; i < 5; i++)
            {
                MissionTests.TasksOf(1)[0].DoEvent();
            }
            PlayerStatistics stats = Scenes.statistics;
            // The base is the run's distance plus its coin score; a base of 412.5 would give a
            // final score of (int)(412.5 * 3) = 1237.
            float run1 = stats.distanceInRun + stats.scoreByCoins;
            MissionTests.MissionAt(1).EndMission(true);
            Assert.Equal(3, stats.tasksMultiplyer);
            Assert.Equal((int)(run1 * 3), stats.finalScore);
            int best = MissionTests.MissionAt(1).highscores;
            // The first winning end stores the final score as the mission's highscore.
            Assert.Equal(stats.finalScore, best);
            // Resetting the statistics makes the second ending score 0, and that lower score must
            // not replace the stored best.
            stats.Reset();
            MissionTests.MissionAt(1).EndMission(true);
            Assert.Equal(0, stats.finalScore);
            Assert.Equal(best, MissionTests.MissionAt(1).highscores);
            // Answers the review question that the results bring up.
            run.Do("dialog Later");
        }
    }

    [Fact]
    public void CompletingAMissionUnlocksTheNextForGood()
    {
        // The prefs saved from the first run feed a second Run, which stands for the game being
        // launched again.
        string prefs;
        using (Run run = MissionTests.Started(1))
        {
            prefs = run.prefs;
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission", "wait 2");
            MissionTests.MissionAt(1).EndMission(true);
            run.Do("dialog Later", "quit");
        }
        using (Run run = new Run(prefs))
        {
            run.Do("wait 1");
            Assert.True(MissionTests.MissionAt(1).done);
            string grid = run.Do("tap MissionsButton", "screen");
            // A newline straight after the name means no "(disabled)" suffix: Mission2 can be
            // tapped while Mission3 stays locked.
            Assert.Contains("button Mission2Button" + Environment.NewLine, grid);
            Assert.Contains("button Mission3Button (disabled)", grid);
            Assert.Contains("route 0.40", grid);
            Assert.Contains("Mission2 open (next), Mission3 locked", grid);
        }
    }

    [Fact]
    public void TheThirdPartCompletesTheChallengeAndGivesTheSlotsBackUntilTheNextDay()
    {
        using (Run run = MissionTests.Started())
        {
            // Two parts are already marked as picked, so the third part picked below finishes the
            // challenge.
            DailyTaskTimedController daily = Scenes.dailyTask;
            daily.completedParts[0] = daily.completedParts[1] = true;
            GameObject[] parts = MissionTests.Named<DailyTaskBonusSequence>("Daily Parts").bonusesToPick;
            UnityEngine.Object.Instantiate(parts[2]).GetComponent<DailyTaskItem>().OnEnter(null, Hero.Find().gameObject);
            // Finishing pushes the next challenge time about a day out, past 23 hours from now.
            Assert.True(daily.nextTime > DateTime.Now.AddHours(23));
            // A point 3000 units ahead along the hero's facing; while the challenge waits for its
            // next time, the bonus scenario offers buff-sequence prefabs there instead of a part.
            Vector3 ahead = Hero.Find().position + Hero.Find().forward * 3000;
            Assert.Contains(BonusScenario.Find().GetNextBonus(ahead), MissionTests.Named<RandomSequence>("Buff Sequence").prefabs);
            // Moving the next time to now and letting a tenth of a second pass starts the
            // challenge again, so the first part is offered once more.
            daily.nextTime = DateTime.Now;
            run.Do("wait 0.1");
            Assert.Same(parts[0], BonusScenario.Find().GetNextBonus(ahead));
        }
    }

    [Fact]
    public void LeavingTheRouteFailsTheMission()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission", "wait 1");
            // Placing the hero on world block 2 takes it off the mission's route; the mission ends
            // at once, not done, with the distance task's counter back at 0.
            Hero.Find().movementState.SetInitialBlock(WorldEditor.Find().GetBlockWithWorldID(2));
            Assert.Null(Scenes.missionManager.activeMission);
            Assert.False(MissionTests.MissionAt(1).done);
            Assert.Equal(0, ((CountTask)MissionTests.TasksOf(1)[1]).counter);
            // Giving up from the pause menu after that makes mission 1 active again and must log
            // no exception.
            run.Do("tap Pause", "tap Home", "tap Yes");
            Assert.Same(MissionTests.MissionAt(1), Scenes.missionManager.activeMission);
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void TheDailyStreakHoldsWithinTwoWindowsAndPaysItsDay()
    {
        using (Run run = MissionTests.Started())
        {
            DailyMissionController daily = Scenes.dailyMission;
            Assert.True(daily.missionAvailable);
            // At streak day 2 with the last completion 47 hours ago, the streak is still inside
            // its two windows, so completing continues it to day 3, which pays 200 coins and one
            // CloverKeeper.
            daily.dailyProgress = 2;
            daily.lastCompleteTime = DateTime.Now.AddHours(-47);
            daily.CompleteDailyMission();
            Assert.Equal(3, daily.dailyProgress);
            Assert.Equal(200, PlayerData.coinsTotal);
            Assert.Equal(1, GameObject.Find("CloverKeeper").GetComponent<ConsumableShopItem>().count);
            // Once completed, the daily mission is not offered again right away.
            Assert.False(daily.missionAvailable);
            // At 49 hours the streak has lapsed, so it restarts at day 1, which pays 100: 200 +
            // 100 = 300 coins.
            daily.lastCompleteTime = DateTime.Now.AddHours(-49);
            daily.CompleteDailyMission();
            Assert.Equal(1, daily.dailyProgress);
            Assert.Equal(300, PlayerData.coinsTotal);
            // Twenty-four hours after the last completion the mission is offered again.
            daily.lastCompleteTime = DateTime.Now.AddHours(-24);
            Assert.True(daily.missionAvailable);
            // With the streak at day 5 and the complete screen forced open, its Continue button
            // must still come on screen within 2 seconds.
            daily.dailyProgress = 5;
            DailyMissionCompleteScreen.completed = true;
            Scenes.ui.Show("DailyMissionComplete", false);
            MissionTests.WaitUntil(run, () => MissionTests.Named<UIButton>("Continue").onScreen, 2);
        }
    }

    [Fact]
    public void AStepPauseRampsTimeDownAndPlayRampsItBackUp()
    {
        using (Run run = MissionTests.Started())
        {
            // Pause and Play ramp Time.timeScale over about half a second rather than setting it
            // in one step.
            ActionPause pause = MissionTests.Named<ActionPause>("Boost Step");
            pause.Pause();
            run.Do("wait 0.1");
            // A tenth of a second in, time has slowed to between 0.7 and 0.85; by 0.6 seconds it
            // stands at 0.
            Assert.InRange(Time.timeScale, 0.7f, 0.85f);
            run.Do("wait 0.5");
            Assert.Equal(0f, Time.timeScale);
            pause.Play();
            run.Do("wait 0.1");
            // Play ramps back the same way: 0.15 to 0.3 after 0.1 seconds, full speed 1 by 0.6
            // seconds.
            Assert.InRange(Time.timeScale, 0.15f, 0.3f);
            run.Do("wait 0.5");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void OutsideTheTutorialAStoppedStepLeavesTheSwipesOn()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission", "wait 1");
            // In mission 1 the swipe control is active once the run starts, and a left swipe takes
            // the hero to lane 0.
            Assert.True(Scenes.swipe.gameObject.activeSelf);
            run.Do("swipe left");
            Assert.Equal(0, Hero.Find().movement.line);
        }
    }

    [Fact]
    public void AWonTutorialPlayedAgainTakesSwipesFromTheStart()
    {
        using (Run run = MissionTests.Started(1))
        {
            // Mission 0 is the tutorial, already won by Started(1); played again, it takes swipes
            // from the start instead of holding them back until its steps.
            MissionTests.Brief(run, 0);
            run.Do("tap PlayMission", "wait 1");
            Assert.True(Scenes.swipe.gameObject.activeSelf);
            run.Do("swipe left");
            Assert.Equal(0, Hero.Find().movement.line);
        }
    }

    [Fact]
    public void ShopTasksCountABoughtRunnerBoostAndLevelAndTheLastPowerUpMaxedOut()
    {
        using (Run run = MissionTests.Started(4))
        {
            // Enough coins for every purchase below.
            PlayerData.coinsTotal = 30000;
            MissionTests.Brief(run, 4);
            CountTask buys = (CountTask)MissionTests.TasksOf(4)[0];
            CountTask maxed = (CountTask)MissionTests.TasksOf(4)[1];
            // Choosing another runner in the character screen is counted as the first buy.
            run.Do("wait 0.5", "swipe left", "wait 0.2", "tap SelectCharacter", "wait 0.2");
            Assert.Equal(1, buys.counter);
            // Every power-up but the first is raised to its top level, so only the first can still
            // be upgraded.
            foreach (UpgradeableShopItem item in Scenes.powerups.Skip(1))
            {
                item.level = item.maxLevel;
            }
            run.Do("tap MissionDetailsTask3Require", "tap MissionDetailsToShop", "wait 0.2");
            for (int i = 0; i < 4; i++)
            {
                // Four magnet buys do not yet complete the maxed task.
                run.Do("tap Buy Magnet", "wait 0.2");
            }
            Assert.False(maxed.completed);
            // Leaving the shop and coming back through the briefing keeps the count: 1 runner + 4
            // magnets = 5.
            run.Do("tap ShopBack", "wait 0.5", "tap MissionDetailsTask3Require", "tap MissionDetailsToShop", "wait 0.2");
            Assert.Equal(5, buys.counter);
            // A boost and one more magnet make 7 buys, and that magnet buy gives the maxed task
            // its single count, completing it.
            run.Do("tap Buy Boost", "wait 0.2", "tap Buy Magnet", "wait 0.2");
            Assert.Equal(7, buys.counter);
            Assert.True(buys.completed);
            Assert.Equal(1, maxed.counter);
            Assert.True(maxed.completed);
        }
    }

    [Fact]
    public void DeathsWithAShieldCountTwiceAndRevivesAndPowerUpsUnderTheMagnetCount()
    {
        using (Run run = MissionTests.Started(5))
        {
            Hero hero = Hero.Find();
            MissionTests.Brief(run, 5);
            run.Do("tap PlayMission", "wait 1");
            Task[] tasks = MissionTests.TasksOf(5);
            // The second magnet is picked while the first is still in effect, so only it counts
            // for the power-ups-under-magnet task: 1.
            PickMagnet();
            PickMagnet();
            Assert.Equal(1, ((CountTask)tasks[2]).counter);
            // One CloverKeeper makes SaveMe available after the fall.
            Scenes.cloverKeeper.count = 1;
            hero.DealDamage((int)HeroDeathState.Types.FallFromEdge, 100);
            // After the 2.1-second death, SaveMe revives the hero: one death counted, the revive
            // task done and the hero shielded.
            run.Do("wait 2.1", "tap SaveMe", "wait 0.1");
            Assert.Equal(1, ((CountTask)tasks[0]).counter);
            Assert.True(tasks[1].completed);
            Assert.True(hero.shielded);
            // A death while shielded counts twice, 1 + 2 = 3, which overruns the death task and
            // fails it.
            hero.DealDamage((int)HeroDeathState.Types.FallFromEdge, 100);
            Assert.Equal(3, ((CountTask)tasks[0]).counter);
            Assert.True(tasks[0].failed);
        }
    }

    [Fact]
    public void TakeOffsLandingsPadsAndPickupsInTheAirCountAndASprintsBonusComesEveryOtherBlock()
    {
        using (Run run = MissionTests.Started(3))
        {
            Hero hero = Hero.Find();
            MissionTests.Brief(run, 3);
            Task[] tasks = MissionTests.TasksOf(3);
            Task ground = tasks[1];
            RandomSequence bonuses = (RandomSequence)MissionTests.MissionAt(3).GetComponent<MissionScenario>().bonuses;
            run.Do("tap PlayMission", "wait 1");
            // At the start of mission 3 its bonus sequence offers a bonus.
            Assert.NotNull(bonuses.GetNext(Vector3.zero));
            PickMagnet();
            // A pickup on the ground moves the ground task's progress to "1".
            MissionTests.WaitUntil(run, () => ground.GetProgress() == "1");
            // A jump followed by a pickup in the air leaves the ground task at "1" half a second
            // later.
            run.Do("swipe up", "wait 0.2");
            PickMagnet();
            run.Do("wait 0.5");
            Assert.Equal("1", ground.GetProgress());
            // Within two more seconds the ground task reaches "4", while tasks 0 and 2 have each
            // counted once.
            MissionTests.WaitUntil(run, () => ground.GetProgress() == "4", 2);
            Assert.Equal(1, ((CountTask)tasks[0]).counter);
            Assert.Equal(1, ((CountTask)tasks[2]).counter);
            // Once on block 0 and past distance 25, the sequence offers nothing, so bonuses come
            // only every other block.
            MissionTests.WaitUntil(run, () => MissionTests.HeroBlock() == 0 && hero.movementState.distance > 25);
            Assert.Null(bonuses.GetNext(Vector3.zero));
            // A left swipe moves the ground task off "4"; by distance 42 the hero is back in lane
            // 1 and the task shows "4" again, still not completed.
            run.Do("swipe left");
            Assert.NotEqual("4", ground.GetProgress());
            MissionTests.WaitUntil(run, () => hero.movementState.distance > 42, 2);
            Assert.Equal(1, hero.movement.line);
            Assert.Equal("4", ground.GetProgress());
            Assert.False(ground.completed);
        }
    }
}
