/*
 * Starts the Facebook SDK once per process, guarded by a static flag. After init it reads the
 * stored login flag and asks to log in with email and publish permissions, then calls InitServer
 * when the login reply arrives.
 */
using UnityEngine;

public class FBLoader : MonoBehaviour 
{
    public static bool initialized = false;

    public static int logged = 0;
    void Start()
    {
        if (!initialized)
            FB.Init(OnInit, OnHide);
    }

    public static void OnInit()
    {
        initialized = true;
        logged = PlayerPrefs.GetInt("FB_Logged", 0);
        FB.Login("email,publish_actions", OnLogin);
    }

    public static void OnLogin(FBResult result)
    {
        // InitServer runs for every reply, whether it is an error, a cancel or a success.
        InitServer();
    }

    void OnHide(bool state)
    {
    }
    
    public static void InitServer()
    {
    }
}
