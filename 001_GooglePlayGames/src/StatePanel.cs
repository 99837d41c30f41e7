/*
 * Top bar showing the coin total and clover count, refreshed every physics step while shown. The
 * coins button opens the Shop state and presses tab 1.
 */
using UnityEngine;

public class StatePanel : UIController {
	public UIText coins;
	public UIText clovers;
	public UIButton coinsGetButton;
	public ConsumableShopItem cloverItem;

	void Start () {
		coinsGetButton.onClicked += HandleCoinsGetButtonOnClicked;
	}

	void HandleCoinsGetButtonOnClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Show("Shop");
		Finder.Find<TabController>().PressTab(1);
	}

	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();
	}

	public void FixedUpdate(){
		if(show){
			coins.text = PlayerData.coinsTotal.ToString();
			clovers.text = cloverItem.count.ToString();
		}
	}
}
