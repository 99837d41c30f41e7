/*
 * On Awake, loads the named resource as a GameObject and creates a copy at the world origin with
 * no parent. It loads through the scene's ResourceLoader if there is one, and straight from
 * Resources otherwise.
 */
using UnityEngine;

public class ResourceObjectLoader : MonoBehaviour 
{
    public string resource;

    void Awake()
    {
        GameObject loaded = null;
        ResourceLoader loader = Finder.Find<ResourceLoader>();

        if (loader)
        {
            // The as cast gives null for assets that are not GameObjects, so those are skipped
            // without an error.
            loaded = loader.LoadAsset(resource) as GameObject;
        }
        else
        {
            loaded = Resources.Load(resource) as GameObject;
        }

        if (loaded)
        {
            Instantiate(loaded, Vector3.zero, Quaternion.identity, null);
        }
    }
}
