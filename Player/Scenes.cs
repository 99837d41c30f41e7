// The scenes of the game as a scene file would hold them, built from the game's classes; each
// area of the game adds its part in a file of its own.
using System;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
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

    public static void BuildLoader()
    {
        Loader();
    }

    public static void BuildGame()
    {
        GameObject initializer = Make("Initializer");
        initializer.AddComponent<Initializer>();
        Initialize(initializer);
        initializer.AddComponent<UnloadUnusedAssets>();
        Game();
    }

    static void Loader()
    {
        Application.LoadLevelAsync(1);
    }

    static partial void Initialize(GameObject initializer);

    static void Game()
    {
    }

    public static bool Command(Game game, string verb, string arg)
    {
        return false;
    }

    public static void Describe(StringBuilder text)
    {
    }
}
