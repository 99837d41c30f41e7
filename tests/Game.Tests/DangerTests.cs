/*
 * Drives obstacles, damage, death and revival, pickups and buffs through scene 1 with swipes, taps
 * and waits, then checks hero state, counts and UI states. Most tests start from
 * WorldTests.StartRun. StartRunOn also seeds the random generator and crosses the face jump, so
 * block 5 carries a known scheme. OnBlockZero and OnHardBlock turn a distance on block 0 or block
 * 5 into a wait condition. WaitUntil advances the game in 0.05 s steps and fails the test if the
 * condition never holds. StartRunWith goes through the first-start dialogs instead, so a test can
 * set item counts or shop before Play.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Obstacles, damage, death and revival, pickups and buffs through the Player's scene 1.
/// </summary>
public class DangerTests
{
    internal static Hero hero
    {
        // Each use looks the hero up again.
        get { return Hero.Find(); }
    }

    internal static Block BlockWithId(int id)
    {
        // Looks a block up by its world id in the world editor.
        return WorldEditor.Find().GetBlockWithWorldID(id);
    }

    static bool OnBlockZero(float distance)
    {
        // Requires both the block and the distance, so the same distance on another block does not
        // count.
        return hero.movementState.block == BlockWithId(0) && hero.movement.absoluteDistance > distance;
    }

    internal static void WaitUntil(Run run, Func<bool> done, float seconds = 15)
    {
        // With the default 15 s, this is up to 300 steps of 0.05 s.
        for (float time = 0; time < seconds && !done(); time += 0.05f)
        {
            run.Do("wait 0.05");
        }
        Assert.True(done());
    }

    // Block 5, past the face jump, is the run's first hard block: the seed set at the start makes
    // the game's pick among the hard schemes the named one.
    internal static Run StartRunOn(string scheme)
    {
        Run run = WorldTests.StartRun();
        // The seed is the scheme's index: 0, 1 or 2. An unknown name gives -1, and the assert
        // below then fails.
        UnityEngine.Random.seed = Array.IndexOf(new[] { "pickups_01", "movers_01", "dangers_01" }, scheme);
        // The seed must be set before crossing the face jump, where block 5's scheme is chosen.
        MissionTests.FaceJump(run);
        Assert.Equal(scheme, BlockWithId(5).currentSchemeName);
        return run;
    }

    internal static bool OnHardBlock(float distance)
    {
        return hero.movementState.block == BlockWithId(5) && hero.movement.absoluteDistance > distance;
    }

    static GameObject Spawned(string name)
    {
        // Finds the named spawner in block 5's current scheme.
        Transform spawner = BlockWithId(5).GetComponentInChildren<SchemeManager>().currentScheme.transform.Find(name);
        // The test gets the object the spawner created, not the spawner itself.
        return spawner.GetComponent<ObjectSpawnerDelegate>().instance.gameObject;
    }

    // Past the first start's dialogs; the play button starts the run once the counts are set.
    static Run StartRunWith(Action<Run> counts)
    {
        Run run = new Run();
        // Answers both first-start notification dialogs so the main menu takes taps.
        run.Do("wait 0.5", "tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5");
        // Counts and purchases are set before Play so the run starts with them.
        counts(run);
        run.Do("tap Play");
        return run;
    }

    // Into the left lane's barrier on the easy block, past the pad that shifts to the middle.
    internal static void RunIntoTheBarrier(Run run)
    {
        // At 21.5 on block 0 the swipe left goes past the pad into the barrier.
        WaitUntil(run, () => OnBlockZero(21.5f));
        run.Do("swipe left");
        // Up to 2 s for the hit to kill.
        WaitUntil(run, () => !hero.alive, 2);
    }

    [Fact]
    public void RunningIntoALaneObstacleKillsAndSwipingAroundItDoesNot()
    {
        using (Run run = WorldTests.StartRun())
        {
            GameObject hit = null;
            // Keeps the last thing that hit the hero.
            hero.onHitEx += (h, sender, type) => hit = sender;
            // Trace: left at 21.5, back right at 25, alive past 32. The final swipe left then
            // meets the arch.
            WaitUntil(run, () => OnBlockZero(21.5f));
            run.Do("swipe left");
            WaitUntil(run, () => hero.movement.absoluteDistance > 25, 1);
            run.Do("swipe right");
            WaitUntil(run, () => hero.movement.absoluteDistance > 32, 1);
            Assert.True(hero.alive);
            run.Do("swipe left");
            WaitUntil(run, () => !hero.alive, 4);
            Assert.Equal((int)HeroDeathState.Types.TouchObstacle, HeroDeathState.type);
            Assert.Equal("Arch(Clone)", hit.name);
            // The hero's state machine is in Death.
            Assert.Equal("Death", Scenes.heroStates.activeState.name);
        }
    }

    [Fact]
    public void ABodyTouchAndANearMissSetOffTheSameHit()
    {
        using (Run run = StartRunOn("dangers_01"))
        {
            // Invincible, so both hits are only recorded.
            hero.damageCtrl.isInvinsible = true;
            string hits = "";
            hero.onHitEx += (h, sender, type) => hits += sender.name + " ";
            WaitUntil(run, () => OnHardBlock(7));
            // At 7 on block 5 the plank's creak is already playing.
            Assert.True(BlockWithId(5).transform.Find("Plank/Creak").GetComponent<AudioSource>().isPlaying);
            WaitUntil(run, () => OnHardBlock(37));
            // By 37 the log has touched the hero's body.
            Assert.Equal("Log(Clone) ", hits);
            run.Do("swipe right");
            WaitUntil(run, () => OnHardBlock(50), 3);
            // The swipe right only passes near the mine, yet it adds the same kind of hit.
            Assert.Equal("Log(Clone) Mine(Clone) ", hits);
            // Neither hit cost hp.
            Assert.Equal(1, hero.hp);
        }
    }

    [Fact]
    public void ASideHitPushesBackALaneAndHealsAfterThreeSeconds()
    {
        using (Run run = WorldTests.StartRun())
        {
            // The swipe left at 26.7 on block 0 strikes an obstacle from the side.
            WaitUntil(run, () => OnBlockZero(26.7f));
            run.Do("swipe left", "wait 0.3");
            Assert.True(hero.alive);
            Assert.Equal(0.5f, hero.hp);
            // The side hit halves hp and pushes the hero back to lane 1.
            Assert.Equal(1, hero.movement.line);
            run.Do("wait 2.5");
            // Still 0.5 after 2.8 s.
            Assert.Equal(0.5f, hero.hp);
            run.Do("wait 0.6");
            // Back to 1 after 3.4 s in all.
            Assert.Equal(1, hero.hp);
        }
    }

    [Fact]
    public void WaterDrownsAndGameOverComesTwoSecondsLater()
    {
        using (Run run = StartRunOn("dangers_01"))
        {
            WaitUntil(run, () => OnHardBlock(20));
            // At 20 on block 5 the swipe left leads into water.
            run.Do("swipe left");
            WaitUntil(run, () => !hero.alive, 2);
            Assert.Equal((int)HeroDeathState.Types.FallToWater, HeroDeathState.type);
            Assert.True(hero.transform.Find("Splash").gameObject.activeSelf);
            run.Do("wait 1.9");
            Assert.Equal("HUD", UIStatesController.Find().currentState.name);
            run.Do("wait 0.2");
            // Game over follows about 2 s after death: HUD at 1.9 s, GameOver at 2.1 s.
            Assert.Equal("GameOver", UIStatesController.Find().currentState.name);
            // A revive from the water puts the hero back over backTime, the idle adding nothing.
            Scenes.cloverKeeper.count = 1;
            float distance = hero.movementState.distance;
            run.Do("tap SaveMe", "wait 0.5");
            Assert.Equal("Idle", Scenes.heroStates.activeState.name);
            // The idle before running adds no distance.
            Assert.InRange(hero.movementState.distance, distance - hero.backDistance, distance - hero.backDistance / 2);
        }
    }

    [Fact]
    public void CloversReviveAtARisingPriceAndTheCloverDialogOpensWhenShort()
    {
        using (Run run = WorldTests.StartRun())
        {
            Scenes.cloverKeeper.count = 1;
            RunIntoTheBarrier(run);
            // The save-me screen after 2.1 s shows a price of 1 and 1 clover held.
            string screen = run.Do("wait 2.1", "screen");
            Assert.Contains("text CloverPrice: 1", screen);
            Assert.Contains("text CloversHeld: 1", screen);
            run.Do("tap SaveMe");
            // The revive is reported inside a started flow.
            Assert.DoesNotContain("not in a started flow", run.Log);
            Assert.True(hero.alive);
            Assert.Equal("InGame", UIStatesController.Find().currentState.name);
            Assert.Equal(0, Scenes.cloverKeeper.count);
            // The revive used the only clover and raised the next price to 2.
            Assert.Equal(2, Scenes.saveMe.countNeed);
            WaitUntil(run, () => !hero.alive, 8);
            // With 0 clovers and a price of 2, SaveMe leaves the hero dead and opens the clover
            // dialog.
            run.Do("wait 2.1", "tap SaveMe");
            Assert.False(hero.alive);
            Assert.Equal("CloverDialog", UIStatesController.Find().LastActive);
        }
    }

    [Fact]
    public void GivingUpKeepsTheCoinsSpendsALifeAndResetsThePrice()
    {
        using (Run run = WorldTests.StartRun())
        {
            PlayerData.coinsTotal = 0;
            // Two earlier deaths make the price higher than 1, so the reset below shows.
            Scenes.saveMe.deathCount = 2;
            RunIntoTheBarrier(run);
            int coins = Scenes.statistics.coinsInRun;
            run.Do("wait 2.1", "tap GiveUp");
            Assert.Equal("MissionFailed", UIStatesController.Find().currentState.name);
            // Giving up keeps the run's coins in the total.
            Assert.Equal(coins, PlayerData.coinsTotal);
            Assert.Equal(4, Scenes.lives.lives);
            // The price ladder goes back to 1.
            Assert.Equal(1, Scenes.saveMe.countNeed);
            // Backing out from the failed mission reaches the cube selection without exceptions.
            Assert.Contains("state CubeSelect", run.Do("wait 0.5", "back", "tap SelectBack", "screen"));
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void ARunnerComesAtTheHeroAndASliderCrossesTheLanes()
    {
        using (Run run = StartRunOn("movers_01"))
        {
            GameObject runner = Spawned("Runner"), slider = Spawned("Slider"), hit = null;
            hero.onHitEx += (h, sender, type) => hit = sender;
            Vector3 start = runner.transform.position;
            // The swipe right at 24 on block 5 moves the hero out of the runner's way.
            WaitUntil(run, () => OnHardBlock(24));
            run.Do("swipe right");
            WaitUntil(run, () => OnHardBlock(45), 2);
            Assert.True(hero.alive);
            // The runner has moved more than 10 units toward the hero.
            Assert.True(Vector3.Distance(start, runner.transform.position) > 10);
            Vector3 lane = hero.road.GetPointByDistance(80, 1);
            // The slider is more than 4 units to the left of lane 1 at distance 80.
            Assert.True(Vector3.Dot(slider.transform.position - lane, hero.right) < -4);
            run.Do("swipe left");
            WaitUntil(run, () => !hero.alive, 3);
            Assert.Equal("Slider(Clone)", hit.name);
            // The hero died in lane 1, so the swipe left was stopped by the slider.
            Assert.Equal(1, hero.movement.line);
        }
    }

    [Fact]
    public void CoinsAreTakenWithinHalfAUnitOnly()
    {
        using (Run run = StartRunOn("pickups_01"))
        {
            // From 58 on block 5 the swipe left crosses the coin line up to 80.
            WaitUntil(run, () => OnHardBlock(58));
            int coins = Scenes.statistics.coinsInRun;
            run.Do("swipe left");
            WaitUntil(run, () => OnHardBlock(80), 2);
            // Five coins were taken, each counted times the multiplier.
            Assert.Equal(coins + 5 * PlayerStatistics.coinMultiplier, Scenes.statistics.coinsInRun);
            Vector3 right = hero.road.GetPointByDistance(73, 2);
            // The right lane, at distance 73 on lane 2, still holds its five coins, so nothing
            // beyond half a unit was taken.
            Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<Coin>().Count(c => (c.transform.position - right).magnitude < 4 && Mathf.Abs(Vector3.Dot(c.transform.position - right, hero.right)) < 0.1f));
        }
    }

    [Fact]
    public void AMultiplierBuffRunsOnTheHudBarThenCoolsDown()
    {
        // 500 coins buy the multiplier and leave 0.
        using (Run run = StartRunWith(r => { PlayerData.coinsTotal = 500; r.Do("tap ShopButton", "wait 0.2", "tap Buy Multiplier", "wait 0.2", "tap ShopBack", "wait 0.5"); }))
        {
            Assert.Equal(0, PlayerData.coinsTotal);
            run.Do("wait 1.5", "tap FiveMul");
            MultiplierCoinsBuff five = (MultiplierCoinsBuff)Scenes.multiplierItem.itemToUse;
            Assert.True(five.isApplied);
            Assert.Equal(5, PlayerStatistics.coinMultiplier);
            Assert.Equal(0, Scenes.multiplierItem.count);
            BonusBar bar = BonusBarController.Find().bars[0];
            Assert.True(bar.view.show);
            run.Do("wait " + five.duration / 2);
            // Halfway through its duration the bar shows 0.5, to one decimal.
            Assert.Equal(0.5f, bar.progressBar.progress, 1);
            run.Do("wait " + (five.duration / 2 + 0.1f));
            Assert.True(five.isOnCooldown);
            Assert.Equal(1, PlayerStatistics.coinMultiplier);
            // Past the duration, the bar shows the cooldown instead of the progress.
            Assert.False(bar.progressBar.gameObject.activeSelf);
            Assert.True(bar.cooldown.gameObject.activeSelf);
            run.Do("wait " + five.cooldown);
            Assert.False(five.isOnCooldown);
            // Once the cooldown has passed, the bar hides.
            Assert.False(bar.view.show);
        }
    }

    [Fact]
    public void TheMagnetTakesCoinsFromTheSideLanes()
    {
        using (Run run = StartRunOn("pickups_01"))
        {
            // Between 62 and 82 on block 5 the magnet picks up ten coins from the side lanes.
            WaitUntil(run, () => OnHardBlock(62));
            int coins = Scenes.statistics.coinsInRun;
            WaitUntil(run, () => OnHardBlock(82), 2);
            Assert.True(CoinPhysicSolver.magnet);
            Assert.Equal(coins + 10 * PlayerStatistics.coinMultiplier, Scenes.statistics.coinsInRun);
        }
    }

    [Fact]
    public void AShieldTakesOneHitAndClearsTheObstacle()
    {
        using (Run run = StartRunOn("pickups_01"))
        {
            GameObject barrier = Spawned("Barrier");
            // The shield has been picked by 100 on block 5.
            WaitUntil(run, () => OnHardBlock(100));
            Assert.True(hero.shielded);
            WaitUntil(run, () => OnHardBlock(115), 2);
            Assert.True(hero.alive);
            Assert.False(hero.shielded);
            // Passing the barrier by 115 uses up the shield and deactivates the barrier.
            Assert.False(barrier.activeSelf);
            // The shield is gone: a later death is no hit with a shield.
            int shieldHits = 0;
            Shield.onHitWithShield += s => shieldHits++;
            hero.DealDamage((int)HeroDeathState.Types.FallFromEdge, 100);
            Assert.Equal(0, shieldHits);
        }
    }

    [Fact]
    public void ABoostRunsFasterFromTheHudButtonOrADoubleTap()
    {
        using (Run run = StartRunWith(r => Scenes.boostItem.count = 2))
        {
            BoostBuff boost = (BoostBuff)Scenes.boostItem.itemToUse;
            // The HUD button uses one of the two boosts; the boost also shields the hero.
            run.Do("wait 1.5", "tap HudBoost", "wait 0.1");
            Assert.True(boost.isApplied);
            Assert.True(hero.shielded);
            Assert.Equal(1, Scenes.boostItem.count);
            // After duration plus cooldown, the boost and its shield have ended.
            run.Do("wait " + (boost.duration + boost.cooldown));
            Assert.False(boost.isApplied || boost.isOnCooldown || hero.shielded);
            float speed = hero.movementState.speed;
            // The double tap uses the second boost.
            run.Do("doubletap", "wait 1.5");
            Assert.True(boost.isApplied);
            Assert.Equal(0, Scenes.boostItem.count);
            // Speed rose by the boost's extra speed, within 1.
            Assert.True(hero.movementState.speed > speed + boost.additionalSpeed - 1);
        }
    }

    [Fact]
    public void PickupsDoubleCoinsAndDistanceAndSpeedUp()
    {
        using (Run run = StartRunOn("pickups_01"))
        {
            WaitUntil(run, () => OnHardBlock(20));
            Buff five = Scenes.multiplierItem.itemToUse;
            // At 20 on block 5 the five-times multiplier is applied before the 2x pickup.
            five.Apply(hero);
            WaitUntil(run, () => OnHardBlock(37));
            // 10 is the multiplier's 5 times the picked doubling.
            Assert.Equal(10, PlayerStatistics.coinMultiplier);
            Assert.Equal(2, PlayerStatistics.distanceMultiplier);
            Assert.Equal(10, SpeedCurve.growScale);
            run.Do("swipe up", "wait 2");
            // A jump does not change the speed-up.
            Assert.Equal(10, SpeedCurve.growScale);
            WaitUntil(run, () => five.isOnCooldown);
            // When the five-times buff ends, the picked doubling remains: 2.
            Assert.Equal(2, PlayerStatistics.coinMultiplier);
        }
    }

    [Fact]
    public void CurrencyPickupsAddACloverALifeAMagicBoxAndACoin()
    {
        using (Run run = StartRunOn("pickups_01"))
        {
            // Lives start at 3 so the picked life shows.
            Scenes.lives.lives = 3;
            int boxes = PlayerData.magicBoxesCount;
            int coins = PlayerData.coinsTotal;
            WaitUntil(run, () => OnHardBlock(60));
            Assert.Equal(1, Scenes.cloverKeeper.count);
            Assert.Equal(4, Scenes.lives.lives);
            Assert.Equal(boxes + 1, PlayerData.magicBoxesCount);
            // The pickups add one clover, one life, one magic box and one coin.
            Assert.Equal(coins + 1, PlayerData.coinsTotal);
        }
    }
}
