/*
 * Copies the hero's distance, line, road and view height into its line collider every frame, so
 * the line solver tests the current pose. During a face jump, the vertical shift is instead the
 * hero's height above his block, taken in the block's local frame.
 */
using UnityEngine;


public class PlayerCollider : MonoBehaviour 
{

    public LineCollider lineCollider;
    

    void Update () 
    {
        lineCollider.lineObjectData.distance = Hero.Find().movement.absoluteDistance;
        lineCollider.lineObjectData.line = Hero.Find().movement.absoluteLine;
        lineCollider.lineObjectData.verticalShift = Hero.Find().view.localPosition.y;
        lineCollider.lineObjectData.height = lineCollider.lineObjectData.height;
        lineCollider.lineObjectData.collider = lineCollider;
        lineCollider.lineObjectData.road = Hero.Find().movement.road;

        if (Finder.Find<HeroStateController>().activeState is HeroFaceJumpState)
        {
            Vector3 vShift =  Hero.Find().movementState.block.transform.InverseTransformPoint(Hero.Find().position);
            lineCollider.lineObjectData.verticalShift = vShift.y;
        }

    }
}
