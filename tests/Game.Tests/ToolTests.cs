/*
 * Exercises the editor tools and debug panels through commands sent with Run.Do: menu items, gui
 * controls, gizmos and screen dumps. Each test waits briefly for the scene, issues commands, then
 * checks both the returned text and the objects' fields. MissionRun and the social panel test
 * reuse the MissionTests and SocialTests setup. The data file test points the current directory at
 * a temporary folder, so the tables saved through the relative Assets paths land there.
 */
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

/// <summary>
/// The editor's tools and the debug panels through the Player's commands menu, gui, gizmos and
/// screen.
/// </summary>
public class ToolTests
{
    /// <summary>
    /// GameObject.Find searches active objects only, so it returns null for an inactive or missing
    /// name.
    /// </summary>
    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    [Fact]
    public void TheCubeWorldIsClearedAndGeneratedFromItsMenu()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            WorldEditor editor = WorldEditor.Find();
            // The first block and its corner are kept so the regenerated world can be checked
            // against them.
            WorldBlock first = editor.blocks[0];
            Vector3 corner = first.position;
            // Deactivate Immediate removes the block's instance at once, leaving no Block under
            // it.
            Assert.Contains("WorldBlock.DeactivateImmediate", run.Do("menu WorldBlock[Top] Deactivate Immediate"));
            Assert.Null(first.GetComponentInChildren<Block>());
            run.Do("menu WorldBlock[Top] Activate");
            // Activate brings the StraightBlock instance back.
            Assert.Equal("StraightBlock", first.instance.name);
            Assert.NotNull(first.GetComponentInChildren<Block>());

