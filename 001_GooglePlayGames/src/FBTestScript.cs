/*
 * Debug UI for the Facebook SDK. It starts init on Start and shows an Init button until the init
 * callback runs. After that it shows a Login button while logged out and the access token once
 * logged in.
 */
using UnityEngine;
using Facebook;

public class FBTestScript : MonoBehaviour {
    private bool inited = false;
    void Start () {
        FB.Init(OnInited, OnSetVisible);
    }
    
    private void OnInited() {
        inited = true;
    }
    
    private void OnSetVisible(bool isShown) {
    }

    void OnGUI()
    {
        if (inited)
        {
            if (FB.IsLoggedIn)
            {
                GUILayout.Label("Token: " + FB.AccessToken);
            }
            else
            {
                if (GUILayout.Button ("Login")) {
                    FB.Login("", OnLogged);
                }
            }
        }
        else
        {
            if (GUILayout.Button ("Init")) {
                FB.Init(OnInited, OnSetVisible);
            }
        }
    }
    
    void OnLogged(FBResult res)
    {
        // An error message is logged first. A reply with no error and no login is reported as a
        // cancel.
        if (!string.IsNullOrEmpty(res.Error))
            Debug.LogError(res.Error);
        else if (!FB.IsLoggedIn)
            Debug.LogWarning("Canceled by user");
    }
}
