/*
 * A pooled one-shot effect. Instantialte takes a copy from SceneResources, clears leftover
 * particles and enables it. Each enable starts a timer that, after removeAfter seconds, disables
 * the object and pushes it back to the pool.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    private Timer timer;
    public float removeAfter = 1;

    public Effect Instantialte(Vector3 position, Quaternion rotation)
    {
        var effect = SceneResources.Pop(gameObject, position, rotation);
        if (effect.particleSystem)
            effect.particleSystem.Clear(true);
        effect.SetActive(true);
        return effect.GetComponent<Effect>();
    }

    void OnEnable()
    {
        // A negative removeAfter skips the timer, so the instance stays active until something
        // else disables it.
        if (removeAfter >= 0)
        {
            timer = Timer.Create(removeAfter, false);
            timer.onTimeUp += (obj =>
            {
                obj.Remove();
                if (gameObject)
                {
                    gameObject.SetActive(false);
                    SceneResources.Push(gameObject);
                }
            });
        }
    }

    void OnDisable()
    {
        // Removing the timer here stops it from firing for an object that is already disabled.
        if (timer)
            timer.Remove();
    }
}
