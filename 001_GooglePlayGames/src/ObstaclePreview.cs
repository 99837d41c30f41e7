/*
 * When shown, sets the preview material's main texture from the first ObstacleInfo whose missions
 * list contains the active mission's identifier.
 */
using System;
using System.Linq;
using UnityEngine;

public class ObstaclePreview : MonoBehaviour
{
    public ObstacleInfo[] obstacleInfos;

    public Material preview;

    void OnShow()
    {
        // The order of obstacleInfos matters, because the earliest match wins.
        var currentInfo = obstacleInfos.FirstOrDefault(e => e.missions.Contains(MissionManager.Find().activeMission.identifier));

        if (currentInfo != null)
        {
            preview.mainTexture = currentInfo.texture;
        }
        else
        {
            // With no match, the texture from the previous show stays in place.
            Debug.LogWarning("No suitable texture for mission " + MissionManager.Find().activeMission.identifier);
        }
    }

    [Serializable]
    public class ObstacleInfo
    {
        public Texture2D texture;
        public string[] missions;
    }
}
