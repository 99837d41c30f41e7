// The editor's tools and a development build's debug panels: the OnGUI panels of scene 1, the data
// files the design tools read, and the commands that run [ContextMenu] items, press OnGUI buttons
// and print what the gizmos draw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static partial void Tools()
    {
        Make<DebugGUI>("DebugGUI");
        BlocksList blocks = Make<BlocksList>("BlocksList");
        blocks.blocks = UnityEngine.Object.FindObjectsOfType<WorldBlockGenerator>()[0].blocks.Select(b => b.GetComponent<Block>()).ToArray();
        EffectSpawner effects = Make<EffectSpawner>("EffectSpawner");
        effects.effects = Prefabs<Effect>();
        Make<RunSwitcher>("RunSwitcher").animator = hero.view.GetComponent<Animator>();
        Make<FBFriendsDebug>("FBFriendsDebug");
        Make<FBTestScript>("FBTestScript");
        Make<SendRequest>("SendRequest");
        Make<FastMissionEdd>("FastMissionEdd");
        Make<ScoreTaskDebugGUI>("ScoreTaskDebugGUI");
        Make<TestGUI>("TestGUI");

        Make<TestPoint>("TestPoint").transform.position = Vector3.up * (BlockSize + 5);
        Make<TestNeighbours>("TestNeighbours").transform.position = GameObject.Find("WorldEditor").GetComponent<WorldEditor>().blocks[1].position;
        SessionBuff session = Make<SessionBuff>("SessionBuff");
        session.buff = GameObject.Find("Buffs/Shield Buff").GetComponent<Buff>();
        session.hero = hero;
        // Switched on by the designer who applies it: a shield never applied throws on its removal at death.
        session.gameObject.SetActive(false);
        // A spawner laid out over two objects, as a designer edits it, folded into one as it wakes.
        GameObject folded = Make("Folded Spawner");
        folded.AddComponent<FoldGameObject>();
        ObjectSpawner spawner = Make<ObjectSpawner>("Spawner", folded.transform);
        spawner.spawnerDelegate = spawner.gameObject.AddComponent<PointSpawnerDelegate>();
        spawner.spawnerDelegate.height = 1;
        spawner.mark = ObjectMark.Bonus;

        foreach (Mission mission in missionManager.missions)
        {
            mission.GetComponent<BlockIdDependendSequence>().data = DataFile("TextFiles/MissionsData/" + mission.name + "_SchemeData.txt");
            mission.GetComponent<MissionProgress>().data = DataFile(mission.identifier + "_ProgressData.txt");
        }
        // The mission checker writes into the project's folder: it is there when the Player runs in one.
        if (Directory.Exists("Assets/TextFiles/MissionsChecker"))
        {
            Make<SchemeDebugFlag>("SchemeDebugFlag");
        }
    }

    // A design data file of the project, in the current folder's Assets where the design tools write it; its folder is made as the project has it.
    static TextAsset DataFile(string path)
    {
        string file = Path.Combine("Assets", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
    }

    static partial void ToolCommands(Dictionary<string, Action<Game, string>> commands)
    {
        commands["menu"] = (game, arg) => Menu(arg);
        commands["gui"] = (game, arg) =>
        {
            GUI.Press(arg);
            game.Wait(2 * Engine.FrameTime);
            if (!GUI.drawn.Contains("button: " + arg))
            {
                GUI.Press(null);
                Console.WriteLine("no gui button " + arg);
            }
        };
        commands["gizmos"] = (game, arg) => DrawGizmos(arg);
    }

    // The prefabs (assets, not in the scene) that have a T.
    static T[] Prefabs<T>() where T : Component
    {
        HashSet<T> scene = new HashSet<T>(UnityEngine.Object.FindObjectsOfType<T>());
        return UnityEngine.Resources.FindObjectsOfTypeAll<T>().Where(c => c.gameObject.activeInHierarchy && !scene.Contains(c)).ToArray();
    }

    // Objects named NAME (or with the path NAME from their root): active ones first, then inactive
    // ones and prefabs, as the editor's hierarchy and project hold them.
    static IEnumerable<GameObject> Named(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Concat(UnityEngine.Resources.FindObjectsOfTypeAll<GameObject>())
            .Distinct().Where(go => go.name == name || PathOf(go.transform) == name);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static IEnumerable<MethodInfo> Methods(Component c)
    {
        for (Type t = c.GetType(); t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(Declared).Where(m => m.GetParameters().Length == 0 && m.GetBaseDefinition().DeclaringType == t))
            {
                yield return m;
            }
        }
    }

    // Runs the [ContextMenu(ITEM)] methods of the first object named OBJECT that has them, on each
    // of its components that has one; the words of "OBJECT ITEM" are split where such an object is.
    static void Menu(string arg)
    {
        for (int space = arg.IndexOf(' '); space > 0; space = arg.IndexOf(' ', space + 1))
        {
            string item = arg.Substring(space + 1);
            foreach (GameObject go in Named(arg.Substring(0, space)))
            {
                List<KeyValuePair<Component, MethodInfo>> items = go.GetComponents<Component>()
                    .SelectMany(c => Methods(c).Where(m => m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == item)).Select(m => new KeyValuePair<Component, MethodInfo>(c, m))).ToList();
                foreach (KeyValuePair<Component, MethodInfo> run in items)
                {
                    Console.WriteLine("menu " + go.name + ": " + run.Key.GetType().Name + "." + run.Value.Name);
                    Invoke(run.Key, run.Value);
                }
                if (items.Count > 0)
                {
                    return;
                }
            }
        }
        Console.WriteLine("no menu item " + arg);
    }

    static void Invoke(Component c, MethodInfo m)
    {
        try
        {
            Engine.Run(() => m.Invoke(c, null));
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " " + (e.InnerException.StackTrace ?? "").Split('\n')[0].Trim());
        }
    }

    // What OnDrawGizmos draws for the scripts of active objects, as the scene view shows it;
    // with OBJECT, what OnDrawGizmosSelected draws for that object selected.
    static void DrawGizmos(string selected)
    {
        IEnumerable<MonoBehaviour> scripts = selected == "" ? UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            : Named(selected).Take(1).SelectMany(go => go.GetComponents<MonoBehaviour>());
        string message = selected == "" ? "OnDrawGizmos" : "OnDrawGizmosSelected";
        int count = 0;
        foreach (MonoBehaviour script in scripts)
        {
            foreach (MethodInfo m in Methods(script).Where(m => m.Name == message))
            {
                Gizmos.drawn.Clear();
                Gizmos.color = Color.white;
                Gizmos.matrix = Matrix4x4.identity;
                Invoke(script, m);
                foreach (string drawn in Gizmos.drawn)
                {
                    Console.WriteLine("gizmo " + script.name + " (" + script.GetType().Name + "): " + drawn);
                    count++;
                }
            }
        }
        Console.WriteLine(count + " gizmos");
    }
}
