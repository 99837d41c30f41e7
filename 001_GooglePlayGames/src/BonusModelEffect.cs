/*
 * Shows an effect object while a named buff is active and hides it hideDelay seconds after the
 * buff is removed.
 */
using UnityEngine;

public class BonusModelEffect : MonoBehaviour
{
    public GameObject effect;
    public string bonus;

    public float hideDelay = 0.0f;

    Timer removeTimer;

    void Start()
    {
        EventDispatcher.RegisterEvent("BUFF_APPLY", this, OnBuffApply);
        EventDispatcher.RegisterEvent("BUFF_REMOVE", this, OnBuffRemove);
    }

    void OnBuffApply(object sender)
    {
        var buff = (sender as Buff);
        if (buff.name == bonus)
        {
            effect.SetActive(true);
            // A buff reapplied before the hide timer fires cancels that timer, so the effect stays
            // shown.
            if (removeTimer)
            {
                removeTimer.Remove();
            }
        }
    }

    void OnBuffRemove(object sender)
    {
        var buff = (sender as Buff);
        if (buff.name == bonus)
        {
            removeTimer = Timer.Create(hideDelay, false);
            removeTimer.onTimeUp += (Timer obj) =>
            {
                // The timer is one-shot: it removes itself before hiding the effect.
                obj.Remove();
                effect.SetActive(false);
            };
        }
    }
}
