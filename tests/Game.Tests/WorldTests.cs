/*
 * Plays the scene through Run commands and checks the world: how the blocks are built and stitched
 * into faces, how schemes and pooled views are laid out ahead of the hero and dropped behind him,
 * and how movement, jumps, rolls, the camera, scoring and statistics respond to swipes and time.
 * StartRun gets a run to the HUD, WaitUntil steps simulated time in 0.05 s waits until a condition
 * holds, and RunToBlockZero and FaceJump use it to reach block 0 and to cross to block 5 over the
 * edge. The hero property and the block helpers look their objects up again on each call, so they
 * follow the current scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The world and the run through the Player's scene 1.
/// </summary>
public class WorldTests
{
    static Hero hero
    {
        get { return Hero.Find(); }
    }

    static Block BlockWithId(int id)
    {
        return WorldEditor.Find().GetBlockWithWorldID(id);
    }

    /// <summary>
    /// Maps the block the hero's movement state is on to its index in the world, the number the
    /// tests compare with block ids.
    /// </summary>
    static int HeroBlock()
    {
        return WorldEditor.Find().GetWorldBlockAtPoint(hero.movementState.block.position).indexInWorld;
    }

    /// <summary>
    /// Gives null while the block has no scheme laid out, which the tests use to see that a block
    /// is not yet or no longer prepared.
    /// </summary>
    static BlockScheme SchemeOf(int id)
    {
        return BlockWithId(id).GetComponentInChildren<SchemeManager>().currentScheme;
    }

    // Past the first start's notification dialogs to the play button, which shows the HUD.
    internal static Run StartRun()
    {
        // Each 0.5 s wait lets a dialog open or close before the next tap, and the assert stops
        // the caller at once if the HUD did not come up.
        Run run = new Run();
        run.Do("wait 0.5", "tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5", "tap Play");
        Assert.Equal("HUD", UIStatesController.Find().currentState.name);
        return run;
    }

    /// <summary>
    /// Checks the condition before each 0.05 s step, so the default 20 s allows about 400 steps;
    /// the last assert calls done once more, so a condition still false at the limit fails the
    /// test.
    /// </summary>
    static void WaitUntil(Run run, Func<bool> done, float seconds = 20)
    {
        for (float time = 0; time < seconds && !done(); time += 0.05f)
        {
            run.Do("wait 0.05");
        }
        Assert.True(done());
    }

    // Runs to the edge of the top face, slowed down near it, and jumps over to the front face.
    static void FaceJump(Run run)
    {
        // Polls until the hero is on block 0 within 4 units of the edge, where the time scale must
        // have dropped below 0.5; the swipe up must give FaceJump at once, and up to 5 s are
        // allowed for Run to return on the next face.
        HeroFaceJumpState faceJump = Scenes.heroStates.GetComponentInChildren<HeroFaceJumpState>();
        WaitUntil(run, () => HeroBlock() == 0 && faceJump.distanceFromEdge < 4);
        Assert.True(Time.timeScale < 0.5f);
        run.Do("swipe up");
        Assert.Equal("FaceJump", Scenes.heroStates.activeState.name);
        WaitUntil(run, () => Scenes.heroStates.activeState.name == "Run", 5);
    }

    static void RunToBlockZero(Run run)
    {
        WaitUntil(run, () => HeroBlock() == 0);
    }

    [Fact]
    public void TheCubeIsBuiltFromTheBlockPrefab()
    {
        // The world holds 24 blocks; block 13's up points along Vector3.back, its roads are Road
        // and Bypass, and the main road, with no control-point transforms left, measures one block
        // size. Block 1 has a pooled view from the start while block 10 does not.
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            Assert.Equal(24, WorldEditor.Find().blocks.Length);
            Block block = BlockWithId(13);
            Assert.True(block.up == Vector3.back);
            Assert.Equal(new[] { "Road", "Bypass" }, Array.ConvertAll(block.roads, r => r.name));
            Assert.Empty(block.roads[0].curve.controlPoints);
            Assert.Equal(Scenes.BlockSize, block.roads[0].GetLength(), 2);
            Assert.True(BlockWithId(1).activator.poolInstance);
            Assert.False(BlockWithId(10).activator.poolInstance);
        }
    }

    [Fact]
    public void RoadEndsAreStitchedAndBorderStitchesJoinFaces()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            // Block 1's main road has a Normal stitch with direction 1 to block 0, block 0's main
            // road joins block 5 on the next face with a Border stitch entered at direction -1,
            // and block 0's bypass has no stitchers.
            RoadStitcher[] inside = BlockWithId(1).roads[0].GetComponents<RoadStitcher>();
            RoadStitcher toFront = Array.Find(BlockWithId(0).roads[0].GetComponents<RoadStitcher>(), s => s.toStitch.block == BlockWithId(5));
            Assert.Contains(inside, s => s.toStitch.block == BlockWithId(0) && s.stitchType == RoadStitcher.StitchType.Normal && s.direction == 1);
            Assert.Equal(RoadStitcher.StitchType.Border, toFront.stitchType);
            Assert.Equal(-1, toFront.toStitch.direction);
            Assert.Empty(BlockWithId(0).roads[1].GetComponents<RoadStitcher>());
        }
    }

    [Fact]
    public void BlocksGetSchemesAndViewsAheadAndLoseThemBehind()
    {
        using (Run run = StartRun())
        {
            // At the start block 0 has easy_01 entered from the S side and block 5 has nothing;
            // reaching block 0 lays out a hard scheme and a pooled view on block 5, and after the
            // face jump and reaching block 4, block 0's scheme is gone and block 4 has medium_01.
            Assert.Equal("easy_01", BlockWithId(0).currentSchemeName);
            Assert.Equal((int)BlockSide.S, BlockWithId(0).entryPoint);
            Assert.Null(SchemeOf(5));
            RunToBlockZero(run);
            Assert.Equal(SchemeDifficulty.HARD, SchemeOf(5).difficulty);
            Assert.True(BlockWithId(5).activator.poolInstance);
            FaceJump(run);
            WaitUntil(run, () => HeroBlock() == 4);
            Assert.Null(SchemeOf(0));
            Assert.Equal("medium_01", BlockWithId(4).currentSchemeName);
        }
    }

    [Fact]
    public void ABlockBesideTheOldAndTheNewBlockIsLaidOutAgainForTheNewOne()
    {
        using (Run run = StartRun())
        {
            // Crossroads everywhere: block 22 on the left face is beside block 0 and block 5.
            foreach (BlockRoadMap map in UnityEngine.Object.FindObjectsOfType<BlockRoadMap>())
            {
                // Every road map gets a single element open in all four directions, and the
                // neighbour map is built again with Initialize so the change takes effect.
                map.roadMapElements = new[] { new RoadMapElement { nextBlocksDirections = new[] { Vector3.forward, Vector3.back, Vector3.left, Vector3.right } } };
            }
            Finder.Find<BuildNeighbourMap>().Initialize();
            RunToBlockZero(run);
            // Block 22 is laid out entering from E while the hero is on block 0, and from N again
            // after the jump to block 5.
            Assert.Equal((int)BlockSide.E, BlockWithId(22).entryPoint);
            FaceJump(run);
            Assert.Equal((int)BlockSide.N, BlockWithId(22).entryPoint);
        }
    }

    [Fact]
    public void SchemesFollowTheCycleAndTheMissionTable()
    {
        using (Run run = new Run())
        {
            // Without play, block 0 starts on an easy scheme, and StartAvailable switches it to
            // tutorial_01.
            run.Do("wait 0.1");
            Assert.Equal(SchemeDifficulty.EASY, SchemeOf(0).difficulty);
            Scenes.missionManager.StartAvailable();
            Assert.Equal("tutorial_01", BlockWithId(0).currentSchemeName);
        }
    }

    [Fact]
    public void SchemeObjectsStandOnTheRoadWithTheirLaneData()
    {
        using (Run run = StartRun())
        {
            RunToBlockZero(run);
            // The first obstacle of block 0's scheme is tied to its main road in lane 0 at
            // distance 30, and its collider sits exactly at GetPointByDistance(30, 0).
            LineObjectData barrier = SchemeOf(0).GetObstacles()[0];
            Assert.Same(BlockWithId(0).roads[0], barrier.road);
            Assert.Equal(0, barrier.line);
            Assert.Equal(30, barrier.distance);
            Assert.Equal(barrier.road.GetPointByDistance(30, 0), barrier.collider.transform.position);
        }
    }

    [Fact]
    public void CoinsArcOverTheSheepPadAndBonusSlotsFillAfterARunDistance()
    {
        using (Run run = StartRun())
        {
            // The Bonus slot is still empty at the start; the ten coins near the spawner, ordered
            // along its forward axis, rise more than 1.5 units along block 0's up by the sixth
            // coin.
            Transform spawner = SchemeOf(0).transform.Find("Coins");
            Transform bonus = SchemeOf(0).transform.Find("Bonus");
            Assert.Null(bonus.GetComponent<BonusSpawnerDelegate>().instance);
            Vector3 up = BlockWithId(0).up;
            Assert.Equal(10, FindCoins(spawner).Length);
            Assert.True(Vector3.Dot(FindCoins(spawner)[5] - FindCoins(spawner)[0], up) > 1.5f);
            // The daily challenge's parts and, this far on, the buffs take bonus slots; block 5's hard scheme has none.
            BonusScenario.Find().bonusSequences.RemoveAll(s => s is DailyTaskBonusSequence || s.name == "Buff Sequence");
            FaceJump(run);
            Assert.Equal("CoinBonus(Clone)", SchemeOf(4).transform.Find("Bonus").GetComponent<BonusSpawnerDelegate>().instance.name);
        }
    }

    static Vector3[] FindCoins(Transform spawner)
    {
        // Takes every coin within 100 units of the spawner and sorts them by distance along its
        // forward axis, so index 0 is the first coin of the arc.
        return UnityEngine.Object.FindObjectsOfType<Coin>().Select(c => c.transform.position)
            .Where(p => (p - spawner.position).magnitude < 100).OrderBy(p => Vector3.Dot(p - spawner.position, spawner.forward)).ToArray();
    }

    [Fact]
    public void TheRightLaneTakesTheBypassAndTheLanesCloseNearTheEdge()
    {
        using (Run run = StartRun())
        {
            // On block 0 a swipe right takes the bypass within 2 s; a swipe left there keeps lane
            // 2, and the hero is back on the main road within 4 s. There a swipe left takes lane
            // 1, and past 101 units a further swipe left leaves him in lane 1 because the lanes
            // close near the edge.
            RunToBlockZero(run);
            run.Do("swipe right");
            WaitUntil(run, () => hero.road.name == "Bypass", 2);
            run.Do("swipe left", "wait 0.3");
            Assert.Equal(2, hero.movement.line);
            WaitUntil(run, () => hero.road.name == "Road", 4);
            run.Do("swipe left");
            WaitUntil(run, () => hero.movement.absoluteDistance > 101);
            run.Do("swipe left", "wait 0.3");
            Assert.Equal(1, hero.movement.line);
        }
    }

    [Fact]
    public void APadShiftsTheHeroOutOfTheLeftLane()
    {
        using (Run run = StartRun())
        {
            int shifts = 0;
            // The listener counts LineShifter.ON_SHIFT events; in lane 0 on block 0, the pad past
            // 35 units must move the hero to lane 1 with exactly one shift and leave him alive.
            EventDispatcher.RegisterEvent(LineShifter.ON_SHIFT, new object(), o => shifts++);
            RunToBlockZero(run);
            run.Do("swipe left", "wait 0.3");
            Assert.Equal(0, hero.movement.line);
            WaitUntil(run, () => hero.movement.absoluteDistance > 35);
            Assert.Equal(1, hero.movement.line);
            Assert.Equal(1, shifts);
            Assert.True(hero.alive);
        }
    }

    [Fact]
    public void ARunStartsAfterTheIdleCountdown()
    {
        using (Run run = StartRun())
        {
            int started = 0;
            EventDispatcher.RegisterEvent("OnStartRun", new object(), o => started++);
            Assert.Equal("Idle", Scenes.heroStates.activeState.name);
            // Distance is held during the idle countdown: after 0.5 s there is no OnStartRun and
            // no movement, and after another 0.8 s the Run state is active, OnStartRun has fired
            // and more than 13 units are covered.
            float distance = hero.movement.absoluteDistance;
            run.Do("wait 0.5");
            Assert.Equal(0, started);
            Assert.Equal(distance, hero.movement.absoluteDistance);
            run.Do("wait 0.8");
            Assert.Equal("Run", Scenes.heroStates.activeState.name);
            Assert.True(started > 0);
            Assert.True(hero.movement.absoluteDistance > 13);
        }
    }

    [Fact]
    public void TheHeroRunsOnFromBlockToBlockFasterAndFaster()
    {
        using (Run run = StartRun())
        {
            run.Do("wait 2");
            // The speed after 2 s on block 1 is kept to compare with the speed 6 s later on block
            // 0, which must be higher.
            float speed = hero.movementState.speed;
            Assert.Contains("hero: block 1 (WorldBlock[Top]), road Road, lane 1", run.Do("screen"));
            string screen = run.Do("wait 6", "screen");
            Assert.Contains("hero: block 0 (WorldBlock[Top]), road Road, lane 1", screen);
            Assert.True(hero.movementState.speed > speed);
        }
    }

    [Fact]
    public void SwipeLeftMovesTheHeroOneLane()
    {
        using (Run run = StartRun())
        {
            // After the lane change settles, the offset is 0 and the hero stands exactly on the
            // road point for his distance in lane 0.
            run.Do("wait 2", "swipe left", "wait 0.5");
            Assert.Equal(0, hero.movement.line);
            Assert.Equal(0, hero.movementState.currentOffset);
            Assert.Equal(hero.road.GetPointByDistance(hero.movement.distance, 0), hero.position);
        }
    }

    [Fact]
    public void SwipeUpJumpsAndTheHeroFallsBackOnTheRoad()
    {
        using (Run run = StartRun())
        {
            // At 0.4 s the jumping view is at height 2; at 1 s the state is Fall, and at 1.5 s Run
            // is back with height 0.
            run.Do("wait 2", "swipe up", "wait 0.4");
            Assert.Equal("Jump", Scenes.heroStates.activeState.name);
            Assert.Equal(2, hero.view.localPosition.y, 2);
            run.Do("wait 0.6");
            Assert.Equal("Fall", Scenes.heroStates.activeState.name);
            run.Do("wait 0.5");
            Assert.Equal("Run", Scenes.heroStates.activeState.name);
            Assert.Equal(0, hero.view.localPosition.y);
        }
    }

    [Fact]
    public void SwipeDownRollsWithALowCollider()
    {
        using (Run run = StartRun())
        {
            // The roll lowers the lane data's height to 0.2 and the box collider's y size to 0.6,
            // and the height is back at 1 once Run returns after a second.
            run.Do("wait 2", "swipe down", "wait 0.2");
            Assert.Equal("Roll", Scenes.heroStates.activeState.name);
            Assert.Equal(0.2f, hero.lineCollider.lineObjectData.height);
            Assert.Equal(0.6f, hero.GetComponent<BoxCollider>().size.y, 3);
            run.Do("wait 1");
            Assert.Equal("Run", Scenes.heroStates.activeState.name);
            Assert.Equal(1, hero.lineCollider.lineObjectData.height);
        }
    }

    [Fact]
    public void AJumpNearTheEdgeFliesToTheNextFaceInSlowMotion()
    {
        using (Run run = StartRun())
        {
            // After the face jump the hero is on block 5, alive, and the slow motion is over with
            // the time scale back at 1.
            FaceJump(run);
            Assert.Equal(5, HeroBlock());
            Assert.Equal(1, Time.timeScale);
            Assert.True(hero.alive);
        }
    }

    [Fact]
    public void RunningOverTheEdgeWithoutAJumpKills()
    {
        using (Run run = StartRun())
        {
            WaitUntil(run, () => !hero.alive);
            Assert.Equal(0, HeroBlock());
            Assert.Equal((int)HeroDeathState.Types.FallFromEdge, HeroDeathState.type);
            Assert.Equal("Death", Scenes.heroStates.activeState.name);
            // The slow motion ends with the death: revived at the edge, the hero runs on at full time.
            Scenes.cloverKeeper.count = 1;
            WaitUntil(run, () => UIStatesController.Find().currentState.name == "GameOver");
            run.Do("wait 0.5", "tap SaveMe", "wait 1");
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void TheRampAndTheSheepPadLaunchScriptedJumps()
    {
        using (Run run = StartRun())
        {
            // Counts SheepJumper.ON_SHEEPJUMP events; the ramp jump must lift the view above 3
            // within 1 s, then the sheep jump above 3.5, with the event fired once.
            int sheep = 0;
            EventDispatcher.RegisterEvent(SheepJumper.ON_SHEEPJUMP, new object(), o => sheep++);
            WaitUntil(run, () => Scenes.heroStates.activeState.name == "RampJump");
            WaitUntil(run, () => hero.view.localPosition.y > 3, 1);
            WaitUntil(run, () => Scenes.heroStates.activeState.name == "SheepJump", 5);
            WaitUntil(run, () => hero.view.localPosition.y > 3.5f, 1);
            Assert.Equal(1, sheep);
        }
    }

    [Fact]
    public void HoldingSpeedsUpAndADoubleTapBrakes()
    {
        using (Run run = StartRun())
        {
            // Holding for a second adds more than 0.5 to the extra speed and to the hero's speed
            // and gives a bonus multiplier above 0; a double tap then takes the extra speed back
            // to 0 within 1.6 s.
            run.Do("wait 2");
            float speed = hero.movementState.speed;
            run.Do("hold 1", "wait 0.5");
            Assert.True(SpeedCurve.additionalSpeed > 0.5f);
            Assert.True(hero.movementState.speed > speed + 0.5f);
            Assert.True(PlayerStatistics.bonusMul > 0);
            run.Do("doubletap", "wait 1.6");
            Assert.Equal(0, SpeedCurve.additionalSpeed);
        }
    }

    [Fact]
    public void TheCameraFollowsTheHerosLaneAndHeight()
    {
        using (Run run = StartRun())
        {
            // With the hero in lane 0 the camera rig sits 0.25 along his right; 0.4 s into a jump
            // it is 1 along his up, and it faces his forward.
            run.Do("wait 2", "swipe left", "wait 0.5");
            Transform rig = Scenes.cameraFollow.transform;
            Assert.Equal(0.25f, Vector3.Dot(rig.position - hero.position, hero.right), 3);
            run.Do("swipe up", "wait 0.4");
            Assert.Equal(1, Vector3.Dot(rig.position - hero.position, hero.up), 2);
            Assert.Equal(hero.forward, rig.forward);
        }
    }

    [Fact]
    public void OnAHighRoofTheViewPointRisesOnceWithTheHero()
    {
        using (Run run = StartRun())
        {
            RunToBlockZero(run);
            // The box made a long roof in the middle lane, where the sheep pad's jump comes down.
            LineObjectData roof = SchemeOf(0).GetObstacles().Single(o => o.collider.transform.parent.name.StartsWith("Box"));
            roof.line = 1;
            roof.distance = 85;
            roof.length = 30;
            roof.height = 1.5f;
            roof.runnable = true;
            WaitUntil(run, () => hero.movement.absoluteDistance > 95);
            Assert.Equal(1.5f, hero.view.localPosition.y);
            Assert.Equal(4.5f, UnityEngine.Object.FindObjectsOfType<NormalState>()[0].viewPoint.localPosition.y, 2);
        }
    }

    [Fact]
    public void TheAnimatorAndSoundsFollowTheState()
    {
        using (Run run = StartRun())
        {
            // The Run parameter is on after 2 s, a swipe up switches the animator to JumpUp at
            // once, and the Jump sound is playing its Jump clip.
            Animator animator = hero.view.GetComponent<Animator>();
            run.Do("wait 2");
            Assert.Equal(true, animator.GetParameter("Run"));
            run.Do("swipe up");
            Assert.Equal("JumpUp", animator.currentState);
            AudioSource jump = hero.transform.Find("Sounds/Jump").GetComponent<AudioSource>();
            Assert.True(jump.isPlaying);
            Assert.Equal("Jump", jump.clip.name);
        }
    }

    [Fact]
    public void DistanceAndCoinsAreCountedAndKeptWhenTheRunEnds()
    {
        using (Run run = StartRun())
        {
            // Total coins are zeroed so they can be compared with the run's count. At death at
            // least five coins and more than 2000 distance are counted and the screen shows the
            // coin count; Dead then moves the coins into the total and clears the run's count.
            PlayerData.coinsTotal = 0;
            WaitUntil(run, () => !hero.alive);
            PlayerStatistics statistics = Scenes.statistics;
            int coins = statistics.coinsInRun;
            Assert.True(coins >= 5);
            Assert.Contains("coins " + coins, run.Do("screen"));
            Assert.True(statistics.distanceInRun > 10 * 200);
            hero.Dead();
            Assert.Equal(coins, PlayerData.coinsTotal);
            Assert.Equal(0, statistics.coinsInRun);
        }
    }

    [Fact]
    public void AJumpThenARollMakeACombo()
    {
        using (Run run = StartRun())
        {
            // The combo score reads 10 after a jump, 30 once a roll follows, and 130 after a
            // further jump and roll.
            Assert.Contains("gui label: Combo score: 10", run.Do("wait 2", "swipe up", "wait 1.5", "screen"));
            Assert.Contains("gui label: Combo score: 30", run.Do("swipe down", "wait 0.2", "screen"));
            Assert.Contains("gui label: Combo score: 130", run.Do("wait 0.6", "swipe up", "wait 1", "swipe down", "wait 0.3", "screen"));
        }
    }
}
