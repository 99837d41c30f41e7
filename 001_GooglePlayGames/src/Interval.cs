/*
 * Serializable min and max; random draws from UnityEngine.Random.Range, which includes both ends.
 */
using System;
using UnityEngine;

[Serializable]
public class Interval
{
    public float min;
    public float max;

    public Interval(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    public float random
    {
        get { return UnityEngine.Random.Range(min, max); }
    }
}
