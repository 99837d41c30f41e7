/*
 * Top bar with boost, shop and lives buttons. While shown, it refreshes the boost count, lives and
 * refill timer every physics step. It logs a shop-opened analytics event before opening the lives
 * or shield dialog, and fetches pending requests each time it appears. While the block layer is
 * shown, an immediate-mode GUI lists those requests with toggles and sends the checked indices on
 * Accept.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpperButtons : UIController {

	public UIButton boostButton;
	public UIButton shopButton;
	public UIButton lifesButton;

	public UIText boostText;
	public UIText lifesText;
	public UIText lifesTimer;
	public ConsumableShopItem boostItem;

	public UILayer block;

	Vector2 scroll = Vector2.zero;

	/// <summary>
	/// Indices into RequestManager.requests checked in the GUI; the list is cleared when the shield
	/// dialog opens.
	/// </summary>
	List<int> accepted = new List<int>();

	void Start () {
		lifesButton.onClicked += HandleLifesButtononClicked;
		shopButton.onClicked += HandleShopButtonOnClicked;
		boostButton.onClicked += HandleShieldButtonOnClicked;
	}

	void HandleLifesButtononClicked (UIButton obj)
	{
		EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new Dictionary<string, string> { { "source", (rootControler as UIStatesController).LastActive }, { "type", "LifesDialog" } });
		(rootControler as UIStatesController).Show("LifesDialog", true);
	}

	void HandleShieldButtonOnClicked (UIButton obj)
	{
		accepted.Clear();
		EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new Dictionary<string, string> { { "source", (rootControler as UIStatesController).LastActive }, { "type", "ShieldDialog" } });
		(rootControler as UIStatesController).Show("ShieldDialog", true);
	}

	void HandleShopButtonOnClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Show("Shop");
	}

	void FixedUpdate(){

		if(show){
			boostText.text = boostItem.count.ToString();
			lifesText.text = LivesController.Find().lives.ToString();
			lifesTimer.text = LivesController.Find().GetTimeToRefill();
		}
	}

	public override void ViewDidAppear ()
	{
		RequestManager.Find().GetRequests();
		base.ViewDidAppear ();
	}

	private void ShowGUI(){
		GUILayout.BeginVertical("Box");
		scroll = GUILayout.BeginScrollView(scroll, false, true, GUILayout.MaxWidth(300));
				RequestManager rm  = RequestManager.Find();
				for(int j = 0; j < rm.count; j ++){
						// A checked row is added once, and each toggle's state is read back from
						// this list every frame.
						if(GUILayout.Toggle(accepted.Contains(j),rm.requests[j].GetMessageText())){
								if(!accepted.Contains(j)){
										accepted.Add(j);
								}
						}
				}
		GUILayout.EndScrollView();
		if(GUILayout.Button("Accept")){
			rm.ResponceRequests(accepted.ToArray());
			block.show = false;
		}
		GUILayout.EndVertical();
	}

	void OnGUI(){
		// Everything drawn in OnGUI is scaled 1.5 times.
		GUI.matrix = Matrix4x4.Scale(((Vector3.one * 1.5f)));
		if(block.show){
			ShowGUI();
		}
	}
}
