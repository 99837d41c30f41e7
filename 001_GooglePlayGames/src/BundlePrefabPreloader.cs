/*
 * Sets each world block's prefab to the generator's block prefab at that block's blockIndex, once
 * ChechResources has run on the generator.
 */
using UnityEngine;

public class BundlePrefabPreloader : MonoBehaviour
{
    public void Initialize()
    {
        WorldEditor editor = WorldEditor.Find();
        WorldBlock[] blocks = editor.blocks;
        var generator = WorldBlockGenerator.Find();
        generator.ChechResources();
        foreach (var worldBlock in blocks)
        {
            worldBlock.prefab = WorldBlockGenerator.Find().blocks[worldBlock.blockIndex];
        }
    }
}
