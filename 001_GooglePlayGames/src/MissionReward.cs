/*
 * Base reward that registers with its mission on Start and calls ApplyReward only when the mission
 * ends successfully. Subclasses override ApplyReward.
 */
using UnityEngine;

public class MissionReward : MonoBehaviour, IMissionListener
{
    public Mission mission;

    void Start()
    {
        // Without an assigned mission nothing is registered, so the reward never applies.
        if(mission)
        {
            mission.AddListener(this);
        }
    }

    public void OnMissionStart(Mission sender)
    {
    }

    public void OnMisssionUpdate(Mission sender, float deltaTime)
    {
    }

    public void OnMissionEnded(Mission sender, bool success)
    {
        if(success)
        {
            ApplyReward();
        }
    }

    public virtual void ApplyReward()
    {
    }
}
