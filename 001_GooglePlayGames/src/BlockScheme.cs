using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A layout of obstacles, coins and bonus slots for one block, spawned by its ObjectSpawners.
/// </summary>
public class BlockScheme : MonoBehaviour
{
    public int enterPoint;
    public SchemeDifficulty difficulty;

    public void Init(Block block)
    {
        foreach (ObjectSpawner spawner in GetComponentsInChildren<ObjectSpawner>())
        {
            spawner.Init(block);
        }
    }

    public void Remove(Block block)
    {
        foreach (ObjectSpawner spawner in GetComponentsInChildren<ObjectSpawner>())
        {
            spawner.Remove(block);
        }
    }

    /// <summary>
    /// The lane colliders of everything spawned, for the line physics of the block.
    /// </summary>
    public List<LineObjectData> GetObstacles()
    {
        List<LineObjectData> result = new List<LineObjectData>();
        foreach (ObjectSpawner spawner in GetComponentsInChildren<ObjectSpawner>())
        {
            if (spawner.spawnerDelegate && spawner.spawnerDelegate.instance)
            {
                foreach (LineCollider collider in spawner.spawnerDelegate.instance.lineColliders)
                {
                    result.Add(collider.lineObjectData);
                }
            }
        }
        return result;
    }
}
