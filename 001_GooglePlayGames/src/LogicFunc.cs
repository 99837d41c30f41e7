using UnityEngine;

/// <summary>
/// Type of mission's subMissions integration
/// </summary>
public enum LogicFunc
{
    /// <summary>
    /// AND is 0, the default when a mission sets no function.
    /// </summary>
    AND,
    OR,
    XOR
}
