/*
 * Debug panel at double scale that lists loaded friends as name and social ID, with buttons that
 * load friends, fetch highscores and post the player's highscores through SocialManager.
 */
using UnityEngine;

public class FBFriendsDebug : MonoBehaviour {

    void OnGUI()
    {
        GUI.matrix = Matrix4x4.Scale(Vector3.one * 2);
        GUILayout.BeginVertical("Box");
        // Nothing is listed until friends have been loaded.
        if (SocialManager.friends != null)
        {
            foreach (string id in SocialManager.friends.Keys)
            {
                GUILayout.Label(SocialManager.friends[id].name + ":" + SocialManager.friends[id].socialID);
            }
        }

        if (GUILayout.Button("GetFriends"))
        {
            SocialManager.LoadFriends(null);
        }

        if (GUILayout.Button("GetScores"))
        {
            SocialManager.GetHighscores("me");
        }
        if (GUILayout.Button("PosScores"))
        {
            SocialManager.SendMyHighscores();
        }
        GUILayout.EndVertical();
    }
}
