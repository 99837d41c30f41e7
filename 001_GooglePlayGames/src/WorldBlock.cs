/*
 * A cell of the generated world that holds a prefab and, when activated, spawns it at its position
 * and rotation as a child kept in instance. WorldEditor builds these through Create and reads
 * instance to reach the Block component. Its gizmo draws a blue marker cube and a yellow outline
 * of side size.
 */
using UnityEngine;

public class WorldBlock : MonoBehaviour 
{
	#region Variables

    public float size;

    public int blockIndex;

    public int indexInWorld;

    public GameObject prefab;

    public GameObject viewPrefab;
	
	public GameObject instance;

	#endregion
	#region Static

    public static WorldBlock Create(Vector3 position, Quaternion rotation)
    {
        GameObject obj = new GameObject("WorldBlock");
        obj.transform.position = position;
        obj.transform.rotation = rotation;

        return obj.AddComponent<WorldBlock>();
    }

	#endregion
	#region Unity Methods

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(position, Vector3.one);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(position, Vector3.Scale(Vector3.one, GetInverseMask(transform.up)) * size);
    }

    #endregion
    #region Methods

    /// <summary>
    /// Gives 1 on axes the vector barely points along and 0 on its dominant axis. For example, up
    /// (0,1,0) gives (1,0,1), which flattens the gizmo cube into a square.
    /// </summary>
    private Vector3 GetInverseMask(Vector3 vector)
    {
        return new Vector3(Mathf.Abs(vector.x) < 0.5f ? 1 : 0,
                           Mathf.Abs(vector.y) < 0.5f ? 1 : 0,
                           Mathf.Abs(vector.z) < 0.5f ? 1 : 0);
    }

    public void RotateCW()
    {
        transform.Rotate(Vector3.up * 90, Space.Self);
    }

    [ContextMenu("Deactivate Immediate")]
    public void DeactivateImmediate()
    {
        // Searches this object and its children, so the Block removed need not be instance;
        // instance is cleared either way.
        Block block = GetComponentInChildren<Block>();
        if(block)
        {
            DestroyImmediate(block.gameObject);
        }

        instance = null;
    }

    [ContextMenu("Activate")]
    public void Activate()
    {
        if(prefab == null)
        {
            return;
        }

        // Spawns only once; calling again while instance exists does nothing.
        if(instance == null)
        {
            instance = Instantiate(prefab, position, rotation, null) as GameObject;
			instance.name = prefab.name;
			instance.SetActive(true);
			
			instance.transform.parent = transform;
        }
    }

    public void Deactivate()
    {
        // Destroy is deferred, but clearing instance now lets Activate spawn again at once.
        if(instance)
        {
            Destroy(instance);
            instance = null;
        }
    }
	
    #endregion
}
