/*
 * Blends the incoming pose toward a fixed offset and angle relative to the hero, weighted by
 * faceJumpFactor: 0 leaves the pose as it is and 1 replaces it. Any positive factor zeroes dv, and
 * the method always returns true, so the chain continues.
 */
using UnityEngine;

public class FacejumpProcessor : CameraProcessor 
{
    public float faceJumpFactor;

    public Vector3 faceJumpShift;
    public Vector3 faceJumpAngles;

    public override bool Process(ref Vector3 newPos,
                                ref Quaternion newRot,
                                ref float dv)
    {
        dv = faceJumpFactor > 0 ? 0 : dv;

        Quaternion euler = Quaternion.Euler(faceJumpAngles);

        newPos = Vector3.Lerp( newPos, 
            Hero.Find().position + Hero.Find().rotation * faceJumpShift,
            faceJumpFactor
            );

        newRot = Quaternion.Lerp(
                    newRot,
                    Hero.Find().rotation * euler,
                    faceJumpFactor
                    );

        return true;
    }
}
