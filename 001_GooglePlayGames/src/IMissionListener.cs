using UnityEngine;

/// <summary>
/// Interface for mission notifications.
/// </summary>
public interface IMissionListener
{
    void OnMissionStart(Mission sender);
    /// <summary>
    /// Implementers must match the OnMisssionUpdate spelling exactly to implement it.
    /// </summary>
    void OnMisssionUpdate(Mission sender, float deltaTime);
    void OnMissionEnded(Mission sender, bool success);
}
