using UnityEngine;
using System.Linq;

/// <summary>
/// Mission details.
/// </summary>
public class MissionDetails : MissionInfoController
{
	[System.Serializable]
	public class TaskView
	{
		public UIText label;
		public UIIndicator indicator;
	}

	public UIButton playButton;
	//star to be beat
	public UIIndicator targetStar;
	//highscores to beat
	public UIText targetValue;
	//type of target star/highscores
	public UIIndicator targetType;
	public UIView avatar;
	public PagesScroller shopScroller;

	public string[] screensToShop;

	void Start ()
	{
		playButton.onClicked += OnPlayButtonClicked;
	}

	/// <summary>
	/// Handling of the play button clicked event.
	/// switches to InGame stata
	/// </summary>
	/// <param name='button'>
	/// Button on witch event was sent, in this case playButton
	/// </param>
	void OnPlayButtonClicked (UIButton button)
	{
		// When TryToPlay returns false the game may start later through the callback; the road
		// below is prepared either way.
		if (LivesController.Find ().TryToPlay (TryToPlayCallback)) {
			(rootControler as UIStatesController).Show ("InGame", false);
		}

		// Clears the previous mission's road before the active one is pooled and spawned.
		if (MissionManager.Find ().missionToRemove) {
			MissionManager.Find ().missionToRemove.ClearRoad ();
		}
		
		MissionManager.Find ().activeMission.PreparePool ();
		MissionManager.Find ().activeMission.SpawnRoad ();
	}

	void TryToPlayCallback ()
	{
		(rootControler as UIStatesController).Show ("InGame", false);
	}

	void OnBackButtonClicked (UIButton button)
	{
		(rootControler as UIStatesController).Back ();
	}

	public override void ViewDidAppear ()
	{
		// Resets the hero's lane offset to 1 before the briefing is shown.
		Hero.Find ().movementState.currentOffset = 1;	
		// A free run leaves no checkpoint; its briefing is the available mission's.
		if (Finder.Find<CheckPointInfo> ().missionID == null) {
			MissionManager.Find ().StartAvailable ();
		}
		// Back from the shop the checkpoint is kept as it is, with the purchases made there.
		if (!screensToShop.Contains ((rootControler as UIStatesController).lastState)) {
			Finder.Find<CheckPointInfo> ().SetCheckpoint ();
		}
		Mission selectedMission = MissionManager.Find ().activeMission;
		// Below three stars the target is the next star's score, e.g. rating 1 shows twoStarScore.
		if (selectedMission.raiting < 3) {
			targetStar.SetState (Mathf.Clamp (selectedMission.raiting, 0, 2));
			switch(selectedMission.raiting) {
			case 0:
				targetValue.text = selectedMission.starsInfo.oneStarScore.ToString ();
				break;
			case 1:
				targetValue.text = selectedMission.starsInfo.twoStarScore.ToString ();
				break;
			default:
				targetValue.text = selectedMission.starsInfo.threeStarScore.ToString ();
				break;
			}
			targetType.SetState (0);
		} else {
			// At three stars the target becomes the leaderboard entry directly above the player's
			// highscore.
			var leaders = Leaderboards.Find ().GenerateLeaderboard (selectedMission).ToList ();
			//get id
			int selectedIndex = leaders.FindIndex (e => e.highscore == selectedMission.highscores);
			// Index 0, or -1 when no entry matches, means nothing is above, so the player's own
			// score and picture are shown.
			if (selectedIndex > 0) {
				targetValue.text = leaders [selectedIndex - 1].highscore.ToString ();
				avatar.renderer.material.mainTexture = leaders [selectedIndex - 1].photo;
			} else {
				targetValue.text = selectedMission.highscores.ToString ();
				if (SocialManager.IsLoggedIn()) {
					avatar.renderer.material.mainTexture = SocialManager.picture;
				}
			}
			targetType.SetState (1);
		}
		SetScroller ();
		base.ViewDidAppear ();
	}

	void Update ()
	{
		if (UIStatesController.IsBackButton (view)) {
			(rootControler as UIStatesController).Show ("MissionSelect", false);
		}

		if (view.show) {
			// Forces forward rendering every frame while this view is visible.
			UIStatesController.Find ().camera.renderingPath = RenderingPath.Forward;
		}
	}

	/// <summary>
	/// Sets scroller to the appropriate page
	/// </summary>
	void SetScroller ()
	{
		shopScroller.SetPage (0);
	}
}
