/*
 * Asks Unity to unload the assets that nothing references whenever Initialize is called.
 */
using UnityEngine;

public class UnloadUnusedAssets : MonoBehaviour
{
    public void Initialize()
    {
        Resources.UnloadUnusedAssets();
    }
}
