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
		int starCount = 0;
		foreach(Mission ms in Finder.Find<MissionManager>().missions){
			// The tutorial ("Mission0", as InputBlock names it) is left out of the stars and the done count.
			if(ms.identifier != "Mission0") starCount += ms.raiting;
			if(ms.done && ms.identifier != "Mission0"){
				missionsDone ++;
			}
		}
		missions.text = missionsDone.ToString() + "/" + count.ToString();
		stars.text = starCount.ToString() + "/" + (count * 3).ToString();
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
