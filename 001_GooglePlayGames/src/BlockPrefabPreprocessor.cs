/*
 * Replaces each world block's prefab with a cached, inactive copy whose
 * DistanceDependentObjectActivation points at a separately pooled view object. Initialize walks
 * WorldEditor's blocks and passes each prefab through GenerateSeparateView, which builds the copy
 * once per prefab name and reuses it afterwards. The views dictionary holds one view per name,
 * added to PoolObjectsProvider. When use is false, prefabs are left as they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Generate a distance dependence object for each obstacle
/// </summary>
public class BlockPrefabPreprocessor : MonoBehaviour {
    private const int VIEW_BUFFER_SIZE = 1;
    /// <summary>
    /// Keyed by prefab name, so two different prefabs that share a name receive the same modified
    /// copy.
    /// </summary>
    Dictionary<string, GameObject> modifiedPrefabCache = new Dictionary<string, GameObject>();
    Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
    public bool use = true;

    GameObject GenerateSeparateView(GameObject prefab)
    {
        var modifiedPrefab = default(GameObject);
        var curName = prefab.name;
        if (!modifiedPrefabCache.TryGetValue(curName, out modifiedPrefab))
        {
            modifiedPrefab = (GameObject)Object.Instantiate(prefab);
            var dprefab = modifiedPrefab.GetComponent<DistanceDependentObjectActivation>();
            if (!dprefab.target)
            {
                // A copy without a target gets one from SceneResources, built from the prefab's
                // BlockView and placed at the prefab's position and rotation.
                dprefab.target = (SceneResources.Pop(prefab.GetComponent<BlockView>().GetView(),prefab.transform.position,prefab.transform.rotation)).transform;
            }
            if (!views.ContainsKey(curName))
            {
                var t = dprefab.target;
                t.name = t.name + "_view";
                // The view is detached, moved to the origin, given bounds, deactivated and added
                // to the pool before it becomes poolPrefab.
                t.parent = null;
                views.Add(curName, t.gameObject);
                t.position = Vector3.zero;
                t.gameObject.AddComponent<ObjectBounds>().Calculate();
                t.gameObject.SetActive(false);
                PoolObjectsProvider.Find().Add(t.gameObject);
            }

            dprefab.poolPrefab = views[curName];
            // The cached copy stays inactive and takes the prefab's plain name rather than the
            // name Instantiate gives a clone.
            modifiedPrefab.SetActive(false);
            modifiedPrefab.name = curName;
            modifiedPrefabCache.Add(curName, modifiedPrefab);
            foreach (var road in modifiedPrefab.GetComponent<Block>().roads)
            {
                road.curve.CleanControlPoints();
            }
        }
        return modifiedPrefab;
    }

    void Initialize()
    {
        if (use)
        {
            var worldBlocks = WorldEditor.Find().blocks;
            foreach (var worldBlock in worldBlocks)
            {
                worldBlock.prefab = GenerateSeparateView(worldBlock.prefab);
            }
        }
        
    }


}
