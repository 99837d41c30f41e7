// The scenes of the game as a scene file would hold them, built from the game's classes. Each
// area of the game adds its part through the partial methods below, in a file of its own.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    static readonly Dictionary<string, Action<Game, string>> commands = new Dictionary<string, Action<Game, string>>();

    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    // Scene 0: the services that live across scenes, then the loader, which loads scene 1.
    public static void BuildLoader()
    {
        LoaderServices();
        Preloader();
        LoaderScreen();
    }

    // Scene 1: the Initializer first, its Initialize components beside it (added by World() in the
    // order they set the world up, from the block prefabs to the hero's first block), then the rest.
    public static void BuildGame()
    {
        GameObject initializer = Make("Initializer");
        initializer.AddComponent<Initializer>();
        World();
        Ui();
        Hud();
        Dangers();
        Missions();
        Shop();
        Social();
        Analytics();
        Tools();
    }

    static partial void LoaderServices();
    static partial void Preloader();
    static partial void LoaderScreen();
    static partial void World();
    static partial void Ui();
    static partial void Hud();
    static partial void Dangers();
    static partial void Missions();
    static partial void Shop();
    static partial void Social();
    static partial void Analytics();
    static partial void Tools();

    static partial void WorldCommands(Dictionary<string, Action<Game, string>> commands);
    static partial void UiCommands(Dictionary<string, Action<Game, string>> commands);
    static partial void ToolCommands(Dictionary<string, Action<Game, string>> commands);

    static partial void DescribeUi(StringBuilder text);
    static partial void DescribeWorld(StringBuilder text);
    static partial void DescribeDangers(StringBuilder text);
    static partial void DescribeMissions(StringBuilder text);
    static partial void DescribeShop(StringBuilder text);
    static partial void DescribeSocial(StringBuilder text);
    static partial void DescribeAnalytics(StringBuilder text);

    public static bool Command(Game game, string verb, string arg)
    {
        if (commands.Count == 0)
        {
            WorldCommands(commands);
            UiCommands(commands);
            ToolCommands(commands);
        }
        Action<Game, string> command;
        if (!commands.TryGetValue(verb, out command))
        {
            return false;
        }
        command(game, arg);
        return true;
    }

    public static void Describe(StringBuilder text)
    {
        DescribeUi(text);
        DescribeWorld(text);
        DescribeDangers(text);
        DescribeMissions(text);
        DescribeShop(text);
        DescribeSocial(text);
        DescribeAnalytics(text);
    }
}
