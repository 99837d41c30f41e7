/*
 * Runs the game-over screen, which offers the player a revive paid in clovers. Start hooks the
 * hero's death so that, two seconds later, the "GameOver" state is shown. From there the player
 * either gives up, which kills the hero and shows "MissionFailed", or taps save me. A successful
 * purchase logs a wallet record and analytics, re-enables movement and returns to "InGame". A
 * shortfall suggests a currency pack and opens "CloverDialog", and closing that dialog retries the
 * purchase once.
 */
using UnityEngine;
using System.Linq;

public class GameOverScreen : UIAnimatedController {
	public UIProgressBar distanceLeft;
	public UIButton saveMeButton;
	public UIButton giveupButton;

	public UIText cloverCount;
	public UIText cloverNeed;

	public SaveMe saveMe;
	
	public System.Collections.Generic.List<ShopItemBase> shopPacks;

	public float timeToSave = 2;
	
	Timer timer;


	Hero hero;
	void Start() {
		hero = Hero.Find();
		hero.onDie += (Hero arg1, int arg2) => {
			// The two-second timer resets and removes itself before switching state, so the screen
			// appears after a short delay following death.
			Timer.Create(2, false).onTimeUp += (obj) => {
				obj.SetTime(0);
				obj.Remove();
				(rootControler as UIStatesController).Show("GameOver", false); 
			};
		};

		saveMeButton.onClicked += HandleSaveMeButtononClicked;
		giveupButton.onClicked += HandleGiveUpOnClicked;
	}

	void HandleGiveUpOnClicked(UIButton obj) {
		hero.Dead();
		(rootControler as UIStatesController).Show("MissionFailed", false);
	}	
	
	void HandleUIDialogOnClose (UIDialog obj)
	{
		var parameters = new System.Collections.Generic.Dictionary<string, string>();
		var realCurrency = CurrencyDialogHelper.shopItem.GetComponent<RealCurrency>();
		parameters.Add("suggested item", realCurrency.SKU);
		parameters.Add("price", realCurrency.price.ToString());
		parameters.Add("currency", realCurrency.currencyCode);
		parameters.Add("value", (CurrencyDialogHelper.shopItem as ConsumableShopItem).amount.ToString());
		// The result is "ok" when the player now holds enough clovers, e.g. need 5 and have 7;
		// otherwise it is "cancel".
		parameters.Add("result", saveMe.countNeed <= saveMe.countHave ? "ok" : "cancel");
		EventDispatcher.CallEvent(AnalitycsEvents.InGameCurrencyNeeded.ToString(), parameters);

		// Unsubscribing here pairs with the subscription made on each failed purchase, so the
		// retry runs on the first dialog close only, whichever dialog it is.
		UIDialog.onClose -= HandleUIDialogOnClose;
		if (obj.dialogStateName == "CloverDialog") {
			// The price is read before Use() runs, so the wallet record logs the amount asked at
			// the time of the attempt.
			int purhcaseValue = saveMe.countNeed;
			
			if (saveMe.Use()) {
				WalletHelper.FormOperation("Withrow", purhcaseValue, "Clover", name, "Purchase", "Save Me", "save me purhcase", "Success", string.Empty);
				
				parameters = new System.Collections.Generic.Dictionary<string, string>();
				parameters["status"] = "ok";
				EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseFinished.ToString(), parameters);
				
				// Movement is switched back on so the revived hero can continue the run.
				Movement.canMove = true;
				(rootControler as UIStatesController).Show("InGame", false);
			}
			else  {
				parameters = new System.Collections.Generic.Dictionary<string, string>();
				parameters["status"] = "canceled";
				EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseFinished.ToString(), parameters);
			}
			
		}
	}

	void HandleSaveMeButtononClicked (UIButton obj)
	{
		var parameters = new System.Collections.Generic.Dictionary<string, string>() { {"item", "Save me"}, {"count", "1"}, {"currency", "Clover"}, {"price", saveMe.countNeed.ToString()} };
		EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseStarted.ToString(), parameters);

		//purchase save_me
	
		int purhcaseValue = saveMe.countNeed;

		if (saveMe.Use()) {
			WalletHelper.FormOperation("Withrow", purhcaseValue, "Clover", name, "Purchase", "Save Me", "save me purhcase", "Success", string.Empty);
			
			parameters = new System.Collections.Generic.Dictionary<string, string>();
			parameters["status"] = "ok";
			EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseFinished.ToString(), parameters);
			
			Movement.canMove = true;
			(rootControler as UIStatesController).Show("InGame", false);
		}
		else  {
			WalletHelper.FormOperation("Withrow", purhcaseValue, "Clover", name, "Purchase", "Save Me", "save me purhcase", "Failure", "Not enought clover");
			int dif = saveMe.GetDif();
			// Picks the first pack in list order whose amount covers the shortfall, e.g. shortfall
			// 3 with packs 2, 5, 10 gives 5; if none covers it, the helper keeps its previous
			// values.
			var shopItem = shopPacks.FirstOrDefault(e => (e as ConsumableShopItem).amount >= dif);
			if (shopItem) {
				CurrencyDialogHelper.difference = dif;
				CurrencyDialogHelper.shopItem = shopItem;
			}
			UIDialog.onClose += HandleUIDialogOnClose;
			(rootControler as UIStatesController).Show("CloverDialog", true);
		}
	}

	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();
		EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new System.Collections.Generic.Dictionary<string, string> { { "source", (rootControler as UIStatesController).lastState }, { "type", "GameOver" } });
		if (timer) timer.Remove();
		cloverNeed.text = saveMe.countNeed.ToString();		
		// A free run from the start screen has no mission to show the progress of.
		if (MissionManager.Find().lastMission)
			distanceLeft.progress = MissionManager.Find().lastMission.progress.GetProgress();
	}

	void FixedUpdate() {
		if (base.show){
			// While shown, each physics step forces normal time speed and refreshes the clover
			// count, which can change after a purchase.
			Time.timeScale = 1;
			cloverCount.text = saveMe.countHave.ToString();
		}
	}

	public override void ViewDidDisappear ()
	{
		if (timer) timer.Remove();
	}
}
