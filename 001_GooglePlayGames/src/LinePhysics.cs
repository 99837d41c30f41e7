/*
 * Owns the static LinePhysicSolver that other components query. It creates and subscribes the
 * solver in Start, and feeds it the hero's line collider data on every physics step.
 */
using UnityEngine;

public class LinePhysics : MonoBehaviour
{
    internal static LinePhysicSolver solver;
    private LineCollider playerCollider;

    void Start()
    {
        solver = new LinePhysicSolver();
        solver.Subscribe();
        playerCollider = Hero.Find().GetComponent<LineCollider>();
    }

    void FixedUpdate()
    {
        solver.ProcessPlayer(playerCollider.lineObjectData);
    }
}
