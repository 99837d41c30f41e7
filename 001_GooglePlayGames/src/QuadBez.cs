using UnityEngine;

/// <summary>
/// Quadratic Bezier curve from start through the pull of control to end.
/// </summary>
[System.Serializable]
public class QuadBez
{
    public Vector3 start;
    public Vector3 control;
    public Vector3 end;

    public QuadBez(Vector3 start, Vector3 control, Vector3 end)
    {
        this.start = start;
        this.control = control;
        this.end = end;
    }

    public Vector3 Interp(float t)
    {
        float u = 1 - t;
        return u * u * start + 2 * u * t * control + t * t * end;
    }
}
