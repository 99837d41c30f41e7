/*
 * On Awake, records the up vector and rotation of every GodsRaysDataSource under this object, then
 * answers rotation lookups by normal.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class GodsRaysData : MonoBehaviour
{
    struct RayKeyValuePair
    {
        public Vector3 key;
        public Quaternion value;
    }
    List<RayKeyValuePair> raysData = new List<RayKeyValuePair>();

    public static GodsRaysData Find()
    {
        return Finder.Find<GodsRaysData>();
    }

    void Awake()
    {
        raysData.Clear();
        var  godsRays = GetComponentsInChildren<GodsRaysDataSource>();
        foreach (var godsRaysDataSource in godsRays)
        {
            raysData.Add(new RayKeyValuePair() {key = godsRaysDataSource.GetNormal(), value = godsRaysDataSource.GetRotation()});
        }
    }

    public Quaternion GetRotataion(Vector3 normal)
    {
        // A match needs the normal within float.Epsilon of a stored one, so it must be practically
        // identical. With no match, FirstOrDefault returns a default struct, and its value is
        // returned.
        return raysData.FirstOrDefault(e => (e.key - normal).magnitude < float.Epsilon).value;
    }
}
