/*
 * Spawns its prefab at the road point, turned 180 degrees about up when inverse and raised by
 * height along the rotated up. It then writes the road, distance, lane and vertical shift into
 * each of the instance's line colliders. UpdatePosition re-places an existing instance the same
 * way, and RemoveObject removes it and clears the reference.
 */
using UnityEngine;


public class PointSpawnerDelegate : ObjectSpawnerDelegate, ICopyableComponent
{
    public SchemeObject prefab;

    private Quaternion additionalRotation
    {
        get { return inverse ? Quaternion.Euler(Vector3.up * 180) : Quaternion.identity; }
    }

    public override void Spawn()
    {
        if (!prefab) return;

        Quaternion newRotation = GetRotation() * additionalRotation;

        Vector3 newPosition = GetPosition() + newRotation * Vector3.up * height;

        instance = prefab.Instantiate(newPosition, newRotation, this);

        foreach (LineCollider lc in instance.lineColliders)
        {
            LineObjectData lod = lc.lineObjectData;

            lod.distance = length;
            lod.line = line + lod.initialLine * (Quaternion.Angle(additionalRotation, Quaternion.identity) > 10 ? -1 : 1);
            lod.verticalShift = height + lod.initialVerticalShift;
            lod.road = road;
        }
    }

    public override void UpdatePosition()
    {
        if (instance)
        {
            instance.position = GetPosition();
            instance.rotation = GetRotation() * additionalRotation;
            instance.position += instance.rotation * Vector3.up * height;
        }
    }

    public override void RemoveObject()
    {
        if (instance)
        {
            instance.Remove();
            instance = null;
        }
    }

    public void CopyTo(Component newComponent)
    {
        PointSpawnerDelegate newSpawnerDelegate = newComponent as PointSpawnerDelegate;

        newSpawnerDelegate.prefab = prefab;
        newSpawnerDelegate.height = height;
        // The copy gets the same instance reference instead of spawning its own.
        newSpawnerDelegate.instance = instance;

    }
}
