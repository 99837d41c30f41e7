/*
 * Wraps a LineObjectData on a game object. Awake links the data back to this collider, Hit raises
 * OnLineTrigger on this object and its parents, and the gizmo draws the box that the data
 * describes.
 */
using UnityEngine;


public class LineCollider : MonoBehaviour
{
    public LineObjectData lineObjectData;


    void Awake()
    {
        lineObjectData.collider = this;
    }


    public void Hit(LineCollider other)
    {
        gameObject.SendMessageUpwards("OnLineTrigger", other, SendMessageOptions.DontRequireReceiver);
    }


    void OnDrawGizmos()
    {
        Matrix4x4 oldMatrix = Gizmos.matrix;
        
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.red;
        
        // Lines are spaced 1.45 units apart sideways, and the box rises by its height from the
        // initial vertical shift.
        Vector3 center = Vector3.up * (lineObjectData.height / 2 + lineObjectData.initialVerticalShift) + Vector3.right * lineObjectData.initialLine * 1.45f;
        Gizmos.DrawWireCube(center, new Vector3( 1, lineObjectData.height, lineObjectData.length ));
        Gizmos.matrix = oldMatrix;
    }
}
