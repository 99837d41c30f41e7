using UnityEngine;

/// <summary>
/// Fills the pools of a mission's objects before it starts.
/// </summary>
public class PoolPrepare : MonoBehaviour
{
    public GameObject[] objects = new GameObject[0];

    public void PreparePool()
    {
        foreach (GameObject obj in objects)
        {
            PoolObjectsProvider.Find().Add(obj);
        }
    }
}
