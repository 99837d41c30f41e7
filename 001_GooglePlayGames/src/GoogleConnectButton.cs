/*
 * A click asks PlayServicesController to connect or show achievements. While view is shown, Update
 * disables the button whenever PlayServicesController reports a login.
 */
using UnityEngine;

public class GoogleConnectButton : MonoBehaviour {

    public UIElement view;
    private UIButton button;

    // Use this for initialization
    void Start ()
    {
        button = GetComponent<UIButton>();
        button.onClicked += ButtonOnOnClicked;
    }

    private void ButtonOnOnClicked(UIButton uiButton)
    {
        PlayServicesController.ConnectOrShowAchivements();
    }

    // Update is called once per frame
    void Update () {
	
        // Checked only while view is shown, so a hidden button keeps its last state.
        if (view.show)
        {
            if(PlayServicesController.IsLoggedIn())
            {
                button.disable = true;
            }else
            {
                button.disable = false;
            }
        }
    }
}
