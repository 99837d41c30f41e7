/*
 * Pause screen. When it appears it freezes time and movement and shows mission progress plus the
 * coins and distance of the current run. Resume and the hardware back button go to the Resume
 * state. Home asks for confirmation; if accepted, it kills the hero, shows MissionFailed and sets
 * the time scale back to 1.
 */
using UnityEngine;
using System;

public class PauseScreen : MissionInfoController {

	public UIButton resumeButton;
	public UIButton homeButton;
	public UIProgressBar missionProgress;
	public UIText percents;
	public GameObject closeBtn;

	public UIText coins;
	public UIText scores;

	void Start () {
		resumeButton.onClicked += OnResumeButtonClicked;
		homeButton.onClicked += OnHomeButtonClicked;
	}

	void OnHomeButtonClicked (UIButton button)
	{
		UIQuestion.text = "Are you sure?";
		// The handler detaches itself when the question closes, so one answer is handled per
		// request.
		UIQuestion.onCloseEx += HandleUIQuestiononClose;
		UIStatesController rc = rootControler as UIStatesController;
		rc.Show("Question", true);
	}

	void HandleUIQuestiononClose (UIQuestion arg1, bool arg2)
	{
		UIQuestion.onCloseEx -= HandleUIQuestiononClose;
		if(arg2){
			Hero.Find().Dead();
			(rootControler as UIStatesController).Show("MissionFailed");
			Time.timeScale = 1;
		}
	}

	void OnResumeButtonClicked (UIButton button)
	{
		UIStatesController rc = rootControler as UIStatesController;
		rc.Show("Resume");
	}

	public void Show(){
		UIStatesController rc = rootControler as UIStatesController;
		rc.Show("PauseScreen");
	}

	public override void ViewDidAppear()
	{
		closeBtn.SetActive(false);
		Time.timeScale = 0;
		Movement.canMove = false;
		MissionManager mm = Finder.Find<MissionManager>();
		missionProgress.progress = mm.GetProgress();
		// Progress 0.734 is shown as 73%, because the int cast truncates.
		percents.text = ((int)(mm.GetProgress() * 100)).ToString() + "%";

		coins.text = Finder.Find<PlayerStatistics>().coinsInRun.ToString();
		scores.text = ((int)Finder.Find<PlayerStatistics>().distanceInRun).ToString();

		if(facebookConnect){
			// The connect element is offered only when the player is not logged in.
			facebookConnect.show = !SocialManager.IsLoggedIn();
		}
	}
	public override void ViewDidDisappear ()
	{
		closeBtn.SetActive(true);
		base.ViewDidDisappear ();
	}
	void Update(){
		if(UIStatesController.IsBackButton(this.view)){
			UIStatesController rc = rootControler as UIStatesController;
			rc.Show("Resume");
		}
	}

	[Serializable]
	public class TaskView{
		public UIText label;
		public UIIndicator indicator;
	}

}
