/*
 * Checks the damage, revival and buff rules by calling Hero, Buff and SaveMe members directly in a
 * started run. Where movement matters, the tests wait step by step through DangerTests helpers.
 * hero is looked up again on each use through Hero.Find. Obstacle and Edge are the two death types
 * most tests deal. Runs started with DangerTests.StartRunOn fix the first hard block's scheme, so
 * a distance on block 5 meets a known object. Buff tests count Buff.ON_REMOVE events registered
 * with the run as owner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules damage, revival and buffs rest on: the shield and the edge, off-centre hits,
/// invincibility, the revive price, buff time standing still, the pot's arcs; the buff effects, the
/// mine's blast and the magic box.
/// </summary>
public class DangerRuleTests
{
    static Hero hero
    {
        // Each use calls Hero.Find again rather than keeping a reference.
        get { return Hero.Find(); }
    }

    const int Obstacle = (int)HeroDeathState.Types.TouchObstacle;
    const int Edge = (int)HeroDeathState.Types.FallFromEdge;

    [Fact]
    public void TheShieldTakesAnyHitButAFallFromTheEdge()
    {
        using (Run run = WorldTests.StartRun())
        {
            hero.shielded = true;
            // A shielded obstacle hit of 1 costs no hp and uses up the shield.
            hero.DealDamage(Obstacle, 1);
            Assert.True(hero.alive);
            Assert.Equal(1, hero.hp);
            Assert.False(hero.shielded);
            hero.shielded = true;
            // A fall from the edge kills even with a shield, and the death type is Edge.
            hero.DealDamage(Edge, 100);
            Assert.False(hero.alive);
            Assert.Equal(Edge, HeroDeathState.type);
        }
    }

    [Fact]
    public void AShieldPickedTwiceEndsOnceAndOnePickedWhileItCoolsDownGivesNone()
    {
        using (Run run = WorldTests.StartRun())
        {
            Buff shield = GameObject.Find("Buffs/Shield Buff").GetComponent<Buff>();
            int removals = 0;
            // The run is the owner of this registration.
            EventDispatcher.RegisterEvent(Buff.ON_REMOVE, run, b => removals++);
            // Invincible, so the hit at the end uses the shield without killing the hero.
            hero.damageCtrl.isInvinsible = true;
            shield.Apply(hero);
            // A second pick while the shield is applied does not add a second removal.
            shield.Apply(hero);
            DangerTests.WaitUntil(run, () => shield.isOnCooldown && !shield.isApplied);
            // A pick while the buff cools down gives no shield.
            shield.Apply(hero);
            Assert.False(hero.shielded);
            hero.DealDamage(Obstacle, 1);
            // One hit ends the shield, and the two picks gave a single removal.
            Assert.Equal(1, removals);
        }
    }

    [Fact]
    public void AHitBetweenLanesTakesHalfAndOneInALaneTakesAll()
    {
        using (Run run = WorldTests.StartRun())
        {
            hero.movementState.line = 0;
            hero.movementState.currentOffset = 0.5f;
            // Half a lane off centre the hit does half damage: 1 hp becomes 0.5.
            hero.DealDamage(Obstacle, 1);
            Assert.Equal(0.5f, hero.hp);
            Assert.True(hero.alive);
            hero.movementState.currentOffset = hero.movementState.line;
            // Centred in the lane, the same hit takes the remaining 0.5 and kills.
            hero.DealDamage(Obstacle, 1);
            Assert.False(hero.alive);
        }
    }

    [Fact]
    public void AnInvincibleHeroKeepsHisHpButTheHitIsTold()
    {
        using (Run run = WorldTests.StartRun())
        {
            int hits = 0;
            hero.onHit += h => hits++;
            hero.damageCtrl.isInvinsible = true;
            hero.DealDamage((int)HeroDeathState.Types.FallToWater, 1);
            // A hit with no sender and a negative amount still counts as a hit.
            hero.damageCtrl.DealDamage(null, null, -1);
            Assert.Equal(1, hero.hp);
            Assert.True(hero.alive);
            Assert.Equal(2, hits);
            // The water hit while invincible does not change the recorded death type.
            Assert.Equal(Obstacle, HeroDeathState.type);
        }
    }

    [Fact]
    public void EachReviveInARunCostsMoreUpToNineAndTheLadderStartsOverAfterTheRun()
    {
        using (Run run = WorldTests.StartRun())
        {
            ConsumableShopItem clovers = Scenes.cloverKeeper;
            // 32 clovers pay 1+2+4+6+9+9 = 31, leaving 1 for the refused seventh revive.
            clovers.count = 32;
            foreach (int price in new[] { 1, 2, 4, 6, 9, 9 })
            {
                hero.DealDamage(Edge, 100);
                // countNeed shows the price before it is paid.
                Assert.Equal(price, Scenes.saveMe.countNeed);
                int held = clovers.count;
                Assert.True(Scenes.saveMe.Use());
                Assert.True(hero.alive);
                Assert.Equal(held - price, clovers.count);
            }
            hero.DealDamage(Edge, 100);
            // With 1 clover and a price of 9, Use fails and takes nothing.
            Assert.False(Scenes.saveMe.Use());
            Assert.Equal(1, clovers.count);
            // Dead ends the run, and the price ladder starts again at 1.
            hero.Dead();
            Assert.Equal(1, Scenes.saveMe.countNeed);
        }
    }

    [Fact]
    public void BuffTimeStandsStillInAFaceJumpAndWhileTheHeroIsDead()
    {
        using (Run run = WorldTests.StartRun())
        {
            Buff buff = UnityEngine.Object.FindObjectsOfType<MultiplierDistanceBuff>()[0];
            HeroFaceJumpState jump = Scenes.heroStates.GetComponentsInChildren<HeroFaceJumpState>()[0];
            // Waits until the hero is on block 0, within 20 of the face-jump edge, before applying
            // the buff.
            DangerTests.WaitUntil(run, () => hero.movementState.block == DangerTests.BlockWithId(0) && jump.distanceFromEdge < 20);
            buff.Apply(hero);
            DangerTests.WaitUntil(run, () => jump.distanceFromEdge < 4, 2);
            // Swiping up near the edge starts the face jump.
            run.Do("swipe up", "wait 0.1");
            Assert.Equal("FaceJump", Scenes.heroStates.activeState.name);
            float progress = buff.progress;
            DangerTests.WaitUntil(run, () => DangerTests.OnHardBlock(5), 2);
            run.Do("swipe right");
            Assert.Equal("FaceJump", Scenes.heroStates.activeState.name);
            // The swipe does not leave the face jump, and buff progress stood still during it.
            Assert.Equal(progress, buff.progress);
            DangerTests.WaitUntil(run, () => Scenes.heroStates.activeState.name == "Run", 5);
            run.Do("wait 0.5");
            // Back in the Run state, the buff's progress runs down again.
            Assert.True(buff.progress < progress);
            progress = buff.progress;
            hero.DealDamage(Edge, 100);
            run.Do("wait 2");
            // While dead, progress stays within two decimals, and the distance multiplier is still
            // 2.
            Assert.Equal(progress, buff.progress, 2);
            Assert.Equal(2, PlayerStatistics.distanceMultiplier);
        }
    }

    [Fact]
    public void APotLobsItsBallsOverTheThreeLanes()
    {
        using (Run run = DangerTests.StartRunOn("movers_01"))
        {
            Road road = DangerTests.BlockWithId(5).roads[0];
            // The pot's place: distance 110 on block 5's road, lane 1.
            Vector3 pot = road.GetPointByDistance(110, 1);
            Vector3 right = road.GetRotationByDistance(110) * Vector3.right;
            // Waiting first for no balls, then for a new one, tracks a ball from its launch.
            DangerTests.WaitUntil(run, () => !UnityEngine.Object.FindObjectsOfType<StackingBall>().Any(), 3);
            DangerTests.WaitUntil(run, () => UnityEngine.Object.FindObjectsOfType<StackingBall>().Any(), 3);
            StackingBall ball = UnityEngine.Object.FindObjectsOfType<StackingBall>()[0];
            // Sideways offset from the pot along the road's right direction.
            float first = Vector3.Dot(ball.transform.position - pot, right), last = first;
            Color early = Color.white, late = Color.white;
            // Up to 120 steps of 0.016 s, ending early once the ball is destroyed and tests false.
            for (int i = 0; i < 120 && ball; i++)
            {
                last = Vector3.Dot(ball.transform.position - pot, right);
                late = ball.renderer.material.color;
                // The colour at the sixth step is kept as the early one.
                early = i == 5 ? late : early;
                run.Do("wait 0.016");
            }
            // The ball starts more than 1.5 to one side of the pot and ends more than 1.5 to the
            // other.
            Assert.True(first > 1.5f);
            Assert.True(last < -1.5f);
            // The ball was destroyed within the loop.
            Assert.False(ball);
            // The high arc's balls take the max colour, the low arc's the min colour.
            Assert.Equal(Color.red, early);
            Assert.Equal(Color.blue, late);
        }
    }

    [Fact]
    public void APickedBuffPlaysItsEffectAndTintsTheCoinsAndItsEndPlaysTheRemoval()
    {
        using (Run run = DangerTests.StartRunOn("pickups_01"))
        {
            GameObject pick = hero.transform.Find("Bonus Pick Effect").gameObject, removed = hero.transform.Find("Bonus Remove Effect").gameObject;
            // The coins share a material, so the offset read later shows the tint of every coin.
            Material coins = UnityEngine.Object.FindObjectsOfType<Coin>()[0].transform.Find("View").GetComponent<Renderer>().sharedMaterial;
            Assert.False(pick.activeSelf);
            // A coin multiplier of 2 means the picked buff is in effect.
            DangerTests.WaitUntil(run, () => PlayerStatistics.coinMultiplier == 2);
            Assert.True(pick.activeSelf);
            Assert.False(removed.activeSelf);
            // The tint is the -0.25 texture offset on the coins' material.
            Assert.Equal(new Vector2(-0.25f, 0), coins.mainTextureOffset);
            Buff shield = UnityEngine.Object.FindObjectsOfType<ShieldBuff>().First(b => b.name == "Shield Buff");
            // The removal effect plays within 12 s, and the shield is then cooling down.
            DangerTests.WaitUntil(run, () => removed.activeSelf, 12);
            Assert.True(shield.isOnCooldown);
        }
    }

    [Fact]
    public void APickupWhileItsBuffCoolsDownChangesNothing()
    {
        using (Run run = WorldTests.StartRun())
        {
            Buff[] buffs = new[] { "2x Coins Buff", "2x Distance Buff", "Magnet Buff", "SpeedUp" }.Select(n => GameObject.Find("Buffs/" + n).GetComponent<Buff>()).ToArray();
            // The speed-up lasts 5 s, the others 8 s: started 3 s later, all four cool down together.
            foreach (Buff buff in buffs)
            {
                run.Do(buff is SpeedUp ? "wait 3" : "wait 0");
                buff.Apply(hero);
                // Each buff is applied twice.
                buff.Apply(hero);
            }
            DangerTests.WaitUntil(run, () => buffs.All(b => b.isOnCooldown));
            foreach (Buff buff in buffs)
            {
                // These picks come during cooldown, so every value below stays at its base.
                buff.Apply(hero);
            }
            Assert.Equal(1, PlayerStatistics.coinMultiplier);
            Assert.Equal(1, PlayerStatistics.distanceMultiplier);
            Assert.Equal(1, SpeedCurve.growScale);
            Assert.False(CoinPhysicSolver.magnet);
        }
    }

    [Fact]
    public void TheFinalDeathWhileABuffCoolsDownEndsItWithoutASecondRemoval()
    {
        using (Run run = WorldTests.StartRun())
        {
            Buff buff = GameObject.Find("Buffs/2x Distance Buff").GetComponent<Buff>();
            int removals = 0;
            EventDispatcher.RegisterEvent(Buff.ON_REMOVE, run, b => removals++);
            buff.Apply(hero);
            // The buff runs out first, so the removal happens before the death.
            DangerTests.WaitUntil(run, () => buff.isOnCooldown);
            hero.DealDamage(Edge, 100);
            hero.Dead();
            // The death during cooldown adds no second removal.
            Assert.Equal(1, removals);
        }
    }

    [Fact]
    public void TheMineBlastsAndBurstsWhenTheHeroComesNear()
    {
        using (Run run = DangerTests.StartRunOn("dangers_01"))
        {
            // Invincible, so the mine's hit does not end the run.
            hero.damageCtrl.isInvinsible = true;
            GameObject mine = null;
            // Keeps the sender only if it is the mine.
            hero.onHitEx += (h, sender, type) => mine = sender.name == "Mine(Clone)" ? sender : mine;
            // At distance 27 on block 5 the swipe right brings the hero near the mine.
            DangerTests.WaitUntil(run, () => DangerTests.OnHardBlock(27));
            run.Do("swipe right");
            DangerTests.WaitUntil(run, () => mine, 3);
            // A Mine Blast effect stands within 0.01 of the mine.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Effect>(), e => e.name.StartsWith("Mine Blast") && (e.transform.position - mine.transform.position).magnitude < 0.01f);
            Assert.Equal("MineBurst", mine.transform.Find("View").GetComponent<Animation>().playing);
        }
    }

    [Fact]
    public void AnEffectGoesBackToItsPoolAfterEachUse()
    {
        using (Run run = new Run())
        {
            // Two blasts 1.1 s apart, after the first one has ended.
            run.Do("wait 0.1", "gui Mine Blast", "wait 1.1", "gui Mine Blast");
            Transform spawned = GameObject.Find("EffectSpawner").transform;
            // The second blast reused the first object, so the spawner holds one child, active
            // again.
            Assert.Equal(1, spawned.childCount);
            Assert.True(spawned.GetChild(0).gameObject.activeSelf);
            run.Do("wait 1.1");
            // It is deactivated 1.1 s later.
            Assert.False(spawned.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheMagicBoxInTheLeftLaneGivesABox()
    {
        using (Run run = DangerTests.StartRunOn("pickups_01"))
        {
            int boxes = PlayerData.magicBoxesCount;
            // At distance 42 on block 5, the swipe left reaches the magic box lane before distance
            // 53.
            DangerTests.WaitUntil(run, () => DangerTests.OnHardBlock(42));
            run.Do("swipe left");
            DangerTests.WaitUntil(run, () => hero.movement.absoluteDistance > 53, 2);
            Assert.Equal(boxes + 1, PlayerData.magicBoxesCount);
        }
    }
}
