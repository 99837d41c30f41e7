// Scene 1's world as the scene file holds it: the cube of blocks with their roads and schemes, the
// hero with his movements and states, the cameras, the run's physics and statistics; the missions
// come from Scenes.Missions.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    // Two blocks a side put the faces at 123.5 from the centre, the rim SimpleCameraFollow tilts at.
    public const float BlockSize = 123.5f;

    /// <summary>
    /// Set in BuildHero; Tools reads it too, for instance for the RunSwitcher's animator.
    /// </summary>
    public static Hero hero;
    public static HeroStateController heroStates;
    public static MissionManager missionManager;
    /// <summary>
    /// Set in BuildRun and read by the missions and by the status bar in Ui.
    /// </summary>
    public static PlayerStatistics statistics;
    public static SimpleCameraFollow cameraFollow;
    public static Camera mainCamera;
    /// <summary>
    /// Set in Hud; the input components made there read it.
    /// </summary>
    public static SwipeControl swipe;

    /// <summary>
    /// These carry parts of the hero between builders. BuildHero sets root, view, movement state
    /// and legs for BuildCameras and BuildRun, and BuildRun sets starter for Hud. So World builds
    /// hero, cameras and run in that order, and Hud must follow World.
    /// </summary>
    static Transform heroRoot;
    static Transform heroView;
    /// <summary>
    /// Shared by every hero movement through AddMovement, by the statistics and by DescribeWorld.
    /// BuildHero sets it before making any movement.
    /// </summary>
    static MovementState movementState;
    static LegCollider legs;
    static SpeedupStarter starter;

    static partial void World()
    {
        // Find returns null when the scene has no Initializer object, and the first AddComponent
        // then throws.
        GameObject initializer = GameObject.Find("Initializer");
        initializer.AddComponent<BundlePrefabPreloader>();
        initializer.AddComponent<BlockPrefabPreprocessor>();
        initializer.AddComponent<BlockContentSpawner>();
        // The road stitcher and the event dispatcher share one neighbour map.
        BuildNeighbourMap neighbourMap = initializer.AddComponent<BuildNeighbourMap>();
        initializer.AddComponent<RoadStitchDataGenerator>().neighbourMap = neighbourMap;
        initializer.AddComponent<BlockEventDispatcher>().neighbourMap = neighbourMap;
        initializer.AddComponent<UnloadUnusedAssets>();
        // Filled at the end of World, once the hero, its states and the missions exist.
        InitialSetup setup = initializer.AddComponent<InitialSetup>();

        GameObject blockPrefab = BlockPrefab();
        // The block prefab is registered under its name before the cube and the world generator
        // are built.
        Resources.Register(blockPrefab.name, blockPrefab);
        WorldEditor editor = BuildCube();

        // The sky around the cube comes from the resources, as the scene leaves it out.
        GameObject sky = Make("Sky");
        // A dome scaled 1000 in each direction.
        Make<MeshRenderer>("Dome", sky.transform).transform.localScale = Vector3.one * 1000;
        // The sky becomes a registered prefab, and the loader refers to it by the same name.
        Resources.Register(sky.name, Engine.MakePrefab(sky));
        Make<ResourceObjectLoader>("Sky Loader").resource = sky.name;

        GameObject world = Make("World Resources");
        // The generator's only block is the straight block; Tools reads its block list from here.
        world.AddComponent<WorldBlockGenerator>().blocks = new[] { blockPrefab };
        world.AddComponent<ResourceLoader>().bundleContainer = world.AddComponent<BundleContainer>();
        world.AddComponent<PoolObjectsProvider>();
        world.AddComponent<DistanceDisablePool>();
        world.AddComponent<BlockChangeHelper>();
        SchemeScenario scenario = world.AddComponent<SchemeScenario>();
        CyclicSequence sequence = world.AddComponent<CyclicSequence>();
        // The scenario cycles through four entries, with medium appearing twice.
        sequence.schemes = new[] { SchemeDifficulty.EASY, SchemeDifficulty.MEDIUM, SchemeDifficulty.HARD, SchemeDifficulty.MEDIUM };
        scenario.sequence = sequence;
        MissionManagerPostprocessor postprocessor = world.AddComponent<MissionManagerPostprocessor>();
        postprocessor.worldBlockInfo = new List<WorldBlockScheme>();
        scenario.postprocessor = postprocessor;
        scenario.usePostprocessor = true;
        BonusScenario bonuses = world.AddComponent<BonusScenario>();
        RandomSequence random = Make<RandomSequence>("Bonus Sequence", world.transform);
        random.prefabs = new[] { BonusPrefab() };
        // condition is typed as the base class, hence the cast that sets the distance to 300.
        random.condition = random.gameObject.AddComponent<DistanceCondition>();
        ((DistanceCondition)random.condition).distance = 300;
        bonuses.AddSequence(random);

        BuildHero();
        BuildCameras();
        BuildRun();

        missionManager = Make<MissionManager>("Missions");
        missionManager.statisitc = statistics;
        // Takes the block prefab and the bonus sequence. The missions it makes are then used by
        // the loop below and by setup.
        BuildMissions(blockPrefab, random);
        // The checkpoint block gives a bonus from the start; each mission pre-pools its route's schemes.
        BlockDependendBonusSequence checkpointBonus = Make<BlockDependendBonusSequence>("Checkpoint Bonus", world.transform);
        checkpointBonus.priority = 1;
        checkpointBonus.interrupt = false;
        // Block 0's scheme checkpoint_01 maps to the same prefab array the random sequence uses.
        checkpointBonus.bonusMap = new[] { new BlockDependendBonusSequence.BonusToBlockMapElement { blockID = 0, scheme = "checkpoint_01", prefabs = random.prefabs } };
        bonuses.AddSequence(checkpointBonus);
        // This runs after BuildMissions, so every mission it made gets a SchemePrepare.
        foreach (Mission mission in missionManager.missions)
        {
            mission.gameObject.AddComponent<SchemePrepare>().mission = mission;
        }

        setup.hero = hero;
        setup.stateController = heroStates;
        // The start state is found by its object name, Idle, under States.
        setup.gameStartState = StateNamed<HeroState>("Idle");
        // Takes the first mission's start info, so at least one mission must exist.
        setup.startInfo = missionManager.missions[0].startInfo;
    }

    // The cube as the level editor generated it: six sides of size x size blocks, each a straight block.
    static WorldEditor BuildCube()
    {
        WorldEditor editor = Make<WorldEditor>("WorldEditor");
        // Two blocks to a side, each of size BlockSize.
        editor.size = 2;
        editor.blockSize = BlockSize;
        // Each side's right is Vector3.Cross(normal, forward): for Top, Cross(up, forward) is
        // right; for Right, Cross(right, forward) is down; for Left, Cross(left, forward) is up.
        editor.sides = new[]
        {
            CubeSide("Top", Vector3.up, Vector3.forward, Vector3.right),
            CubeSide("Front", Vector3.forward, Vector3.down, Vector3.right),
            CubeSide("Bottom", Vector3.down, Vector3.back, Vector3.right),
            CubeSide("Back", Vector3.back, Vector3.up, Vector3.right),
            CubeSide("Right", Vector3.right, Vector3.forward, Vector3.down),
            CubeSide("Left", Vector3.left, Vector3.forward, Vector3.up)
        };
        editor.Generate();
        // SetIndices is non-public, so it is reached by reflection right after Generate. If the
        // name changes, GetMethod returns null and the call throws.
        typeof(WorldEditor).GetMethod("SetIndices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, null);
        return editor;
    }

    static WorldEditor.CubeSide CubeSide(string name, Vector3 normal, Vector3 forward, Vector3 right)
    {
        return new WorldEditor.CubeSide { name = name, normal = normal, forward = forward, right = right };
    }

    // A straight block: a three-lane road along its forward axis with a bypass beside it, the lane
    // mask before its far end, its art apart for pooling, and the schemes it can take.
    static GameObject BlockPrefab()
    {
        GameObject block = Make("StraightBlock");
        Block b = block.AddComponent<Block>();
        b.activator = block.AddComponent<DistanceDependentObjectActivation>();
        block.AddComponent<BlockView>().view = BlockViewPrefab();
        // One road map element, leading on forward and back.
        block.AddComponent<BlockRoadMap>().roadMapElements = new[] { new RoadMapElement { nextBlocksDirections = new[] { Vector3.forward, Vector3.back } } };
        SchemeManager schemes = block.AddComponent<SchemeManager>();
        // easy_01 puts barriers at 30 and the arch at 80 and takes the ramp branch. medium_01 puts
        // barriers at 50 and the arch at 100 and takes the slow pad branch.
        schemes.schemes.Add(SchemePrefab("easy_01", SchemeDifficulty.EASY, 30, 80, true));
        schemes.schemes.Add(SchemePrefab("medium_01", SchemeDifficulty.MEDIUM, 50, 100, false));
        // The main road runs the whole block on its centre line, from -61.75 to 61.75, half a
        // block size either way.
        Road road = RoadOf(block, "Road", 0, -BlockSize / 2, BlockSize / 2);
        // The bypass lies 4 to the right and spans -40 to 20, which is 60 long.
        Road bypass = RoadOf(block, "Bypass", 4, -40, 20);
        b.roads = new[] { road, bypass };
        // The first switch leaves the road for the bypass at 20; the second leaves the bypass for
        // the road at 55.
        Switcher(b, road, bypass, 20);
        Switcher(b, bypass, road, 55);
        // The road's mask covers 100 to 123.5 with value 2; the bypass's covers 0 to 60 with value
        // 4.
        LaneMask(b, road, 100, BlockSize, 2);
        LaneMask(b, bypass, 0, 60, 4);
        return Engine.MakePrefab(block);
    }

    static Road RoadOf(GameObject block, string name, float x, float from, float to)
    {
        Road road = Make<Road>(name, block.transform);
        // Roads are offset sideways only, along local x.
        road.transform.localPosition = Vector3.right * x;
        road.curve = road.gameObject.AddComponent<ComplexNURBS>();
        List<Transform> points = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            Transform point = Make("Point" + i, road.transform).transform;
            // Four control points spaced by i/3: for the main road they fall at -61.75, about
            // -20.58, about 20.58 and 61.75 on local z.
            point.localPosition = Vector3.forward * Mathf.Lerp(from, to, i / 3f);
            points.Add(point);
        }
        road.curve.controlPoints = points.ToArray();
        return road;
    }

    // Moves a hero in the right lane from one road to the other along distance..distance+3.
    static void Switcher(Block block, Road from, Road to, float distance)
    {
        // This overload shares its name with the UI Switcher; the parameter types decide which one
        // is called.
        RoadSwitcher switcher = Make<RoadSwitcher>(from.name + " Switcher", block.transform);
        switcher.parentBlock = block;
        switcher.fromRoad = from;
        switcher.toRoad = to;
        switcher.distanceFrom = distance;
        // The switch zone is 3 long and links lane 2 of both roads.
        switcher.lengthFrom = 3;
        switcher.fromLine = switcher.toLine = 2;
    }

    static void LaneMask(Block block, Road road, float from, float to, int mask)
    {
        LineMask lineMask = Make<LineMask>(road.name + " Mask", block.transform);
        lineMask.parentBlock = block;
        lineMask.road = road;
        lineMask.startDistance = from;
        lineMask.endDistance = to;
        lineMask.mask = mask;
    }

    static GameObject BlockViewPrefab()
    {
        GameObject view = Make("StraightBlockView");
        Transform ground = Make<MeshRenderer>("Ground", view.transform).transform;
        // A slab one block wide and 0.1 thick, lowered by half its thickness so its top lies at y
        // 0.
        ground.localScale = new Vector3(BlockSize, 0.1f, BlockSize);
        ground.localPosition = Vector3.down * 0.05f;
        return Engine.MakePrefab(view);
    }

    // Humming barriers to jump in the side lanes with a pad before the left one that shifts the
    // hero to the middle, an arch to roll under, a low box, coins in the middle lane arcing over a
    // sheep pad and a ramp (easy) or a slowing pad, a pad that puts every lane in the middle one
    // before the lanes close, a pad where the hero balances on the single lane, a zone before the
    // edge that locks the pause and a mission entry (medium), and a bonus slot.
    static BlockScheme SchemePrefab(string name, SchemeDifficulty difficulty, float barrier, float arch, bool ramp)
    {
        GameObject go = Make(name);
        BlockScheme scheme = go.AddComponent<BlockScheme>();
        // Every scheme enters from side S, stored as its int value.
        scheme.enterPoint = (int)BlockSide.S;
        scheme.difficulty = difficulty;
        // Each call makes its own barrier, pads, coin and other prefabs, so the two schemes share
        // none of them.
        SchemeObject barrierPrefab = ObstaclePrefab("Barrier", 0, 1);
        barrierPrefab.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Barrier Hum" };
        // audio returns the AudioSource just added, and the hum loops.
        barrierPrefab.audio.loop = true;
        barrierPrefab.gameObject.AddComponent<ObstacleSundController>();
        PointSpawner(go, "Barrier Left", barrierPrefab, ObjectMark.Obstacle, 0, barrier);
        PointSpawner(go, "Barrier Right", barrierPrefab, ObjectMark.Obstacle, 2, barrier);
        // The shift pad sits 10 before the left barrier: at 20 in easy_01 and 40 in medium_01.
        PointSpawner(go, "Shift Pad", PadPrefab<LineShifter>("Shift Pad"), ObjectMark.Obstacle, 0, barrier - 10);
        // The arch is lifted 0.6 and is 2 high, so it spans 0.6 to 2.6 in lane 0. The box comes 10
        // after it in lane 2, at 90 or 110.
        PointSpawner(go, "Arch", ObstaclePrefab("Arch", 0.6f, 2), ObjectMark.Obstacle, 0, arch);
        PointSpawner(go, "Box", ObstaclePrefab("Box", 0, 0.5f), ObjectMark.Obstacle, 2, arch + 10);
        if (ramp)
        {
            SchemeObject rampPrefab = PadPrefab<RampJumper>("Ramp");
            RampCurvedMovement curve = rampPrefab.gameObject.AddComponent<RampCurvedMovement>();
            // Three quadratic Béziers chained end to start, (0,0,0) to (0,3,1.5), then to
            // (0,3,2.5), then to (0,0.5,4): a rise to 3 and a drop to 0.5 over 4 forward.
            curve.curves = new[]
            {
                new QuadBez(Vector3.zero, new Vector3(0, 2, 0.5f), new Vector3(0, 3, 1.5f)),
                new QuadBez(new Vector3(0, 3, 1.5f), new Vector3(0, 3.5f, 2), new Vector3(0, 3, 2.5f)),
                new QuadBez(new Vector3(0, 3, 2.5f), new Vector3(0, 2, 3.5f), new Vector3(0, 0.5f, 4))
            };
            rampPrefab.GetComponent<RampJumper>().curve = curve;
            // In easy_01 the ramp sits in lane 1 at 40 and the sheep pad at 60.
            PointSpawner(go, "Ramp", rampPrefab, ObjectMark.Obstacle, 1, barrier + 10);
            PointSpawner(go, "Sheep", PadPrefab<SheepJumper>("Sheep"), ObjectMark.Obstacle, 1, arch - 20);
        }
        else
        {
            // This branch uses fixed distances, all in lane 1, instead of the barrier and arch
            // values: slow pad 15, funnel 95, balance pad 101, pause lock 105. The funnel and lock
            // are 4 wide.
            PointSpawner(go, "Slow Pad", PadPrefab<SpeedUpdater>("Slow Pad"), ObjectMark.Obstacle, 1, 15);
            SchemeObject funnel = PadPrefab<LineSetter>("Funnel");
            funnel.GetComponent<BoxCollider>().size = new Vector3(4, 1, 1);
            PointSpawner(go, "Funnel", funnel, ObjectMark.Obstacle, 1, 95);
            SchemeObject balance = PadPrefab<AnimationForce>("Balance Pad");
            // The balance pad carries the state name Balance.
            balance.GetComponent<AnimationForce>().state = "Balance";
            PointSpawner(go, "Balance Pad", balance, ObjectMark.Obstacle, 1, 101);
            SchemeObject pauseLock = PadPrefab<PauseLockTrigger>("Pause Lock");
            pauseLock.GetComponent<BoxCollider>().size = new Vector3(4, 1, 1);
            PointSpawner(go, "Pause Lock", pauseLock, ObjectMark.Obstacle, 1, 105);
        }
        if (difficulty == SchemeDifficulty.MEDIUM)
        {
            // Only medium schemes get a mission entry, a 4-wide pad for Mission3 at 115 made
            // through its own delegate type.
            MissionEntrySpawnDelegate entry = SpawnerOf<MissionEntrySpawnDelegate>(go, "Mission Entry", ObjectMark.Obstacle);
            entry.prefab = PadPrefab<MissionPicker>("Mission Entry");
            entry.prefab.GetComponent<BoxCollider>().size = new Vector3(4, 1, 1);
            entry.missionId = "Mission3";
            entry.length = 115;
        }
        RoadCurveBonusSpawnerDelegate coins = SpawnerOf<RoadCurveBonusSpawnerDelegate>(go, "Coins", ObjectMark.Coin);
        // Ten coins over the 40 before the arch, which is 40 to 80 in easy_01 and 60 to 100 in
        // medium_01. There is one jump point at 0.5 and one interval covering 0 to 1.
        coins.from = arch - 40;
        coins.to = arch;
        coins.quantity = 10;
        coins.jumpPoints.Add(0.5f);
        coins.spawnIntervals.Add(new RoadCurveBonusSpawnerDelegate.SpawnInterval { spawnFrom = 0, spawnTo = 1 });
        coins.bonusPrefab = CoinPrefab();
        BonusSpawnerDelegate bonus = SpawnerOf<BonusSpawnerDelegate>(go, "Bonus", ObjectMark.Bonus);
        // The bonus sits 5 past the arch, in lane 1 at height 0.5.
        bonus.length = arch + 5;
        bonus.line = 1;
        bonus.height = 0.5f;
        Engine.MakePrefab(go);
        return scheme;
    }

    // A trigger on the road that the hero's collider sets off.
    static SchemeObject PadPrefab<T>(string name) where T : TriggerListener
    {
        GameObject go = Make(name);
        SchemeObject obj = go.AddComponent<SchemeObject>();
        // A unit trigger box raised by half its height to sit on the road; the T listener and its
        // Trigger share the object.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = Vector3.up * 0.5f;
        go.AddComponent<T>().trigger = go.AddComponent<Trigger>();
        // A thin slab, 0.05 high, stands for the pad.
        Make<MeshRenderer>("View", go.transform).transform.localScale = new Vector3(1, 0.05f, 1);
        Engine.MakePrefab(go);
        return obj;
    }

    static T SpawnerOf<T>(GameObject scheme, string name, ObjectMark mark) where T : ObjectSpawnerDelegate
    {
        GameObject go = Make(name, scheme.transform);
        ObjectSpawner spawner = go.AddComponent<ObjectSpawner>();
        // Every scheme spawner works on the road named Road, the main road from RoadOf, never on
        // the bypass.
        spawner.roadName = "Road";
        spawner.mark = mark;
        T spawn = go.AddComponent<T>();
        spawner.spawnerDelegate = spawn;
        return spawn;
    }

    static void PointSpawner(GameObject scheme, string name, SchemeObject prefab, ObjectMark mark, int line, float distance)
    {
        PointSpawnerDelegate point = SpawnerOf<PointSpawnerDelegate>(scheme, name, mark);
        point.prefab = prefab;
        point.line = line;
        point.length = distance;
    }

    static SchemeObject ObstaclePrefab(string name, float shift, float height)
    {
        GameObject go = Make(name);
        // Obstacles carry the Obstacle tag.
        go.tag = "Obstacle";
        SchemeObject obj = go.AddComponent<SchemeObject>();
        go.AddComponent<Obstacle>().trigger = go.AddComponent<Trigger>();
        Transform view = Make<MeshRenderer>("View", go.transform).transform;
        view.localScale = new Vector3(1, height, 1);
        // The view is centred at shift + height / 2, so its bottom sits at the shift. The box, 0.5
        // high, is centred at 0.25.
        view.localPosition = Vector3.up * (shift + height / 2);
        LineCollider collider = Make<LineCollider>("Collider", go.transform);
        // The line collider matches the view's length of 1, its height and its shift.
        collider.lineObjectData = new LineObjectData { length = 1, height = height, initialVerticalShift = shift };
        obj.lineColliders.Add(collider);
        Engine.MakePrefab(go);
        return obj;
    }

    static SchemeObject CoinPrefab()
    {
        GameObject go = Make("Coin");
        SchemeObject obj = go.AddComponent<SchemeObject>();
        go.AddComponent<Coin>().trigger = go.AddComponent<Trigger>();
        go.AddComponent<CoinsSolver>();
        Make<MeshRenderer>("View", go.transform).transform.localScale = new Vector3(0.5f, 0.5f, 0.1f);
        Engine.MakePrefab(go);
        return obj;
    }

    static GameObject BonusPrefab()
    {
        GameObject go = Make("CoinBonus");
        go.AddComponent<SchemeObject>();
        go.AddComponent<BoxCollider>().isTrigger = true;
        BuffProxy proxy = go.AddComponent<BuffProxy>();
        proxy.trigger = go.AddComponent<Trigger>();
        // The buff the proxy applies is a CoinBuff on the bonus object itself.
        proxy.buffToApply = go.AddComponent<CoinBuff>();
        Make<MeshRenderer>("View", go.transform);
        return Engine.MakePrefab(go);
    }

    static T StateNamed<T>(string name) where T : HeroState
    {
        // Looks up a direct child of States by name. A missing name throws a
        // NullReferenceException, and a wrong T throws an InvalidCastException.
        return (T)heroStates.transform.Find(name).GetComponent<HeroState>();
    }

    // The hero: his pose on the road (root), his height and look (View), the movements that drive
    // them and the states that pick the movement.
    static void BuildHero()
    {
        GameObject go = Make("Hero");
        // The hero carries the Player tag.
        go.tag = "Player";
        heroRoot = go.transform;
        hero = go.AddComponent<Hero>();
        movementState = go.AddComponent<MovementState>();
        hero.movementState = movementState;
        hero.damageCtrl = go.AddComponent<DamageController>();
        hero.lineCollider = go.AddComponent<LineCollider>();
        // The hero's line collider is 1 long and 1 high, with no shift.
        hero.lineCollider.lineObjectData = new LineObjectData { length = 1, height = 1 };
        go.AddComponent<PlayerCollider>().lineCollider = hero.lineCollider;
        HeroColliderChanger colliderChanger = go.AddComponent<HeroColliderChanger>();
        colliderChanger.lineCollider = hero.lineCollider;
        // Roll is also the name AddState gives the roll state below.
        colliderChanger.rollStates = new List<string> { "Roll" };
        // Unity sends trigger events only when one of the two colliders has a rigidbody; kinematic
        // keeps physics from moving the hero.
        go.AddComponent<Rigidbody>().isKinematic = true;
        RollColliderChanger rollCollider = go.AddComponent<RollColliderChanger>();
        rollCollider.box = go.AddComponent<BoxCollider>();
        // The box starts at the reserve bounds, 1 by 2 by 1 centred at y 1, so it spans 0 to 2.
        // The roll bounds span 0 to 0.6.
        rollCollider.reserveBounds = new Bounds(Vector3.up, new Vector3(1, 2, 1));
        rollCollider.rollBounds = new Bounds(Vector3.up * 0.3f, new Vector3(1, 0.6f, 1));
        rollCollider.box.size = new Vector3(1, 2, 1);
        rollCollider.box.center = Vector3.up;
        legs = go.AddComponent<LegCollider>();

        // The view is a child of the root, so it follows the root's pose.
        heroView = Make("View", heroRoot).transform;
        hero.view = heroView;
        hero.attractorTarget = heroView;
        Animator animator = heroView.gameObject.AddComponent<Animator>();
        heroView.gameObject.AddComponent<AnimatorPause>();
        GameObject body = Make<MeshRenderer>("Body", heroView).gameObject;
        // The body sits 1 up inside the view.
        body.transform.localPosition = Vector3.up;
        body.AddComponent<RootMotionCompence>();
        Make<MeshRenderer>("Damage Glow", body.transform).gameObject.AddComponent<DamagedEffect>();
        // The shadow hangs from the root, so it does not take the view's local offsets.
        Make<MeshRenderer>("Shadow", heroRoot).gameObject.AddComponent<Shadow>();
        WaterDeathSplash splash = go.AddComponent<WaterDeathSplash>();
        splash.effect = Make<ParticleSystem>("Splash", heroRoot).gameObject;
        splash.effect.AddComponent<EnableSound>().sound = SoundClip("Splash Sound", heroRoot);
        // The splash and win effects start inactive.
        splash.effect.SetActive(false);
        WinParticles win = go.AddComponent<WinParticles>();
        win.effect = Make<ParticleSystem>("Win Particles", heroRoot).gameObject;
        win.effect.SetActive(false);
        hero.frontHitSound = SoundClip("Front Hit", heroRoot);
        hero.sideHitSound = SoundClip("Side Hit", heroRoot);
        hero.fallToWater = SoundClip("Fall To Water", heroRoot);
        hero.fallFromEdge = SoundClip("Fall From Edge", heroRoot);

        heroStates = Make<HeroStateController>("States", heroRoot);
        heroStates.states = new List<HeroState>();
        // The start's wait is above the move states: a swipe during it is played when it ends.
        HeroIdleState idle = AddState<HeroIdleState>("Idle", 3);
        // Run, Fall and Roll share priority 1; Jump, FallBeforeRoll, SheepJump and RampJump have
        // 2; FaceJump has 3; MissionFinished has 9; Death and Reborn have 10.
        HeroRun run = AddState<HeroRun>("Run", 1);
        HeroJumpState jump = AddState<HeroJumpState>("Jump", 2);
        HeroFallState fall = AddState<HeroFallState>("Fall", 1);
        HeroFallBeforeRoll fallBeforeRoll = AddState<HeroFallBeforeRoll>("FallBeforeRoll", 2);
        HeroRollState roll = AddState<HeroRollState>("Roll", 1);
        HeroFaceJumpState faceJump = AddState<HeroFaceJumpState>("FaceJump", 3);
        HighJump sheepJump = AddState<HighJump>("SheepJump", 2);
        RampJump rampJump = AddState<RampJump>("RampJump", 2);
        HeroDeathState death = AddState<HeroDeathState>("Death", 10);
        HeroTransitionState reborn = AddState<HeroTransitionState>("Reborn", 10);
        HeroMissionFinished finished = AddState<HeroMissionFinished>("MissionFinished", 9);
        // The hero starts in Idle, and Run is the default state.
        heroStates.defaultState = run;
        heroStates.initialState = idle;

        // Made after the states, so that HeroFaceJumpState sees the edge before a movement's Update
        // hands the hero on to the next face.
        GameObject movements = Make("Movements", heroRoot);
        // CurveRun drives both root and view, and a lane change takes 0.25. The run, roll and
        // finished states, the jumps and the fall all refer to it.
        CurveRun curveRun = AddMovement<CurveRun>(movements);
        curveRun.root = heroRoot;
        curveRun.view = heroView;
        curveRun.lineSwitchTime = 0.25f;
        // Both jumps fly for 0.6: the plain jump goes 2 high, the sheep jump 4 high.
        CurveJump curveJump = JumpMovement(movements, curveRun, 2);
        CurveJump highCurve = JumpMovement(movements, curveRun, 4);
        FallMovement fallMovement = AddMovement<FallMovement>(movements);
        fallMovement.view = heroView;
        fallMovement.groundPlatform = legs;
        fallMovement.curveRun = curveRun;
        // The fall uses gravity 6 and takes the legs as its ground platform.
        fallMovement.gravity = 6;
        IdleMovement idleMovement = AddMovement<IdleMovement>(movements);
        idleMovement.target = heroRoot;
        FaceJumpMovement faceJumpMovement = AddMovement<FaceJumpMovement>(movements);
        faceJumpMovement.target = heroRoot;
        // The ramp movement sits on the RampJump state's object, not on Movements.
        RampCurvedJump rampMovement = AddMovement<RampCurvedJump>(rampJump.gameObject);
        rampMovement.root = heroRoot;
        rampMovement.viewPos = heroView;
        // DescribeWorld reads the lane and distance from this movement.
        hero.movement = curveRun;

        idle.movement = idleMovement;
        run.movement = curveRun;
        run.legCollider = legs;
        // Run, jump, sheep jump and ramp jump all fall into the one Fall state.
        run.fallState = fall;
        jump.movement = curveJump;
        jump.fallState = fall;
        fall.movement = fallMovement;
        fallBeforeRoll.movement = fallMovement;
        // Roll and FallBeforeRoll point at each other.
        fallBeforeRoll.rollState = roll;
        roll.movement = curveRun;
        roll.fallBeforeRollState = fallBeforeRoll;
        roll.legCollider = legs;
        roll.duration = 0.8f;
        faceJump.movement = faceJumpMovement;
        faceJump.legCollider = legs;
        // Two time compressors sit under States; only Time Out is set here, to a scale of 1 for 2.
        faceJump.timeIn = Make<TimeCompressor>("Time In", heroStates.transform);
        faceJump.timeOut = Make<TimeCompressor>("Time Out", heroStates.transform);
        faceJump.timeOut.timeScale = 1;
        faceJump.timeOut.duration = 2;
        sheepJump.movement = highCurve;
        sheepJump.fallState = fall;
        rampJump.movement = rampMovement;
        rampJump.fallState = fall;
        rampJump.run = curveRun;
        death.movement = idleMovement;
        // Death leads to Reborn, and Reborn hands over to Idle.
        death.defaultState = reborn;
        reborn.state = idle;
        finished.movement = curveRun;
        finished.time = 1;

        MechanimController mechanim = heroView.gameObject.AddComponent<MechanimController>();
        mechanim.hero = hero;
        mechanim.animator = animator;
        mechanim.stateController = heroStates;
        // The sheep and ramp helpers on the hero point at their states through the one controller.
        SheepJump sheep = go.AddComponent<SheepJump>();
        sheep.controller = heroStates;
        sheep.state = sheepJump;
        RampJumpHelper ramp = go.AddComponent<RampJumpHelper>();
        ramp.controller = heroStates;
        ramp.state = rampJump;

        GameObject sounds = Make("Sounds", heroRoot);
        HeroSound heroSound = sounds.AddComponent<HeroSound>();
        heroSound.faceFall = SoundClip("Face Fall", sounds.transform);
        heroSound.faceJump = SoundClip("Face Jump", sounds.transform);
        heroSound.sheepJump = SoundClip("Sheep Jump", sounds.transform);
        heroSound.win = SoundClip("Win", sounds.transform);
        heroSound.fail = SoundClip("Fail", sounds.transform);
        heroSound.hit = SoundClip("Hit", sounds.transform);
        StateSound jumpSound = sounds.AddComponent<StateSound>();
        jumpSound.state = jump;
        jumpSound.sound = SoundClip("Jump", sounds.transform);
        RollSound rollSound = sounds.AddComponent<RollSound>();
        rollSound.state = roll;
        // The roll gets two sounds, A then B.
        rollSound.sounds = new[] { SoundClip("Roll A", sounds.transform), SoundClip("Roll B", sounds.transform) };

        Make<GroundPlatformController>("Ground Platform");
        GameObject combos = Make("Combos");
        SimpleCombo combo = combos.AddComponent<SimpleCombo>();
        // The combo parts have counters 0, 2 and 3 with scores 10, 20 and 50.
        combo.comboParts = new List<SimpleCombo.ComboPart>
        {
            new SimpleCombo.ComboPart { counter = 0, score = 10 },
            new SimpleCombo.ComboPart { counter = 2, score = 20 },
            new SimpleCombo.ComboPart { counter = 3, score = 50 }
        };
        // The two events watch Jump and Roll, share the combo and point at each other in a ring;
        // only the Jump event is active at the start.
        StateEvent first = Make<StateEvent>("Jump Event", combos.transform);
        StateEvent second = Make<StateEvent>("Roll Event", combos.transform);
        first.stateName = "Jump";
        second.stateName = "Roll";
        first.combo = second.combo = combo;
        first.next = second;
        second.next = first;
        second.gameObject.SetActive(false);
        combos.AddComponent<StateCounts>();
    }

    static T AddState<T>(string name, int priority) where T : HeroState
    {
        // Every state is a child of States, so StateNamed can find it by this name.
        T state = Make<T>(name, heroStates.transform);
        state.controller = heroStates;
        state.priority = priority;
        return state;
    }

    static T AddMovement<T>(GameObject go) where T : Movement
    {
        T movement = go.AddComponent<T>();
        // All movements share movementState and are marked as the hero's.
        movement.movementState = movementState;
        movement.isHeroMovement = true;
        return movement;
    }

    static CurveJump JumpMovement(GameObject go, CurveRun run, float height)
    {
        CurveJump jump = AddMovement<CurveJump>(go);
        jump.legCollider = legs;
        jump.view = heroView;
        jump.runMovement = run;
        jump.jumpHeight = height;
        jump.flightTime = 0.6f;
        return jump;
    }

    static SoundClipWrap SoundClip(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<AudioSource>();
        SoundClipWrap sound = go.AddComponent<SoundClipWrap>();
        // Each sound gets its own AudioSource and a clip named like its object.
        sound.clip = new AudioClip { name = name };
        return sound;
    }

    // The follow camera that shows the run, and the rotatable rig with its processors.
    static void BuildCameras()
    {
        cameraFollow = Make<SimpleCameraFollow>("Camera Rig");
        mainCamera = Make<Camera>("Main Camera", cameraFollow.transform);
        mainCamera.tag = "MainCamera";
        // The main camera sits 3 up and 6 back from the rig, pitched down 15 degrees.
        mainCamera.transform.localPosition = new Vector3(0, 3, -6);
        mainCamera.transform.localRotation = Quaternion.Euler(15, 0, 0);
        cameraFollow.cameraTransform = mainCamera.transform;
        mainCamera.gameObject.AddComponent<AspectHelper>().targetCamera = mainCamera;
        mainCamera.gameObject.AddComponent<SpeedupEffect>();
        // Plain motion blur starts off; TimedMotionBlur is on the same camera.
        mainCamera.gameObject.AddComponent<MotionBlur>().enabled = false;
        mainCamera.gameObject.AddComponent<TimedMotionBlur>();

        RotatableCamera rotatable = Make<RotatableCamera>("Rotatable Camera");
        rotatable.view = heroView;
        rotatable.speed = 10;
        Transform pivot = Make("Pivot", rotatable.transform).transform;
        // The pivot takes the same (0, 3, -6) offset as the main camera.
        pivot.localPosition = new Vector3(0, 3, -6);
        rotatable.cameraTransform = pivot;
        EdgeProcessor edge = rotatable.gameObject.AddComponent<EdgeProcessor>();
        edge.cameraTransform = pivot;
        edge.edgeCamShift = AnimationCurve.Linear(0, 0, 1, 1);
        // The processors run in the order edge, face jump, turn.
        rotatable.processors = new CameraProcessor[] { edge, rotatable.gameObject.AddComponent<FacejumpProcessor>(), rotatable.gameObject.AddComponent<TurnProcessor>() };
        StateCameraController states = Make<StateCameraController>("State Camera", rotatable.transform);
        NormalState normal = Make<NormalState>("Normal", states.transform);
        normal.viewPoint = Make("View Point", normal.transform).transform;
        // A chained assignment gives the view point and the preserved position the same (0, 3,
        // -6).
        normal.viewPoint.localPosition = normal.preservedPos = new Vector3(0, 3, -6);
        normal.legs = legs;
        normal.view = heroView;
        states.initialState = normal;
        states.cameraTransform = pivot;
        states.legs = legs;
        states.view = heroView;
        rotatable.oldCam = states;
    }

    // What runs beside the hero: speed, lane and coin physics, speed-up and brake, statistics.
    static void BuildRun()
    {
        GameObject go = Make("Run");
        SpeedCurve speed = hero.gameObject.AddComponent<SpeedCurve>();
        // The curve sits on the hero and rises linearly from 20 at 0 to 40 at 200; at 100 it gives
        // 30.
        speed.speedCurve = AnimationCurve.Linear(0, 20, 200, 40);
        go.AddComponent<LinePhysics>();
        go.AddComponent<CoinPhysics>();
        statistics = go.AddComponent<PlayerStatistics>();
        statistics.movementState = movementState;
        Make<ObstacleRemover>("Obstacle Remover");

        // Holding builds the bonus up; each brake takes a step off it, a bigger step off a smaller bonus.
        starter = Make<SpeedupStarter>("Speedup");
        starter.curve = speed;
        StepSpeedup step = starter.gameObject.AddComponent<StepSpeedup>();
        step.curve = AnimationCurve.Linear(0, 0, 1, 1);
        starter.activeSpeedup = step;
        TimeBreak brake = starter.gameObject.AddComponent<TimeBreak>();
        brake.starter = starter;
        // The brake waits 2, lasts 1, and its curve falls from 1 at 0 to 0 at 1.
        brake.waitingTime = 2;
        brake.time = 1;
        brake.curve = AnimationCurve.Linear(0, 1, 1, 0);
        starter.activeBreak = brake;
        StateChangeInput rollBrake = starter.gameObject.AddComponent<StateChangeInput>();
        rollBrake.starter = starter;
        rollBrake.isBreak = true;
        // The state name matches the Roll state, so rolling acts as a brake.
        rollBrake.stateName = "Roll";
    }

    // The in-game screen over the run (states HUD and InGame) with its buttons, a marker kept over the
    // hero and the swipe area that turns touches into the hero's moves; the start screen with the
    // play button.
    static partial void Hud()
    {
        // HUD is a main screen of both HUD and InGame, and it comes before the status bar
        // accessory in each.
        HUD hud = UiScreen<HUD>("HUD", "HUD", "InGame");
        hud.pauseButton = Button("Pause", hud, 200f, 360f);
        hud.boostButton = Button("HudBoost", hud, -200f, -340f);
        hud.fiveMulButton = Button("FiveMul", hud, 200f, -340f);
        // The swipe area covers the whole screen at depth 10 and is given the pause button.
        swipe = Element<SwipeControl>("SwipeArea", hud, 0f, 0f);
        swipe.size = new Vector2(Screen.width, Screen.height);
        swipe.depth = 10;
        swipe.pauseBtn = hud.pauseButton;
        SceneObjectToUIPlacer marker = Element<UIView>("HeroMarker", hud, 0f, 0f).gameObject.AddComponent<SceneObjectToUIPlacer>();
        marker.view = marker.GetComponent<UIView>();
        marker.target = heroView;
        marker.objCam = mainCamera;
        // StartScreen joins CubeSelect after the screens already there; if Ui has run first,
        // Background stays that state's first screen.
        StartScreen start = UiScreen<StartScreen>("StartScreen", "CubeSelect");
        start.playButton = Button("Play", start, 0f, -200f);
        start.missionButton = Button("MissionsButton", start, -150f, -300f);
        start.shopButton = Button("ShopButton", start, 0f, -300f);
        start.trophyButton = Button("TrophiesButton", start, 150f, -300f);

        GameObject go = Make("Input");
        LineSwipeInput lines = go.AddComponent<LineSwipeInput>();
        lines.inputController = swipe;
        lines.stateController = heroStates;
        lines.swipeSound = SoundClip("Swipe", go.transform);
        HoldInput hold = go.AddComponent<HoldInput>();
        hold.swiper = swipe;
        hold.starter = starter;
        DoubleTapInput doubleTap = go.AddComponent<DoubleTapInput>();
        doubleTap.swipeCtrl = swipe;
        doubleTap.starter = starter;
        // Three inputs read the one swipe area: swipes go to the hero states, holds and double
        // taps go to the starter, and the double tap acts as a brake. The cast below expects the
        // StepSpeedup that BuildRun set.
        doubleTap.isBreak = true;
        ((StepSpeedup)starter.activeSpeedup).swiper = swipe;
    }

    static partial void WorldCommands(Dictionary<string, Action<Game, string>> commands)
    {
        commands["swipe"] = (game, arg) =>
        {
            // Any word other than left, right or up swipes down.
            Vector2 way = arg == "left" ? Vector2.left : arg == "right" ? Vector2.right : arg == "up" ? Vector2.up : Vector2.down;
            // Integer halves: a 481-wide screen gives x 240.
            Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
            // Press at the centre, move 100 pixels the chosen way, and release there, one frame
            // each. On a 480 by 800 screen, a left swipe ends at (140, 400).
            TouchFrame(game, centre, TouchPhase.Began, 1);
            TouchFrame(game, centre + way * 100, TouchPhase.Moved, 1);
            TouchFrame(game, centre + way * 100, TouchPhase.Ended, 1);
        };
        commands["hold"] = (game, arg) =>
        {
            Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
            TouchFrame(game, centre, TouchPhase.Began, 1);
            // The argument is in seconds, parsed with the invariant culture, and a non-number
            // throws. One stationary frame is added per frame time: about 30 at 0.5 for a frame
            // time of 1/60.
            for (float time = 0; time < float.Parse(arg, CultureInfo.InvariantCulture); time += Engine.FrameTime)
            {
                TouchFrame(game, centre, TouchPhase.Stationary, 1);
            }
            TouchFrame(game, centre, TouchPhase.Ended, 1);
        };
        commands["doubletap"] = (game, arg) =>
        {
            Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
            // Tap counts go 1 then 2, each a press and a release in consecutive frames.
            for (int tap = 1; tap <= 2; tap++)
            {
                TouchFrame(game, centre, TouchPhase.Began, tap);
                TouchFrame(game, centre, TouchPhase.Ended, tap);
            }
        };
    }

    static void TouchFrame(Game game, Vector2 position, TouchPhase phase, int taps)
    {
        Input.QueueTouch(new Touch { position = position, phase = phase, tapCount = taps });
        // Each touch waits one frame, so the game sees each phase in a frame of its own.
        game.Wait(Engine.FrameTime);
    }

    static partial void DescribeWorld(StringBuilder text)
    {
        // Nothing is written outside level 1, without a hero, or while the movement state has no
        // block.
        if (Application.loadedLevel != 1 || !hero || !movementState.block)
        {
            return;
        }
        // Finds the cube's block at the position of the block the hero is on.
        WorldBlock block = WorldEditor.Find().GetWorldBlockAtPoint(movementState.block.position);
        // Distance and speed print with two decimals in the invariant culture: 12.346 prints as
        // 12.35.
        text.AppendLine(string.Format(CultureInfo.InvariantCulture,
            "hero: block {0} ({1}), road {2}, lane {3}, distance {4:0.00}, speed {5:0.00}, state {6}{7}",
            block.indexInWorld, block.name, movementState.road.name, hero.movement.absoluteLine, hero.movement.absoluteDistance,
            movementState.speed, heroStates.activeState ? heroStates.activeState.name : "none", hero.alive ? "" : ", not alive"));
        // The run's distance prints with no decimals, so 123.6 prints as 124.
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "run: distance {0:0}, coins {1}, height {2:0.00}, time scale {3:0.00}",
            statistics.distanceInRun, statistics.coinsInRun, heroView.localPosition.y, Time.timeScale));
    }
}
