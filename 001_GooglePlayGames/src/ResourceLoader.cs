/*
 * Loads an asset by name from the bundle container when one is set and marked useful. It falls
 * back to Resources.Load when the container is missing, not useful, or returns nothing.
 */
using UnityEngine;

public class ResourceLoader : MonoBehaviour 
{
    public BundleContainer bundleContainer;

    public Object LoadAsset(string name)
    {
        if (bundleContainer)
        {
            if (bundleContainer.useful)
            {
                Object result = bundleContainer.Load(name);
                if (result)
                {
                    return result;
                }
            }
        }

        // Returns null when neither source has the name.
        return Resources.Load(name);
    }
}
