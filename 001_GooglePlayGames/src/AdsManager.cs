/*
 * Blocks UI input while an interstitial ad is on screen and restores it when the display ends.
 * ShowAds asks for a gameplay interstitial, and in debug mode an on-screen button scaled three
 * times calls it.
 */
using UnityEngine;
using Zalroro.Ads;

public class AdsManager : MonoBehaviour 
{
    public MissionManager missionManager;
    public string appId;
    public string appSignature;
    public bool debug = true;

	void Start()
    {
        Interstitials.Instance.OnShown += a => { UIManager.enableInput = false;};
        Interstitials.Instance.OnDisplayEnded += (a, b) => { UIManager.enableInput = true;};
    }

    public static void ShowAds()
    { 
        Interstitials.Instance.Display(Interstitials.Kind.Gameplay, string.Empty);
    }

    void OnGUI()
    {
        if (!debug)
            return;
        
        GUI.matrix = Matrix4x4.Scale(Vector3.one * 3.0f);
        if (GUILayout.Button("Show ads"))
        {
            ShowAds();
        }
    }
}
