using UnityEngine;

/// <summary>
/// Main menu.
/// </summary>
public class MainMenu : UIController
{
	// Selection selected character button
	public UIButton cubeSelectButton;
	// Button opens Settings dialog
	public UIButton settings;
	// Button opens facebook dialog
	public UIButton facebook;

	public UIButton messages;

	public UIButton character;
	public SettingStatePanel state;

	void Start ()
	{
		// Each button is optional; only the ones assigned are wired.
		if (cubeSelectButton) {
			cubeSelectButton.onClicked += HandleCubeSelectButtononClicked;
		}
		if (settings) {
			settings.onClicked += HandleSettingsOnClicked;
		}
		if (character) {
			character.onClicked += CharacterOnOnClicked;
		}
		if (facebook) {
			facebook.onClicked += FacebookOnOnClicked;
		}
	}

	void FacebookOnOnClicked (UIButton uiButton)
	{
		(rootControler as UIStatesController).Show ("FBLoginDialog", true);
	}
	
	void CharacterOnOnClicked (UIButton uiButton)
	{
	}

	void HandleSettingsOnClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Show ("Settings", true);
	}

	void HandleCubeSelectButtononClicked (UIButton obj)
	{
		MissionManager missionManager = Finder.Find<MissionManager> ();
		if (missionManager) {
			// Mission select opens only once the current mission index is past the last mission.
			if (missionManager.currentMissionID >= missionManager.missions.Count) {
				(rootControler as UIStatesController).Show ("MissionSelect", false);			
			}
		} 
	}

	/// <summary>
	/// Handling facebook button state
	/// </summary>
	void Update ()
	{
		if (view.show && facebook) {
			// The facebook button shows until social data loads; messages appear when
			// facebook is hidden or its object is inactive.
			facebook.show = !SocialManager.isLoaded;
			messages.show = !facebook.show || !facebook.gameObject.activeSelf;
		}
	}

	public override void ViewDidAppear ()
	{
		// Stops the hero from moving while the menu is open.
		Movement.canMove = false;
		if (state) {
			state.UpdatePanel ();
		}

		base.ViewDidAppear ();
		// Highscores sync only when social data is available.
		if (SocialManager.isLoaded) {
			ParseUIUtility.Find ().SyncHighscores ();
		}
	}

	public override void ViewDidDisappear ()
	{
		base.ViewDidDisappear ();
	}
}
