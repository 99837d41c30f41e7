/*
 * Base bonus source. priority orders it within BonusScenario, interrupt stops the fallback to
 * lower priorities, and GetNext gives no prefab by default.
 */
using UnityEngine;

public class BonusSequence : MonoBehaviour 
{
    public int priority;
    public bool interrupt = true;

    public virtual GameObject GetNext(Vector3 position)
    {
        return null;
    }
}
