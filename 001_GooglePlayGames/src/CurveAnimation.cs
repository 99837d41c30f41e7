using UnityEngine;

/// <summary>
/// UI animation on real time: its curve, from 0 to 1, moves (or scales) the object from `from` to `to`.
/// </summary>
public class CurveAnimation : MonoBehaviour
{
    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public Vector3 from;
    public Vector3 to;
    public bool scale;

    float elapsed = -1f;
    bool reverse;

    /// <summary>
    /// Length of the curve in seconds.
    /// </summary>
    public float time
    {
        get { return curve.length > 0 ? curve.keys[curve.length - 1].time : 0f; }
    }

    public void Play(bool reverse)
    {
        this.reverse = reverse;
        elapsed = 0f;
        Apply();
    }

    public void Stop()
    {
        elapsed = -1f;
    }

    void Update()
    {
        if (elapsed >= 0f)
        {
            elapsed = Mathf.Min(time, elapsed + Time.unscaledDeltaTime);
            Apply();
            if (elapsed >= time)
            {
                Stop();
            }
        }
    }

    void Apply()
    {
        Vector3 value = Vector3.LerpUnclamped(from, to, curve.Evaluate(reverse ? time - elapsed : elapsed));
        if (scale)
        {
            localScale = value;
        }
        else
        {
            localPosition = value;
        }
    }
}
