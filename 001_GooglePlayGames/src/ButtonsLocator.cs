/*
 * Every frame, lays out the enabled buttons in a horizontal row centred on x = 0, spaced distance
 * apart, and leaves the hidden ones where they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonsLocator : MonoBehaviour {

	public UIButton[] buttons;
	public float distance = 150f;

	public void Recalculate() {
		float tmpDist = 0f;

		List<UIButton> activeButtons = new List<UIButton> ();

		for (int i = 0; i < buttons.Length; i++) {
			if (buttons[i].disable == false) {
				activeButtons.Add(buttons[i]);
			}
		}

		// Even counts are shifted by half a spacing so the row stays centred. For example, four
		// buttons 150 apart land at -225, -75, 75 and 225.
		if (activeButtons.Count % 2 == 0) {
			tmpDist = -(distance / 2f);
		}

		for(int i = 0; i < activeButtons.Count; i++) {
			Vector3 pos = activeButtons[i].transform.localPosition;
			// Integer division picks the middle slot. With three buttons, i - 1 gives -150, 0 and
			// 150.
			pos.x = (i - activeButtons.Count / 2) * distance - tmpDist;
			activeButtons[i].transform.localPosition = pos;
		}
	}

	void Start () {
		
	}
	
	void Update () {
		Recalculate();
	}
}
