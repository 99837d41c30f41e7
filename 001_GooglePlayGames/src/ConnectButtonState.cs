using UnityEngine;

public class ConnectButtonState : MonoBehaviour
{
    public UIElement view;
    public UIButton button;
    // Use this for initialization
    void Start () {
    
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Refreshes only while the owning view is shown.
        if (view.show)
        {
            button.show = !SocialManager.IsLoggedIn();
        }
    }
}
