/*
 * On trigger enter, calls Play(1f) on the assigned clip wrapper. Nothing happens when none is set.
 */
using UnityEngine;

public class Sound : TriggerListener
{
    public SoundClipWrap sound;
    public override void OnEnter(Trigger sender, GameObject reason)
    {
        base.OnEnter(sender, reason);

        if(sound)
        {
            sound.Play(1f);
        }
    }
}
