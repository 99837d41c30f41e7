/*
 * Asks the player to confirm quitting when the back button is pressed for a given view. Update
 * shows the dialog, and the dialog's answer comes back through two registered events.
 */
using UnityEngine;

public class BackButtonExit : MonoBehaviour {
	public UIElement view;

	private void Start() {
		// The dialog's buttons come back as these events. Only "QUIT_YES" closes the application,
		// and "QUIT_NO" is ignored.
		EventDispatcher.RegisterEvent ("QUIT_YES", this.gameObject, OnQuitAgree);
		EventDispatcher.RegisterEvent ("QUIT_NO", this.gameObject, OnQuitCancel);
	}

	private void OnQuitAgree(object sender) {
		Application.Quit ();
	}
	
	private void OnQuitCancel(object sender) {
		
	}
	
	private void Update() {
		// This is checked every frame, so each back press seen for the view opens the dialog.
		if (UIStatesController.IsBackButton(view)) {
			EtceteraActionManager.ShowQuitDialog ();
		}
	}
}
