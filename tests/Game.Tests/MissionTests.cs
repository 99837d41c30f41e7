/*
 * Tests whole mission flows through the game's UI and holds the helpers that both test classes
 * share: the grid, the briefing, runs and results, the daily gift and challenge, the tutorial and
 * the language texts. Started writes PlayerPrefs for missions 0 up to the given index and waits a
 * second for the scene. Brief then taps through the grid, which makes the mission active and puts
 * the hero at its start, and "tap PlayMission" begins the run. WaitUntil steps the run in
 * 0.05-second waits and fails the test when its condition never holds; FaceJump, Results and
 * Finished build on it to reach the finish line or the result buttons. Most assertions read the
 * dump that the "screen" command returns.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Missions and tasks, the daily gift and challenge, the tutorial and the language file through the
/// Player's scene 1.
/// </summary>
public class MissionTests
{
    // Scene 1 on fresh prefs, the notification question answered, the missions before the given one
    // played with three stars and that one open.
    internal static Run Started(int open = 0)
    {
        Run run = new Run();
        // Marks the notification question as already shown and turns notifications on, so no
        // prompt covers the menus.
        PlayerPrefs.SetInt("Shown", 1);
        NotificationManager.TurnOn();
        // The loop includes open: Started(2) writes Mission0 and Mission1 as done with highscore
        // 100000 and FirstTime 0, and Mission2 with highscore 0, not done and FirstTime 1; later
        // missions get no keys.
        for (int i = 0; i <= open; i++)
        {
            PlayerPrefs.SetInt("Mission" + i + "_Highscores", i < open ? 100000 : 0);
            PlayerPrefs.SetInt("Mission" + i + "_Done", i < open ? 1 : 0);
            PlayerPrefs.SetInt("Mission" + i + "_FirstTime", i < open ? 0 : 1);
        }
        // The one-second wait lets the scene start with these prefs before the test acts.
        run.Do("wait 1");
        return run;
    }

    internal static Mission MissionAt(int index)
    {
        // The index is the mission's number: missions[1] is the mission saved under the "Mission1"
        // keys.
        return Scenes.missionManager.missions[index];
    }

    internal static Task[] TasksOf(int mission)
    {
        // The tasks come in briefing order: tasks[0] fills MissionDetailsTask1Text.
        return MissionAt(mission).GetComponentInChildren<TaskManager>().tasks;
    }

    internal static T Named<T>(string name) where T : Component
    {
        // FindObjectsOfType returns only active objects, and First throws when none bears the
        // name, so a hidden or renamed object fails the caller here.
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    internal static void WaitUntil(Run run, Func<bool> done, float seconds = 30)
    {
        // The condition is checked before each wait; the default 30 seconds allows up to 600
        // steps, and a limit of 2 seconds up to 40.
        for (float time = 0; time < seconds && !done(); time += 0.05f)
        {
            run.Do("wait 0.05");
        }
        // Checked once more after the loop, so a timeout fails the test through xUnit instead of
        // returning quietly.
        Assert.True(done());
    }

    internal static int HeroBlock()
    {
        // Finds the world block under the hero's current block position and returns its place in
        // the world; for example, it is 1 right after briefing mission 1.
        return WorldEditor.Find().GetWorldBlockAtPoint(Hero.Find().movementState.block.position).indexInWorld;
    }

    static float Distance
    {
        get { return Hero.Find().movementState.distance; }
    }

    static string State
    {
        get { return UIStatesController.Find().currentState.name; }
    }

    internal static string Brief(Run run, int mission)
    {
        // Picking the mission also makes it active and puts the hero at its start, so tests call
        // this before "tap PlayMission".
        return run.Do("tap MissionsButton", "tap Mission" + mission + "Button", "screen");
    }

    // Over the edge of block 0 onto the front face.
    internal static void FaceJump(Run run)
    {
        HeroFaceJumpState faceJump = Scenes.heroStates.GetComponentInChildren<HeroFaceJumpState>();
        // The swipe up must come on block 0, more than 100 along the route and less than 4 from
        // the edge, for the jump to carry the hero onto the front face.
        WaitUntil(run, () => HeroBlock() == 0 && Distance > 100 && faceJump.distanceFromEdge < 4);
        run.Do("swipe up");
    }

    // Past the results' count-up (the review question answered later) to their buttons.
    internal static string Results(Run run)
    {
        // The review question comes up once the finished state is reached, and it is dismissed
        // before waiting for the Next button.
        WaitUntil(run, () => State == "MissionFinished");
        run.Do("dialog Later");
        WaitUntil(run, () => Named<UIButton>("Next").onScreen);
        return run.Do("screen");
    }

    // A short run of the given mission ended at once, as its finish line would end it.
    static string Finished(Run run, int mission)
    {
        Brief(run, mission);
        run.Do("tap PlayMission", "wait 1");
        // Ending the mission as won skips the rest of its route.
        MissionAt(mission).EndMission(true);
        return Results(run);
    }

    // The tutorial run up to the given hint.
    static UIIndicator Tutorial(Run run, params int[] hints)
    {
        UIIndicator hint = Named<UIIndicator>("TutorialHint");
        Brief(run, 0);
        run.Do("tap PlayMission");
        // Hint state 4 marks the first step, the double tap, and state 2 the swipe step.
        WaitUntil(run, () => hint.state == 4);
        // Only a 2 among the hints is acted on: it double-taps past the first step and waits for
        // the swipe step; without it the helper returns at the first step.
        if (hints.Contains(2))
        {
            run.Do("doubletap");
            WaitUntil(run, () => hint.state == 2);
        }
        return hint;
    }

    [Fact]
    public void TheGridOffersTheOpenMissionsAndPicksOne()
    {
        using (Run run = Started())
        {
            // With only mission 0 open, the grid shows it as tappable and Mission1 as disabled
            // with a lock label.
            string grid = run.Do("tap MissionsButton", "screen");
            Assert.Contains("text Mission0ButtonLabel: Tutorial", grid);
            Assert.Contains("button Mission0Button" + Environment.NewLine, grid);
            Assert.Contains("button Mission1Button (disabled)", grid);
            Assert.Contains("text Mission1ButtonLock: locked", grid);
            // Tapping a mission button opens its briefing and makes that mission active; back and
            // then SelectBack return to the cube select.
            Assert.Contains("state MissionDetails", run.Do("tap Mission0Button", "screen"));
            Assert.Same(MissionAt(0), Scenes.missionManager.activeMission);
            Assert.Contains("state CubeSelect", run.Do("back", "tap SelectBack", "screen"));
        }
    }

    [Fact]
    public void TheBriefingShowsTheTargetAndTasksAndPlayRuns()
    {
        using (Run run = Started(1))
        {
            string brief = Brief(run, 1);
            Assert.Contains("text MissionDetailsMission: Sprint to the front face", brief);
            Assert.Contains("text TargetScore: 2000", brief);
            Assert.Contains("text TargetType: beat the score", brief);
            Assert.Contains("text MissionDetailsTask1Text: Coins to collect: 5", brief);
            // A second and a half after Play, the UI is in game and the hero is in its Run state.
            run.Do("tap PlayMission", "wait 1.5");
            Assert.Equal("InGame", State);
            Assert.Equal("Run", Scenes.heroStates.activeState.name);
        }
    }

    [Fact]
    public void StartingAMissionPutsTheHeroAtItsStartAndCapturesTheCheckpoint()
    {
        using (Run run = Started(1))
        {
            // Briefing alone, before Play, places the hero near the start of block 1, activates
            // all tasks, and captures the checkpoint for Mission1 with world block 0 set to
            // "checkpoint_01".
            Brief(run, 1);
            Assert.Equal(1, HeroBlock());
            Assert.True(Distance < 20);
            Assert.All(TasksOf(1), t => Assert.True(t.gameObject.activeSelf));
            Assert.Equal("Mission1", Named<CheckPointInfo>("Checkpoint Info").missionID);
            Assert.Equal("checkpoint_01", WorldEditor.Find().GetBlockWithWorldID(0).currentSchemeName);
        }
    }

    [Fact]
    public void TheRouteTableGivesTheProgressAndTheChaserClosesInOnASlowPad()
    {
        using (Run run = Started(2))
        {
            Brief(run, 2);
            run.Do("tap PlayMission");
            // In mission 2 the chaser's distance is sampled once the hero is past 10 on block 0;
            // by 20 it must have shrunk by more than 1.5.
            WaitUntil(run, () => HeroBlock() == 0 && Distance > 10);
            Chaser chaser = UnityEngine.Object.FindObjectsOfType<Chaser>().Single();
            float before = chaser.distanceToPlayer;
            WaitUntil(run, () => Distance > 20);
            Assert.True(chaser.distanceToPlayer < before - 1.5f);
            // One CloverKeeper makes SaveMe available, and while the hero lies dead the chaser's
            // distance holds for 5 seconds.
            Scenes.cloverKeeper.count = 1;
            Hero.Find().DealDamage((int)HeroDeathState.Types.FallFromEdge, 100);
            before = chaser.distanceToPlayer;
            run.Do("wait 5");
            Assert.Equal(before, chaser.distanceToPlayer);
            // Reviving keeps mission 2 active, and the pause screen shows the route progress as
            // 14%.
            run.Do("tap SaveMe");
            Assert.Same(MissionAt(2), Scenes.missionManager.activeMission);
            Assert.Contains("text Percents: 14%", run.Do("tap Pause", "screen"));
            run.Do("tap Home", "wait 0.5", "tap Yes");
            // Giving up logs a Level Failed event whose distance begins with a non-zero digit.
            Assert.Matches("Level Failed \\{levelIndex=2, mission=Mission2, time=[0-9.]+, distance=[1-9]", run.Log);
        }
    }

    [Fact]
    public void ReachingTheLastBlockCompletesTheSprintWithTheScoreTimesTheTasks()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission");
            // The face jump carries the hero on to the end of the route, which finishes the
            // mission without a call to EndMission.
            FaceJump(run);
            WaitUntil(run, () => State == "MissionFinished");
            PlayerStatistics stats = Scenes.statistics;
            Assert.True(MissionAt(1).done);
            // The multiplier is 5, so a distance of 800 with 30 coin score would give (int)(830 *
            // 5) = 4150; that score is saved as the highscore and earns 3 stars.
            Assert.Equal(5, stats.tasksMultiplyer);
            Assert.Equal((int)((stats.distanceInRun + stats.scoreByCoins) * 5), stats.finalScore);
            Assert.Equal(stats.finalScore, PlayerPrefs.GetInt("Mission1_Highscores"));
            Assert.Equal(3, MissionAt(1).raiting);
            run.Do("dialog Later");
        }
    }

    [Fact]
    public void GivingUpFailsTheMissionAndClearsItsTasks()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            // Two seconds of running give the distance task a count.
            run.Do("tap PlayMission", "wait 2");
            CountTask distance = (CountTask)TasksOf(1)[1];
            Assert.True(distance.counter > 0);
            // Giving up opens the failed screen with the task rows reset: the distance task shows
            // its full 2000 again and its counter is 0.
            string failed = run.Do("tap Pause", "tap Home", "tap Yes", "screen");
            Assert.Contains("state MissionFailed", failed);
            Assert.Contains("text MissionFailedText: Mission failed", failed);
            Assert.Contains("text MissionDetailsTask2Text: Distance to run: 2000", failed);
            Assert.Equal(0, distance.counter);
        }
    }

    [Fact]
    public void TheResultsCountUpToTheStarsAndNextBriefsTheNextMission()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission", "wait 1");
            // Seven coins are put into the run before it ends.
            Scenes.statistics.coinsInRun = 7;
            // The picked coins count up over the default time, past the task bonuses.
            Named<ResultsScreeen>("Results").coinSpeed = 5f;
            MissionAt(1).EndMission(true);
            string results = Results(run);
            Assert.Contains("text Score: " + Scenes.statistics.finalScore, results);
            // The hits task is still completed, which makes the multiplier x2.
            Assert.Contains("text Multiplier: x2", results);
            Assert.Contains("text Row1Score: " + Scenes.statistics.finalScore, results);
            Assert.Contains("text ResultsStar1: -", results);
            // After five seconds the won coins reach 107 on screen and in the total: the 7 coins
            // in the run plus 100 more.
            Assert.Contains("text CoinsWon: 107", run.Do("wait 5", "screen"));
            Assert.Equal(107, PlayerData.coinsTotal);
            // Next makes mission 2 active, and its briefing shows within 3 seconds.
            run.Do("tap Next");
            Assert.Same(MissionAt(2), Scenes.missionManager.activeMission);
            WaitUntil(run, () => State == "MissionDetails", 3);
            Assert.Contains("text MissionDetailsMission: Escape the chaser", run.Do("screen"));
        }
    }

    [Fact]
    public void ResultsWithNoTaskDoneRunAtNormalSpeedOnceTheButtonsShow()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission", "wait 1");
            // One hit fails the hits task, leaving no task done and a multiplier of x1.
            TasksOf(1)[2].DoEvent();
            MissionAt(1).EndMission(true);
            Assert.Contains("text Multiplier: x1", Results(run));
            // A touch held once the count-up is done no longer speeds the time up.
            Input.QueueTouch(new Touch { position = Vector2.zero, phase = TouchPhase.Began, tapCount = 1 });
            run.Do("wait 0.02");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void TheFinishedDialogListsTheTasksAndReplaysTheMission()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission", "wait 1");
            MissionAt(1).EndMission(true);
            WaitUntil(run, () => State == "MissionFinished");
            // The task rows start at scale 0 and grow to 1 only after the result buttons show.
            Transform rows = Named<UIView>("FinishedTasks").transform;
            Assert.Equal(0f, rows.localScale.x);
            // Flying coin copies appear during the count-up and move within a tenth of a second.
            WaitUntil(run, () => UnityEngine.Object.FindObjectsOfType<MeshRenderer>().Any(r => r.name == "FlyingCoin(Clone)"));
            Transform coin = UnityEngine.Object.FindObjectsOfType<MeshRenderer>().First(r => r.name == "FlyingCoin(Clone)").transform;
            Vector3 from = coin.position;
            run.Do("wait 0.1");
            Assert.NotEqual(from, coin.position);
            string finished = Results(run);
            WaitUntil(run, () => rows.localScale.x == 1f, 1);
            // Task 3, which allows no hits, is marked done; task 1, the coins, is not.
            Assert.Contains("text FinishedTask3: Hits allowed: 0", finished);
            Assert.Contains("text FinishedTask3State: done", finished);
            Assert.Contains("text FinishedTask1State: -", finished);
            // Replay starts mission 1 again from block 1 and keeps it active.
            run.Do("tap Replay", "wait 0.5");
            Assert.Equal("InGame", State);
            Assert.Same(MissionAt(1), Scenes.missionManager.activeMission);
            Assert.Equal(1, HeroBlock());
        }
    }

    [Fact]
    public void TasksCountTheirEventsUnderTheirConditions()
    {
        using (Run run = Started(2))
        {
            Brief(run, 2);
            Task[] tasks = TasksOf(2);
            // In mission 2 the first jump counts for task 0, and the lane task then shows 4
            // seconds left to keep the lane.
            run.Do("tap PlayMission", "wait 2", "swipe up", "wait 1", "swipe left", "wait 0.5", "swipe up");
            Assert.Equal(1, ((CountTask)tasks[0]).counter);
            Assert.Contains("Keep your lane: 4 s", run.Do("wait 0.2", "screen"));
            run.Do("wait 1", "swipe right");
            // Past distance 32 on block 0, task 2 is complete.
            WaitUntil(run, () => HeroBlock() == 0 && Distance > 32);
            Assert.True(tasks[2].completed);
            // A fall, the death and giving up reset the lane task's text to its full 5 seconds.
            Hero.Find().DealDamage((int)HeroDeathState.Types.FallFromEdge, 100);
            Assert.Contains("text MissionDetailsTask2Text: Keep your lane: 5 s", run.Do("wait 2.1", "tap GiveUp", "wait 1", "screen"));
        }
    }

    [Fact]
    public void AStatusChangeShowsTheBannerAndAnUnmetRequirementOffersTheShop()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission");
            // Soon after Play in mission 1, the banner shows the coin task.
            WaitUntil(run, () => Named<UIText>("TaskBannerText").onScreen);
            Assert.Contains("text TaskBannerText: Collect 5 coins", run.Do("screen"));
        }
        using (Run run = Started(4))
        {
            // Mission 4's third task has an unmet requirement: the briefing shows a require button
            // whose hint names the boost, and its shop button opens the shop.
            Assert.Contains("button MissionDetailsTask3Require", Brief(run, 4));
            string hint = run.Do("tap MissionDetailsTask3Require", "screen");
            Assert.Contains("text MissionDetailsRequirementText: Buy a boost in the shop", hint);
            Assert.Contains("state Shop", run.Do("tap MissionDetailsToShop", "screen"));
        }
    }

    [Fact]
    public void TheBriefingPutsTheHeroBackAtTheCheckpointAfterGivingUp()
    {
        using (Run run = Started(1))
        {
            Brief(run, 1);
            run.Do("tap PlayMission");
            // Past 40 on block 0 the checkpoint records block 0.
            WaitUntil(run, () => HeroBlock() == 0 && Distance > 40);
            CheckPointInfo checkpoint = Named<CheckPointInfo>("Checkpoint Info");
            Assert.Equal(0, checkpoint.blockID);
            // Giving up puts the hero back on block 0, less than 10 along, and restores the
            // distance counter from the checkpoint's counters[1].
            run.Do("tap Pause", "tap Home", "tap Yes", "wait 1");
            Assert.Equal(0, HeroBlock());
            Assert.True(Distance < 10);
            Assert.Equal(checkpoint.counters[1], ((CountTask)TasksOf(1)[1]).counter);
            // Playing again starts from the checkpoint with the hero alive and counting on from
            // the saved value, and the face jump still works from there.
            run.Do("tap PlayMission", "wait 1");
            Assert.Equal(0, HeroBlock());
            Assert.True(Hero.Find().alive);
            Assert.True(((CountTask)TasksOf(1)[1]).counter > checkpoint.counters[1]);
            FaceJump(run);
            Assert.Equal("FaceJump", Scenes.heroStates.activeState.name);
        }
    }

    [Fact]
    public void TheLastMissionsResultsOfferNoNextMissionAndRedrawAfterTheLastMissionScreen()
    {
        using (Run run = Started(5))
        {
            string results = Finished(run, 5);
            // The last mission has no next mission, so its PlayNext button is disabled.
            Assert.Contains("button PlayNext (disabled)", results);
            Assert.Contains("text ResultsStar1: -", results);
            Assert.Contains("text Multiplier: x2", results);
            // Next leads to the LastMission screen, and LastBack must redraw the results with the
            // same stars and multiplier.
            Assert.Contains("state LastMission", run.Do("tap Next", "wait 1", "screen"));
            string redrawn = run.Do("tap LastBack", "wait 1", "screen");
            Assert.Contains("text ResultsStar1: -", redrawn);
            Assert.Contains("text Multiplier: x2", redrawn);
        }
    }

    [Fact]
    public void TheMenuCubeDrawsTheRouteAndTurnsToTheNextMarker()
    {
        using (Run run = Started(4))
        {
            string cube = run.Do("tap MissionsButton", "screen");
            // With missions up to 3 done, the cube shows its top face with the route at 0.80 and
            // the mission markers in order.
            Assert.Contains("cube: Top face shown, route 0.80", cube);
            Assert.Contains("Mission3 ***, Mission4 open (next), Mission5 locked", cube);
            run.Do("tap SelectBack");
            Finished(run, 4);
            // Finishing mission 4 and tapping Next turns the cube to its far face within 0.6
            // seconds, and the route material's _Progress reaches 1 by the time the briefing
            // shows.
            run.Do("tap Next", "wait 0.6");
            Assert.Contains("cube: Far face shown", run.Do("screen"));
            WaitUntil(run, () => State == "MissionDetails", 3);
            Assert.Equal(1f, Scenes.cubeRoute.routeMaterial.GetFloat("_Progress"));
        }
    }

    [Fact]
    public void TheDailyGiftLiesOnARandomOpenMissionsBlock()
    {
        using (Run run = Started(1))
        {
            // A fixed seed makes the gift's placement repeat: with it the gift lies on block 0 of
            // Mission1, the only open mission.
            UnityEngine.Random.seed = 4;
            run.Do("tap DailyGift");
            Assert.True(MissionAt(1).gifted);
            Assert.Contains("Mission1 open (next) (gift)", run.Do("tap MissionsButton", "screen"));
            Assert.Equal(0, Named<DailyMissionBonusSequence>("Gift Sequence").blockId);
            // The gift button is still there after going back to the menu.
            Assert.Contains("button DailyGift", run.Do("back", "tap SelectBack", "screen"));
        }
    }

    [Fact]
    public void PickingTheGiftPaysByTheStreakDay()
    {
        using (Run run = Started(1))
        {
            UnityEngine.Random.seed = 4;
            run.Do("tap DailyGift");
            Brief(run, 1);
            run.Do("tap PlayMission");
            // The run goes on until the gift is picked on the road; winning afterwards shows the
            // gift screen before the results.
            WaitUntil(run, () => DailyMissionCompleteScreen.completed);
            MissionAt(1).EndMission(true);
            WaitUntil(run, () => Named<UIButton>("Continue").onScreen);
            string paid = run.Do("screen");
            // Day 1 pays 100 coins, the streak moves to day 1, and the gift is not offered again
            // until the next day.
            Assert.Contains("text GiftCoins: 100", paid);
            Assert.Contains("text GiftDay1State: got", paid);
            Assert.Equal(1, Scenes.dailyMission.dailyProgress);
            Assert.False(Scenes.dailyMission.missionAvailable);
            Assert.Contains("daily gift: next in 23:59", paid);
            // Continue and the answered review question leave the game on the finished state.
            run.Do("tap Continue", "dialog Later");
            Assert.Equal("MissionFinished", State);
        }
    }

    [Fact]
    public void TheDailyChallengePartsArePickedOnTheRoadAndKeptOverARestart()
    {
        string prefs;
        using (Run run = Started(1))
        {
            prefs = run.prefs;
            Brief(run, 1);
            run.Do("tap PlayMission");
            // The first part is picked on mission 1's road, and the screen shows 1 of 3 parts.
            WaitUntil(run, () => Scenes.dailyTask.completedParts[0]);
            Assert.Contains("daily challenge: 1/3 parts", run.Do("screen"));
            Assert.False(Scenes.dailyTask.completedParts[1]);
            // After giving up and quitting, the picked part is kept in the saved prefs, and in the
            // new run the second part is picked next.
            run.Do("tap Pause", "tap Home", "tap Yes", "quit");
        }
        using (Run run = new Run(prefs))
        {
            run.Do("wait 1");
            Assert.True(Scenes.dailyTask.completedParts[0]);
            Brief(run, 1);
            run.Do("tap PlayMission");
            WaitUntil(run, () => Scenes.dailyTask.completedParts[1]);
        }
    }

    [Fact]
    public void TheDailyChallengeViewShowsThePartsTheDayAndTheTimers()
    {
        using (Run run = Started())
        {
            // Marking the second part as picked shows "+" in its slot and "-" in the first.
            Scenes.dailyTask.completedParts[1] = true;
            string view = run.Do("tap MissionsButton", "screen");
            Assert.Contains("text ChallengeState: collect the three parts", view);
            Assert.Contains("text ChallengePart1: -", view);
            Assert.Contains("text ChallengePart2: +", view);
            Assert.Contains("text ChallengeDay1Today: today", view);
            Assert.Contains("text ChallengeReset: 23:59:", view);
            // The challenge controller stays disabled while the view only shows the challenge
            // state.
            Assert.False(Named<DailyTaskController>("Daily Task").enabled);
            // The menu command completes the objective: the view turns to challenge done with a
            // countdown to the next one, day 2, and the bar shown.
            view = run.Do("menu Daily Task Objective", "wait 0.1", "screen");
            Assert.Contains("text ChallengeState: challenge done", view);
            Assert.Contains("text ChallengeNext: 23:59:", view);
            Assert.Contains("text ChallengeDay: day 2", view);
            Assert.True(Named<UIFadingBar>("DailyTaskBar").showBar);
            // Moving the next time to now makes day 2 today after a tenth of a second.
            Scenes.dailyTask.nextTime = DateTime.Now;
            run.Do("wait 0.1");
            Assert.Contains("text ChallengeDay2Today: today", run.Do("screen"));
        }
    }

    [Fact]
    public void TheTutorialPausesAtEachStepUntilTheShownMove()
    {
        using (Run run = Started())
        {
            UIIndicator hint = Tutorial(run);
            Assert.Contains("text TutorialHintText: Double tap", run.Do("wait 1", "screen"));
            // At the first step the hint reads "Double tap" and time stands still.
            Assert.Equal(0f, Time.timeScale);
            // The double tap ramps time back above 0.7 within 0.4 seconds; at the swipe step a
            // left swipe takes the hero to lane 0 with time back above 0.9.
            run.Do("doubletap", "wait 0.4");
            Assert.True(Time.timeScale > 0.7f);
            WaitUntil(run, () => hint.state == 2);
            run.Do("wait 1", "swipe left", "wait 1");
            Assert.True(Time.timeScale > 0.9f);
            Assert.Equal(0, Hero.Find().movement.line);
            // State 0 is the last step; time stops there until the swipe up, which finishes the
            // tutorial and marks mission 0 done.
            WaitUntil(run, () => hint.state == 0);
            run.Do("wait 1");
            Assert.Equal(0f, Time.timeScale);
            run.Do("swipe up");
            WaitUntil(run, () => State == "MissionFinished");
            Assert.True(MissionAt(0).done);
            run.Do("dialog Later");
        }
    }

    [Fact]
    public void TheTutorialTakesSwipesOnlyWhileAStepPlays()
    {
        using (Run run = Started())
        {
            Brief(run, 0);
            run.Do("tap PlayMission", "wait 2");
            // Two seconds into a first tutorial, the swipe control is off and the pause button on;
            // at a step they swap, and SwipeControl.move is None.
            Assert.False(Scenes.swipe.gameObject.activeSelf);
            Assert.True(Scenes.swipe.pauseBtn.gameObject.activeSelf);
            UIIndicator hint = Named<UIIndicator>("TutorialHint");
            WaitUntil(run, () => hint.state == 4);
            Assert.True(Scenes.swipe.gameObject.activeSelf);
            Assert.False(Scenes.swipe.pauseBtn.gameObject.activeSelf);
            Assert.Equal(MoveTypes.None, SwipeControl.move);
            // After the double tap the swipe control is off again and SwipeControl.move is All.
            run.Do("doubletap", "wait 0.2");
            Assert.False(Scenes.swipe.gameObject.activeSelf);
            Assert.Equal(MoveTypes.All, SwipeControl.move);
        }
    }

    [Fact]
    public void TheTutorialHintsFollowTheSteps()
    {
        using (Run run = Started())
        {
            // Stopped at the swipe step, the arrow moves away from where it started within half a
            // second, and the hint reads "Swipe left".
            Tutorial(run, 2);
            TutorialArrow arrow = Named<TutorialArrow>("SwipeArrow");
            Vector3 start = arrow.localPosition;
            Assert.Contains("text TutorialHintText: Swipe left", run.Do("wait 0.5", "screen"));
            Assert.NotEqual(start, arrow.localPosition);
        }
    }

    [Fact]
    public void AHitInTheTutorialIsAShortScriptedDeath()
    {
        using (Run run = Started())
        {
            UIIndicator hint = Tutorial(run, 2);
            // Swiping right and then left at the swipe step gives a hit, which puts the hero in
            // the DeathTutorial state while it stays alive.
            run.Do("wait 1", "swipe right", "swipe left");
            WaitUntil(run, () => Scenes.heroStates.activeState.name == "DeathTutorial");
            float distance = Distance;
            Assert.True(Hero.Find().alive);
            // Within 2 seconds the hero is back in Run; 0.3 seconds later its distance is lower
            // than at the hit, and the hits task has failed.
            WaitUntil(run, () => Scenes.heroStates.activeState.name == "Run", 2);
            run.Do("wait 0.3");
            Assert.True(Distance < distance);
            Assert.True(TasksOf(0)[2].failed);
            // Pushed back into the swipe step, which plays again and takes the swipe.
            run.Do("wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(2, hint.state);
            run.Do("swipe left", "wait 1");
            Assert.Equal(0, Hero.Find().movement.line);
            Assert.True(Time.timeScale > 0.9f);
        }
    }

    [Fact]
    public void MissionAndTaskTextsComeFromTheLanguageFile()
    {
        using (Run run = Started())
        {
            string brief = Brief(run, 0);
            // The tutorial's description, the briefing's task rows and a task's initialDescription
            // all come from the language file.
            Assert.Equal("Tutorial", MissionAt(0).description);
            Assert.Contains("text MissionDetailsTask1Text: Jumps to make: 1", brief);
            Assert.Equal("Keep your lane for 5 seconds", TasksOf(2)[1].initialDescription);
        }
    }
}
