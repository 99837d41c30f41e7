using System;
using UnityEngine;

/// <summary>
/// A touch as the UI sees it: the ray through the UI camera, its phase and tap count.
/// </summary>
public class UITouch : IDisposable
{
    public readonly Ray ray;
    public readonly TouchPhase phase;
    public readonly int tapCount;

    public UITouch(Ray ray, Touch touch)
    {
        this.ray = ray;
        phase = touch.phase;
        tapCount = touch.tapCount;
    }

    public void Dispose()
    {
    }
}
