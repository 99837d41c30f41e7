/*
 * Spins the object about axis in local space at speed degrees per second, once per physics step.
 */
using UnityEngine;

public class RotationAnimation : MonoBehaviour {

    public float speed;
    public Vector3 axis = Vector3.up;

    void FixedUpdate()
    {
        transform.rotation *= Quaternion.Euler(axis*speed*Time.fixedDeltaTime);
    }
}
