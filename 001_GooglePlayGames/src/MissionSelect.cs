/*
 * Mission picker screen. Each time it appears, it binds the buttons to MissionManager's missions,
 * offset by missionIndexShift. A click jumps MissionManager to that mission, starts it and shows
 * the details state. Back returns to cube selection.
 */
using UnityEngine;

public class MissionSelect : UIController{

	public UIButton backButton;
	public MissionButton[] missionButtons;
	public int missionIndexShift = 1;
	// Use this for initialization
	void Start () {
		backButton.onClicked += HandleBackButtononClicked;

		MissionManager mm = Finder.Find<MissionManager>();
		if(mm){
			for(int i = 0; i < missionButtons.Length && i < mm.missions.Count + missionIndexShift; i ++){
				missionButtons[i].onClicked += HandleonClicked;
			}
		}


	}

	void HandleonClicked (MissionButton obj)
	{
		MissionManager mm = Finder.Find<MissionManager>();
		mm.JumpToMission(obj.mission);
		mm.StartAvailable();
		(rootControler as UIStatesController).Show("MissionDetails");
	}

	void HandleBackButtononClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Show("CubeSelect");
	}

	public override void ViewDidAppear ()
	{
		print("showing");
		MissionManager mm = Finder.Find<MissionManager>();
		print("Prepare to setup buttons");
		if(mm){
			for(int i =0 ; i < missionButtons.Length && i + missionIndexShift < mm.missions.Count; i ++){
				// The first button is always open. Any other button needs the mission before it
				// done. With shift 1, button 2 shows mission 3 and opens once mission 2 is done.
				bool available = i == 0 ? true : mm.missions[i + missionIndexShift - 1].done;
				missionButtons[i].SetMission(mm.missions[i + missionIndexShift], available);
			}
		}
		for(int i = 0; i < missionButtons.Length; i++){
			missionButtons[i].UpdateMission();
		}
	}
}
