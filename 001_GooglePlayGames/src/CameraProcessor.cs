/*
 * Base camera step: it leaves the pose unchanged and returns true, so the caller's processor chain
 * continues.
 */
using UnityEngine;

public class CameraProcessor : MonoBehaviour 
{
    public virtual bool Process(ref Vector3 newPos, 
                                ref Quaternion newRot,
                                ref float dv)
    {
        return true;
    }
}