            run.Do("menu WorldEditor Clear");
            // Clear removes every child of the editor and empties the blocks array.
            Assert.Equal(0, editor.transform.childCount);
            Assert.Empty(editor.blocks);
            run.Do("menu WorldEditor Generate", "menu WorldEditor SetIndices");
            // Generate builds 24 blocks, and SetIndices numbers each one by its array position, as
            // block 13 shows.
            Assert.Equal(24, editor.blocks.Length);
            Assert.Equal(corner, editor.blocks[0].position);
            Assert.Equal(13, editor.blocks[13].indexInWorld);
            Assert.Same(editor.blocks[5], editor.GetWorldBlockAtPoint(editor.blocks[5].position));
            // Generated away from the scene's centre, each block is still found at its place.
            editor.transform.position = new Vector3(200, 0, 0);
            run.Do("menu WorldEditor Generate", "menu WorldEditor SetIndices");
            // Every block is found again by its own position after the move.
            Assert.All(editor.blocks, b => Assert.Same(b, editor.GetWorldBlockAtPoint(b.position)));
        }
    }

    [Fact]
    public void TheGizmosShowTheWorldAndTheMarkers()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            string gizmos = run.Do("gizmos");
            // The world gizmo is a cube at the origin, 216.1 units on each side.
            Assert.Contains("gizmo WorldEditor (WorldEditor): cube (0.0, 0.0, 0.0) size=(216.1, 216.1, 216.1)", gizmos);
            Assert.Contains("gizmo TestPoint (TestPoint): sphere (0.0, 128.5, 0.0) r=1", gizmos);
            // TestNeighbours is expected to draw exactly four debug lines.
            Assert.Equal(4, gizmos.Split('\n').Count(l => l.StartsWith("gizmo TestNeighbours (TestNeighbours): debug line")));
            Assert.Contains("gizmo Road Switcher (RoadSwitcher): wire sphere", gizmos);
            Assert.Contains("gizmo Hero (LineCollider): wire cube", gizmos);
            Assert.Contains("gizmo Hero (RollColliderChanger): wire cube (-61.8, 123.8, -111.1) size=(1.0, 0.6, 1.0)", run.Do("gizmos Hero"));
        }
    }

    // A run of the first sprint, started from its briefing.
    static Run MissionRun()
    {
        // Mission 1 is started and briefed before PlayMission begins the run.
        Run run = MissionTests.Started(1);
        MissionTests.Brief(run, 1);
        run.Do("tap PlayMission");
        return run;
    }

    [Fact]
    public void TheDebugPanelShowsTheRunAndSwitchesTheRenderPath()
    {
        using (Run run = MissionRun())
        {
            string screen = run.Do("wait 1", "screen");
            Assert.Contains("gui label: Current road: Road", screen);
            Assert.Contains("gui label: Current Block Info: StraightBlock : 1", screen);
            Assert.Contains("gui label: CurrentMission: Mission1", screen);
            // The regex accepts 59.9 followed by digits, or 60 with an optional .0 part, so small
            // drift in the measured frame rate still passes.
            Assert.Matches(@"gui label: FPS: (59\.9\d*|60(\.0\d*)?)\s", screen);
            // Waits until the current block has picked a scheme, since reading it earlier would
            // find none.
            MissionTests.WaitUntil(run, () => Scenes.hero.movementState.block.GetComponentInChildren<SchemeManager>().currentScheme);
            BlockScheme scheme = Scenes.hero.movementState.block.GetComponentInChildren<SchemeManager>().currentScheme;
            Assert.Contains("gui label: Scheme Info: " + scheme.name + " : " + scheme.enterPoint, run.Do("wait 0.1", "screen"));
            // Pressing the button while it reads UsePlayerSettings moves the camera to VertexLit,
            // and the button is relabelled to match.
            run.Do("gui Render path UsePlayerSettings");
            Assert.Equal(RenderingPath.VertexLit, UIManager.current.camera.renderingPath);
            Assert.Contains("gui button: Render path VertexLit", run.Do("wait 0.1", "screen"));
            Assert.Contains("Ads: Gameplay interstitial shown", run.Do("gui Show ads"));
        }
    }

    [Fact]
    public void TheBlocksListStepsThroughTheSchemes()
    {
        using (Run run = new Run())
        {
            // The list opens on easy_01 with entry point 2.
            Assert.Contains("gui label: Name: easy_01(Clone)| Entry point: 2", run.Do("wait 0.1", "screen"));
            // NextScheme moves to medium_01, and the > button brings easy_01 back.
            run.Do("menu BlocksList NextScheme", "wait 0.1");
            Assert.Contains("gui label: Name: medium_01(Clone)| Entry point: 2", run.Do("screen"));
            run.Do("gui >", "wait 0.1");
            Assert.Contains("gui label: Name: easy_01(Clone)| Entry point: 2", run.Do("screen"));
            // Only one scheme sits at the scene root, so stepping replaces the shown scheme
            // instead of adding another.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<BlockScheme>(), s => s.transform.parent == null);
            // A block without schemes shows no scheme.
            BlocksList list = Find("BlocksList").GetComponent<BlocksList>();
            // A block with no schemes is appended so the > button reaches it next.
            list.blocks = list.blocks.Concat(new[] { new GameObject("Plain").AddComponent<Block>() }).ToArray();
            string screen = run.Do("gui >", "wait 0.1", "screen");
            Assert.Contains("gui label: Plain(Clone)", screen);
            // For that block only its name is shown, with no scheme line.
            Assert.DoesNotContain("gui label: Name:", screen);
        }
    }

    [Fact]
    public void EffectsAreSpawnedAndTheRunAnimationSwitched()
    {
        using (Run run = new Run())
        {
            // Shield Hit is spawned as the first child of EffectSpawner and is left active.
            run.Do("wait 0.1", "gui Shield Hit");
            Assert.Equal("Shield Hit", Find("EffectSpawner").transform.GetChild(0).name.Replace("(Clone)", ""));
            Assert.True(Find("EffectSpawner").transform.GetChild(0).gameObject.activeSelf);
            // Two presses set RunType to 2, and a third brings it back to 0.
            run.Do("gui Next", "gui Next");
            Assert.Equal(2f, (float)Scenes.hero.view.GetComponent<Animator>().GetParameter("RunType"));
            run.Do("gui Next");
            Assert.Equal(0f, (float)Scenes.hero.view.GetComponent<Animator>().GetParameter("RunType"));
        }
    }

    [Fact]
    public void TheCountersFollowTheRunAndFinishEndsTheMission()
    {
        using (Run run = MissionRun())
        {
            // One jump in the run gives a jump count of 1 and a combo score of 10.
            run.Do("wait 1", "swipe up", "wait 1");
            string screen = run.Do("screen");
            Assert.Contains("gui label: Jump count: 1", screen);
            Assert.Contains("gui label: Combo score: 10", screen);
            Assert.Contains("gui label: Distance mul: 1", screen);
            // Reset sets the jump count back to 0.
            run.Do("gui Reset", "wait 0.1");
            Assert.Contains("gui label: Jump count: 0", run.Do("screen"));
            // Finish ends the mission, which leaves mission 1 with a score above 0.
            run.Do("gui Finish", "wait 0.5");
            Assert.True(MissionTests.MissionAt(1).highscores > 0);
        }
    }

    [Fact]
    public void PrefabAndObjectHelpersFillTheirFields()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            SchemeObject barrier = Resources.FindObjectsOfTypeAll<SchemeObject>().First(s => s.name == "Barrier");
            // The colliders are cleared and the road name emptied, so the menu items below must
            // fill them again.
            barrier.lineColliders.Clear();
            ObjectSpawner left = Find("Barrier Left").GetComponent<ObjectSpawner>();
            left.roadName = "";
            ShopTab items = Resources.FindObjectsOfTypeAll<ShopTab>().First(t => t.name == "ItemsPage");
            // The row count before Generate, which should double after it.
            int rows = items.tabRoot.GetComponentsInChildren<ShopItemButton>().Length;
            // Runs the helpers' menu items one after another in a single command.
            run.Do("menu Barrier GetLineColliders", "menu Barrier Left GetRoadName", "menu Red Runner GenerateID", "menu Carousel Next", "menu ItemsPage Generate");
            Assert.Equal("Collider", barrier.lineColliders.Single().name);
            Assert.Equal("Road", left.roadName);
            // The id is the name's string hash; .NET string hashes can differ from one process to
            // the next, so the value is only compared within this run.
            Assert.Equal("Red Runner".GetHashCode(), Resources.FindObjectsOfTypeAll<CharacterShopItem>()[0].id);
            Assert.Contains("Shop.Redrunner.Name||Shop.Redrunner.Description", run.Do("menu Red Runner Form keys"));
            // Carousel Next moves the roulette to index 1.
            Assert.Equal(1, Resources.FindObjectsOfTypeAll<CharacterRoulete>()[0].currentIndex);
            Assert.Equal(2 * rows, items.tabRoot.GetComponentsInChildren<ShopItemButton>().Length);

            GameObject folded = Find("Folded Spawner");
            ObjectSpawnerDelegate point = folded.GetComponent<ObjectSpawner>().spawnerDelegate;
            // The spawner's delegate lives on the spawner's own object, with a height of 1.
            Assert.Same(folded, point.gameObject);
            Assert.Equal(1f, point.height);
            // The folded spawner's first child has no spawner of its own.
            Assert.Null(folded.transform.GetChild(0).GetComponent<ObjectSpawner>());
        }
    }

    [Fact]
    public void MenuItemsChangeTheGameState()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.1");
            // A social user is stored so that ClearPlayerPrefs can be seen to remove it.
            PlayerPrefs.SetString("SocialUser", SocialTests.Sam);
            run.Do("menu SessionBuff Apply buff", "menu Lives Clear", "menu Slider OnInstantiate", "menu DataPreloader ClearPlayerPrefs");
            Assert.False(PlayerPrefs.HasKey("SocialUser"));
            Assert.True(Scenes.hero.shielded);
            Assert.Equal(0, Scenes.lives.lives);
            // Slider OnInstantiate points the obstacle's target at the hero's movement component.
            Assert.Same(Scenes.hero.movement, Resources.FindObjectsOfTypeAll<AcrossMovingObstacle>()[0].target);
            run.Do("menu Achievements GenerateAchievements", "wait 0.1");
            // Skip(3) passes over the three achievements already present; the generated three
            // follow them.
            Achivement[] generated = Scenes.achievements.achivements.Skip(3).ToArray();
            Assert.Equal(new[] { "achievement_first_mission", "achievement_coins_5", "achievement_coins_50" }, generated.Select(a => a.achivementId));
            Assert.All(generated, a => Assert.IsType<CountTask>(a.task));
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    // The mission's route table saved, a row added to the file by hand, loaded and saved again.
    [Fact]
    public void TheMissionDataFilesKeepARowAddedByHand()
    {
        string folder = Environment.CurrentDirectory;
        // The current directory moves to a new temporary folder so the relative Assets paths write
        // there; the finally block restores it.
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            string table = "Assets/TextFiles/MissionsData/Mission1_SchemeData.txt";
            Directory.CreateDirectory(Path.GetDirectoryName(table));
            using (Run run = new Run())
            {
                // A first run saves the mission's table to the file.
                run.Do("wait 0.1", "menu Mission1 SaveData");
            }
            // A row added by hand, in the same tab-separated form with a trailing newline.
            File.AppendAllText(table, "4\tmedium_01\tMEDIUM\tMission1\n");
            using (Run run = new Run())
            {
                // A second run loads the edited table, saves it again and then generates the empty
                // progress data.
                run.Do("wait 0.1", "menu Mission1 LoadData", "menu Mission1 SaveData", "menu Mission1 GenerateEmptyData");
            }
            // The table ends with the game's row 5 and then the hand-added row 4, so loading and
            // saving keep the file's order.
            Assert.EndsWith("5\teasy_01\tEASY\tMission1\n4\tmedium_01\tMEDIUM\tMission1\n", File.ReadAllText(table));
            // The progress file gains a row for the hand-added scheme, with its progress at 0.
            Assert.EndsWith("4\tmedium_01\t0\n", File.ReadAllText("Assets/Mission1_ProgressData.txt"));
        }
        finally
        {
            Environment.CurrentDirectory = folder;
        }
    }

    [Fact]
    public void TheSocialPanelsLogInListFriendsPostScoresAndSendARequest()
    {
        using (Run run = SocialTests.Started())
        {
            Assert.Contains("gui button: Login", run.Do("screen"));
            run.Do("tap Connect", "wait 0.5", "tap FacebookOk", "wait 0.5");
            // After login the panel shows the fake FB access token.
            Assert.Contains("gui label: Token: " + FB.AccessToken, run.Do("screen"));
            Assert.Contains("gui label: Sam:" + SocialTests.Sam, run.Do("gui GetFriends", "wait 0.5", "screen"));
            // PosScores and then GetScores report that the record is written to the missions
            // directly.
            Assert.Contains("Social: record to missions directly", run.Do("gui PosScores", "wait 0.5", "gui GetScores", "wait 0.5"));
            run.Do("gui Request Life test", "wait 0.5");
            // The panel's test request reaches Sam's mailbox with type 0.
            Assert.Equal(0, SocialTests.Mailbox(SocialTests.Sam).Single().type);
        }
    }

    [Fact]
    public void ThePlatformPanelOpensTheNativeDialogsAndShowsTheAnswer()
    {
        using (Run run = new Run())
        {
            Assert.Contains("native dialog Do you like this game?", run.Do("wait 0.5", "gui RateMe", "screen"));
            // Answering the dialog with Later shows that answer in a label.
            Assert.Contains("gui label: Later", run.Do("dialog Later", "screen"));
            Assert.Contains("native dialog Quit | Do you want to quit? | Yes | No", run.Do("gui QuitDialog", "screen"));
        }
    }
}
