using System;
using UnityEngine;

/// <summary>
/// Represents leg collider to check if hero is on violent of road.
/// </summary>
public class LegCollider : MonoBehaviour
{
    /// <summary>
    /// Number of road triggers for checking current ground state.
    /// </summary>
    int inTrigger;

    /// <summary>
    /// Gets bool value indicating if foot is on ground.
    /// </summary>
    /// <value><c>true</c> if grounded; otherwise, <c>false</c>.</value>
    public bool isGrounded
    {
        get
        {
            // Counts as grounded when the view is within 0.01 of zero height or the physics flag
            // is set.
            return Hero.Find().view.localPosition.y <= 0.01f || isGroundedPhys;
        }
    }

    // PUBLIC MEMBERS

    /// <summary>
    /// Event invokes when leg collider enter the ground.
    /// </summary>
    public event Action onGroundEnter = () => { };

    /// <summary>
    /// Event invokes when leg collider leave the ground.
    /// </summary>
    public event Action onGroundLeave = () => { };

    public static float height = 0;

    void Start()
    {
        Hero.Find().onBorn += (Hero obj) =>
        {
            
            // Coming back from the "Resume" state keeps the current height; other births drop the
            // view just below height.
            if (UIStatesController.Find().lastState != "Resume")
            {
                var pos = Hero.Find().view.localPosition;
                pos.y = height -0.01f;
                Hero.Find().view.localPosition = pos;
            }
        };

        Hero.Find().onReset += (a) =>
        {
            var pos = Hero.Find().view.localPosition;
            pos.y = height -0.01f;
            Hero.Find().view.localPosition = pos;
        };
    }

    // AUXILIARY METHODS

    public static bool isGroundedPhys = false;
    float flightTimer;
    bool wasGrounded = true;

    void FixedUpdate() {

        if (isGrounded)
        {
            var localPosition = Hero.Find().view.localPosition;
            // While grounded the view is raised to at least the current ground height.
            if (localPosition.y < height)
            {
                localPosition.y = height;
            }
            Hero.Find().view.localPosition = localPosition;
        }
        
        // Without physics ground contact the ground height falls back to zero.
        if (!isGroundedPhys)
        {
            height = 0f;
        }

        if (isGrounded != wasGrounded)
        {
            wasGrounded = !wasGrounded;
            (wasGrounded ? onGroundEnter : onGroundLeave)();
        }

    }
}
