/*
 * Base for effects tied to one named buff: it listens for buff apply and remove events and calls
 * the matching virtual method when the buff's name equals buffName, for subclasses to override.
 */
using UnityEngine;

public class BonusEffectBase : MonoBehaviour
{
    public string buffName;

    void Start()
    {
        EventDispatcher.RegisterEvent("BUFF_APPLY", this, OnBonusApply);
        EventDispatcher.RegisterEvent("BUFF_REMOVE", this, OnBonusRemove);
    }

    void OnBonusApply(object sender)
    {
        var buff = sender as Buff;
        if (buff.name == buffName)
        {
            ApplyBuffEffect();
        }
    }

    void OnBonusRemove(object sender)
    {
        var buff = sender as Buff;
        if (buff.name == buffName)
        {
            RemoveBuffEffect();
        }
    }

    public virtual void ApplyBuffEffect()
    {

    }

    public virtual void RemoveBuffEffect()
    {

    }
}
