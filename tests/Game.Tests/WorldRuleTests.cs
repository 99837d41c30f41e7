/*
 * Checks the lower-level rules with small setups and scripted runs. ComplexNURBS curves built from
 * bare point arrays test arc-length lookup, projection and control-point cleanup without a running
 * scene. The other tests start a scene through Run, WorldTests.StartRun or MissionTests and step
 * it with waits until a polled condition holds, then check lane requests against the static mask,
 * state takeovers, pausing and the level's scripted pads, ramps and triggers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the run rests on: the road spline, the lane mask, state priorities.
/// </summary>
public class WorldRuleTests
{
    /// <summary>
    /// Builds a curve on a new GameObject straight from a point array, with no control-point
    /// transforms.
    /// </summary>
    static ComplexNURBS Curve(params Vector3[] points)
    {
        ComplexNURBS curve = new GameObject("curve").AddComponent<ComplexNURBS>();
        curve.points = points;
        return curve;
    }

    [Fact]
    public void TheSplineIsWalkedByArcLengthNotByParameter()
    {
        // The points at z 0, 1, 2 and 12 are unevenly spaced, so distance 6 landing at z 6 shows
        // that lookups follow arc length (12 in all), not the point index; the straight line keeps
        // forward as its rotation, and a negative distance is held at the start.
        ComplexNURBS line = Curve(Vector3.zero, new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 12));
        Assert.Equal(12, line.length, 3);
        Assert.Equal(6, line.GetPointByDistance(6).z, 2);
        Assert.Equal(Vector3.forward, line.GetRotationByDistance(3) * Vector3.forward);
        Assert.Equal(0, line.GetPointByDistance(-5).z);
        // A quadratic arc whose length and partial length are known in closed form.
        ComplexNURBS arc = Curve(Vector3.zero, new Vector3(0, 0, 10), new Vector3(10, 0, 10));
        Assert.Equal(16.2323f, arc.length, 2);
        Vector3 point = arc.GetPointByDistance(5.2140f);
        Assert.Equal(0.9f, point.x, 2);
        Assert.Equal(5.1f, point.z, 2);
    }

    [Fact]
    public void APointIsProjectedOnTheSplineAndPreciselyCloserThanTheSampledGuess()
    {
        ComplexNURBS arc = Curve(Vector3.zero, new Vector3(0, 0, 10), new Vector3(10, 0, 10));
        // The test point sits 0.5 to the right of the curve at distance 7.3; the precise
        // projection must recover 7.3 to two decimals, the fast one only to the nearest whole
        // unit, because xUnit rounds both values to the given precision.
        Vector3 onCurve = arc.GetPointByDistance(7.3f);
        Vector3 beside = onCurve + arc.GetRotationByDistance(7.3f) * Vector3.right * 0.5f;
        Assert.Equal(7.3f, arc.PreciseProjectPointOnSegment(beside), 2);
        Assert.Equal(7.3f, arc.FastProjectPointOnSegment(beside), 0);
        // A point past the curve's end projects to the full length, and on the straight line the
        // fast projection ignores the x and y offsets and returns the point's z of 7.
        Assert.Equal(arc.length, arc.PreciseProjectPointOnSegment(new Vector3(20, 0, 10)), 3);
        ComplexNURBS line = Curve(Vector3.zero, new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 12));
        Assert.Equal(7, line.FastProjectPointOnSegment(new Vector3(3, 5, 7)), 3);
    }

    [Fact]
    public void CleaningTheControlPointsKeepsTheCurve()
    {
        using (Run run = new Run())
        {
            ComplexNURBS curve = new GameObject("road").AddComponent<ComplexNURBS>();
            // The curve's transform sits at x 5 and its two child control points run from z 0 to z
            // 8 at that x, so the length is 8. After cleaning, the children are gone and distance
            // 4 reads (0,0,4): the points are kept relative to the curve's transform, without the
            // x 5 offset.
            curve.transform.position = new Vector3(5, 0, 0);
            Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
            a.position = new Vector3(5, 0, 0);
            b.position = new Vector3(5, 0, 8);
            a.parent = b.parent = curve.transform;
            curve.controlPoints = new[] { a, b };
            Assert.Equal(8, curve.length, 3);
            curve.CleanControlPoints();
            Assert.Equal(0, curve.transform.childCount);
            Assert.True(curve.GetPointByDistance(4) == new Vector3(0, 0, 4));
        }
    }

    [Fact]
    public void TheLaneMaskRejectsClosedLanesCountedFromTheRoadsOwnSide()
    {
        using (Run run = new Run())
        {
            // The lane mask is static and is set on the live hero after a short wait. With mask 1
            // the same request lands differently by direction: a request for 2 gives 1 while
            // direction is positive, while with direction -1 requests for 2 and for 0 both leave
            // the hero on 2. Lanes -1 and 3 are rejected outright.
            run.Do("wait 0.1");
            Movement movement = Hero.Find().movement;
            LineMaskedMovementHelper.mask = 1;
            movement.line = 2;
            Assert.Equal(1, movement.line);
            movement.direction = -1;
            movement.line = 2;
            Assert.Equal(2, movement.line);
            movement.line = 0;
            Assert.Equal(2, movement.line);
            Assert.False(LineMaskedMovementHelper.IsLineValid(-1));
            Assert.False(LineMaskedMovementHelper.IsLineValid(3));
        }
    }

    [Fact]
    public void AStateOfLowerPriorityWaitsAndOneOfEqualOrHigherPriorityTakesOver()
    {
        using (Run run = WorldTests.StartRun())
        {
            Hero hero = Hero.Find();
            // A swipe down 0.3 s into a jump does not cut it short: it waits as FallBeforeRoll and
            // becomes Roll 0.6 s later.
            run.Do("wait 2", "swipe up", "wait 0.3", "swipe down");
            Assert.Equal("FallBeforeRoll", Scenes.heroStates.activeState.name);
            run.Do("wait 0.6");
            Assert.Equal("Roll", Scenes.heroStates.activeState.name);
            UnityEngine.Random.seed = 0; // the game then picks the pickups for block 5, whose middle lane is clear where the roll ends
            HeroFaceJumpState faceJump = Scenes.heroStates.GetComponentInChildren<HeroFaceJumpState>();
            // Steps 0.05 s at a time until the hero is on block 0's main road within 4 units of
            // the edge, where a jump crosses to the next face.
            while (hero.movement.road != WorldEditor.Find().GetBlockWithWorldID(0).roads[0] || faceJump.distanceFromEdge > 4)
            {
                run.Do("wait 0.05");
            }
            // A jump during the roll there gives FaceJump, which takes over from the roll; once
            // the face jump ends the roll is back, and damage then switches to Death.
            run.Do("swipe up", "swipe down");
            Assert.Equal("FaceJump", Scenes.heroStates.activeState.name);
            while (Scenes.heroStates.activeState == faceJump)
            {
                run.Do("wait 0.05");
            }
            Assert.Equal("Roll", Scenes.heroStates.activeState.name);
            hero.DealDamage(0, 1);
            Assert.Equal("Death", Scenes.heroStates.activeState.name);
        }
    }

    [Fact]
    public void PausingTheAppFreezesTheHerosAnimator()
    {
        using (Run run = WorldTests.StartRun())
        {
            // The animator is fetched before the pause so the same component is checked off while
            // paused and on again after resume.
            Animator animator = Scenes.hero.view.GetComponent<Animator>();
            run.Do("wait 1", "pause");
            Assert.False(animator.enabled);
            run.Do("resume");
            Assert.True(animator.enabled);
        }
    }

    [Fact]
    public void ALockZoneBeforeTheEdgeDisablesThePauseButtonUntilItGoes()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission");
            UIButton pause = HUD.Find().pauseButton;
            Assert.False(pause.disable);
            // The pause button turns disabled when the hero reaches the lock zone on block 0; a
            // tap then neither opens the pause screen nor enables the button, and deactivating the
            // trigger's GameObject enables it at once, with no wait.
            MissionTests.WaitUntil(run, () => pause.disable);
            Assert.Equal(0, MissionTests.HeroBlock());
            string screen = run.Do("tap Pause", "screen");
            Assert.Contains("button Pause (disabled)", screen);
            Assert.DoesNotContain("state PauseScreen", screen);
            UnityEngine.Object.FindObjectsOfType<PauseLockTrigger>()[0].gameObject.SetActive(false);
            Assert.False(pause.disable);
        }
    }

    [Fact]
    public void PausingInTheSlowMotionBeforeTheEdgeStopsTime()
    {
        using (Run run = WorldTests.StartRun())
        {
            // The face-jump state's timeIn compressor plays the slow motion near the edge; a pause
            // while it plays must show a time scale of 0 even two seconds later.
            TimeCompressor slow = Scenes.heroStates.GetComponentInChildren<HeroFaceJumpState>().timeIn;
            MissionTests.WaitUntil(run, () => slow.isPlaying);
            Assert.Contains("time scale 0.00", run.Do("tap Pause", "wait 2", "screen"));
        }
    }

    [Fact]
    public void APadBeforeTheClosingLanesPutsTheHeroInTheMiddleLane()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission");
            Movement movement = Hero.Find().movement;
            // Once past 60 units on block 0 a swipe right puts the hero in lane 2, and by 96 units
            // the pad has moved him to lane 1.
            MissionTests.WaitUntil(run, () => MissionTests.HeroBlock() == 0 && movement.absoluteDistance > 60);
            run.Do("swipe right");
            Assert.Equal(2, movement.line);
            MissionTests.WaitUntil(run, () => movement.absoluteDistance > 96);
            Assert.Equal(1, movement.line);
        }
    }

    [Fact]
    public void TheBonusSlotOfTheCheckpointBlockHoldsABonusFromTheMissionsStart()
    {
        using (Run run = MissionTests.Started(1))
        {
            BonusScenario.Find().bonusSequences.RemoveAll(s => s is DailyTaskBonusSequence); // the daily challenge's parts come first
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission", "wait 0.5");
            // Block 0's current scheme holds the Bonus slot, which must have a coin bonus instance
            // half a second into the mission.
            BlockScheme scheme = WorldEditor.Find().GetBlockWithWorldID(0).GetComponentInChildren<SchemeManager>().currentScheme;
            Assert.Equal("CoinBonus(Clone)", scheme.transform.Find("Bonus").GetComponent<BonusSpawnerDelegate>().instance.name);
        }
    }

    [Fact]
    public void AMissionEntryOnAFreeRunsMediumBlockStartsItsMission()
    {
        using (Run run = WorldTests.StartRun())
        {
            // The face jump carries the free run on until Mission3 is the last mission started,
            // and the hero then stands in Idle.
            MissionTests.FaceJump(run);
            MissionTests.WaitUntil(run, () => Scenes.missionManager.lastMission && Scenes.missionManager.lastMission.identifier == "Mission3");
            // A jump in the start's wait comes after it, too far from the edge, which is armed again:
            // slow motion, then the fall.
            Assert.Equal("Idle", Scenes.heroStates.activeState.name);
            run.Do("swipe up");
            MissionTests.WaitUntil(run, () => Time.timeScale < 1);
            MissionTests.WaitUntil(run, () => !Hero.Find().alive);
            // The death type is compared as an int, so the enum value is cast to match it.
            Assert.Equal((int)HeroDeathState.Types.FallFromEdge, HeroDeathState.type);
        }
    }

    [Fact]
    public void ARampCutShortByGivingUpLeavesTheNextRampWholeFromItsStart()
    {
        using (Run run = MissionTests.Started(3))
        {
            MissionTests.Brief(run, 3);
            run.Do("tap PlayMission");
            // Each round checks that the ramp jump starts with its time under 0.2 s, so the second
            // round shows that giving up in the first left the next ramp starting from its
            // beginning.
            for (int i = 0; i < 2; i++)
            {
                MissionTests.FaceJump(run);
                MissionTests.WaitUntil(run, () => Scenes.heroStates.activeState.name == "RampJump");
                Assert.True(Scenes.heroStates.activeState.GetComponent<RampCurvedJump>().time < 0.2f);
                // A jump cuts the ramp short; off the ramp the hero falls to his death and gives up.
                run.Do("wait 0.5", "swipe up", "wait 0.1", "swipe left");
                MissionTests.WaitUntil(run, () => UIStatesController.Find().currentState.name == "GameOver");
                // GiveUp and then PlayMission restart the mission for the next round.
                run.Do("tap GiveUp", "wait 1", "tap PlayMission");
            }
        }
    }

    [Fact]
    public void TheSkyIsLoadedFromTheResourcesAtTheCentre()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.5");
            // The sky is made from Resources under its clone name and must sit at the world
            // origin; the Unity object truth check also fails when Find returns null.
            GameObject sky = GameObject.Find("Sky(Clone)");
            Assert.True(sky && sky.transform.position == Vector3.zero);
        }
    }

    [Fact]
    public void APadOnTheSingleLaneMakesTheHeroBalanceForAWhile()
    {
        using (Run run = MissionTests.Started(1))
        {
            MissionTests.Brief(run, 1);
            run.Do("tap PlayMission");
            Animator animator = Scenes.hero.view.GetComponent<Animator>();
            // Balance must switch on while the hero is on block 0 and off again within 5 s of
            // polling.
            MissionTests.WaitUntil(run, () => Equals(animator.GetParameter("Balance"), true));
            Assert.Equal(0, MissionTests.HeroBlock());
            MissionTests.WaitUntil(run, () => Equals(animator.GetParameter("Balance"), false), 5);
        }
    }

    [Fact]
    public void TheHudsMarkerStaysOverTheHero()
    {
        using (Run run = WorldTests.StartRun())
        {
            run.Do("wait 2", "swipe left", "wait 0.5");
            // After a lane change has moved the hero sideways, the marker's viewport position
            // under the UI camera must match the hero's under the main camera to two decimals in x
            // and y.
            UIView marker = UnityEngine.Object.FindObjectsOfType<UIView>().First(v => v.name == "HeroMarker");
            Assert.True(marker.onScreen);
            Vector3 hero = Scenes.mainCamera.WorldToViewportPoint(Scenes.hero.view.position);
            Vector3 shown = UIManager.current.camera.WorldToViewportPoint(marker.position);
            Assert.Equal(hero.x, shown.x, 2);
            Assert.Equal(hero.y, shown.y, 2);
        }
    }
}
