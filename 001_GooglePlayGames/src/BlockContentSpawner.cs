using UnityEngine;

/// <summary>
/// Spawning scene object if need at startup. It's cause performance lack 
/// </summary>
public class BlockContentSpawner : MonoBehaviour {
    /// <summary>
    /// Activates every world block up front, moving the cost to startup.
    /// </summary>
    void Initialize()
    {
        WorldBlock[] worldBlocks = WorldEditor.Find().blocks;
        foreach (var worldBlock in worldBlocks)
        {
            worldBlock.Activate();
        }
    }
}
