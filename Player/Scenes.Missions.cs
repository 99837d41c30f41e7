// Scene 1's missions as the scene file holds them: the tutorial, sprint and escape missions with
// their block routes, tasks, rewards, stars and checkpoint; the mission screens; the menu cube with
// its markers and route; the daily gift mission and the daily challenge with their views; the
// tutorial steps with their input gating, hints and death prevention.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The route drawn over the menu cube between the mission markers. It is set up in MenuCube and
    /// is also handed to the results screen. DescribeMissions reads its material's progress.
    /// </summary>
    public static CubeMenuRouting cubeRoute;
    /// <summary>
    /// One marker per mission, in the order of missionManager.missions. Daily uses it for the
    /// gift's present marker, and DescribeMissions lists it.
    /// </summary>
    public static MarkerContainer markers;
    public static DailyMissionController dailyMission;
    public static DailyTaskTimedController dailyTask;

    /// <summary>
    /// Taken from the parent of the road's bonus sequence in BuildMissions. Daily later adds the
    /// gift sequence to it and gives it to the daily task helper, so BuildMissions must run before
    /// Daily.
    /// </summary>
    static BonusScenario bonusScenario;
    /// <summary>
    /// The game objects of every block scheme, including the tutorial and checkpoint schemes. It
    /// must be filled before the missions are built, because each mission's PoolPrepare gets this
    /// same array.
    /// </summary>
    static GameObject[] missionPool;
    /// <summary>
    /// The parent of the tutorial's step objects. It is created in BuildMissions before
    /// TutorialScheme parents the steps to it, and TutorialHud adds the TutorialUI here.
    /// </summary>
    static Transform tutorialSteps;
    /// <summary>
    /// The Top and Far faces of the menu cube, in that order. DescribeMissions searches them for
    /// the face being shown.
    /// </summary>
    static Transform[] cubeFaces;
    /// <summary>
    /// Set in MenuCube and read by Daily, which is why Missions calls MenuCube first.
    /// </summary>
    static RotateToMarker cubeRotator;
    /// <summary>
    /// The container of the finish dialog's three task rows. It stays null until MissionScreens
    /// runs, and DescribeMissions reads its on-screen flag and its scale.
    /// </summary>
    static UIView finishedTasks;

    // The missions in play order, the tutorial first; sprints are won at the last block of their
    // route, escapes by outrunning the chaser. Built with the world, before the screens that list
    // them.
    static void BuildMissions(GameObject blockPrefab, RandomSequence bonuses)
    {
        // The road's bonus sequence must sit under the object that carries the BonusScenario.
        // Otherwise bonusScenario is null and the next line throws.
        bonusScenario = bonuses.transform.parent.GetComponent<BonusScenario>();
        tutorialSteps = Make("Tutorial Steps", bonusScenario.transform).transform;
        // This list is the scheme manager's own list, so the two Add calls below extend the block
        // prefab's schemes in place.
        List<BlockScheme> schemes = blockPrefab.GetComponent<SchemeManager>().schemes;
        schemes.Add(TutorialScheme());
        schemes.Add(CheckpointScheme());
        // Taken after both additions, so the pool holds the tutorial and checkpoint schemes as
        // well.
        missionPool = schemes.ConvertAll(e => e.gameObject).ToArray();
        // The order is relied on elsewhere. Index 4 must be Mission4 for the requirement in
        // Missions, and each index picks a mission's select button slot and its cube face and
        // place.
        missionManager.missions = new List<Mission>
        {
            Tutorial(bonuses),
            Sprint("Mission1", new[] { 1, 0, 5 }, 2000, bonuses),
            Escape("Mission2", 12, bonuses),
            Sprint("Mission3", new[] { 1, 0, 5, 4, 9 }, 4000, bonuses),
            Escape("Mission4", 16, bonuses),
            Sprint("Mission5", new[] { 1, 0, 5 }, 1800, bonuses)
        };
    }

    /// <summary>
    /// Builds what every mission shares: its block table from the route, its end block, star
    /// scores, progress samples, scenario, pool, UI, XP reward and an empty task list. Sprint,
    /// Escape and Tutorial then add their own parts. Worked example: for Mission1, route {1, 0, 5}
    /// gives the rows 1 easy_01, 0 checkpoint_01 and 5 easy_01, because even indexes take easy_01.
    /// For an escape, the odd indexes 3, 5 and 7 take medium_01.
    /// </summary>
    static Mission MissionOf(string id, int[] route, int end, int star, RandomSequence bonuses)
    {
        Mission mission = Make<Mission>(id, missionManager.transform);
        mission.identifier = id;
        mission.description = id;
        mission.localize = true;
        // Every mission starts on its route's first block, 10% along Road, in lane 1.
        mission.startInfo = new StartInfo { blockId = route[0], roadName = "Road", progress = 0.1f, direction = 1, line = 1 };
        BlockIdDependendSequence table = mission.gameObject.AddComponent<BlockIdDependendSequence>();
        // Mission3 keeps off medium_01, whose entry pad starts Mission3 from a free run.
        table.blocks = route.Select((block, i) => Row(id, block, block == 0 ? "checkpoint_01" : i % 2 == 0 || id == "Mission3" ? "easy_01" : "medium_01")).ToArray();
        // This is the same row object as table.blocks[0], not a copy.
        mission.entryBlock = table.blocks[0];
        // The end block is its own row and always uses easy_01, even where the route's own row for
        // that block uses another scheme. For example, an escape's block 12 is medium_01 in the
        // table.
        mission.endBlock = Row(id, end, "easy_01");
        // The thresholds grow linearly: star 2000 gives 2000, 4000 and 6000.
        mission.starsInfo = new StarsInfo { oneStarScore = star, twoStarScore = star * 2, threeStarScore = star * 3 };
        MissionProgress progress = mission.gameObject.AddComponent<MissionProgress>();
        progress.mission = mission;
        progress.blocksCount = route.Length;
        // Each row gets the fraction i/(n-1) of the way along. With three blocks that is 0, 0.5
        // and 1; the tutorial's two blocks give 0 and 1. The route needs at least two blocks, or
        // the denominator is zero. The scheme name is copied here as a string, which is why
        // Tutorial must patch it separately.
        progress.schemeProgresData = table.blocks.Select((b, i) => new MissionProgress.SchemeProgress { blockID = b.blockId, scheme = b.schemeName, progress = (float)i / (route.Length - 1) }).ToList();
        MissionScenario scenario = mission.gameObject.AddComponent<MissionScenario>();
        scenario.mission = mission;
        scenario.schemes = table;
        // This is the road's own sequence for now. Bonuses replaces it for sprints and escapes.
        scenario.bonuses = bonuses;
        mission.poolPrepare = mission.gameObject.AddComponent<PoolPrepare>();
        // Every mission shares this one array.
        mission.poolPrepare.objects = missionPool;
        mission.gameObject.AddComponent<MissionUI>().mission = mission;
        mission.gameObject.AddComponent<XPReward>().mission = mission;
        TaskManager tasks = Make<TaskManager>("Tasks", mission.transform);
        tasks.mission = mission;
        tasks.localize = true;
        // Starts empty; each TaskOf call appends one task, so the task order follows the call
        // order.
        tasks.tasks = new Task[0];
        return mission;
    }

    // A mission's own bonuses beside the road's: the road's pickup on every other block (sprints)
    // or every ten seconds (escapes).
    static T Bonuses<T>(Mission mission, RandomSequence road) where T : BonusCondition
    {
        // The new sequence reuses the road's prefabs with priority 1 and no interrupt. It replaces
        // the scenario's bonus reference that MissionOf set, and the condition is returned so the
        // caller can set its count or time.
        RandomSequence own = Make<RandomSequence>("Bonuses", mission.transform);
        own.prefabs = road.prefabs;
        own.priority = 1;
        own.interrupt = false;
        mission.GetComponent<MissionScenario>().bonuses = own;
        T condition = own.gameObject.AddComponent<T>();
        own.condition = condition;
        return condition;
    }

    static WorldBlockScheme Row(string mission, int block, string scheme)
    {
        // easy_01 maps to EASY, medium_01 maps to MEDIUM, and any other name (checkpoint_01,
        // tutorial_01) maps to MISSION. The entry side is always S.
        return new WorldBlockScheme { blockId = block, entryPoint = BlockSide.S, schemeName = scheme, difficulty = scheme == "easy_01" ? SchemeDifficulty.EASY : scheme == "medium_01" ? SchemeDifficulty.MEDIUM : SchemeDifficulty.MISSION, missionName = mission };
    }

    // The end block is in the route too: leaving the route fails a mission before its sprint can
    // win it.
    static Mission Sprint(string id, int[] route, int star, RandomSequence bonuses)
    {
        // The end block is the route's last element, for example 5 for Mission1 and 9 for
        // Mission3.
        Mission mission = MissionOf(id, route, route[route.Length - 1], star, bonuses);
        mission.gameObject.AddComponent<SprintMission>().sequence = mission.GetComponent<BlockIdDependendSequence>();
        mission.GetComponent<SprintMission>().mission = mission;
        // The spawn count is 2 blocks, matching the every-other-block pickup.
        Bonuses<BlockCountCondition>(mission, bonuses).countToSpawn = 2;
        TaskManager tasks = mission.GetComponentInChildren<TaskManager>();
        if (id == "Mission3")
        {
            AirTasks(tasks);
        }
        else if (id == "Mission5")
        {
            SurvivalTasks(tasks);
        }
        else
        {
            // These are the default sprint tasks. The distance target is one under the one-star
            // score, which is 1999 for Mission1. The hit task uses Less with target 1.
            Count<CoinPickEvent>(tasks, 50, CompareFunc.Greater, 4);
            Count<DistanceIncreaseEvent>(tasks, 50, CompareFunc.Greater, star - 1);
            Count<HitEvent>(tasks, 100, CompareFunc.Less, 1);
        }
        return mission;
    }

    // Over two edges: five take-offs, five seconds on the ground (a landing or a shift pad under
    // the feet starts them over, time in the air stands still), three pickups caught in the air.
    static void AirTasks(TaskManager tasks)
    {
        // Each event or condition is added to its task's own object, and its task field is set
        // explicitly.
        Count<GroundLeaveEvent>(tasks, 50, CompareFunc.Greater, 4);
        TimerTask ground = TaskOf<TimerTask>(tasks, 50);
        ground.time = 5;
        ground.condition = ground.gameObject.AddComponent<NotGrounded>();
        // A landing is an event on the timer task itself.
        ground.gameObject.AddComponent<GroundLandEvent>().task = ground;
        LineShiftObstacleEvent shift = ground.gameObject.AddComponent<LineShiftObstacleEvent>();
        shift.task = ground;
        // A shift pad only counts while the hero is grounded.
        shift.condition = ground.gameObject.AddComponent<Grounded>();
        CountTask pickups = Count<ItemPickEvent>(tasks, 100, CompareFunc.Greater, 2);
        // This fetches the ItemPickEvent that Count added, which is then limited to pickups made
        // while not grounded.
        pickups.GetComponent<TaskEvent>().condition = pickups.gameObject.AddComponent<NotGrounded>();
    }

    // At most one death, where a death through a shield bubble (a fall from the edge, which the
    // shield does not stop) counts twice; a revive; a power-up picked while the magnet is on.
    static void SurvivalTasks(TaskManager tasks)
    {
        // The shield event counts on the same task as the deaths, which is how a death through a
        // shield counts twice against the target.
        CountTask deaths = Count<DieEvent>(tasks, 50, CompareFunc.Less, 2);
        HitWithShieldEvent shield = deaths.gameObject.AddComponent<HitWithShieldEvent>();
        shield.task = deaths;
        shield.condition = deaths.gameObject.AddComponent<ShieldHitedCondition>();
        // With Greater and target 0, one revive is enough.
        Count<SaveMeEvent>(tasks, 50, CompareFunc.Greater, 0);
        CountTask powerup = Count<PowerupPickEvent>(tasks, 100, CompareFunc.Greater, 0);
        BuffActiveCondition magnet = powerup.gameObject.AddComponent<BuffActiveCondition>();
        // The name must match the buff's name exactly.
        magnet.buffName = "Magnet Buff";
        powerup.GetComponent<TaskEvent>().condition = magnet;
    }

    // The chaser closes in on hits and falls back over time; the tasks: jumps in the middle lane,
    // a lane kept for five seconds, the gate on block 0 (Mission4: the shop tasks, see ShopTasks,
    // and a boost used, which needs one).
    static Mission Escape(string id, float win, RandomSequence bonuses)
    {
        // Every escape runs the same eight-block route, ending on block 12 with a one-star score
        // of 3000. Only the win distance differs: 12 for Mission2 and 16 for Mission4.
        Mission mission = MissionOf(id, new[] { 1, 0, 5, 4, 9, 8, 13, 12 }, 12, 3000, bonuses);
        EscapeMission escape = mission.gameObject.AddComponent<EscapeMission>();
        escape.mission = mission;
        escape.winDistance = win;
        // Each escape makes its own chaser object, with a View renderer child, before making it a
        // prefab.
        escape.chaserPrefab = Make<Chaser>("Chaser");
        Make<MeshRenderer>("View", escape.chaserPrefab.transform);
        Engine.MakePrefab(escape.chaserPrefab.gameObject);
        mission.gameObject.AddComponent<MagicBoxReward>().mission = mission;
        // Pickups are timed for escapes, every 10 seconds, instead of counted by blocks.
        Bonuses<TimeCondition>(mission, bonuses).time = 10;
        TaskManager tasks = mission.GetComponentInChildren<TaskManager>();
        if (id == "Mission4")
        {
            // Mission4's first two tasks get no events here; ShopTasks adds them. Their order
            // (purchases, then upgrades) is what ShopTasks indexes by.
            CountTask buys = TaskOf<CountTask>(tasks, 50);
            buys.compare = CompareFunc.Greater;
            buys.target = 2;
            TaskOf<CountTask>(tasks, 100).compare = CompareFunc.Greater;
            // This becomes tasks[2], the task Missions gives the boost requirement.
            Count<BuffPickEvent>(tasks, 100, CompareFunc.Greater, 0).GetComponent<BuffPickEvent>().buffName = "Boost Buff";
            return mission;
        }
        CountTask jumps = Count<StateEnterEvent>(tasks, 50, CompareFunc.Greater, 1);
        jumps.GetComponent<StateEnterEvent>().stateName = "Jump";
        // Both conditions must hold: the lane condition and the Jump state. The state's name is
        // set through the array's second slot.
        CompoundCondition middleJump = jumps.gameObject.AddComponent<CompoundCondition>();
        middleJump.conditions = new TaskCondition[] { jumps.gameObject.AddComponent<LineCondition>(), jumps.gameObject.AddComponent<StateCondition>() };
        ((StateCondition)middleJump.conditions[1]).stateName = "Jump";
        jumps.GetComponent<TaskEvent>().condition = middleJump;
        TimerTask lane = TaskOf<TimerTask>(tasks, 50);
        lane.time = 5;
        // A swipe is this timer's event.
        lane.gameObject.AddComponent<SwipeEvent>().task = lane;
        // The tag matches the TaskEventTrigger placed on the checkpoint scheme's gate.
        Count<TriggerEnterEvent>(tasks, 100, CompareFunc.Greater, 0).GetComponent<TriggerEnterEvent>().triggerTag = "gate";
        return mission;
    }

    // The tutorial on block 0: a boost step, a lane change past a barrier and a jump over a box,
    // each with its hint, then the finish line before the edge; input opens only while a step
    // plays, hits are played as a short scripted death.
    static Mission Tutorial(RandomSequence bonuses)
    {
        // Block 5 is not in the route {1, 0}, so the tutorial's end block lies past the route.
        Mission mission = MissionOf("Mission0", new[] { 1, 0 }, 5, 1500, bonuses);
        BlockIdDependendSequence table = mission.GetComponent<BlockIdDependendSequence>();
        // This replaces the checkpoint_01 row MissionOf put on block 0. Row maps tutorial_01 to
        // the MISSION difficulty.
        table.blocks[1] = Row(mission.identifier, 0, "tutorial_01");
        // The progress samples hold their own copy of the scheme name, so they must be patched
        // apart from the table.
        mission.GetComponent<MissionProgress>().schemeProgresData[1].scheme = "tutorial_01";
        mission.gameObject.AddComponent<SaviourReward>().mission = mission;
        TaskManager tasks = mission.GetComponentInChildren<TaskManager>();
        // Each of the tutorial's three tasks pays 20 coins.
        Count<StateEnterEvent>(tasks, 20, CompareFunc.Greater, 0).GetComponent<StateEnterEvent>().stateName = "Jump";
        Count<SwipeEvent>(tasks, 20, CompareFunc.Greater, 0);
        Count<HitEvent>(tasks, 20, CompareFunc.Less, 1);

        mission.gameObject.AddComponent<TutorialInput>().mission = mission;
        InputBlock block = mission.gameObject.AddComponent<InputBlock>();
        block.mission = mission;
        block.tutorialElemetsCount = 1;
        mission.gameObject.AddComponent<TutorialDeathPrevent>().mission = mission;
        // The scripted death state reuses the Idle state's movement. The StateChanger state is
        // pointed at Run.
        HeroState deathTutorial = AddState<HeroState>("DeathTutorial", 10);
        deathTutorial.movement = StateNamed<HeroState>("Idle").movement;
        AddState<HeroTransitionState>("StateChanger", 10).state = StateNamed<HeroState>("Run");
        return mission;
    }

    /// <summary>
    /// Sets the local position with z 0 and returns the same component, so it can wrap an Element,
    /// Indicator or Text call.
    /// </summary>
    static T At<T>(T element, float x, float y) where T : Component
    {
        element.transform.localPosition = new Vector3(x, y, 0f);
        return element;
    }

    static T TaskOf<T>(TaskManager tasks, int bonus) where T : Task
    {
        // Names run Task1, Task2 and so on, from the current count. Every task of a mission
        // carries the mission's identifier.
        T task = Make<T>("Task" + (tasks.tasks.Length + 1), tasks.transform);
        task.identifier = tasks.mission.identifier;
        task.description = "";
        task.bonusCoins = bonus;
        task.requirements = new TaskRequirement[0];
        // The array is rebuilt with one more entry on each call.
        tasks.tasks = tasks.tasks.Append(task).ToArray();
        return task;
    }

    /// <summary>
    /// Creates a CountTask with one event of type T on the task's object, already pointed at the
    /// task.
    /// </summary>
    static CountTask Count<T>(TaskManager tasks, int bonus, CompareFunc compare, int target) where T : TaskEvent
    {
        CountTask task = TaskOf<CountTask>(tasks, bonus);
        task.compare = compare;
        task.target = target;
        task.gameObject.AddComponent<T>().task = task;
        return task;
    }

    // Mission schemes have the MISSION difficulty, so that only a mission's table picks them.
    // The tutorial's block: the steps' long trigger pads in the lane the hero runs, a barrier in
    // the middle lane after the lane change, a box in the left lane to jump, the finish line. The
    // obstacles lie within a hit's push-back (10) of their step's pad, so a hit plays the step again.
    static BlockScheme TutorialScheme()
    {
        // This scheme is built by hand, unlike CheckpointScheme, and becomes a prefab at the end.
        GameObject go = Make("tutorial_01");
        BlockScheme scheme = go.AddComponent<BlockScheme>();
        scheme.enterPoint = (int)BlockSide.S;
        scheme.difficulty = SchemeDifficulty.MISSION;
        BoostTutorial boost = Make<BoostTutorial>("Boost Step", tutorialSteps);
        boost.pause = boost.gameObject.AddComponent<ActionPause>();
        SwipeTutorial swipe = Make<SwipeTutorial>("Swipe Step", tutorialSteps);
        swipe.pause = swipe.gameObject.AddComponent<ActionPause>();
        // The swipe step asks for direction -1, which goes with the "Swipe left" hint and the box
        // in lane 0.
        swipe.direction = -1;
        StateTutorial jump = Make<StateTutorial>("Jump Step", tutorialSteps);
        jump.pause = jump.gameObject.AddComponent<ActionPause>();
        jump.stateName = "Jump";
        PointSpawner(go, "Boost Step", StepPad(boost, 20), ObjectMark.Obstacle, 1, 10);
        // Pads reach forward from their point by their length, so the swipe pad covers 40 to 52.
        // The barrier at 56 is 4 past its end.
        PointSpawner(go, "Swipe Step", StepPad(swipe, 12), ObjectMark.Obstacle, 1, 40);
        PointSpawner(go, "Barrier", ObstaclePrefab("Barrier", 0, 1), ObjectMark.Obstacle, 1, 56);
        // The jump pad covers 72 to 82, so the box at 86 is 4 past it, in the same lane 0 the hero
        // reaches after the swipe.
        PointSpawner(go, "Jump Step", StepPad(jump, 10), ObjectMark.Obstacle, 0, 72);
        PointSpawner(go, "Box", ObstaclePrefab("Box", 0, 0.5f), ObjectMark.Obstacle, 0, 86);
        SchemeObject finish = PadPrefab<MissionFinisher>("Finish");
        // The finish trigger is 10 wide, so it catches the hero in any lane.
        finish.GetComponent<BoxCollider>().size = new Vector3(10, 1, 1);
        PointSpawner(go, "Finish", finish, ObjectMark.Obstacle, 1, 96);
        Engine.MakePrefab(go);
        return scheme;
    }

    /// <summary>
    /// Makes a trigger pad that starts its step. Its box runs from the pad's point forward over
    /// length, with the center at length/2, and is one unit high resting on the ground (center
    /// 0.5).
    /// </summary>
    static SchemeObject StepPad(TutorialElement step, float length)
    {
        SchemeObject pad = PadPrefab<TutorialTrigger>(step.name + " Pad");
        pad.GetComponent<TutorialTrigger>().element = step;
        BoxCollider box = pad.GetComponent<BoxCollider>();
        box.size = new Vector3(1, 1, length);
        box.center = new Vector3(0, 0.5f, length / 2);
        return pad;
    }

    // Block 0 of the sprints and escapes: the medium layout with a checkpoint pad and a gate the
    // escape task counts, both in the middle lane.
    static BlockScheme CheckpointScheme()
    {
        BlockScheme scheme = SchemePrefab("checkpoint_01", SchemeDifficulty.MISSION, 50, 100, false);
        // The checkpoint sits at 5 in lane 1, early on block 0. The gate follows at 30.
        PointSpawner(scheme.gameObject, "Checkpoint", PadPrefab<CheckpointSetter>("Checkpoint"), ObjectMark.Obstacle, 1, 5);
        SchemeObject gate = PadPrefab<TaskEventTrigger>("Gate");
        gate.GetComponent<TaskEventTrigger>().triggerTag = "gate";
        PointSpawner(scheme.gameObject, "Gate", gate, ObjectMark.Obstacle, 1, 30);
        return scheme;
    }

    /// <summary>
    /// The order of calls matters. MissionScreens creates the select and results screens that
    /// MenuCube looks up, and MenuCube sets markers and cubeRotator, which Daily uses.
    /// </summary>
    static partial void Missions()
    {
        Make<CheckPointInfo>("Checkpoint Info");
        // Index 4 is Mission4 and tasks[2] is its boost-buff task, so that task asks for one
        // boostItem.
        ItemCounRequirement require = missionManager.missions[4].GetComponentInChildren<TaskManager>().tasks[2].gameObject.AddComponent<ItemCounRequirement>();
        require.item = boostItem;
        require.count = 1;
        require.text = "Buy a boost in the shop";
        // The requirement list holds only this requirement, on the task of the same object.
        require.GetComponent<Task>().requirements = new TaskRequirement[] { require };
        TutorialHud();
        MissionScreens();
        MenuCube();
        Daily();
    }

    // The boost escape's shop tasks: three purchases (a boost, a power-up level, a runner), every
    // power-up maxed out; wired by the shop, whose items come after the missions in the scene.
    static void ShopTasks(Task[] tasks)
    {
        // Every purchase event goes on tasks[0]'s object: one for the boost, one per power-up and
        // one per character item found at call time. Items made later are not counted.
        GameObject buys = tasks[0].gameObject;
        buys.AddComponent<ConsumablePurchaseEvent>().item = boostItem;
        foreach (UpgradeableShopItem item in powerups)
        {
            buys.AddComponent<UpgradablePurchaseEvent>().item = item;
        }
        foreach (CharacterShopItem item in UnityEngine.Object.FindObjectsOfType<CharacterShopItem>())
        {
            buys.AddComponent<CharacterPurchaseEvent>().item = item;
        }
        tasks[1].gameObject.AddComponent<AllUpgradesEvent>().upgradables = powerups;
        // The purchase and upgrade events were added without a task, so each event on the first
        // two tasks is pointed at its task here. tasks[2] keeps the task Count gave it.
        foreach (Task task in tasks.Take(2))
        {
            foreach (TaskEvent e in task.GetComponents<TaskEvent>())
            {
                e.task = task;
            }
        }
    }

    // On the HUD: the tutorial's hint (jump, roll, swipe left or right, double tap, nothing) with an
    // arrow over the swipe hint, the pause button hidden during a step; the task banner.
    static void TutorialHud()
    {
        HUD hud = ui.GetComponentInChildren<HUD>();
        UIIndicator hint = Element<UIIndicator>("TutorialHint", hud, 0f, 150f);
        TutorialArrow arrow = Element<UIView>("SwipeArrow", hint, 0f, 0f).gameObject.AddComponent<TutorialArrow>();
        arrow.view = arrow.GetComponent<UIView>();
        Text("TutorialHintText", arrow, 0f, 0f, "Swipe left");
        // The hint's states by index: 0 jump, 1 roll, 2 the arrow with "Swipe left", 3 swipe
        // right, 4 double tap, 5 no hint.
        hint.states = new UIElement[]
        {
            Text("TutorialHintText", hint, 0f, 0f, "Swipe up to jump"), Text("TutorialHintText", hint, 0f, 0f, "Swipe down to roll"), arrow.view,
            Text("TutorialHintText", hint, 0f, 0f, "Swipe right"), Text("TutorialHintText", hint, 0f, 0f, "Double tap"), Element<UIView>("NoHint", hint, 0f, 0f)
        };
        // Starts on state 5, so no hint shows until a step sets one.
        hint.SetState(5);
        tutorialSteps.gameObject.AddComponent<TutorialUI>().indicator = hint;
        arrow.indicator = hint;
        arrow.plane = arrow.gameObject.AddComponent<PlaneEditor>();
        // The arrow slides from x 60 to -60 while its alpha falls linearly from 1 to 0.
        arrow.start = new Vector3(60f, 0f, 0f);
        arrow.end = new Vector3(-60f, 0f, 0f);
        arrow.alpha = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        hud.pauseButton.gameObject.AddComponent<TutorialPauseHider>();

        TaskStatePanelController panel = Make<TaskStatePanelController>("Task Banner");
        panel.bar = UiScreen<UIController>("TaskBanner");
        // The banner sits 250 above center and starts hidden.
        panel.bar.transform.localPosition = new Vector3(0f, 250f, 90f);
        panel.description = Text("TaskBannerText", panel.bar, 0f, 0f);
        panel.state = Indicator("TaskBannerState", panel.bar, "done", "failed");
        panel.bar.view.show = false;
        hud.taskPanelController = panel;
    }

    static void MissionScreens()
    {
        MissionSelect select = UiScreen<MissionSelect>("MissionSelect", "MissionSelect", "Missions");
        select.missionIndexShift = 0;
        select.backButton = Button("SelectBack", select, -180f, 350f);
        // There is one button per mission, so adding a mission adds a button in the grid.
        select.missionButtons = missionManager.missions.Select((m, i) => MissionButtonOf(select, i)).ToArray();

        MissionDetails details = UiScreen<MissionDetails>("MissionDetails", "MissionDetails", "MissionFailed");
        MainScreen(details, "MissionDetails");
        // MissionInfo makes the scroller, so it must run before the line that copies it to
        // shopScroller.
        MissionInfo(details);
        details.playButton = Button("PlayMission", details, 0f, -370f);
        details.targetStar = At(Indicator("TargetStar", details, "1 star", "2 stars", "3 stars"), -100f, 250f);
        details.targetValue = Text("TargetScore", details, 100f, 250f);
        details.targetType = At(Indicator("TargetType", details, "beat the score", "beat your friend"), 0f, 210f);
        details.avatar = Element<UIView>("Rival", details, 150f, 210f);
        // The rival's picture is drawn with a new unlit texture material.
        details.avatar.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
        details.shopScroller = details.scroller;
        details.screensToShop = new[] { "Shop" };
        UIController failed = UiScreen<UIController>("MissionFailedBanner", "MissionFailed");
        Text("MissionFailedText", failed, 0f, 380f, "Mission failed");

        MissionFinishedDialog finished = UiScreen<MissionFinishedDialog>("MissionFinishedDialog", "MissionFinished");
        ResultsScreeen results = UiScreen<ResultsScreeen>("Results", "MissionFinished");
        MissionInfo(results);
        results.score = Text("Score", results, 100f, 200f);
        results.coins = Text("CoinsWon", results, -100f, 200f);
        results.multiplier = At(Indicator("Multiplier", results, "x1", "x2", "x3", "x5"), 180f, 200f);
        results.currentMultiplyer = At(Indicator("TasksDone", results, "0", "1", "2", "3"), 180f, 160f);
        // Two empty states; the next and restart buttons sit under the second one.
        results.buttons = Indicator("ResultButtons", results, "", "");
        UIElement buttons = results.buttons.states[1];
        results.nextBtn = Button("Next", buttons, 100f, -300f);
        results.restartBtn = Button("Restart", buttons, -100f, -300f);
        results.shopScroller = results.scroller;
        results.scoreLoop = Make<AudioSource>("ScoreLoop", results.transform);
        // The picked coins are counted up before the score's count-up hands on to the task bonuses.
        results.coinSpeed = 0.2f;
        finished.results = results;
        finished.animationController = finished.gameObject.AddComponent<Animation>();
        finished.menuButton = Button("Menu", finished, -180f, -380f);
        finished.restart = Button("Replay", finished, 0f, -380f);
        finished.next = Button("PlayNext", finished, 180f, -380f);
        // The task rows scale in once the finish animation has played.
        finishedTasks = Element<UIView>("FinishedTasks", finished, 0f, 0f);
        AspectedScaleAnimatin scaleIn = finishedTasks.gameObject.AddComponent<AspectedScaleAnimatin>();
        scaleIn.view = finished.view;
        scaleIn.scaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        // Three rows at y 100, 60 and 20 (140 - 40i), each with a label at x -50 and its state at
        // x 150.
        finished.taskViews = Enumerable.Range(1, 3).Select(i => new MissionFinishedDialog.TaskView
        {
            label = Text("FinishedTask" + i, finishedTasks, -50f, 140f - 40f * i),
            indicator = At(Indicator("FinishedTask" + i + "State", finishedTasks, "-", "done"), 150f, 140f - 40f * i)
        }).ToArray();
        // A completed task's bonus flies as coins from its reward over to the coins won.
        GameObject coin = Engine.MakePrefab(Make<MeshRenderer>("FlyingCoin").gameObject);
        Transform arc = Make("CoinsArc", results.transform).transform;
        arc.localPosition = new Vector3(100f, 300f, 0f);
        // These are the three task rows MissionInfo made for the results screen.
        foreach (TaskInfoView task in results.taskViews)
        {
            task.movingObjectAnim = task.gameObject.AddComponent<MovingObjectsAnimation>();
            task.movingObjectAnim.startPoint = task.reward.transform;
            task.movingObjectAnim.middlePoint = arc;
            task.movingObjectAnim.endPoint = results.coins.transform;
            // Each row's coins fly from its reward text over the arc point at (100, 300) to the
            // coins-won text, each living half a second.
            task.movingObjectAnim.objectSpawn = new Interval(0.05f, 0.1f);
            task.movingObjectAnim.objectSample = coin;
            task.movingObjectAnim.lifetime = 0.5f;
        }
        UIBackButtonController last = UiScreen<UIBackButtonController>("LastMission", "LastMission");
        Text("LastMissionText", last, 0f, 100f, "Every mission is done");
        last.back = Button("LastBack", last, 0f, -100f);

        PauseScreen pause = UiScreen<PauseScreen>("PauseScreen", "PauseScreen");
        pause.taskViews = new TaskInfoView[0];
        pause.stars = new UIIndicator[0];
        pause.resumeButton = Button("Resume", pause, -100f, -300f);
        pause.homeButton = Button("Home", pause, 100f, -300f);
        pause.missionProgress = Element<UIProgressBar>("MissionProgress", pause, 0f, 250f);
        pause.missionProgress.gameObject.AddComponent<MissionProgressBar>().bar = pause.missionProgress;
        pause.percents = Text("Percents", pause, 100f, 250f);
        pause.closeBtn = Make("Close", pause.transform);
        pause.coins = Text("PauseCoins", pause, -100f, 200f);
        pause.scores = Text("PauseScore", pause, 100f, 200f);
    }

    // The screen whose view the back key goes to comes first in its state.
    static void MainScreen(UIController screen, string stateName)
    {
        // First throws if ui has no state of that name, and the screen must be among
        // ui.controllers.
        UIStatesController.State state = ui.states.First(s => s.name == stateName);
        int index = Array.IndexOf(ui.controllers, screen);
        // Removes any earlier copies of the index, then puts it first. For example, indexes {3, 7,
        // 9} with the screen at 7 become {7, 3, 9}.
        state.indexes = state.indexes.Where(i => i != index).Prepend(index).ToArray();
    }

    static MissionButton MissionButtonOf(MissionSelect select, int index)
    {
        string name = "Mission" + index + "Button";
        // Three columns at x -160, 0 and 160, with rows 150 apart from y 200 down. Mission4 (index
        // 4) lands at (0, 50).
        MissionButton button = Button(name, select, -160f + 160f * (index % 3), 200f - 150f * (index / 3)).gameObject.AddComponent<MissionButton>();
        button.button = button.GetComponent<UIButton>();
        button.label = Text(name + "Label", button, 0f, 30f);
        button.stars = At(Indicator(name + "Stars", button, "no stars", "*", "**", "***"), 0f, 0f);
        button.lockView = Text(name + "Lock", button, 0f, -30f, "locked");
        return button;
    }

    // What the briefing and the results share: the mission's name, its three tasks with their
    // requirement hint, its stars, and the friends' leaderboard on a second page, which lies over
    // whatever else the state shows in the middle of the screen.
    static void MissionInfo(MissionInfoController screen)
    {
        // Child names take the screen's name as a prefix, so the briefing and the results get
        // separate objects.
        string name = screen.name;
        screen.missionName = Text(name + "Mission", screen, 0f, 330f);
        // The three stars sit at x -50, 0 and 50.
        screen.stars = Enumerable.Range(1, 3).Select(i => At(Indicator(name + "Star" + i, screen, "-", "*"), -100f + 50f * i, 290f)).ToArray();
        UIView pages = Element<UIView>(name + "Pages", screen, 0f, -50f);
        screen.scroller = pages.gameObject.AddComponent<PagesScroller>();
        screen.scroller.switchTime = 0.5f;
        // The friends page starts 900 to the right and one layer deeper, off the visible area,
        // until the scroller switches to it in 0.5 seconds.
        screen.scroller.pages = new List<UILayer> { Layer(name + "TaskPage", pages, 0f, -51.1f, 480f, 380f), Layer(name + "FriendsPage", pages, 900f, -51.1f, 480f, 380f) };
        screen.scroller.layer = screen.scroller.pages[0];
        screen.scroller.pages[1].depth = -1;
        RequirementView require = Make<RequirementView>(name + "Requirement", Under(screen));
        require.msg = Text(name + "RequirementText", require, 0f, -200f);
        require.goToShopBtn = Button(name + "ToShop", require, -80f, -250f);
        require.cancelBtn = Button(name + "Cancel", require, 80f, -250f);
        // A single requirement view is shared by all three task rows and starts inactive.
        require.gameObject.SetActive(false);
        // The rows sit at y 60, 0 and -60 on the task page.
        screen.taskViews = Enumerable.Range(1, 3).Select(i => TaskView(name + "Task" + i, screen.scroller.pages[0], 120f - 60f * i, require)).ToArray();
        screen.leaderboards = FriendsLeaderboard(screen.scroller.pages[1]);
    }

    static TaskInfoView TaskView(string name, Component page, float y, RequirementView require)
    {
        UIView row = Element<UIView>(name, page, 0f, y);
        TaskInfoView view = row.gameObject.AddComponent<TaskInfoView>();
        view.description = Text(name + "Text", row, -40f, 0f);
        view.reward = Text(name + "Reward", row, 120f, 0f);
        // The "done" and "failed" texts share one spot at x 170.
        view.trigger = Text(name + "Done", row, 170f, 0f, "done");
        view.failed = Text(name + "Failed", row, 170f, 0f, "failed");
        view.require = Button(name + "Require", row, 210f, 0f);
        view.requirementView = require;
        view.animations = new CurveAnimation[0];
        return view;
    }

    // The menu cube before the cube camera, shown with the mission grid: its faces (the top one
    // turned to the camera, CurrentEdge), a marker a mission, five to a face, the route between
    // them, the highlight on the next mission and the daily present.
    static void MenuCube()
    {
        // The scene must hold an object named CubeCamera with a Camera, or this line throws.
        Camera cam = GameObject.Find("CubeCamera").GetComponent<Camera>();
        Transform view = Make("CurrentEdge", cam.transform).transform;
        view.localPosition = Vector3.forward * 9f;
        // The view points along the camera's up axis, with the camera's back as its up. The cube,
        // one unit farther out, takes the same rotation.
        view.localRotation = Quaternion.LookRotation(Vector3.up, Vector3.back);
        GameObject cube = Make("MenuCube", cam.transform);
        cube.transform.localPosition = Vector3.forward * 10f;
        cube.transform.localRotation = view.localRotation;
        MissionSelect select = ui.GetComponentInChildren<MissionSelect>();
        MainMenuCube mirror = Element<MainMenuCube>("CubeMirror", select, 0f, 0f);
        mirror.element = select.view;
        mirror.cubeView = cube.AddComponent<CubeMenuMainView>();

        // Face offsets each face by one unit along its own up, so Top lies at (0, 1, 0) and Far at
        // (0, 0, 1) in the cube's space.
        Transform[] faces = cubeFaces = new[] { Face(cube, "Top", Quaternion.identity, cam), Face(cube, "Far", Quaternion.Euler(90f, 0f, 0f), cam) };
        GameObject marks = Make("Markers", cube.transform);
        markers = marks.AddComponent<MarkerContainer>();
        // Five markers to a face: Mission0 to Mission4 fill places 0 to 4 on Top, and Mission5
        // takes place 0 on Far. Only two faces exist, so at most ten missions fit.
        markers.markers = missionManager.missions.Select((m, i) => Marker(m, faces[i / 5], i % 5)).ToArray();
        markers.currentMarker = Make<MeshRenderer>("Current", marks.transform).gameObject;
        marks.AddComponent<CubeMenuMissionView>().markers = markers;

        cubeRoute = cube.AddComponent<CubeMenuRouting>();
        cubeRoute.routeMaterial = new Material(Shader.Find("Unlit/Texture"));
        Make<MeshRenderer>("Route", cube.transform).sharedMaterial = cubeRoute.routeMaterial;
        cubeRoute.container = markers;
        int parts = markers.markers.Length - 1;
        // With six markers there are five parts, each a fifth of the route: 0 to 0.2, 0.2 to 0.4,
        // and so on.
        cubeRoute.routeParts = Enumerable.Range(0, parts).Select(i => new CubeMenuRouting.RouteData { startCoords = (float)i / parts, endCoords = (float)(i + 1) / parts }).ToArray();
        cubeRoute.rotations = new CubeMenuRouting.RotationData[0];
        // Each part gets the face of the marker it ends at: parts ending at markers 1 to 4 get
        // Top, and the part ending at marker 5 gets Far.
        cubeRoute.edges = Enumerable.Range(1, parts).Select(i => faces[i / 5]).ToArray();
        cubeRoute.currentEdge = view;
        cubeRoute.cam = cam;
        cubeRoute.animationLength = 1f;
        cubeRoute.rotator = cube.AddComponent<SwipeRotator>();
        cubeRoute.rotator.view = view;
        GameObject effect = Make("Marker Effect");
        effect.AddComponent<ParticleSystem>();
        cubeRoute.effect = effect.AddComponent<Effect>();
        Engine.MakePrefab(effect);
        cubeRotator = cube.AddComponent<RotateToMarker>();
        cubeRotator.view = view;
        cubeRotator.sides = faces;
        // The cube starts hidden.
        cube.SetActive(false);
        // The results screen comes from MissionScreens, which must already have run.
        ui.GetComponentInChildren<ResultsScreeen>().route = cubeRoute;
    }

    static Transform Face(GameObject cube, string name, Quaternion rotation, Camera cam)
    {
        Transform face = Make(name, cube.transform).transform;
        face.localRotation = rotation;
        face.localPosition = rotation * Vector3.up;
        face.gameObject.AddComponent<MarkersHide>().cameraTransform = cam.transform;
        return face;
    }

    static MissionMarker Marker(Mission mission, Transform face, int place)
    {
        MissionMarker marker = Make<MissionMarker>(mission.identifier + " Marker", face);
        // Places 0 to 4 run across x -0.8, -0.4, 0, 0.4 and 0.8, zigzagging between z 0 and 0.3,
        // just above the face.
        marker.transform.localPosition = new Vector3(-0.8f + 0.4f * place, 0.01f, 0.3f * (place % 2));
        marker.gameObject.AddComponent<MeshRenderer>();
        marker.mission = mission;
        marker.locked = Make<MeshRenderer>("Lock", marker.transform).gameObject;
        marker.stars = Enumerable.Range(1, 3).Select(i => Make<MeshRenderer>("Star" + i, marker.transform).gameObject).ToArray();
        return marker;
    }

    // The daily gift: once a day a random open mission gets a present on one of its blocks; picking
    // it pays by the streak day. The daily challenge: three parts to pick on the road each day.
    static void Daily()
    {
        dailyMission = Make<DailyMissionController>("Daily Mission");
        // One reward per day of the streak, five in all. The gift screen's day row is built from
        // this count.
        dailyMission.rewards = new[]
        {
            new DailyMissionReward { coins = 100 }, new DailyMissionReward { coins = 200 }, new DailyMissionReward { coins = 200, clovers = 1 },
            new DailyMissionReward { coins = 300, clovers = 1 }, new DailyMissionReward { coins = 500, clovers = 2 }
        };
        dailyMission.sequence = Make<DailyMissionBonusSequence>("Gift Sequence", dailyMission.transform);
        // The gift's sequence has priority 3, against 2 for the daily parts and 1 for a mission's
        // own bonuses.
        dailyMission.sequence.priority = 3;
        dailyMission.sequence.interrupt = false;
        dailyMission.sequence.bonus = RoadItem<DailyMissionItem>("Daily Gift");
        bonusScenario.AddSequence(dailyMission.sequence);
        dailyMission.markers = markers;
        dailyMission.rotator = cubeRotator;
        // The present is made under the markers and hidden. DescribeMissions finds the marker it
        // belongs to by its parent.
        dailyMission.presentMarker = Make<MeshRenderer>("Present", markers.transform).gameObject;
        dailyMission.presentMarker.SetActive(false);
        MainMenu menu = UiScreen<MainMenu>("MainMenu", "CubeSelect");
        menu.cubeSelectButton = Button("Cube", menu, 0f, 100f);
        menu.settings = Button("SettingsButton", menu, 180f, 350f);
        menu.facebook = Button("FacebookButton", menu, -180f, 200f);
        menu.messages = Button("MessagesButton", menu, -180f, 200f);
        menu.character = Button("CharacterButton", menu, 180f, -100f);
        DilyMisisonMainMenuBtn gift = Button("DailyGift", menu, -150f, -200f).gameObject.AddComponent<DilyMisisonMainMenuBtn>();
        gift.btn = gift.GetComponent<UIButton>();
        gift.timer = Text("DailyGiftTimer", gift, 0f, -40f);

        DailyMissionCompleteScreen complete = UiScreen<DailyMissionCompleteScreen>("DailyMissionComplete", "MissionComplete", "DailyMissionComplete");
        // Five day slots at x -120, -40, 40, 120 and 200 (-200 + 80i).
        complete.dayElements = Enumerable.Range(1, dailyMission.rewards.Length).Select(i =>
        {
            DayElement day = Element<UIView>("GiftDay" + i, complete, -200f + 80f * i, 200f).gameObject.AddComponent<DayElement>();
            day.indicator = Indicator("GiftDay" + i + "State", day, "-", "got", "...");
            return day;
        }).ToArray();
        complete.continueBtn = Button("Continue", complete, 0f, -300f);
        complete.presents = Element<UIContainer>("Presents", complete, 0f, 0f);
        complete.coinsCount = Text("GiftCoins", complete.presents, -100f, 0f);
        complete.cloverCount = Text("GiftClovers", complete.presents, 0f, 0f);
        complete.boostCount = Text("GiftBoosts", complete.presents, 100f, 0f);

        dailyTask = Make<DailyTaskTimedController>("Daily Task");
        DailyTaskBonusSequence parts = Make<DailyTaskBonusSequence>("Daily Parts", dailyTask.transform);
        parts.priority = 2;
        parts.interrupt = false;
        parts.controller = dailyTask;
        // Three pickups with indexes 0, 1 and 2.
        parts.bonusesToPick = Enumerable.Range(0, 3).Select(i => DailyPart(i)).ToArray();
        DailyTaskScenarioHelper helper = dailyTask.gameObject.AddComponent<DailyTaskScenarioHelper>();
        helper.scenario = bonusScenario;
        helper.sequence = parts;
        dailyTask.gameObject.AddComponent<DailyTaskController>().sequences = new[] { parts };

        DailyChallengeView challenge = UiScreen<DailyChallengeView>("DailyChallenge", "Missions");
        challenge.taskController = dailyTask;
        challenge.dailyTaskCompleteState = At(Indicator("ChallengeState", challenge, "collect the three parts", "challenge done"), 0f, -250f);
        challenge.progressIndicators = Enumerable.Range(1, 3).Select(i => At(Indicator("ChallengePart" + i, challenge, "-", "+"), -150f + 50f * i, -290f)).ToArray();
        // The countdown shows under the "done" state and the reset time under the "collect" state.
        challenge.timeLeft = Text("ChallengeNext", challenge.dailyTaskCompleteState.states[1], -120f, -80f);
        challenge.toReset = Text("ChallengeReset", challenge.dailyTaskCompleteState.states[0], 120f, -80f);
        // Beside the challenge, so the days move on before the view reads them.
        challenge.reward = dailyTask.gameObject.AddComponent<DailyChallengeRewardManager>();
        challenge.reward.taskController = dailyTask;
        challenge.reward.rewards = new DailyChelengeReward[0];
        // Three day slots. Their "today" marks sit at x 100, 150 and 200, to the right of the part
        // marks at -100, -50 and 0.
        challenge.reward.days = Enumerable.Range(1, 3).Select(i =>
        {
            DailyTaskDay day = Make<DailyTaskDay>("ChallengeDay" + i, challenge.transform);
            day.indicator = At(Indicator("ChallengeDay" + i + "Today", challenge, "", "today"), 50f + 50f * i, -290f);
            day.completed = Element<UIView>("ChallengeDay" + i + "Done", challenge, 0f, 0f);
            return day;
        }).ToArray();
        challenge.daily = At(Indicator("ChallengeDay", challenge, "day 1", "day 2", "day 3"), 0f, -370f);
        // The scene must already hold a DailyTaskBar object carrying a UIFadingBar.
        GameObject bar = GameObject.Find("DailyTaskBar");
        DailyTaskView barView = bar.AddComponent<DailyTaskView>();
        barView.bar = bar.GetComponent<UIFadingBar>();
        barView.globalState = Indicator("DailyTaskDone", barView.bar, "", "done");
        barView.itemsStates = Enumerable.Range(1, 3).Select(i => Indicator("DailyTaskPart" + i, barView.bar, "", "+")).ToArray();
    }

    // A pickup on the road's bonus slot: a trigger the hero sets off.
    static GameObject RoadItem<T>(string name) where T : TriggerListener
    {
        // Builds a trigger object with one listener of type T and a view child, then returns what
        // MakePrefab gives back for it.
        GameObject go = Make(name);
        go.AddComponent<SchemeObject>();
        go.AddComponent<BoxCollider>().isTrigger = true;
        Trigger trigger = go.AddComponent<Trigger>();
        go.AddComponent<T>().trigger = trigger;
        Make<MeshRenderer>("View", go.transform);
        return Engine.MakePrefab(go);
    }

    static GameObject DailyPart(int index)
    {
        // The part is an Item pickup with a DailyTaskItem added on the same trigger. Names run
        // from Daily Part 1 to Daily Part 3.
        GameObject part = RoadItem<Item>("Daily Part " + (index + 1));
        DailyTaskItem item = part.AddComponent<DailyTaskItem>();
        item.trigger = part.GetComponent<Trigger>();
        item.index = index;
        return part;
    }

    // The running mission with its tasks and progress; the menu cube while it is shown; the daily
    // gift and challenge.
    static partial void DescribeMissions(StringBuilder text)
    {
        // Returns without output unless scene index 1 is loaded and missionManager is set.
        if (Application.loadedLevel != 1 || !missionManager)
        {
            return;
        }
        Mission mission = missionManager.activeMission;
        if (mission)
        {
            // The invariant culture keeps the decimal point fixed, so a progress of 0.5 prints as
            // 0.50.
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "mission {0}: {1}, progress {2:0.00}", mission.identifier, mission.description, mission.progress.GetProgress()));
            foreach (Task task in mission.GetComponentInChildren<TaskManager>().tasks)
            {
                // A completed task shows "(done)" even if it is also marked failed.
                text.AppendLine("task " + task.name + ": " + task.description + (task.completed ? " (done)" : task.failed ? " (failed)" : ""));
            }
        }
        if (markers && markers.gameObject.activeInHierarchy)
        {
            // Takes the first face whose MarkersHide reports it shown, and prints "no" when none
            // is.
            Transform face = cubeFaces.FirstOrDefault(f => f.GetComponent<MarkersHide>().isShown);
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "cube: {0} face shown, route {1:0.00}", face ? face.name : "no", cubeRoute.routeMaterial.GetFloat("_Progress")));
            // For each marker, a lock wins. Otherwise its rating prints as stars, so 2 gives "
            // **", and 0 prints " open". The next and gift flags come from which marker the
            // current and present objects are parented to.
            text.AppendLine("markers: " + string.Join(", ", markers.markers.Select(m => m.mission.identifier + (m.locked.activeSelf ? " locked" : m.mission.raiting > 0 ? " " + new string('*', m.mission.raiting) : " open") + (markers.currentMarker.transform.parent == m.transform ? " (next)" : "") + (dailyMission.presentMarker.activeSelf && dailyMission.presentMarker.transform.parent == m.transform ? " (gift)" : ""))));
        }
        if (finishedTasks.onScreen)
        {
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "results: tasks at scale {0:0.00}, coins flying at {1}", finishedTasks.transform.localScale.x,
                string.Join(" ", UnityEngine.Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name == "FlyingCoin(Clone)").Select(r => r.transform.position))));
        }
        // The part count is the number of true entries in completedParts, out of three.
        text.AppendLine("daily gift: " + (dailyMission.missionAvailable ? "available" : "next in " + dailyMission.timeToNextDailyMissoin) + ", streak " + dailyMission.dailyProgress
            + "; daily challenge: " + dailyTask.completedParts.Count(p => p) + "/3 parts");
    }
}
