/*
 * Draws a debug overlay at triple scale with the hero's speed, road, block, scheme and mission,
 * and an FPS value resampled after more than 20 frames. Buttons toggle the UI camera between
 * VertexLit and Forward rendering, show ads, and log a test purchase to Facebook app events when
 * logged in.
 */
using UnityEngine;

public class DebugGUI : MonoBehaviour {

    int lastFrames;
    float lastTime;
    float fps;

    /// <summary>
    /// Divides the frames since the last sample by the real time since it.
    /// </summary>
    float RecalculateFramerate()
    {
        var lFrameCount = Time.frameCount - lastFrames;
        lastFrames = Time.frameCount;
        var lTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
        // Example: 21 frames over 0.35 seconds gives 60 fps.
        return lFrameCount / lTime;
    }
    void OnGUI()
    {
        // The matrix scales every following GUI call, so the panel is three times larger on
        // screen.
        GUI.matrix = Matrix4x4.Scale(Vector3.one * 3);

        // Sampling after more than 20 frames averages over a span instead of a single frame.
        if (Time.frameCount - lastFrames > 20)
        {
            fps = RecalculateFramerate();
        }

        Hero hero = Hero.Find();
        GUILayout.BeginVertical("Box");

        GUILayout.Label("Speed: " + hero.movementState.speed);
        // Block details read from the block, so they are drawn only while the hero has one; the
        // FPS label sits in this branch too.
        if (hero.movementState.block)
        {
            GUILayout.Label("Current road: " + hero.movementState.road.name);

            // The block's index in the world is looked up from its position.
            GUILayout.Label("Current Block Info: " + hero.movementState.block.name + " : " + WorldEditor.Find().GetWorldBlockAtPoint(hero.movementState.block.position).indexInWorld);

            var scheme = hero.movementState.block.GetComponentInChildren<SchemeManager>().currentScheme;

            if (scheme)
            {
                GUILayout.Label("Scheme Info: " + scheme.name + " : " + scheme.enterPoint);
            }

            var curMission = Finder.Find<MissionManager>().activeMission;
            GUILayout.Label("CurrentMission: " + (curMission? curMission.name : "NONE"));

            GUILayout.Label("FPS: " + fps);
        }


        if (GUILayout.Button("Render path " + UIManager.current.camera.renderingPath.ToString()))
        {
            // Each click flips between the two paths; any other path goes to VertexLit.
            if (UIManager.current.camera.renderingPath == RenderingPath.VertexLit)
            {
                UIManager.current.camera.renderingPath = RenderingPath.Forward;
            }
            else
            {
                UIManager.current.camera.renderingPath = RenderingPath.VertexLit;
            }
        }

        if (GUILayout.Button("Show ads"))
        {
            AdsManager.ShowAds();
        }

        if (GUILayout.Button("FB App Bill Event"))
        {
            if (FB.IsLoggedIn)
            {
                // Fixed test values for the purchase event.
                float price = 0.99f;
                string currencyCode = "USD";
                var paramiters = new System.Collections.Generic.Dictionary<string, object>();
                paramiters.Add("description", "test");
                FB.AppEvents.LogPurchase(price, currencyCode, paramiters);
            }
        }


        GUILayout.EndVertical();
    }
}
