/*
 * Wires a settings button and an optional login button to Facebook login through SocialManager,
 * and keeps the settings button's two child labels in step with the login state. The labels are
 * found by the child names "Lable" and "Lable2" and filled from LanguageManager with the login or
 * logout keys. They are refreshed on Start, whenever the settings button is shown, and every frame
 * while the login button is shown.
 */
using UnityEngine;

public class FacebookButtons : MonoBehaviour {

	public UIButton loginButton;
	public UIButton settingsButton;

	public string settingsButtonLableLogin;
	public string settingsButtonLableLogout;
	public string settingsButtonDescriptionLogin;
	public string settingsButtonDescriptionLogout;

	void Start () {
		settingsButton.onClicked += HandleSettingsButtononClicked;
		settingsButton.onShow += HandleSettingsButtononShow;
		if (loginButton) {
			loginButton.onClicked += HandleLoginButtononClicked;
		}

		ChangeSettingsButtonContent ();
	}

	void ChangeSettingsButtonContent(){

		UIText[] labels = settingsButton.GetComponentsInChildren<UIText>();
		
		foreach (UIText item in labels) {
			if(item.name == "Lable"){
				item.text = SocialManager.IsLoggedIn ()? LanguageManager.Instance.GetTextValue(settingsButtonLableLogout) : LanguageManager.Instance.GetTextValue(settingsButtonLableLogin);
			}
			if(item.name == "Lable2"){
				item.text = SocialManager.IsLoggedIn ()? LanguageManager.Instance.GetTextValue(settingsButtonDescriptionLogout) : LanguageManager.Instance.GetTextValue(settingsButtonDescriptionLogin);
			}
		}

	}

	void HandleSettingsButtononShow (UIElement obj)
	{
		ChangeSettingsButtonContent ();
	}

	void HandleSettingsButtononClicked (UIButton obj)
	{
		if (SocialManager.IsLoggedIn ()) {
			SocialManager.LogoutCurrent ();
		} else {
			// Shows the login dialog before the login request starts; OnLogin is empty, so nothing
			// in this class closes the dialog.
			UIStatesController.Find().Show("FBLoginDialog", true);
			SocialManager.LoginTo (SocialNetworks.Facebook, OnLogin);
		}
	}

	void HandleLoginButtononClicked (UIButton obj)
	{
		UIStatesController.Find().Show("FBLoginDialog", true);
		SocialManager.LoginTo (SocialNetworks.Facebook, OnLogin);
	}

	void OnLogin (object obj)
	{
	}
	
	void Update () {
		if(loginButton){
			// Checked every frame, so the login button disappears as soon as SocialManager reports
			// a login.
			loginButton.gameObject.SetActive(!SocialManager.IsLoggedIn());
			if(loginButton.show){
				ChangeSettingsButtonContent ();
			}
		}
	}
}
