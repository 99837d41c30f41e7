using UnityEngine;

/// <summary>
/// Buff applied to the hero and removed when the hero dies.
/// </summary>
public class SessionBuff : MonoBehaviour
{
    /// <summary>
    /// Buff to apply.
    /// </summary>
    public Buff buff;

    /// <summary>
    /// Hero to apply the buff to.
    /// </summary>
    public Hero hero;

    void Start()
    {
        // The buff lasts only for one life and is removed on death.
        this.hero.onDead += (a) => { this.Remove(); };
    }

    [ContextMenu("Apply buff")]
    public void Apply()
    {
        this.buff.Apply(this.hero);
    }

    public void Remove()
    {
        this.buff.Remove();
    }
}
