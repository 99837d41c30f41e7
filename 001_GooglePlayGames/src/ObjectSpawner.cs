/*
 * A block object that places a spawner delegate on a road and lets it spawn. Init resolves the
 * road from the block by roadName, moves itself and the delegate to the road point, then calls
 * Spawn. Remove asks the delegate to drop its object. CopyTo gives the copied spawner its own copy
 * of the delegate and the same mark.
 */
using System.Linq;
using UnityEngine;

public class ObjectSpawner : BlockObject, ICopyableComponent
{
    public ObjectSpawnerDelegate spawnerDelegate;
    public Color gizmosColor;
    public bool drawGizmos = true;
    public ObjectMark mark;
    public string roadName;
    /// <summary>
    /// This overrides the base Awake without calling it, so nothing runs here on Awake.
    /// </summary>
    protected override void Awake()
    {
    }
    [ContextMenu("GetRoadName")]
    public void GetRoadName()
    {
        roadName = spawnerDelegate.road.name;
    }

    public override void Init(Block block)
    {
        // An inactive spawner neither positions nor spawns anything.
        if (!gameObject.active)
            return;

        SetRoad(block);

        if (spawnerDelegate.road)
            UpdatePosition();
        if (spawnerDelegate)
            spawnerDelegate.Spawn();
    }
	/// <summary>
	/// The spawner's own transform is set to the delegate's road point and rotation, and then the
	/// delegate re-places its instance.
	/// </summary>
	public void UpdatePosition(){
		position = spawnerDelegate.GetPosition();
		rotation = spawnerDelegate.GetRotation();
		spawnerDelegate.UpdatePosition();
	}

    void OnDrawGizmosSelected()
    {
        if (spawnerDelegate)
        {
            Gizmos.color = gizmosColor;
            // The gizmo marks the spawn point raised by the delegate's height.
            Gizmos.DrawSphere(spawnerDelegate.GetPosition() + up * spawnerDelegate.height, 0.2f);
        }
    }

    public override void Remove(Block block)
    {
        spawnerDelegate.RemoveObject();
    }


    public void CopyTo(Component newComponent)
    {
        ObjectSpawner newSpawner = newComponent as ObjectSpawner;

        // The delegate is copied onto the new object rather than shared.
        newSpawner.spawnerDelegate = spawnerDelegate.CopyTo<ObjectSpawnerDelegate>(newComponent.gameObject);

        newSpawner.mark = mark;
    }

    /// <summary>
    /// This runs only when roadName is set. With several roads, the one with that name is used,
    /// falling back to a road named "Road". With a single road, that road is used whatever its
    /// name. A given block takes precedence over parentBlock.
    /// </summary>
    public void SetRoad(Block block)
    {
        if (!string.IsNullOrEmpty(roadName))
        {
             Block parent = block  ? block : parentBlock;

            if (parent.roads.Length > 1)
            {
                spawnerDelegate.road = parent.roads.FirstOrDefault(e => e.name == roadName);
                if (!spawnerDelegate.road)
                    spawnerDelegate.road = parent.roads.FirstOrDefault(e => e.name == "Road");
            }
            else
            {
                spawnerDelegate.road = parent.roads[0];
            }
        }
    }


}
