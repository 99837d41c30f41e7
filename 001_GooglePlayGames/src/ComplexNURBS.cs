/*
 * Evaluates a clamped uniform B-spline over points in this object's local space and lets callers
 * walk it by arc length. Bake samples the curve at evenly spaced parameters and builds a
 * cumulative length table. DistanceToParameter inverts that table, and the point, rotation and
 * projection queries all go through it. The table stays cached until samples is cleared, which
 * CleanControlPoints does.
 */
using UnityEngine;

/// <summary>
/// Clamped uniform B-spline through local control points, walked by arc length.
/// </summary>
public class ComplexNURBS : MonoBehaviour
{
    /// <summary>
    /// Samples per control-point interval: four points give 3 * 16 + 1 = 49 samples.
    /// </summary>
    const int STEPS = 16;

    public int degree = 3;
    public Transform[] controlPoints = new Transform[0];
    public Vector3[] points = new Vector3[0];

    private Vector3[] samples;
    private float[] lengths;

    public float length
    {
        get { Bake(); return lengths[lengths.Length - 1]; }
    }

    /// <summary>
    /// Keeps the handles' positions as local points and removes the handle objects.
    /// </summary>
    public void CleanControlPoints()
    {
        // Points are read before the handles are destroyed, because GetPoints takes them from the
        // handles while any remain.
        points = GetPoints();
        foreach (Transform point in controlPoints)
        {
            if (point)
            {
                DestroyImmediate(point.gameObject);
            }
        }
        controlPoints = new Transform[0];
        samples = null;
    }

    public Vector3 GetPointByDistance(float distance)
    {
        return Evaluate(DistanceToParameter(distance));
    }

    public Quaternion GetRotationByDistance(float distance)
    {
        float u = DistanceToParameter(distance);
        // This is half a sample spacing in parameter on each side. DistanceToParameter has already
        // baked, so samples is set, and near the ends the window is clamped to one side.
        float e = 0.5f / samples.Length;
        Vector3 tangent = Evaluate(Mathf.Min(u + e, 1)) - Evaluate(Mathf.Max(u - e, 0));
        return Quaternion.LookRotation(tangent, Vector3.up);
    }

    /// <summary>
    /// Distance of the nearest point of the sampled polyline.
    /// </summary>
    public float FastProjectPointOnSegment(Vector3 point)
    {
        Bake();
        float best = float.MaxValue;
        float result = 0;
        for (int i = 0; i + 1 < samples.Length; i++)
        {
            Vector3 segment = samples[i + 1] - samples[i];
            // Projects onto the segment, clamped to it; a zero-length segment counts its start as
            // nearest.
            float t = segment.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(point - samples[i], segment) / segment.sqrMagnitude) : 0;
            float sqr = (samples[i] + segment * t - point).sqrMagnitude;
            if (sqr < best)
            {
                best = sqr;
                result = Mathf.Lerp(lengths[i], lengths[i + 1], t);
            }
        }
        return result;
    }

    /// <summary>
    /// Refines the polyline answer on the curve itself by a ternary search around it.
    /// </summary>
    public float PreciseProjectPointOnSegment(Vector3 point)
    {
        // Reading length first bakes before samples is touched. The window spans one sample
        // spacing around the polyline answer, and 30 steps shrink it to about 5e-6 of its width.
        float step = length / (samples.Length - 1);
        float from = Mathf.Max(0, FastProjectPointOnSegment(point) - step);
        float to = Mathf.Min(length, from + 2 * step);
        for (int i = 0; i < 30; i++)
        {
            float a = from + (to - from) / 3;
            float b = to - (to - from) / 3;
            if ((GetPointByDistance(a) - point).sqrMagnitude < (GetPointByDistance(b) - point).sqrMagnitude)
            {
                to = b;
            }
            else
            {
                from = a;
            }
        }
        return (from + to) / 2;
    }

    private Vector3[] GetPoints()
    {
        // Without handles, the stored points are used; handle positions are converted into local
        // space.
        if (controlPoints.Length == 0)
        {
            return points;
        }
        Vector3[] result = new Vector3[controlPoints.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = transform.InverseTransformPoint(controlPoints[i].position);
        }
        return result;
    }

    private float DistanceToParameter(float distance)
    {
        Bake();
        distance = Mathf.Clamp(distance, 0, lengths[lengths.Length - 1]);
        int low = 0, high = lengths.Length - 1;
        // Keeps lengths[low] <= distance <= lengths[high] until the two indices are adjacent.
        while (high - low > 1)
        {
            int middle = (low + high) / 2;
            if (lengths[middle] <= distance)
            {
                low = middle;
            }
            else
            {
                high = middle;
            }
        }
        float span = lengths[high] - lengths[low];
        float t = span > 0 ? (distance - lengths[low]) / span : 0;
        // Samples are uniform in parameter, so an index with its fraction maps to u: with 49
        // samples, halfway between lengths[10] and lengths[11] gives 10.5 / 48.
        return (low + t) / (lengths.Length - 1);
    }

    private void Bake()
    {
        if (samples != null)
        {
            return;
        }
        Vector3[] p = GetPoints();
        samples = new Vector3[(p.Length - 1) * STEPS + 1];
        lengths = new float[samples.Length];
        for (int i = 0; i < samples.Length; i++)
        {
            samples[i] = Evaluate(p, (float)i / (samples.Length - 1));
            lengths[i] = i == 0 ? 0 : lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]);
        }
    }

    private Vector3 Evaluate(float u)
    {
        return Evaluate(GetPoints(), u);
    }

    /// <summary>
    /// De Boor's algorithm on a clamped uniform knot vector, u from 0 to 1.
    /// </summary>
    private Vector3 Evaluate(Vector3[] p, float u)
    {
        int n = p.Length;
        // The degree is capped below the point count: four points with degree 3 give one span, a
        // single cubic segment.
        int k = Mathf.Clamp(degree, 1, n - 1);
        int spans = n - k;
        float x = Mathf.Clamp01(u) * spans;
        // At u = 1, x equals spans, so it is pulled back into the last span.
        int span = Mathf.Min((int)x, spans - 1);
        Vector3[] d = new Vector3[k + 1];
        for (int j = 0; j <= k; j++)
        {
            d[j] = p[span + j];
        }
        for (int r = 1; r <= k; r++)
        {
            for (int j = k; j >= r; j--)
            {
                int i = span + j;
                float left = Knot(i, k, spans), right = Knot(i + k + 1 - r, k, spans);
                float alpha = right > left ? (x - left) / (right - left) : 0;
                d[j] = Vector3.Lerp(d[j - 1], d[j], alpha);
            }
        }
        return d[k];
    }

    /// <summary>
    /// The first degree+1 knots are 0 and the last degree+1 equal spans, e.g. 0,0,0,0,1,1,1,1 for
    /// four points of degree 3.
    /// </summary>
    private static float Knot(int index, int degree, int spans)
    {
        return Mathf.Clamp(index - degree, 0, spans);
    }
}
