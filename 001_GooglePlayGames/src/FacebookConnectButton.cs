/*
 * On click, shows the FBLoginDialog state and starts a Facebook login through SocialManager. While
 * view is shown, Update disables the button once SocialManager reports a login.
 */
using UnityEngine;

public class FacebookConnectButton : MonoBehaviour
{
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
        UIStatesController.Find().Show("FBLoginDialog", true);
        SocialManager.LoginTo(SocialNetworks.Facebook, OnLogin);

    }

    private void OnLogin(object obj)
    {
    }

    // Update is called once per frame
    void Update ()
    {
        // Checked only while view is shown, so a hidden button keeps its last state.
        if (view.show)
        {
            if (SocialManager.IsLoggedIn())
            {
                button.disable = true;
            }
            else
            {
                button.disable = false;
            }
        }
    }
}
