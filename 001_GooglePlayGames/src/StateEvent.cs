/*
 * A combo event driven by hero states. When a state named stateName starts, it fires DoCombo; any
 * other state except Idle, Fall, FallBeforeRoll and Run resets the combo, and so does any swipe.
 * Handlers are attached only while the component is enabled.
 */
using UnityEngine;

public class StateEvent : ComboEvent 
{
    public string stateName;

    void OnEnable()
    {
        HeroState.onStarted += HandleHeroStateonStarted;

        Finder.Find<LineSwipeInput>().onSwipe += HandleonSwipe;
    }

    void OnDisable()
    {
        HeroState.onStarted -= HandleHeroStateonStarted;
        Finder.Find<LineSwipeInput>().onSwipe -= HandleonSwipe;
    }

    void HandleonSwipe(int obj)
    {
        combo.ResetCombo();
    }

    void HandleHeroStateonStarted(HeroState obj)
    {
        if (obj.name == stateName)
        {
            DoCombo(stateName);
        }
        else if(obj.name != "Idle" && obj.name != "Fall" && obj.name != "FallBeforeRoll" && obj.name != "Run")
        {
            combo.ResetCombo();
        }
    }

    void OnGUI()
    {
    }
}
