/*
 * On show, spawns one pooled instance of each listed effect at this transform and keeps them. On
 * hide, destroys the ones still alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnShowEffect : MonoBehaviour {

    public Effect[] effects;

    List<Effect> effectsInstances = new List<Effect>();

    void OnShow()
    {
        // Clearing forgets the previous batch, so hide destroys only the latest one.
        effectsInstances.Clear();
        foreach (var effect in effects)
        {
            effectsInstances.Add(effect.Instantialte(transform.position, transform.rotation));
        }
    }

    void OnHide()
    {
        foreach (var effectsInstance in effectsInstances)
        {
            // Effects already destroyed compare equal to null in Unity and are skipped.
            if (effectsInstance != null)
                Destroy(effectsInstance.gameObject);
            
        }
    }
}
