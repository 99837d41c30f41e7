/*
 * Draws a red sphere of radius 1 at its transform in the editor.
 */
using UnityEngine;

public class TestPoint : MonoBehaviour 
{
    #region Unity Methods

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 1);
    }

    #endregion
}
