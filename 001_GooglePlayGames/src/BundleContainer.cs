using System.Linq;
using UnityEngine;

/// <summary>
/// The assets of a loaded bundle, looked up by name.
/// </summary>
public class BundleContainer : MonoBehaviour
{
    public Object[] assets = new Object[0];

    public bool useful
    {
        get { return assets.Length > 0; }
    }

    public Object Load(string name)
    {
        return assets.FirstOrDefault(e => e && e.name == name);
    }
}
