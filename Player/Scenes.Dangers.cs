// Scene 1's dangers and rewards: the buffs and the consumables that apply them (clovers, boosts,
// the 5x multiplier), revival and lives, the pickups on the road, and the hard schemes with water,
// trigger, moving and lobbing obstacles that a block takes when the scheme cycle comes to HARD.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Dangers sets these fields and DescribeDangers reads them to print the counts; GameOver also
    /// needs saveMe set before it runs.
    /// </summary>
    public static ConsumableShopItem cloverKeeper;
    public static ConsumableShopItem boostItem;
    public static ConsumableShopItem multiplierItem;
    public static SaveMe saveMe;
    public static LivesController lives;
    public static GameOverScreen gameOver;

    /// <summary>
    /// Overhead icon prefab that BuffOf gives to every buff; it must exist before the first BuffOf
    /// call.
    /// </summary>
    static GameObject icon;

    /// <summary>
    /// Order matters here: the icon before the buffs, the buffs before the consumables and pickups
    /// that apply them, saveMe before GameOver, and the pickups before the schemes that place them.
    /// The block changes are made on the StraightBlock object loaded from Resources.
    /// </summary>
    static partial void Dangers()
    {
        // The remover is moved under the hero with worldPositionStays false, so it keeps its local
        // position and rotation and follows the hero.
        ObstacleRemover remover = GameObject.Find("Obstacle Remover").GetComponent<ObstacleRemover>();
        remover.transform.SetParent(hero.transform, false);
        remover.allow = true;
        lives = Make<LivesController>("Lives");

        icon = Engine.MakePrefab(Make<MeshRenderer>("Buff Icon").gameObject);
        Transform buffs = Make("Buffs").transform;
        // Durations: magnet 8, shield 10, boost 5, both 2x multipliers 8, speed-up 5, the 5x coins
        // 5 and the revival shield 3. BuffOf gives each of them a cooldown of 3.
        MagnetBuff magnet = BuffOf<MagnetBuff>("Magnet Buff", buffs, 8);
        magnet.coinView = Engine.MakePrefab(Make<MeshRenderer>("Coin View").gameObject);
        // attractTime is copied as it is now, so a later change to the magnet's attractTime does
        // not reach the coin view's Attractor.
        magnet.coinView.AddComponent<Attractor>().time = magnet.attractTime;
        ShieldBuff shield = BuffOf<ShieldBuff>("Shield Buff", buffs, 10);
        shield.shieldEffect = ShieldPrefab();
        shield.effect = EffectPrefab("Shield Hit");
        shield.shieldRemoved = SoundClip("Shield Removed", shield.transform);
        BoostBuff boost = BuffOf<BoostBuff>("Boost Buff", buffs, 5);
        boost.effect = EffectPrefab("Boost Hit");
        MultiplierCoinsBuff coins = BuffOf<MultiplierCoinsBuff>("2x Coins Buff", buffs, 8);
        MultiplierDistanceBuff distance = BuffOf<MultiplierDistanceBuff>("2x Distance Buff", buffs, 8);
        SpeedUp speedUp = BuffOf<SpeedUp>("SpeedUp", buffs, 5);
        // A second coin multiplier with factor 5. Only the multiplier consumable applies it; no
        // road pickup does.
        MultiplierCoinsBuff five = BuffOf<MultiplierCoinsBuff>("CoinsX5", buffs, 5);
        five.multiplier = 5;
        // The revival shield lasts 3 s, has no cooldown and no indicator, and reuses the normal
        // shield's bubble and hit effect prefabs, so it must come after the shield's setup.
        ShieldBuff saved = BuffOf<ShieldBuff>("SaveMeShield", buffs, 3);
        saved.cooldown = 0;
        saved.indicator = false;
        saved.shieldEffect = shield.shieldEffect;
        saved.effect = shield.effect;

        // Has no buff to apply; it is set to useSelf and given to SaveMe below as its clover item.
        cloverKeeper = Consumable("CloverKeeper", "Clover", null);
        cloverKeeper.useSelf = true;
        boostItem = Consumable("Boost", "Boost", boost);
        multiplierItem = Consumable("Multiplier", "Multiplier", five);
        // The boost input reads the swipe made earlier in the scene and is tied to the boost item.
        // The buff buttons serve both the boost and the multiplier items.
        BoostStarter starter = Make<BoostStarter>("Boost Input");
        starter.swiper = swipe;
        starter.boostShopItem = boostItem;
        BuffButtonsController buttons = Make<BuffButtonsController>("Buff Buttons");
        buttons.boostShopItem = boostItem;
        buttons.multiplierShopItem = multiplierItem;
        buttons.buffButtonTime = 5;

        // SaveMe pairs the clover item with the 3 s revival shield; GameOver copies saveMe, which
        // is why it is called only after this.
        saveMe = Make<SaveMe>("SaveMe");
        saveMe.cloverItem = cloverKeeper;
        saveMe.saveMeBuff = saved;
        GameOver();
        // The effect objects under the hero start inactive.
        hero.gameObject.AddComponent<SaveMeEffect>().effect = Inactive(Make<ParticleSystem>("Save Me Effect", hero.transform).gameObject);
        // bonus holds the magnet buff's object name as it is now, Magnet Buff.
        BonusModelEffect magnetModel = hero.gameObject.AddComponent<BonusModelEffect>();
        magnetModel.bonus = magnet.name;
        magnetModel.effect = Inactive(Make<MeshRenderer>("Magnet Model", hero.view).gameObject);
        magnetModel.hideDelay = 0.5f;
        CoinPickupEffect flash = hero.gameObject.AddComponent<CoinPickupEffect>();
        flash.effect = Make<MeshRenderer>("Coin Flash", hero.view);
        // The coin flash draws with its own additive particle material.
        flash.effect.sharedMaterial = new Material(Shader.Find("Particles/Additive"));
        flash.sound = SoundClip("Coin", hero.transform);
        Make<CoinRotator>("Coin Rotator").speed = 180;
        hero.gameObject.AddComponent<BonusPickEffect>().effect = Inactive(Make<ParticleSystem>("Bonus Pick Effect", hero.transform).gameObject);
        hero.gameObject.AddComponent<BuffRemoveEffect>().effect = Inactive(Make<ParticleSystem>("Bonus Remove Effect", hero.transform).gameObject);

        // The world's coins spin, a plank in the middle lane of each block creaks under the hero
        // (the block's own lane check), and the bonus slots offer the buffs once a run has gone far.
        GameObject block = (GameObject)Resources.Load("StraightBlock");
        // The block's scheme manager; the three hard schemes are added to its list at the end of
        // this method.
        SchemeManager schemes = block.GetComponent<SchemeManager>();
        // The first scheme's first curve spawner supplies the coin prefab. Every coin row and the
        // coin colour below reuse it.
        SchemeObject coin = schemes.schemes[0].GetComponentInChildren<RoadCurveBonusSpawnerDelegate>().bonusPrefab;
        coin.transform.Find("View").gameObject.AddComponent<CoinRotateBehaviour>();
        // The coins' texture turns to its doubled colour while a coin multiplier runs.
        MaterialColorChanger doubled = Make<MaterialColorChanger>("Coin Colour", buffs);
        // One new material is assigned both to the coin view's renderer and to the colour changer,
        // so the changer recolours exactly the material the coins draw with.
        doubled.material = coin.transform.Find("View").GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
        doubled.buff = coins;
        // The plank is made a child of the block and uses the block's first road.
        BlockCollider plank = Make<BlockCollider>("Plank", block.transform);
        plank.block = block.GetComponent<Block>();
        plank.obstacle = Make<LineCollider>("Collider", plank.transform);
        plank.obstacle.lineObjectData = new LineObjectData { road = plank.block.roads[0], line = 1, distance = 5, length = 2, height = 0.2f };
        TriggerSound creak = plank.gameObject.AddComponent<TriggerSound>();
        creak.trigger = plank.gameObject.AddComponent<Trigger>();
        creak.sound = SoundClip("Creak", plank.transform);
        // The single coin stays in pickups for the pickup scheme but is left out of the random
        // bonus sequence.
        SchemeObject single = Bonus("CoinBonus", Make<CoinBuff>("Coin", buffs));
        // PickupScheme looks up each pickup by the key it has here.
        Dictionary<string, SchemeObject> pickups = new Dictionary<string, SchemeObject>
        {
            { "CoinsX2", Bonus("CoinsX2 Bonus", coins) },
            { "DistanceX2", Bonus("DistanceX2 Bonus", distance) },
            { "SpeedUp", Bonus("SpeedUp Bonus", speedUp) },
            { "Clover", Pickup<CloverBuff>("Clover Bonus") },
            { "Life", Bonus("Life Bonus", Make<LifeGetBuff>("Life", buffs)) },
            { "MagicBox", Pickup<MagicBox>("MagicBox Bonus") },
            { "MagicBoxBuff", Bonus("MagicBox Buff Bonus", Make<MagicBoxBuff>("MagicBox", buffs)) },
            { "Coin", single },
            { "Magnet", Bonus("Magnet Bonus", magnet) },
            { "Shield", Bonus("Shield Bonus", shield) },
            { "Boost", Bonus("Boost Bonus", boost) }
        };
        // The magic box spins with rays behind it turned to the coming hero, the life pulses.
        Transform rays = Make<MeshRenderer>("Rays", pickups["MagicBoxBuff"].transform).transform;
        // The rays are turned half a turn about the up axis.
        rays.localRotation = Quaternion.Euler(0, 180, 0);
        rays.gameObject.AddComponent<GodsRaysRotator>();
        pickups["MagicBoxBuff"].transform.Find("View").gameObject.AddComponent<RotationAnimation>().speed = 90;
        pickups["Life"].transform.Find("View").gameObject.AddComponent<ScaleEffect>();
        // The sequence is placed under the bonus scenario's object and then added to the scenario
        // as a sequence.
        RandomSequence random = Make<RandomSequence>("Buff Sequence", BonusScenario.Find().transform);
        // Every pickup except the single coin.
        random.prefabs = pickups.Values.Where(p => p != single).Select(p => p.gameObject).ToArray();
        // The condition field holds a base reference, so setting the distance of 2000 needs a cast
        // back to DistanceCondition.
        random.condition = random.gameObject.AddComponent<DistanceCondition>();
        ((DistanceCondition)random.condition).distance = 2000;
        random.priority = 1;
        random.interrupt = false;
        BonusScenario.Find().AddSequence(random);

        // Added after the block's own schemes, in this order.
        schemes.schemes.Add(DangerScheme());
        schemes.schemes.Add(MoverScheme());
        schemes.schemes.Add(PickupScheme(pickups, coin));
    }

    // Shown two seconds after a death: the clovers held and the price of going on, save me and
    // give up; the shop adds the clover packs that the clover dialog suggests to shopPacks.
    static void GameOver()
    {
        gameOver = UiScreen<GameOverScreen>("GameOver", "GameOver");
        gameOver.saveMe = saveMe;
        gameOver.shopPacks = new List<ShopItemBase>();
        // The mission progress bar fills through the Fill child made for it.
        UILinearProgressBar progress = Element<UILinearProgressBar>("MissionProgress", gameOver, 0f, 250f);
        progress.fill = Make("Fill", progress.transform).transform;
        gameOver.distanceLeft = progress;
        gameOver.cloverCount = Text("CloversHeld", gameOver, 150f, 350f);
        gameOver.saveMeButton = Button("SaveMe", gameOver, 0f, 50f);
        // A fixed label to the left of the price text; both are children of the save-me button.
        Text("SaveMeLabel", gameOver.saveMeButton, -30f, 0f, "Save me for");
        gameOver.cloverNeed = Text("CloverPrice", gameOver.saveMeButton, 60f, 0f);
        gameOver.giveupButton = Button("GiveUp", gameOver, 0f, -150f);
    }

    // Past where a face jump lands: water in the left lane (whose victims are put back in the middle
    // lane when saved), a log that the hero's body touches in the middle lane; then a mine that goes
    // off nearby in the right lane.
    static BlockScheme DangerScheme()
    {
        // Placements: water in lane 0 at 35, the log in lane 1 at 35, the mine in lane 2 at 45.
        BlockScheme scheme = HardScheme("dangers_01");
        SchemeObject water = SchemeObjectOf<ShiftingObstacles>("Water", 0.05f);
        ShiftingObstacles shifting = water.GetComponent<ShiftingObstacles>();
        // The death kind is stored as the int value of FallToWater.
        shifting.deathType = (int)HeroDeathState.Types.FallToWater;
        shifting.shiftLine = true;
        LineCollider pond = Make<LineCollider>("Collider", water.transform);
        // The pond covers 4 along the road and is 0.2 high; adding it to the water's lineColliders
        // ties it to that scheme object.
        pond.lineObjectData = new LineObjectData { length = 4, height = 0.2f };
        water.lineColliders.Add(pond);
        PointSpawner(scheme.gameObject, "Water", water, ObjectMark.Obstacle, 0, 35);
        // The log's trigger box is 1 by 1 by 0.5, centred half a unit up, so it spans 0 to 1 in
        // height above the object's origin.
        SchemeObject log = SchemeObjectOf<Obstacle>("Log", 1);
        BoxCollider box = log.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = Vector3.up * 0.5f;
        box.size = new Vector3(1, 1, 0.5f);
        log.gameObject.AddComponent<TriggerHelper>();
        PointSpawner(scheme.gameObject, "Log", log, ObjectMark.Obstacle, 1, 35);
        SchemeObject mine = SchemeObjectOf<Obstacle>("Mine", 0.3f);
        // The mine's circle trigger has a radius of 0.6 and is lifted 0.3.
        CircleTrigger circle = mine.gameObject.AddComponent<CircleTrigger>();
        circle.radius = 0.6f;
        circle.shift = Vector3.up * 0.3f;
        ParticlesOnTrigger blast = mine.gameObject.AddComponent<ParticlesOnTrigger>();
        // The blast and the burst share the Trigger that Listener added, so one hit both spawns
        // the blast effect and plays MineBurst.
        blast.trigger = mine.GetComponent<Trigger>();
        blast.effect = EffectPrefab("Mine Blast").GetComponent<Effect>();
        AnimationOnTrigger burst = mine.gameObject.AddComponent<AnimationOnTrigger>();
        burst.trigger = blast.trigger;
        // The Animation is added to the View child that Listener made.
        burst.animations = new[] { mine.transform.Find("View").gameObject.AddComponent<Animation>() };
        burst.animations[0].clip = "MineBurst";
        PointSpawner(scheme.gameObject, "Mine", mine, ObjectMark.Obstacle, 2, 45);
        return scheme;
    }

    // A runner that sets off toward the hero in the middle lane, a slider that crosses the lanes
    // from the left to meet him in the middle one, a pot that lobs balls over the lanes.
    static BlockScheme MoverScheme()
    {
        // Placements: the runner in lane 1 at 40, the slider in lane 1 at 80, the pot in lane 2 at
        // 110.
        BlockScheme scheme = HardScheme("movers_01");
        SchemeObject runner = SchemeObjectOf<MovingObstacle>("Runner", 1.5f);
        runner.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // The runner moves by CurveRun, which gets its own movement state, root and view.
        MovingObstacle moving = runner.GetComponent<MovingObstacle>();
        moving.schemeObject = runner;
        CurveRun run = runner.gameObject.AddComponent<CurveRun>();
        run.movementState = runner.gameObject.AddComponent<MovementState>();
        run.root = runner.transform;
        run.view = runner.transform.Find("View");
        moving.movement = run;
        moving.startTriggger = Make<Trigger>("Start", runner.transform);
        // The start trigger sits behind the runner at twice the current shiftFromImpactPoint; with
        // a value of 3, it would sit 6 back.
        moving.startTriggger.transform.localPosition = Vector3.back * 2 * moving.shiftFromImpactPoint;
        BoxCollider start = moving.startTriggger.gameObject.AddComponent<BoxCollider>();
        start.isTrigger = true;
        // The start box is 4 wide, 2 high and 1 deep.
        start.size = new Vector3(4, 2, 1);
        PointSpawner(scheme.gameObject, "Runner", runner, ObjectMark.Obstacle, 1, 40);

        SchemeObject slider = SchemeObjectOf<AcrossMovingObstacle>("Slider", 1);
        slider.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        AcrossMovingObstacle across = slider.GetComponent<AcrossMovingObstacle>();
        across.schemeObject = slider;
        // The slider is set to reach the impact point 0.5 s after it starts, from 4 away.
        across.timeUntilImpact = 0.5f;
        across.shiftFromImpactPoint = 4;
        PointSpawner(scheme.gameObject, "Slider", slider, ObjectMark.Obstacle, 1, 80);

        // The pot is a plain prefab with a SchemeObject and is not built through Listener, so it
        // has no Trigger of its own.
        GameObject pot = Engine.MakePrefab(Make("Pot"));
        pot.AddComponent<SchemeObject>();
        Make<MeshRenderer>("View", pot.transform);
        StackingPot stacking = pot.AddComponent<StackingPot>();
        stacking.spawnInterval = 2;
        // Balls are built through Listener, so each ball gets a Trigger, a view 0.4 high and here
        // a sphere trigger with a radius of 0.3; the extra renderer on the ball's root uses
        // Diffuse.
        stacking.ballPrefab = Listener<StackingBall>("Ball", 0.4f);
        SphereCollider ball = stacking.ballPrefab.gameObject.AddComponent<SphereCollider>();
        ball.isTrigger = true;
        ball.radius = 0.3f;
        stacking.ballPrefab.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
        // The trail is a prefab of its own that the ball prefab refers to.
        stacking.ballPrefab.trailPrefab = Engine.MakePrefab(Make<MeshRenderer>("Trail").gameObject);
        PointSpawner(scheme.gameObject, "Pot", pot.GetComponent<SchemeObject>(), ObjectMark.Obstacle, 2, 110);
        return scheme;
    }

    // In the middle lane: coins, the multipliers, speed-up and the currency pickups with another
    // magic box beside them in the left lane, a magnet before coins in the side lanes, then a shield
    // before a barrier.
    static BlockScheme PickupScheme(Dictionary<string, SchemeObject> pickups, SchemeObject coin)
    {
        // The first coin rows put 5 coins each between 10 and 18, in lanes 1 and 0.
        BlockScheme scheme = HardScheme("pickups_01");
        CoinRow(scheme, "Coins", coin, 1, 10, 18);
        CoinRow(scheme, "Left Coins", coin, 0, 10, 18);
        float distance = 25;
        // Worked distances, all in lane 1: CoinsX2 25, DistanceX2 30, SpeedUp 35, Clover 40, Life
        // 45, MagicBox 50, Coin 55.
        foreach (string name in new[] { "CoinsX2", "DistanceX2", "SpeedUp", "Clover", "Life", "MagicBox", "Coin" })
        {
            PointSpawner(scheme.gameObject, name, pickups[name], ObjectMark.Bonus, 1, distance);
            distance += 5;
        }
        // Placed at 50 in lane 0, beside the MagicBox pickup that the loop puts at 50 in lane 1.
        PointSpawner(scheme.gameObject, "MagicBoxBuff", pickups["MagicBoxBuff"], ObjectMark.Bonus, 0, 50);
        PointSpawner(scheme.gameObject, "Magnet", pickups["Magnet"], ObjectMark.Bonus, 1, 65);
        // The side-lane rows from 70 to 78 follow the magnet at 65.
        CoinRow(scheme, "Far Left Coins", coin, 0, 70, 78);
        CoinRow(scheme, "Far Right Coins", coin, 2, 70, 78);
        PointSpawner(scheme.gameObject, "Shield", pickups["Shield"], ObjectMark.Bonus, 1, 95);
        PointSpawner(scheme.gameObject, "Barrier", ObstaclePrefab("Barrier", 0, 1), ObjectMark.Obstacle, 1, 110);
        return scheme;
    }

    /// <summary>
    /// Every hard scheme enters from the S side, is marked HARD and becomes a prefab.
    /// </summary>
    static BlockScheme HardScheme(string name)
    {
        BlockScheme scheme = Make<BlockScheme>(name);
        scheme.enterPoint = (int)BlockSide.S;
        scheme.difficulty = SchemeDifficulty.HARD;
        Engine.MakePrefab(scheme.gameObject);
        return scheme;
    }

    static void CoinRow(BlockScheme scheme, string name, SchemeObject coin, int line, float from, float to)
    {
        RoadCurveBonusSpawnerDelegate row = SpawnerOf<RoadCurveBonusSpawnerDelegate>(scheme.gameObject, name, ObjectMark.Coin);
        // Lanes 0, 1 and 2 become offsets -1, 0 and 1 from the middle.
        row.offset = line - 1;
        row.from = from;
        row.to = to;
        // Five coins between from and to, with a single spawn interval from 0 to 1.
        row.quantity = 5;
        row.spawnIntervals.Add(new RoadCurveBonusSpawnerDelegate.SpawnInterval { spawnFrom = 0, spawnTo = 1 });
        row.bonusPrefab = coin;
    }

    // An object on the road with its trigger and the listener that the trigger sets off.
    static SchemeObject SchemeObjectOf<T>(string name, float height) where T : TriggerListener
    {
        // The SchemeObject goes on the same object as the listener and its trigger.
        return Listener<T>(name, height).gameObject.AddComponent<SchemeObject>();
    }

    static T Listener<T>(string name, float height) where T : TriggerListener
    {
        // Each listener object is made a prefab, with a Trigger wired to the listener.
        GameObject go = Engine.MakePrefab(Make(name));
        T listener = go.AddComponent<T>();
        listener.trigger = go.AddComponent<Trigger>();
        Transform view = Make<MeshRenderer>("View", go.transform).transform;
        // The view is scaled to the height and raised by half of it; for the runner, 1.5 high, it
        // sits 0.75 up.
        view.localScale = new Vector3(1, height, 1);
        view.localPosition = Vector3.up * height / 2;
        // Obstacles get the Obstacle tag; water (a ShiftingObstacles) and non-obstacles such as
        // items do not.
        if (listener is Obstacle && !(listener is ShiftingObstacles))
        {
            go.tag = "Obstacle";
        }
        return listener;
    }

    // A pickup: a box the hero's body runs into.
    static SchemeObject Pickup<T>(string name) where T : Item
    {
        // Pickups are 0.5 high, with a trigger box centred half a unit up.
        SchemeObject pickup = SchemeObjectOf<T>(name, 0.5f);
        BoxCollider box = pickup.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = Vector3.up * 0.5f;
        return pickup;
    }

    static SchemeObject Bonus(string name, Buff buff)
    {
        SchemeObject pickup = Pickup<BuffProxy>(name);
        // The pickup applies the buff object passed in. The boost pickup and the boost consumable
        // share the same boost, and the shield and revival shield share effect prefabs.
        pickup.GetComponent<BuffProxy>().buffToApply = buff;
        return pickup;
    }

    static T BuffOf<T>(string name, Transform parent, float duration) where T : Buff
    {
        T buff = Make<T>(name, parent);
        // Cooldown is 3 for every buff made here; a caller may set another value afterwards, as
        // the revival shield does with 0.
        buff.duration = duration;
        buff.cooldown = 3;
        buff.overheadIcon = icon;
        // The bar icon is a new 64 by 64 texture named after the buff.
        buff.progressBarIcon = new Texture2D(64, 64) { name = name };
        return buff;
    }

    static ConsumableShopItem Consumable(string name, string itemName, Buff buff)
    {
        // The shop item sits on a new object named by name, while itemName and the icon's name use
        // itemName.
        ConsumableShopItem item = Make(name).AddComponent<ConsumableShopItem>();
        item.itemName = itemName;
        item.itemToUse = buff;
        item.icon = new Texture2D(64, 64) { name = itemName };
        return item;
    }

    static GameObject ShieldPrefab()
    {
        GameObject go = Make("Shield Bubble");
        go.AddComponent<Shield>();
        // The bubble's sphere trigger has a radius of 0.5 and is centred one unit up.
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.center = Vector3.up;
        sphere.radius = 0.5f;
        Make<MeshRenderer>("View", go.transform);
        // Made a prefab only after all its parts are added.
        return Engine.MakePrefab(go);
    }

    static GameObject EffectPrefab(string name)
    {
        GameObject go = Make<ParticleSystem>(name).gameObject;
        go.AddComponent<Effect>();
        return Engine.MakePrefab(go);
    }

    static GameObject Inactive(GameObject go)
    {
        // Deactivated so that the object starts hidden.
        go.SetActive(false);
        return go;
    }

    static partial void DescribeDangers(StringBuilder text)
    {
        // Prints only in scene 1 while a hero exists.
        if (Application.loadedLevel != 1 || !hero)
        {
            return;
        }
        // Lists the buffs that are applied or cooling down. An applied buff prints its progress
        // with two decimals and a cooling buff prints the word cooling, for example ", buff Shield
        // Buff 0.40" or ", buff Boost Buff cooling".
        IEnumerable<Buff> active = UnityEngine.Object.FindObjectsOfType<Buff>().Where(b => b.isApplied || b.isOnCooldown);
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "dangers: hp {0:0.0}{1}, clovers {2}, boosts {3}, multipliers {4}, lives {5}, revive costs {6}{7}",
            hero.hp, hero.shielded ? " (shielded)" : "", cloverKeeper.count, boostItem.count, multiplierItem.count, lives.lives, saveMe.countNeed,
            string.Concat(active.Select(b => ", buff " + b.name + (b.isApplied ? string.Format(CultureInfo.InvariantCulture, " {0:0.00}", b.progress) : " cooling")))));
    }
}
