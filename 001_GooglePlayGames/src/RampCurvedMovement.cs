/*
 * Stores ramp curves in local space and maps a time value onto them in world space.
 */
using UnityEngine;

public class RampCurvedMovement : MonoBehaviour {

    public QuadBez[] curves;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        foreach (var curve in this.curves)
        {
            var from = transform.localRotation * curve.Interp(0) + transform.position;
            for (float t = 0.1f; t <= 1; t += 0.01f)
            {
                var to = transform.localRotation * curve.Interp(t) + transform.position;
                Gizmos.DrawLine(from, to);
                from = to;
            }
        }
    }

    public Vector3 GetPos(float delta)
    {
        // The integer part picks the curve and the fraction is its parameter: 1.25 samples
        // curves[1] at 0.25.
        int i = (int)delta;
        var t = delta - i;
        return transform.position + transform.localRotation * curves[i].Interp(t);
    }
}
