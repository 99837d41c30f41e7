using UnityEngine;

public class ResourceObjectLoader : MonoBehaviour 
{
    public string resource;

    void Awake()
    {
        GameObject loaded = null;
        // Without a ResourceLoader in the scene, only Resources is searched.
        ResourceLoader loader = Finder.Find<ResourceLoader>();

        if (loader)
        {
            loaded = (GameObject)loader.LoadAsset(resource);
        }
        else
        {
            loaded = (GameObject)Resources.Load(resource);
        }

        if (loaded)
        {
            // Spawned at the origin with no parent; a missing or non-GameObject resource spawns
            // nothing.
            Instantiate(loaded, Vector3.zero, Quaternion.identity, null);
        }
    }
}
