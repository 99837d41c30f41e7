/*
 * Main menu screen. Start wires each button to show another screen. Play first brings the hero to
 * life and then switches to the HUD. The hero is reset to its starting state whenever this screen
 * appears.
 */
using UnityEngine;

public class StartScreen : UIController {
	public UIButton playButton;
	public UIButton missionButton;
	public UIButton shopButton;
	public UIButton trophyButton;
	public UIDailyTaskDisplay taskDisplay;

	void Start() {
		// The explicit cast throws if the root controller is not a UIStatesController.
		UIStatesController statesController = (UIStatesController)rootControler;
		playButton.onClicked += (self) => {
			Hero.Find().Born();
			statesController.Show("HUD", false);
		};

		missionButton.onClicked += (self) => {
			statesController.Show("Missions", false);
		};
		
		shopButton.onClicked += (self) => {
			statesController.Show("Shop", false);
		};
		
		trophyButton.onClicked += (self) => {
			statesController.Show("Trophies", false);
		};
	}

	public override void ViewDidAppear ()
	{
		// Runs on every appearance, so returning to the menu puts the hero back in its initial
		// state.
		Hero.Find().SetInitialState();
	}
}
