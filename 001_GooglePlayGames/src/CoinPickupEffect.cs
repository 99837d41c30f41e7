/*
 * Flashes a renderer on each COIN_PICK event. It shows the effect, plays a sound, and runs a timer
 * that fades the material's _TintColor alpha from alphaFactor to 0 over time seconds. It then
 * hides the effect.
 */
using UnityEngine;

public class CoinPickupEffect : MonoBehaviour
{
    public Renderer effect;
    public float time = 0.5f;

    public float alphaFactor = 0.5f;

    private Timer timer;
    public SoundClipWrap sound;

    private void Start()
    {
        EventDispatcher.RegisterEvent("COIN_PICK", this, HandleCoinonPick);
        effect.gameObject.SetActive(false);
    }

    private void HandleCoinonPick(object sender)
    {
        if (!gameObject.activeSelf) return;
        effect.gameObject.SetActive(true);
        if (sound)
        {
            sound.Play();
        }

        // A pick during a running fade restarts the same timer instead of creating a second one,
        // so the fade starts over.
        if (!timer)
        {
            timer = Timer.Create(time, false);
            timer.onTimeUp += HandleTimeronTimeUp;
            timer.OnTick += HandleTimerOnTick;
        }
        else
        {
            timer.SetTime(time);
        }
    }

    private void HandleTimerOnTick(Timer arg1, float arg2)
    {
        var color = effect.material.GetColor("_TintColor");
        // For example, with time 0.5, alphaFactor 0.5 and 0.25 s left, alpha is 0.25.
        color.a = (arg1.timeLeft/time)*alphaFactor;
        effect.material.SetColor("_TintColor", color);
    }

    private void HandleTimeronTimeUp(Timer obj)
    {
        obj.Remove();
        // Cleared so the next pick creates a fresh timer.
        timer = null;
        effect.gameObject.SetActive(false);
    }
}
