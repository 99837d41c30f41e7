/*
 * Rotates by rotateAngle degrees per second about local axes. The per-step rotation is computed on
 * enable, so later changes apply only after re-enabling.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{

    public Vector3 rotateAngle;
    Quaternion rotator;

    void OnEnable()
    {
        rotator = Quaternion.Euler(rotateAngle*Time.fixedDeltaTime);
    }


    void FixedUpdate()
    {
        transform.rotation *= rotator;
    }
}
