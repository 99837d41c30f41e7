/*
 * Shop screen. At start it requests the billing products. Each time it appears, it logs a
 * shop-opened analytics event naming the previous UI state, then presses the tab stored in
 * TabController.tab. Both the back button and the hardware back button return to the previous
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewShopScreen : UIAnimatedController {

	public UIButton back;

	public TabController tabs;

	void Start () {
		AndroidBillingManager.LoadProducts((a) => {
		});
		back.onClicked	+= HandleBackOnClicked;
	}

	void HandleBackOnClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Back();
	}


	public override void ViewDidAppear ()
	{
		Debug.Log("Shop sender " + UIStatesController.Find().lastState);
		EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new Dictionary<string, string> { { "source", UIStatesController.Find().lastState }, { "type", "Shop" } });
		base.ViewDidAppear ();
		tabs.PressTab(TabController.tab);
	}

	static Action<bool> wr;

	void Update(){
		if(UIStatesController.IsBackButton(this.view)){
			(rootControler as UIStatesController).Back();
		}
	}
}
