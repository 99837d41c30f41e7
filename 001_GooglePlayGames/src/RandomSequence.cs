/*
 * Returns a random prefab from its list when its condition passes.
 */
using UnityEngine;

public class RandomSequence : BonusSequence
{
    public BonusCondition condition;
    public GameObject[] prefabs;

    private System.Random rnd;

    void Start()
    {
        rnd = new System.Random();
    }

    override public GameObject GetNext(Vector3 position)
    {
        // Without a condition, the list is indexed without the length check, so it must not be
        // empty. IsSatisfied runs on every request, and conditions such as TimeCondition and
        // DistanceCondition change their state when they pass.
        if (!condition || (condition.IsSatisfied(position) && prefabs.Length > 0))
            return prefabs[rnd.Next(0, int.MaxValue) % prefabs.Length];

        return null;
    }
}
