/*
 * StartSpeedup banks the current bonus as a base and restarts the timer; disabled or inactive
 * components ignore it. FixedUpdate samples the curve while the timer is no more than
 * curve.length, then holds the last sample. The bonus is the base plus that sample, clamped to
 * 0..maxSpeedup; for example, 1 plus 2.5 is capped at 3.
 */
using UnityEngine;

public class StepSpeedup : SpeedBase {

    public SwipeControl swiper;

    private float bonusSpeed;
    private float baseSpeed;
    public float maxSpeedup = 3f;

    private float timer;

    public AnimationCurve curve;

    public override void StartSpeedup()
    {
        if (!enabled || !gameObject.activeSelf)
        {
            return;
        }

        baseSpeed = GetSpeedBonus();
        timer = 0;
    }

    public override float GetSpeedBonus()
    {
		return Mathf.Clamp(bonusSpeed + baseSpeed,0,maxSpeedup);
    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer <= curve.length)
            bonusSpeed = curve.Evaluate(timer);

    }

    public override void Reset()
    {
        baseSpeed = 0;
        bonusSpeed = 0;
    }
}
