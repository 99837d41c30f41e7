using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the listed effects on show and destroys those instances on hide.
/// </summary>
public class OnShowEffect : MonoBehaviour {

    public Effect[] effects;

    List<Effect> effectsInstances = new List<Effect>();

    void OnShow()
    {
        effectsInstances.Clear();
        foreach (var effect in effects)
        {
            var e = effect.Instantialte(transform.position, transform.rotation);
            effectsInstances.Add(e);
        }
    }

    void OnHide()
    {
        foreach (var effectsInstance in effectsInstances)
        {
            // Instances destroyed elsewhere compare equal to null under Unity's overloaded
            // comparison.
            if (effectsInstance != null)
                Destroy(effectsInstance.gameObject);
            
        }
    }
}
