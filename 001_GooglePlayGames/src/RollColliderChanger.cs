/*
 * Swaps the hero's box collider between rollBounds and reserveBounds as hero states start and
 * finish.
 */
using UnityEngine;

/// <summary>
/// De\Activates alt collider size when hero rolls.
/// </summary>
public partial class RollColliderChanger : MonoBehaviour
{
    public BoxCollider box;
    public Bounds rollBounds;
    public Bounds reserveBounds;

    void Start()
    {
        HeroState.onStarted += this.HandleHeroStateonStarted;                    
        HeroState.onFinished += this.HandleHeroStateonFinished;
    }

    /// <summary>
    /// The events are static and would otherwise keep references to this component after it is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        HeroState.onStarted -= this.HandleHeroStateonStarted;
        HeroState.onFinished -= this.HandleHeroStateonFinished;
    }

    private void SetBounds(Bounds bounds)
    {
        this.box.size = bounds.size;
        this.box.center = bounds.center;
    }

    void HandleHeroStateonFinished(HeroState state)
    {
        if (state is HeroRollState)
        {
            this.SetBounds(this.reserveBounds);
        }
    }

    /// <summary>
    /// Starting a roll applies rollBounds; starting any other state, or finishing a roll, restores
    /// reserveBounds.
    /// </summary>
    void HandleHeroStateonStarted(HeroState state)
    {
        if (state is HeroRollState)
        {
            this.SetBounds(this.rollBounds);
        }
        else
        {
            this.SetBounds(this.reserveBounds);
        }
    }

    void OnDrawGizmosSelected()
    {
        // Draws rollBounds in the frame built from this object's position, rotation and scale.
        Gizmos.matrix = Matrix4x4.TRS(this.position, this.rotation, this.localScale);
        Gizmos.DrawWireCube(rollBounds.center, rollBounds.size);
    }
}
