/*
 * Draws a triple-scaled debug button that, while Facebook is logged in, sends a default
 * notify-type Request through ParseServer.
 */
using UnityEngine;
using MiniJSON;

public class SendRequest : MonoBehaviour
{
    private void Start() {

    }

    private void Update() {

    }

    void OnGUI()
    {
        GUI.matrix = Matrix4x4.Scale(Vector3.one * 3);
        if (FB.IsLoggedIn && GUILayout.Button("Request Life test"))
        {
            Request request = new Request();
            ParseServer.Find().SendRequest(new string[] { "100000000000001" }, request.ToString());
        }
    }
}
