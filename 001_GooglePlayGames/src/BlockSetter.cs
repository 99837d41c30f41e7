/*
 * After a level loads, replaces each prefab in the world block generator's list with the asset of
 * the same name from the resource loader.
 */
using UnityEngine;

public class BlockSetter : MonoBehaviour 
{
    public ResourceLoader loader;

    void OnLevelWasLoaded()
    {
        WorldBlockGenerator gen = WorldBlockGenerator.Find();
        for (int t = 0; t < gen.blocks.Length; t++)
        {
            // A name neither source can load leaves a null entry.
            gen.blocks[t] = (GameObject)loader.LoadAsset(gen.blocks[t].name);
        }
    }
}
