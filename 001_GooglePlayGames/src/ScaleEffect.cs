/*
 * Pulses uniform scale between scaleRange.min and max using PingPong over the range width. With
 * the defaults, the 0.6 width at 0.5/s makes a full cycle take 2.4 s.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour
{
    float scale;
    public float scaleSpeed = 0.5f;
    public Interval scaleRange = new Interval(0.9f, 1.5f);

    void FixedUpdate()
    {
        scale += scaleSpeed*Time.fixedDeltaTime;
        
        float sc = Mathf.PingPong(scale, scaleRange.max - scaleRange.min);

        transform.localScale = Vector3.one*(scaleRange.min + sc);
    }
}
