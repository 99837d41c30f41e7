/*
 * Forwards the game's analytics callbacks to Report.Instance. Each handler usually refreshes the
 * shared player-state custom variables first, then sets per-event custom variables, reports an
 * event or a flow step, and resets the per-event keys to null. Multi-step funnels (shop purchase,
 * sending a social request, accepting one from the inbox, the rating dialog, the tutorial) are
 * tracked by keeping the FlowInstance returned by StartNewFlow in a field; handlers that close a
 * funnel null that field, and several later-step handlers skip reporting while it is null. When
 * ENABLE_LOG is true, each report is mirrored to the Unity console together with the current
 * player-state values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Zalroro.Analytics;

/// <summary>
/// Forwards the game's analytics events to Zalroro's Report.Instance. Most handlers set extra
/// CustomVariables, report, then set those same keys back to null so they don't ride along on later
/// reports. The player-state variables from FormGMAUX are never cleared, so each report carries the
/// last values written.
/// </summary>
public class ZalroroAnalitycsProvider : AnaliticsListener
{
	private const string VERSION = "Beta1";

	//logging
	private bool ENABLE_LOG
	{
		// Debug.isDebugBuild is true in the Unity editor and in development builds, so the console
		// mirroring below runs only there; the reports themselves are sent either way.
		get {return Debug.isDebugBuild;}
	}

	private const string LOG_PREFIX = "Zalroro Report: ";
	
	//flows
	private const string TUTORIAL_FLOW = "Tutorial";
	/// <summary>
	/// These step names are the keys registered in InitFlows, where each maps to its position in
	/// its flow: start=1, progress=2, finished=3.
	/// </summary>
	private const string TUTORIAL_FLOW_START = "start";
	private const string TUTORIAL_FLOW_PROGRESS = "progress";
	private const string TUTORIAL_FLOW_FINISH = "finished";
	
	public const string ITEM_PURCHASE_FLOW = "Purchase";
	private const string ITEM_PURCHASE_FLOW_STEP_1 = "open";
	private const string ITEM_PURCHASE_FLOW_STEP_2 = "choose item";
	private const string ITEM_PURCHASE_FLOW_STEP_3 = "choose suggested item";
	private const string ITEM_PURCHASE_FLOW_STEP_4 = "transaction completed";
	
	private const string REQUEST_SEND_FLOW = "Social request";
	private const string REQUEST_SEND_FLOW_OPEN = "open";
	private const string REQUEST_SEND_FLOW_LOGGEDIN = "user logged in";
	private const string REQUEST_SEND_FLOW_SENT = "request sent";
	
	private const string REQUEST_ACCEPT_FLOW = "Social request received";
	private const string REQUEST_ACCEPT_FLOW_OPEN_INBOX = "open inbox";
	private const string REQUEST_ACCEPT_FLOW_ACCEPT = "accept";
	private const string REQUEST_ACCEPT_FLOW_COMPLETE = "completed";
	
	private const string RATE_US_FLOW = "Rate me";
	private const string RATE_US_FLOW_OPEN = "open";
	private const string RATE_US_FLOW_BUTTON_CLICKED = "button clicked";
	private const string RATE_US_FLOW_RETURN = "return to the game";

	private static FlowInstance currentFlow;

	/// <summary>
	/// Each field holds the flow that is in progress, or null. ShopOpened, InitRequest, OpenInbox,
	/// RateUsDialogShown and TutorialStart replace it with a newly started flow. The handlers for
	/// the later steps report against whatever is stored here.
	/// </summary>
	private FlowInstance shopFlow;
	private FlowInstance requestSendFlow;
	private FlowInstance requestAccept;
	private FlowInstance rateUsFlow;
	private FlowInstance tutorialFlow;

	/// <summary>
	/// Caches components found by object name in SetPowerupLevel and SetConsumableCount, so that
	/// GameObject.Find is not called again once a name has been found.
	/// </summary>
	private Dictionary<string, UpgradeableShopItem> powerupsCache = new Dictionary<string, UpgradeableShopItem>();
	private Dictionary<string, ConsumableShopItem> consumableCache = new Dictionary<string, ConsumableShopItem>();
	private ConsumableShopItem cloverKeeper;


	/// <summary>
	/// The player-state variables and the OS, device type and game-version variables are set before
	/// any flow is registered. They stay set for the session, so every later report carries them.
	/// </summary>
	public override void Init ()
	{
		FormGMAUX();
		Report.Instance.CustomVariables["OS"] = SystemInfo.operatingSystem;
		Report.Instance.CustomVariables["DeviceType"] = SystemInfo.deviceType.ToString();
		Report.Instance.CustomVariables["GameVersion"] = VERSION;

		InitFlows();

		base.Init ();
	}

	private void InitFlows()
	{
		// Each dictionary maps a step name to its position in the flow. The "open" literals have
		// the same text as the matching *_OPEN and STEP_1 constants, so handlers may pass either
		// form.
		Dictionary<string, int> tutorialFlowSteps = new Dictionary<string, int>()
		{
			{TUTORIAL_FLOW_START, 1},
			{TUTORIAL_FLOW_PROGRESS, 2},
			{TUTORIAL_FLOW_FINISH, 3}
		};

		Dictionary<string, int> itemPurchaseFlowSteps = new Dictionary<string, int>()
		{
			{"open", 1},
			{ITEM_PURCHASE_FLOW_STEP_2, 2},
			{ITEM_PURCHASE_FLOW_STEP_3, 3},
			{ITEM_PURCHASE_FLOW_STEP_4, 4}
		};

		Dictionary<string, int> requestSendFlowSteps = new Dictionary<string, int>()
		{
			{"open", 1},
			{REQUEST_SEND_FLOW_LOGGEDIN, 2},
			{REQUEST_SEND_FLOW_SENT, 3}
		};

		Dictionary<string, int> requestAcceptFlowSteps = new Dictionary<string, int>()
		{
			{REQUEST_ACCEPT_FLOW_OPEN_INBOX, 1},
			{REQUEST_ACCEPT_FLOW_ACCEPT, 2},
			{REQUEST_ACCEPT_FLOW_COMPLETE, 3}
		};

		Dictionary<string, int> rateUsflowSteps = new Dictionary<string, int>()
		{
			{"open", 1},
			{RATE_US_FLOW_BUTTON_CLICKED, 2},
			{RATE_US_FLOW_RETURN, 3}
		};

		// Registers all five flows under the names that the handlers later pass to StartNewFlow
		// and FormFlowDescription.
		Report.Instance.RegisterFlow(ITEM_PURCHASE_FLOW, itemPurchaseFlowSteps);
		Report.Instance.RegisterFlow(TUTORIAL_FLOW, tutorialFlowSteps);
		Report.Instance.RegisterFlow(REQUEST_SEND_FLOW, requestSendFlowSteps);
		Report.Instance.RegisterFlow(RATE_US_FLOW, rateUsflowSteps);
		Report.Instance.RegisterFlow(REQUEST_ACCEPT_FLOW, requestAcceptFlowSteps);
	}

	/// <summary>
	/// A new purchase flow is started on every call and replaces any earlier shopFlow, even when no
	/// "open" step is reported for it.
	/// </summary>
	public override void ShopOpened(object sender)
	{
		base.ShopOpened (sender);
		FormGMAUX();
		shopFlow = Report.Instance.StartNewFlow(ITEM_PURCHASE_FLOW);
		Dictionary<string, string> data = sender as Dictionary<string, string>;

		// The "open" step is reported only when sender is a Dictionary<string,string>. In that
		// case it must contain "source" and "type", because indexing a missing key throws
		// KeyNotFoundException.
		if(data != null)
		{
			Report.Instance.CustomVariables["source"] = data["source"];
			Report.Instance.CustomVariables["type"] = data["type"];

			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, "open", "ok") + GetDataEventDic(data) + FormGMAUXParamsLogString());

			Report.Instance.ReportFlowStep(shopFlow, "open", "ok", new Dictionary<string, double>());
			// "source" and "type" are set back to null right after the step, so that only this
			// report carries them.
			Report.Instance.CustomVariables["source"] = null;
			Report.Instance.CustomVariables["type"] = null;
		}
	}

	#region PURCHASE
	/// <summary>
	/// sender must be a Dictionary&lt;string,object&gt; with "name", "sku", "consumable" (a boxed
	/// bool) and "amount". The same sku is written to both store ids.
	/// </summary>
	public override void RealPurchaseStart (object sender)
	{
		base.RealPurchaseStart(sender);
		FormGMAUX();

		Dictionary<string,object> rawData = sender as Dictionary<string,object>;
		Zalroro.Purchase.PurchaseItem purchaseItem = new Zalroro.Purchase.PurchaseItem(rawData["name"].ToString());
		purchaseItem.Name = rawData["name"].ToString();
		purchaseItem.AppleAppStoreId = purchaseItem.GooglePlayId = rawData["sku"].ToString();
		purchaseItem.Consumable = (bool)rawData["consumable"];

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportPurchaseStarted :" + GetDataEventDic(rawData) + FormGMAUXParamsLogString() );

		Report.Instance.ReportPurchaseStarted(purchaseItem);

		// This adds an entry to the caller's own dictionary. Add throws ArgumentException if
		// "currency" is already present. The added entry appears only in the second console line.
		rawData.Add("currency", "real money");

		Report.Instance.CustomVariables["item"] = rawData["sku"].ToString();
		Report.Instance.CustomVariables["price"] = rawData["amount"].ToString();
		Report.Instance.CustomVariables["currnecy"] = "real money";

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "FlowStep: ShopFlow:" + ITEM_PURCHASE_FLOW_STEP_2 + " ok:" + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		// Reports the "choose item" step (2) on the current shopFlow. Unlike the later-step
		// handlers of the other flows, this one does not check shopFlow for null first.
		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_2, "ok", new Dictionary<string, double>());

		Report.Instance.CustomVariables["item"] = null;
		Report.Instance.CustomVariables["price"] = null;
		Report.Instance.CustomVariables["currnecy"] = null;
	}
	
	/// <summary>
	/// "amount" must be a boxed double and "timeStamp" a boxed long, because the casts below unbox
	/// them. "currencyCode" and "transactionID" are converted with ToString.
	/// </summary>
	public override void RealPurchaseSuccess (object sender)
	{
		base.RealPurchaseSuccess(sender);
		FormGMAUX();

		Dictionary<string,object> rawData = sender as Dictionary<string,object>;
		Zalroro.Purchase.PurchaseItem purchaseItem = new Zalroro.Purchase.PurchaseItem(rawData["name"].ToString());
		purchaseItem.Name = rawData["name"].ToString();
		purchaseItem.AppleAppStoreId = purchaseItem.GooglePlayId = rawData["sku"].ToString();
		purchaseItem.Consumable = (bool)rawData["consumable"];


		// The amount is narrowed from double to float for this call only. The report below
		// receives the full double.
		if(FB.IsLoggedIn)
			FB.AppEvents.LogPurchase(
				(float)((double)rawData["amount"]),
				rawData["currencyCode"].ToString());

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportPurchaseSuccess :"  + GetDataEventDic(rawData) + FormGMAUXParamsLogString() );

		Report.Instance.ReportPurchaseSuccess(purchaseItem, 
				(double)rawData["amount"], 
				rawData["currencyCode"].ToString(), 
				(long)rawData["timeStamp"], 
				rawData["transactionID"].ToString());

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, ITEM_PURCHASE_FLOW_STEP_4, "ok") + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		// A successful purchase closes the flow as step 4 with "ok". shopFlow is kept afterwards,
		// so it is only replaced by the next ShopOpened.
		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_4, "ok", new Dictionary<string, double>());
	}
	
	public override void RealPurchaseFailed (object sender)
	{	
		base.RealPurchaseFailed(sender);
		FormGMAUX();

		Dictionary<string,object> rawData = sender as Dictionary<string,object>;
		Zalroro.Purchase.PurchaseItem purchaseItem = new Zalroro.Purchase.PurchaseItem(rawData["name"].ToString());
		purchaseItem.Name = rawData["name"].ToString();
		purchaseItem.AppleAppStoreId = purchaseItem.GooglePlayId = rawData["sku"].ToString();
		purchaseItem.Consumable = (bool)rawData["consumable"];

		// The test is a case-sensitive substring match. For example, "User canceled" is reported
		// as a cancellation, while "Canceled" or "cancelled" fall through to ReportPurchaseFailed
		// with the full error text.
		if(rawData["failError"].ToString().Contains("canceled"))
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + "ReportPurchaseCancelled :"  + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

			Report.Instance.ReportPurchaseCancelled(purchaseItem);
		}
		else
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + "ReportPurchaseFailed :"  + GetDataEventDic(rawData) + FormGMAUXParamsLogString() );

			Report.Instance.ReportPurchaseFailed(purchaseItem, rawData["failError"].ToString());
		}

		// The same substring test picks the step-4 result: "canceled" for a cancellation, "failed"
		// for any other error.
		string status = rawData["failError"].ToString().Contains("canceled") ? "canceled" : "failed";

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, ITEM_PURCHASE_FLOW_STEP_4, status) + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_4, status, new Dictionary<string, double>());
	}
	
	/// <summary>
	/// Here FormGMAUX runs before the base call, whereas the real-money handlers call base first.
	/// sender must be a Dictionary&lt;string,string&gt; with "item", "price" and "currency".
	/// </summary>
	public override void InGamePurchaseStarted (object sender)
	{
		FormGMAUX();
		base.InGamePurchaseStarted (sender);

		Dictionary<string,string> rawData = sender as Dictionary<string,string>;

		Report.Instance.CustomVariables["item"] = rawData["item"];
		
		// When "level" is present, "count" is ignored even if it is also present. The clearing
		// block below takes the same branch, so exactly the key that was set gets reset.
		if(rawData.ContainsKey("level"))
		{
			Report.Instance.CustomVariables["level"] = rawData["level"];
		}
		else if (rawData.ContainsKey("count"))
		{
			Report.Instance.CustomVariables["count"] = rawData["count"];
		}
		
		Report.Instance.CustomVariables["price"] = rawData["price"];
		Report.Instance.CustomVariables["currency"] = rawData["currency"];

		
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, ITEM_PURCHASE_FLOW_STEP_2, "ok") + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_2, "ok", new Dictionary<string, double>());
		
		Report.Instance.CustomVariables["item"] = null;
		
		if(rawData.ContainsKey("level"))
		{
			Report.Instance.CustomVariables["level"] = null;
		}
		else if (rawData.ContainsKey("count"))
		{
			Report.Instance.CustomVariables["count"] = null;
		}
		
		Report.Instance.CustomVariables["price"] = null;
		Report.Instance.CustomVariables["currency"] = null;
	}

	/// <summary>
	/// Reports step 3 ("choose suggested item"). The step result is taken from the caller's
	/// "result" entry rather than fixed to "ok". The keys "suggested item", "price", "currency",
	/// "value" and "result" must all be present.
	/// </summary>
	public override void InGameCurrencyNeeded (object sender)
	{
		FormGMAUX();
		base.InGameCurrencyNeeded (sender);
		
		Dictionary<string, string> rawData = sender as Dictionary<string, string>;
		
		Report.Instance.CustomVariables["suggested item"] = rawData["suggested item"];
		Report.Instance.CustomVariables["price"] = rawData["price"];
		Report.Instance.CustomVariables["currency"] = rawData["currency"];
		Report.Instance.CustomVariables["value"] = rawData["value"];

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, ITEM_PURCHASE_FLOW_STEP_3, rawData["result"]) + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		
		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_3, rawData["result"], new Dictionary<string, double>());
		
		Report.Instance.CustomVariables["suggested item"] = null;
		Report.Instance.CustomVariables["price"] = null;
		Report.Instance.CustomVariables["currency"] = null;
		Report.Instance.CustomVariables["value"] = null;
	}
	
	/// <summary>
	/// The step-4 result is whatever the caller puts under "status". No custom variables are set or
	/// cleared here.
	/// </summary>
	public override void InGamePurchaseFinished (object sender)
	{
		FormGMAUX();
		base.InGamePurchaseFinished (sender);
		
		Dictionary<string,string> rawData = sender as Dictionary<string,string>;

		
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(ITEM_PURCHASE_FLOW, ITEM_PURCHASE_FLOW_STEP_4, rawData["status"]) + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(shopFlow, ITEM_PURCHASE_FLOW_STEP_4, rawData["status"], new Dictionary<string, double>());
	}
	#endregion

	#region Level
	/// <summary>
	/// The statistic's public fields are copied into custom variables before the report and removed
	/// again afterwards. Unlike most handlers, the level handlers do not call FormGMAUX, so the
	/// player-state values are those from the last handler that did.
	/// </summary>
	public override void LevelStated (object sender)
	{
		List<string> removeFields;
		// The returned dictionary is always empty. The per-level data reaches the report only
		// through the custom variables that StatisticToZalroroObj sets.
		Dictionary<string,double> customParams = StatisticToZalroroObj((sender as PlayerMissionStatistic), out removeFields);	
		base.LevelStated (sender);

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportLevelStarted :LevelData: " + (sender as PlayerMissionStatistic).Serialize() + " | " + FormGMAUXParamsLogString());

		Report.Instance.ReportLevelStarted((sender as PlayerMissionStatistic).levelIndex, customParams);
		
		// This nulls every field name that was collected, including fields whose value was null
		// and were never set.
		ClearCustomVals(removeFields);
	}
	
	public override void LevelCompleted (object sender)
	{
		List<string> removeFields;
		Dictionary<string,double> customParams = StatisticToZalroroObj((sender as PlayerMissionStatistic), out removeFields);
		base.LevelCompleted (sender);

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportLevelCompleted :LevelData: " + (sender as PlayerMissionStatistic).Serialize() + " | " + FormGMAUXParamsLogString());

		Report.Instance.ReportLevelCompleted((sender as PlayerMissionStatistic).levelIndex, customParams);
		
		ClearCustomVals(removeFields);
	}

	public override void LevelFailed (object sender)
	{
		List<string> removeFields;
		Dictionary<string,double> customParams = StatisticToZalroroObj((sender as PlayerMissionStatistic), out removeFields);
		base.LevelFailed (sender);

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportLevelFailed :LevelData: " + (sender as PlayerMissionStatistic).Serialize() + " | " + FormGMAUXParamsLogString());

		Report.Instance.ReportLevelFailed((sender as PlayerMissionStatistic).levelIndex, customParams);

		ClearCustomVals(removeFields);
	}
	#endregion

	/// <summary>
	/// In the social handlers the report is sent before the base call. Only logout, login, post and
	/// friends-loaded refresh the player-state variables first.
	/// </summary>
	public override void SocialLogiout (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialLogout: " + FormGMAUXParamsLogString());

		Report.Instance.ReportSocialLogout();
		base.SocialLogiout (obj);
	}

	public override void SocialLogin (object sender)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "InitSocial: " + FormGMAUXParamsLogString());

		// Each SocialLogin call passes a newly constructed FacebookAnalyticsProvider to
		// InitSocial.
		Report.Instance.InitSocial(new FacebookAnalyticsProvider());
		base.SocialLogin (sender);
	}

	public override void SocialLogedIn (object sender)
	{

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialLoginSuccess: isSilentLogin:false|" + FormGMAUXParamsLogString());

		// The false argument matches the "isSilentLogin:false" in the console line. sender is
		// passed to the report as its string form.
		Report.Instance.ReportSocialLoginSuccess(false, sender.ToString());
		base.SocialLogedIn (sender);
	}

	public override void SocialLoginFailed (object sender)
	{
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialLoginFailed: isSilentLogin:false|" + FormGMAUXParamsLogString());

		Report.Instance.ReportSocialLoginFailed(false);
		base.SocialLoginFailed (sender);
	}

	public override void SocialLoginCancel (object obj)
	{
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialLoginCancelled: isSilentLogin:false|" + FormGMAUXParamsLogString());

		Report.Instance.ReportSocialLoginCancelled(false);
		base.SocialLoginCancel (obj);
	}

	public override void SocialSendPost (object sender)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialShareNoDialog: " + FormGMAUXParamsLogString());

		Report.Instance.ReportSocialShareNoDialog();
		base.SocialSendPost (sender);
	}

	public override void SocialFriendsLoaded (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportSocialFriendsLoaded: count:" + obj.ToString() + "|" + FormGMAUXParamsLogString());

		// obj must be a boxed int; the cast throws InvalidCastException for any other type,
		// including long.
		Report.Instance.ReportSocialFriendsLoaded((int)obj);
		base.SocialFriendsLoaded (obj);
	}

	/// <summary>
	/// This opens the social-request funnel. The "source" custom variable is the UI state that
	/// UIStatesController reports as last active, and "type" is the string form of obj itself.
	/// </summary>
	public override void InitRequest (object obj)
	{
		FormGMAUX();
		Dictionary<string, string> rawData = obj as Dictionary<string, string>;

		// Starting a new flow here discards any unfinished request flow. RequestLogin and
		// SocialSendRequest then report against this instance.
		requestSendFlow = Report.Instance.StartNewFlow(REQUEST_SEND_FLOW);


		Report.Instance.CustomVariables["source"] = UIStatesController.Find().LastActive;
		Report.Instance.CustomVariables["type"] = obj.ToString();

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_SEND_FLOW, REQUEST_SEND_FLOW_OPEN, "opened") + GetLogString("source", "type"));

		Report.Instance.ReportFlowStep(requestSendFlow, "open", "opened", new Dictionary<string, double>());

		Report.Instance.CustomVariables["source"] = null;
		Report.Instance.CustomVariables["type"] = null;

		base.InitRequest (obj);
	}

	public override void RequestLogin (object obj)
	{
		FormGMAUX();
		if(requestSendFlow != null)
		{
			Dictionary<string, string> rawData = obj as Dictionary<string, string>;

			if(rawData != null)
			{
				Report.Instance.CustomVariables["error"] = rawData["error"];

				if(ENABLE_LOG)
					Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_SEND_FLOW, REQUEST_SEND_FLOW_LOGGEDIN, rawData["result"]) + GetDataEventDic(rawData) + FormGMAUXParamsLogString());


				Report.Instance.ReportFlowStep(requestSendFlow, REQUEST_SEND_FLOW_LOGGEDIN, rawData["result"], new Dictionary<string, double>());

				Report.Instance.CustomVariables["error"] = null;

				// Any result other than "already logged in" or "success" ends the funnel.
				// requestSendFlow becomes null, so the following SocialSendRequest skips its flow
				// step.
				if(rawData["result"] != "already logged in" && rawData["result"] != "success")
				{
					requestSendFlow = null;
				}
			}
			else
			{
				Debug.LogError("Data is null " + obj.GetType().ToString());
			}
		}
		base.RequestLogin (obj);
	}

	/// <summary>
	/// The request-sent report goes out on every call. The flow step is added only while a request
	/// flow is still open from InitRequest and RequestLogin.
	/// </summary>
	public override void SocialSendRequest (object sender)
	{
		FormGMAUX();
		Dictionary<string, object> rawData = sender as Dictionary<string, object>;

		Debug.Log(rawData["request"].ToString());
		// An empty request value is replaced with a boxed long -1, because the (long) cast below
		// unboxes and would throw on a string. A non-empty value must already be a boxed long.
		if(string.IsNullOrEmpty(rawData["request"].ToString()))
		{
			rawData["request"] = (long)-1;
		}
		// This report reads "recievers", while the flow step below reads "recipients", so both
		// keys must be present whenever a request flow is open.
		Report.Instance.ReportSocialRequestSent(rawData["sender"].ToString(), rawData["recievers"].ToString(), (long)rawData["request"]);


		if(requestSendFlow != null)
		{
			if(rawData.ContainsKey("error"))
			{
				Report.Instance.CustomVariables["error"] = rawData["error"].ToString();
			}

			Report.Instance.CustomVariables["recipients"] = rawData["recipients"].ToString();

			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_SEND_FLOW, REQUEST_SEND_FLOW_SENT, rawData["result"].ToString()) + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

			Report.Instance.ReportFlowStep(requestSendFlow, REQUEST_SEND_FLOW_SENT, rawData["result"].ToString(), new Dictionary<string, double>());

			Report.Instance.CustomVariables["recipients"] = null;

			if(rawData.ContainsKey("error"))
			{
				Report.Instance.CustomVariables["error"] = null;
			}

			// Sending ends the request funnel whatever the result, so a further SocialSendRequest
			// without a new InitRequest reports no flow step.
			requestSendFlow = null;
		}

		base.SocialSendRequest (sender);
	}

	public override void SocialScoreSubmit (object obj)
	{
		base.SocialScoreSubmit (obj);
	}

	/// <summary>
	/// Opening the inbox always starts a new accept flow. AcceptInbox and CompleteInbox report only
	/// while that flow is set.
	/// </summary>
	public override void OpenInbox (object obj)
	{
		requestAccept = Report.Instance.StartNewFlow(REQUEST_ACCEPT_FLOW);
		
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_ACCEPT_FLOW, REQUEST_ACCEPT_FLOW_OPEN_INBOX, "ok") + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(requestAccept, REQUEST_ACCEPT_FLOW_OPEN_INBOX, "ok", new Dictionary<string, double>());
		base.OpenInbox (obj);
	}

	/// <summary>
	/// The accepted item is sent as the "what" custom variable, taken from the string form of obj,
	/// and cleared right after the step.
	/// </summary>
	public override void AcceptInbox (object obj)
	{
		if(requestAccept != null)
		{
			Report.Instance.CustomVariables["what"] = obj.ToString();

			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_ACCEPT_FLOW, REQUEST_ACCEPT_FLOW_ACCEPT, "ok") + GetLogString("what"));

			Report.Instance.ReportFlowStep(requestAccept, REQUEST_ACCEPT_FLOW_ACCEPT, "ok", new Dictionary<string, double>());

			Report.Instance.CustomVariables["what"] = null;
		}

		base.AcceptInbox (obj);
	}

	/// <summary>
	/// The string form of obj becomes the "completed" step result. Nulling requestAccept makes any
	/// later Accept or Complete calls no-ops until the inbox is opened again.
	/// </summary>
	public override void CompleteInbox (object obj)
	{
		if(requestAccept != null)
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(REQUEST_ACCEPT_FLOW, REQUEST_ACCEPT_FLOW_COMPLETE, obj.ToString()) + FormGMAUXParamsLogString());

			Report.Instance.ReportFlowStep(requestAccept, REQUEST_ACCEPT_FLOW_COMPLETE, obj.ToString(), new Dictionary<string, double>());
			
			
			requestAccept = null;

		}
		base.CompleteInbox (obj);
	}

	/// <summary>
	/// Reports the dialog show event and then opens the rating flow with its "open" step. If obj is
	/// not a Dictionary&lt;string,double&gt;, null is passed as the step parameters.
	/// </summary>
	public override void RateUsDialogShown (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportRatingDialogShow :" + FormGMAUXParamsLogString());

		Report.Instance.ReportRatingDialogShow();
		
		rateUsFlow = Report.Instance.StartNewFlow(RATE_US_FLOW);

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(RATE_US_FLOW, RATE_US_FLOW_OPEN, "ok") + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(rateUsFlow, RATE_US_FLOW_OPEN, "ok", obj as Dictionary<string, double>);

		base.RateUsDialogShown (obj);
	}

	/// <summary>
	/// "Rate now" is the one button that leaves rateUsFlow set, so only after it can RateUsReturn
	/// report the "return to the game" step.
	/// </summary>
	public override void RateUsDialogRate (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportRatingDialogYes :" + FormGMAUXParamsLogString());

		Report.Instance.ReportRatingDialogYes();


		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(RATE_US_FLOW, RATE_US_FLOW_BUTTON_CLICKED, "rate now") + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(rateUsFlow, RATE_US_FLOW_BUTTON_CLICKED, "rate now", new Dictionary<string, double>());

		base.RateUsDialogRate (obj);
	}

	/// <summary>
	/// "Later" and "never" end the flow here, which makes a following RateUsReturn a no-op.
	/// </summary>
	public override void RateUsDialogLater (object obj)
	{
		FormGMAUX();

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(RATE_US_FLOW, RATE_US_FLOW_BUTTON_CLICKED, "later") + FormGMAUXParamsLogString());
		
		Report.Instance.ReportFlowStep(rateUsFlow, RATE_US_FLOW_BUTTON_CLICKED, "later", new Dictionary<string, double>());

		rateUsFlow = null;

		base.RateUsDialogLater (obj);
	}

	public override void RateUsDialogNever (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "ReportRatingDialogNo :" + FormGMAUXParamsLogString());

		Report.Instance.ReportRatingDialogNo();

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(RATE_US_FLOW, RATE_US_FLOW_BUTTON_CLICKED, "cancel") + FormGMAUXParamsLogString());
		
		Report.Instance.ReportFlowStep(rateUsFlow, RATE_US_FLOW_BUTTON_CLICKED, "cancel", new Dictionary<string, double>());

		rateUsFlow = null;

		base.RateUsDialogNever (obj);
	}

	/// <summary>
	/// The return step's result is the string form of obj. It is reported only once per flow,
	/// because the field is nulled afterwards.
	/// </summary>
	public override void RateUsReturn (object obj)
	{
		if(rateUsFlow != null)
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(RATE_US_FLOW, RATE_US_FLOW_RETURN, obj.ToString()) + FormGMAUXParamsLogString());

			Report.Instance.ReportFlowStep(rateUsFlow, RATE_US_FLOW_RETURN, obj.ToString(), new Dictionary<string, double>());

			rateUsFlow = null;
		}

		base.RateUsReturn (obj);
	}

	/// <summary>
	/// Reported as a plain named event with no flow or extra custom variables.
	/// </summary>
	public override void GpgsLogin (object obj)
	{
		FormGMAUX();
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "Goggle play services login :" + FormGMAUXParamsLogString());

		Report.Instance.ReportEvent("Goggle play services login");
		base.GpgsLogin (obj);
	}

	/// <summary>
	/// obj must be a Dictionary&lt;string,string&gt; holding the achievement id under "achivement".
	/// </summary>
	public override void GpgsAchivementOpened (object obj)
	{
		FormGMAUX();
		Dictionary<string,string> rawData = obj as Dictionary<string,string>;

		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + "GpgsAchivementOpened :" + GetDataEventDic(rawData) + FormGMAUXParamsLogString());

		Report.Instance.ReportAchievementUnlocked(rawData["achivement"], new Dictionary<string, double>());
		base.GpgsAchivementOpened (obj);
	}

	#region Tutorial
	/// <summary>
	/// TutorialProgress, TutorialFinish and TutorialCancel report only after this has set
	/// tutorialFlow.
	/// </summary>
	public override void TutorialStart (object obj)
	{
		FormGMAUX();
		tutorialFlow = Report.Instance.StartNewFlow(TUTORIAL_FLOW);
		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + FormFlowDescription(TUTORIAL_FLOW, TUTORIAL_FLOW_START, "ok") + FormGMAUXParamsLogString());

		Report.Instance.ReportFlowStep(tutorialFlow, TUTORIAL_FLOW_START, "ok", new Dictionary<string, double>());
		base.TutorialStart (obj);
	}

	/// <summary>
	/// The caller's Dictionary&lt;string,double&gt; is passed through as the step's numeric
	/// parameters. It must be non-null, because GetDataEventDic enumerates it when logging is on.
	/// </summary>
	public override void TutorialProgress (object obj)
	{
		if(tutorialFlow != null)
		{
			Dictionary<string,double> rawDara = obj as Dictionary<string,double>;
			
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(TUTORIAL_FLOW, TUTORIAL_FLOW_PROGRESS, "ok") + GetDataEventDic(rawDara) + FormGMAUXParamsLogString());
			
			
			Report.Instance.ReportFlowStep(tutorialFlow, TUTORIAL_FLOW_PROGRESS, "ok", rawDara);
		}
		base.TutorialProgress (obj);
	}

	/// <summary>
	/// Finish and cancel both report the "finished" step (3), with "success" or "cancel" as its
	/// result. Both then null the flow so that later progress events are ignored.
	/// </summary>
	public override void TutorialFinish (object obj)
	{
		FormGMAUX();
		if(tutorialFlow != null)
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(TUTORIAL_FLOW, TUTORIAL_FLOW_FINISH, "success") + FormGMAUXParamsLogString());
			
			
			Report.Instance.ReportFlowStep(tutorialFlow, TUTORIAL_FLOW_FINISH, "success", new Dictionary<string, double>());

			tutorialFlow = null;
		}
		base.TutorialFinish (obj);
	}

	public override void TutorialCancel (object obj)
	{
		FormGMAUX();
		if(tutorialFlow != null)
		{
			if(ENABLE_LOG)
				Debug.Log(LOG_PREFIX + FormFlowDescription(TUTORIAL_FLOW, TUTORIAL_FLOW_FINISH, "cancel") + FormGMAUXParamsLogString());
			
			
			Report.Instance.ReportFlowStep(tutorialFlow, TUTORIAL_FLOW_FINISH, "cancel", new Dictionary<string, double>());
			
			tutorialFlow = null;
		}
		base.TutorialCancel (obj);
	}

	#endregion

	/// <summary>
	/// Builds one event name from the parameters that are present. For example, operation "buy",
	/// amount 50, currency "coins" and empty other entries give
	/// "Wallet/operation=buy/amount=50/currency=coins".
	/// </summary>
	public override void WalletOperation (object obj)
	{
		string WALLET_OPERATION = "Wallet";

		Dictionary<string, object> rawData = obj as Dictionary<string, object>;

		string tempWalletOperation = WALLET_OPERATION;
		tempWalletOperation += AddWalletParam("operation", rawData);
		tempWalletOperation += AddWalletParam("amount", rawData);
		tempWalletOperation += AddWalletParam("currency", rawData);
		tempWalletOperation += AddWalletParam("source", rawData);
		tempWalletOperation += AddWalletParam("flow", rawData);
		tempWalletOperation += AddWalletParam("item", rawData);
		tempWalletOperation += AddWalletParam("operationType", rawData);
		tempWalletOperation += AddWalletParam("Result", rawData);
		tempWalletOperation += AddWalletParam("Reason", rawData);


		if(ENABLE_LOG)
			Debug.Log(LOG_PREFIX + ":" + tempWalletOperation);


		Report.Instance.ReportEvent(tempWalletOperation);

		base.WalletOperation (obj);
	}

	/// <summary>
	/// Returns "/param=value", or an empty string when the value's text is empty. The key must be
	/// present and its value non-null, because ToString is called on it.
	/// </summary>
	private string AddWalletParam(string param, Dictionary<string, object> data)
	{
		string tempRet = string.Empty;

		if(!string.IsNullOrEmpty(data[param].ToString()))
		{
			tempRet += string.Format("/{0}={1}", param, data[param].ToString()); 
		}

		return tempRet;
	}


	/// <summary>
	/// Uses reflection over the statistic's public instance fields. Each field's name becomes a
	/// custom-variable key holding the value's string form. Every name is added to removeFields so
	/// the caller can clear them after reporting.
	/// </summary>
	private Dictionary<string, double> StatisticToZalroroObj(PlayerMissionStatistic statistic, out List<string> removeFields)
	{
		Dictionary<string, double> eventData = new Dictionary<string, double>();
		removeFields = new List<string>();
		
		if(statistic != null)
		{
			FieldInfo[] statFields = statistic.GetType().GetFields();
			foreach (FieldInfo field in statFields)
			{
				object value = field.GetValue(statistic);
				removeFields.Add(field.Name);
				
				if(value != null)
					Report.Instance.CustomVariables[field.Name] = value.ToString();
				else
					Debug.LogError(field.Name + " is null");
			}
		}
		else
		{
			Debug.LogError("Statistic is null");
		}
		return eventData;
	}
	
	private void ClearCustomVals(List<string> removeFields)
	{
		foreach(string gmauxKey in removeFields)
		{
			Report.Instance.CustomVariables[gmauxKey] = null;
		}
	}

	/// <summary>
	/// Refreshes the player-state custom variables that every report carries. A single try covers
	/// all the steps, so the first exception stops the remaining assignments, and those keys keep
	/// the values from the previous run.
	/// </summary>
	private void FormGMAUX()
	{
		Debug.Log("Form GMAUX");
		try {
			Report.Instance.CustomVariables["Time played so far"] = PlayerData.nowSecondsTotal.ToString();
			if(MissionManager.Find())
			{
				// The level value is one more than GetLast; for example, 4 becomes "5". It is
				// skipped when no MissionManager is found, and the previous value is then kept.
				int maxLevel = MissionManager.Find().GetLast() + 1;
				Report.Instance.CustomVariables["Max level reached"] = maxLevel.ToString();
			}
					 
			// Only whole days since the first run are counted, so 36 hours gives "1".
			Report.Instance.CustomVariables["Game-age"] = (DateTime.Now - PlayerData.firstRunDate).Days.ToString();
			Report.Instance.CustomVariables["Coin balance"] = PlayerData.coinsTotal.ToString();
			Report.Instance.CustomVariables["Gender"] = SocialManager.gender;
			Report.Instance.CustomVariables["Lives count"] = PlayerData.lives.ToString();
			Report.Instance.CustomVariables["Facebook ID"] = SocialManager.socialUser;
			Report.Instance.CustomVariables["Age"] = SocialManager.age;

		
		// These are looked up by scene object name. Names not found yet leave their custom
		// variables unchanged and are searched for again on the next call.
		SetConsumableCount("CloverKeeper", "Clover balance");
		SetConsumableCount("Boost", "Wind shoes count");
		SetPowerupLevel("Magnet");
		SetPowerupLevel("2x Distance");
		SetPowerupLevel("2x Coins");			
		SetPowerupLevel("Shield");
				
		} catch (Exception) {
			// Any exception thrown by the steps above ends up here and is logged as a single
			// error. The exception itself is not rethrown.
			Debug.LogError("Not all components have been initialized");
		}
	}

	/// <summary>
	/// The custom variable key is the object name plus " level", such as "Magnet level". These are
	/// the names that FormGMAUXParamsLogString reads back.
	/// </summary>
	private void SetPowerupLevel(string powerup)
	{
		if(!powerupsCache.ContainsKey(powerup))
		{
			GameObject tempPowerup = GameObject.Find(powerup);
			
			if(tempPowerup)
			{
				// The result of GetComponent is cached even when it is null. In that case reading
				// level throws on every later call, and the catch in FormGMAUX handles it.
				powerupsCache.Add(powerup, tempPowerup.GetComponent<UpgradeableShopItem>());
			}
		}
		
		if(powerupsCache.ContainsKey(powerup))
		{
			Report.Instance.CustomVariables[powerup + " level"] = powerupsCache[powerup].level.ToString();
		}
	}

	/// <summary>
	/// Appends the named custom variables to the player-state values for console lines that have no
	/// event dictionary to print.
	/// </summary>
	private string GetLogString(params string[] keys)
	{
		return FormGMAUXParamsLogString() + GetDataString(keys);
	}

	/// <summary>
	/// Unlike SetPowerupLevel, the lookup name and the custom variable key are passed separately,
	/// for example "Boost" and "Wind shoes count".
	/// </summary>
	private void SetConsumableCount(string item, string key)
	{
		if(!consumableCache.ContainsKey(item))
		{
			GameObject tempConsumable = GameObject.Find(item);
			
			if(tempConsumable)
			{
				consumableCache.Add(item, tempConsumable.GetComponent<ConsumableShopItem>());
			}
		}
		
		if(consumableCache.ContainsKey(item))
		{
			Report.Instance.CustomVariables[key] = consumableCache[item].count.ToString();
		}
	}

	/// <summary>
	/// Concatenates "key:value|" for each key in order, so the keys "a" and "b" give "a:1|b:2|".
	/// </summary>
	private string GetDataString(params string[] keys)
	{
		string tempRetString = string.Empty;
		
		foreach(string key in keys)
		{
			tempRetString += GetKeyData(key);
		}
		return tempRetString;
	}
	
	/// <summary>
	/// The three overloads format each entry as "key:value|" in enumeration order, for the
	/// dictionary shapes the different handlers receive.
	/// </summary>
	private string GetDataEventDic(Dictionary<string, double> data)
	{
		string retData = string.Empty; 
		foreach(string key in data.Keys)
		{
			retData += string.Format("{0}:{1}|", key, data[key]);
		}

		return retData;
	}
	
	private string GetDataEventDic(Dictionary<string, string> data)
	{
		string retData = string.Empty; 
		foreach(string key in data.Keys)
		{
			retData += string.Format("{0}:{1}|", key, data[key]);
		}
		
		return retData;
	}
	
	private string GetDataEventDic(Dictionary<string, object> data)
	{
		string retData = string.Empty; 
		foreach(string key in data.Keys)
		{
			retData += string.Format("{0}:{1}|", key, data[key]);
		}
		
		return retData;
	}
	
	/// <summary>
	/// The fourteen keys listed here match the keys written by FormGMAUX, SetConsumableCount and
	/// SetPowerupLevel.
	/// </summary>
	private string FormGMAUXParamsLogString()
	{
		return GetDataString("Time played so far", "Max level reached", "Game-age", "Coin balance", "Gender", "Lives count", "Facebook ID", "Age", "Clover balance", "Wind shoes count", "Magnet level", "2x Distance level", "2x Coins level", "Shield level");
	}

	/// <summary>
	/// A key whose value is null prints with nothing after the colon, as in "Gender:|".
	/// </summary>
	private string GetKeyData(string key)
	{
		return string.Format("{0}:{1}|", key, Report.Instance.CustomVariables[key]);
	}

	/// <summary>
	/// For example, "Purchase", "open" and "ok" give "Flow Purchase : open ok:".
	/// </summary>
	private string FormFlowDescription(string flowName, string flowStep, string flowResult)
	{
		return string.Format("Flow {0} : {1} {2}:", flowName, flowStep, flowResult);
	}
}
