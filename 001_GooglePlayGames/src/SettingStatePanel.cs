using UnityEngine;

public class SettingStatePanel : MonoBehaviour {
	public UIText hs;
	public UIText stars;
	public UIText missions;

	public UIElement layer;

	public void UpdatePanel(){
		hs.text = PlayerData.highscore.ToString();

		// Minus one leaves out the tutorial entry, so the mission total and the star maximum of
		// count * 3 exclude it.
		int count = Finder.Find<MissionManager>().missions.Count - 1;
		int missionsDone = 0;
		int speedStar = 0;
		foreach(Mission ms in Finder.Find<MissionManager>().missions){
			// Ratings are summed for every mission, tutorial included, though done counts skip the
			// tutorial.
			speedStar += ms.raiting;
			if(ms.done && ms.identifier != "Tutorial"){
				missionsDone ++;
			}
		}
		missions.text = missionsDone.ToString() + "/" + count.ToString();
		stars.text = speedStar.ToString() + "/" + (count * 3).ToString();
	}

	/// <summary>
	/// Refreshes every physics step while the layer is shown, so values stay current without
	/// events.
	/// </summary>
	void FixedUpdate(){

		if(layer.show){
			UpdatePanel();
		}

	}
}
