/*
 * Swings the camera around the hero near edge roads. The road tag sets an edge factor: 1 on an
 * EdgeRoad, a curve value driven by movement progress on a PreEdgeRoad, and 0 elsewhere. While the
 * factor is above zero, it zeroes dv, turns the rotation by edgeAngle scaled by the factor and the
 * negated movement direction, and eases the camera's local position toward a side offset.
 * Otherwise it restores the stored local position. It returns true only at factor zero, so later
 * processors run only then.
 */
using UnityEngine;

public class EdgeProcessor : CameraProcessor 
{
    public Vector3 edgeShift;

    public Vector3 normalTargetShift;
    public Vector3 edgeTargetShift;

    public AnimationCurve edgeCamShift;

    public float edgeAngle = 80f;

    public float speed = 10f;

    private float edgeFactor = 0f;

    private Hero hero;

    public Transform cameraTransform;
    private Vector3 cameraReserve;

    private bool started;

    int edgeCamShiftDir = 1;

    public SoundClipWrap soundOut;
    public SoundClipWrap soundIn;

    void Start()
    {
        hero = Hero.Find();
        cameraReserve = cameraTransform.localPosition;
    }

    public override bool Process(ref Vector3 newPos,
                                ref Quaternion newRot,
                                ref float dv)
    {
        Road road = Hero.Find().movementState.road;

        if (road.tag == "EdgeRoad")
        {
            edgeFactor = 1.0f;
            started = false;
        }
        else if (road.tag == "PreEdgeRoad")
        {
            // Arriving from the edge (factor 1) runs the curve backward, and arriving from normal
            // road (factor 0) runs it forward; factors in between keep the last direction.
            if (edgeFactor == 1)
            {
                edgeCamShiftDir = -1;
            }

            if (edgeFactor == 0)
            {
                edgeCamShiftDir = 1;
            }

            float p = Hero.Find().movement.progress;
            float p1 = edgeCamShiftDir > 0 ? p : 1 - p;

            edgeFactor = edgeCamShift.Evaluate(p1);
        }
        else
        {
            edgeFactor = 0;
        }

        if (edgeFactor > 0)
        {
            // Plays a sound once per transition, while the factor is between 0.05 and 1; started
            // is cleared on the edge road or when the factor drops to zero.
            if (!started && edgeFactor < 1 && edgeFactor > 0.05f )
            {
                if(soundOut && edgeCamShiftDir > 0)
                    soundOut.Play();

                if (soundIn && edgeCamShiftDir < 0)
                    soundIn.Play();

                started = true;
            }

            dv = 0;

            var targetShift = Vector3.Lerp(normalTargetShift, edgeTargetShift, edgeFactor);
            var edgeShiftSpecial = edgeShift;
            var otherFactor = - Hero.Find().movementState.direction;

            edgeShiftSpecial.x *= otherFactor;

            Quaternion euler = Quaternion.Euler(Vector3.up * edgeAngle * otherFactor * edgeFactor);
            newRot = Quaternion.Lerp(transform.rotation, hero.rotation * euler, speed * Time.deltaTime);

            Vector3 shift = Vector3.Lerp(cameraTransform.localPosition, cameraReserve + edgeShiftSpecial * edgeFactor, speed * Time.deltaTime);
            cameraTransform.localPosition = shift;
        }
        else
        {
            started = false;

            cameraTransform.localPosition = cameraReserve;
        }

        return edgeFactor == 0;
    }
}
