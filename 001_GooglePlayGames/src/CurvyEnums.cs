using UnityEngine;

/// <summary>
/// Spline orientation
/// </summary>
public enum CurvyOrientation
{
    None,
    Tangent,
    ControlPoints
}

/// <summary>
/// Determines how the initial 'Up vector' is calculated.
/// </summary>
public enum CurvyInitialUpDefinition
{
    /// <summary>
    /// Use the control point orientation to define the 'Up vector'
    /// </summary>
    ControlPoint,
    /// <summary>
    /// Define the 'Up vector' by using the axis with the least amount of influence to the first control points tangent.
    /// </summary>
    MinAxis
}

/// <summary>
/// Clamping modes used by a spline
/// </summary>
public enum CurvyClamping
{
    /// <summary>
    /// Clamp is 0, the default for an unset field.
    /// </summary>
    Clamp,
    Loop,
    PingPong
}


/// <summary>
/// Interpolation modes used by a spline.
/// </summary>
public enum CurvyInterpolation
{
    /// <summary>
    /// CatmulRom keeps its spelling. Renaming it breaks references to the member.
    /// </summary>
    Linear,
    CatmulRom,
    TCB
}

/// <summary>
/// Configures whether to swirl per segment or for the whole spline.
/// </summary>
public enum CurvyOrientationSwirl {
    None, // no swirling
    Segment, // swirl between 2 adjacent control points
    Spline // swirl over the whole spline
}
