/*
 * Supplies this transform's up vector and rotation as one reference entry for GodsRaysData.
 */
using UnityEngine;

public class GodsRaysDataSource : MonoBehaviour
{
    public Vector3 GetNormal()
    {
        return transform.up;
    }

    public Quaternion GetRotation()
    {
        return transform.rotation;
    }
}
