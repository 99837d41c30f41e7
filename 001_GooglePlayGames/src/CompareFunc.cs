using UnityEngine;

/// <summary>
/// Function types for standart comparison
/// </summary>
public enum CompareFunc
{
    /// <summary>
    /// Equals to target
    /// </summary>
    Equals,
    /// <summary>
    /// Greater than target
    /// </summary>
    Greater,
    /// <summary>
    /// Less than target
    /// </summary>
    Less
}
