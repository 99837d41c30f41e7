/*
 * Sends game analytics events through FluryWrapper, one override per listener event, each logging
 * a fixed event name and then calling the base method with the original argument. Payloads are
 * built in one of two ways: DataToFluryDictionary flattens the event argument into string pairs,
 * or the handler starts from an empty or hand-built dictionary. AddPlayerData then appends player
 * state taken from PlayerData, SocialManager, MissionManager and shop items found in the scene.
 * The shop item components are looked up by GameObject name and cached in two per-instance
 * dictionaries. Init picks the API key by runtime platform before base.Init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FluryAnalitycsProvider : AnaliticsListener
{
	/// <summary>
	/// Per-platform keys, read only in Init and empty until assigned.
	/// </summary>
	public string androidAPIKey = string.Empty;
	public string iosAPIKey = string.Empty;
	/// <summary>
	/// Set once: it starts true and is cleared after the first CompleteInbox that gets logged, and
	/// no shown code sets it back. Only the first completion per instance is logged and passed on
	/// to base.
	/// </summary>
	private bool accepted = true;

	public override void Init()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			FluryWrapper.Init(androidAPIKey);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			FluryWrapper.Init(iosAPIKey);
		}
		else
		{
			// Any platform other than Android or iPhone, the Unity editor included, initialises
			// with this literal rather than either key field.
			FluryWrapper.Init("x");
		}
		// The wrapper is initialised before base.Init runs.
		base.Init();
	}

	void OnDestory()
	{

	}

	public override void ShopOpened(object sender)
	{
		// Every handler follows this shape: log first, then forward to base, so base logic runs
		// after the event has been sent.
		FluryWrapper.LogEvent("Shop Opened", AddPlayerData(DataToFluryDictionary(sender)));
		base.ShopOpened(sender);
	}

	public override void RealPurchaseStart(object sender)
	{
		FluryWrapper.LogEvent("IAP Start", AddPlayerData(DataToFluryDictionary(sender)));
		base.RealPurchaseStart(sender);
	}

	public override void RealPurchaseSuccess(object sender)
	{
		FluryWrapper.LogEvent("IAP Success", AddPlayerData(DataToFluryDictionary(sender)));
		base.RealPurchaseSuccess(sender);
	}

	public override void RealPurchaseFailed(object sender)
	{
		FluryWrapper.LogEvent("IAP Failed", AddPlayerData(DataToFluryDictionary(sender)));
		base.RealPurchaseFailed(sender);
	}

	public override void InGamePurchaseStarted(object sender)
	{
		FluryWrapper.LogEvent("In Game Purchase Start", AddPlayerData(DataToFluryDictionary(sender)));
		base.InGamePurchaseStarted(sender);
	}

	public override void InGameCurrencyNeeded(object sender)
	{
		FluryWrapper.LogEvent("In Game Purchase Needed", AddPlayerData(DataToFluryDictionary(sender)));
		base.InGameCurrencyNeeded(sender);
	}

	public override void InGamePurchaseFinished(object sender)
	{
		FluryWrapper.LogEvent("In Game Purchase Finished", AddPlayerData(DataToFluryDictionary(sender)));
		base.InGamePurchaseFinished(sender);
	}

	public override void LevelStated(object sender)
	{
		FluryWrapper.LogEvent("Level Started", AddPlayerData(DataToFluryDictionary(sender)));
		base.LevelStated(sender);
	}

	public override void LevelFailed(object sender)
	{
		FluryWrapper.LogEvent("Level Failed", AddPlayerData(DataToFluryDictionary(sender)));
		base.LevelFailed(sender);
	}

	public override void LevelCompleted(object sender)
	{
		FluryWrapper.LogEvent("Level Completed", AddPlayerData(DataToFluryDictionary(sender)));
		base.LevelCompleted(sender);
	}

	public override void SocialLogin(object sender)
	{
		// The social login handlers ignore their argument and send only the player data.
		FluryWrapper.LogEvent("SocialLoginStart", AddPlayerData(new Dictionary<string, string>()));
		base.SocialLogin(sender);
	}

	public override void SocialLogedIn(object sender)
	{
		FluryWrapper.LogEvent("SocialLoginSuccess", AddPlayerData(new Dictionary<string, string>()));
		base.SocialLogedIn(sender);
	}

	public override void SocialLoginCancel(object obj)
	{
		FluryWrapper.LogEvent("SocialLoginCanceled", AddPlayerData(new Dictionary<string, string>()));
		base.SocialLoginCancel(obj);
	}

	public override void SocialLoginFailed(object sender)
	{
		FluryWrapper.LogEvent("SocialLoginFailed", AddPlayerData(new Dictionary<string, string>()));
		base.SocialLoginFailed(sender);
	}

	public override void SocialSendPost(object sender)
	{
		FluryWrapper.LogEvent("SocialPost", AddPlayerData(new Dictionary<string, string>()));
		base.SocialSendPost(sender);
	}

	public override void SocialFriendsLoaded(object obj)
	{
		string name = "SocialfRiendsLoaded";
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// obj.ToString() runs unguarded, so a null obj throws before anything is logged and before
		// base is called.
		dictionary.Add("friendsCount", obj.ToString());
		FluryWrapper.LogEvent(name, AddPlayerData(dictionary));
		base.SocialFriendsLoaded(obj);
	}

	public override void InitRequest(object obj)
	{
		string name = "SocialStartRequestSending";
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// Records which UI state was last active when the request started, alongside the request
		// type.
		dictionary.Add("source", UIStatesController.Find().LastActive);
		dictionary.Add("type", obj.ToString());
		FluryWrapper.LogEvent(name, AddPlayerData(dictionary));
		base.InitRequest(obj);
	}

	public override void RequestLogin(object obj)
	{
		FluryWrapper.LogEvent("SocialRequestLogin", AddPlayerData(DataToFluryDictionary(obj)));
		base.RequestLogin(obj);
	}

	public override void SocialSendRequest(object sender)
	{
		FluryWrapper.LogEvent("SocialRequestSent", AddPlayerData(DataToFluryDictionary(sender)));
		base.SocialSendRequest(sender);
	}

	public override void OpenInbox(object obj)
	{
		FluryWrapper.LogEvent("SocialOpenIncommingRequests", AddPlayerData(new Dictionary<string, string>()));
		base.OpenInbox(obj);
	}

	public override void AcceptInbox(object obj)
	{
		// Logged under the same event name as RequestLogin, with the argument flattened the same
		// way.
		FluryWrapper.LogEvent("SocialRequestLogin", AddPlayerData(DataToFluryDictionary(obj)));
		base.AcceptInbox(obj);
	}

	public override void CompleteInbox(object obj)
	{
		// When accepted is false, both the log and base.CompleteInbox are skipped.
		if (accepted)
		{
			string name = "SocialRequestAccepted";
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("result", obj.ToString());
			FluryWrapper.LogEvent(name, AddPlayerData(dictionary));
			base.CompleteInbox(obj);
			accepted = false;
		}
	}

	public override void RateUsDialogShown(object obj)
	{
		FluryWrapper.LogEvent("RateMe Shown", AddPlayerData(new Dictionary<string, string>()));
		base.RateUsDialogShown(obj);
	}

	public override void RateUsDialogRate(object obj)
	{
		FluryWrapper.LogEvent("RateMe Rate", AddPlayerData(new Dictionary<string, string>()));
		base.RateUsDialogRate(obj);
	}

	public override void RateUsDialogLater(object obj)
	{
		FluryWrapper.LogEvent("RateMe Later", AddPlayerData(new Dictionary<string, string>()));
		base.RateUsDialogLater(obj);
	}

	public override void RateUsDialogNever(object obj)
	{
		FluryWrapper.LogEvent("RateMe Never", AddPlayerData(new Dictionary<string, string>()));
		base.RateUsDialogNever(obj);
	}

	public override void RateUsReturn(object obj)
	{
		FluryWrapper.LogEvent("RateMe Returned", AddPlayerData(new Dictionary<string, string>()));
		base.RateUsReturn(obj);
	}

	public override void GpgsLogin(object obj)
	{
		FluryWrapper.LogEvent("Gpgs Login", AddPlayerData(new Dictionary<string, string>()));
		base.GpgsLogin(obj);
	}

	public override void GpgsAchivementOpened(object obj)
	{
		FluryWrapper.LogEvent("Gpgs Achivement Opened", AddPlayerData(DataToFluryDictionary(obj)));
		base.GpgsAchivementOpened(obj);
	}

	public override void TutorialStart(object obj)
	{
		FluryWrapper.LogEvent("Tutorial Start", AddPlayerData(new Dictionary<string, string>()));
		base.TutorialStart(obj);
	}

	public override void TutorialProgress(object obj)
	{
		FluryWrapper.LogEvent("Tutorial Progress", AddPlayerData(DataToFluryDictionary(obj)));
		base.TutorialProgress(obj);
	}

	public override void TutorialCancel(object obj)
	{
		FluryWrapper.LogEvent("Tutoria Cancel", AddPlayerData(new Dictionary<string, string>()));
		base.TutorialCancel(obj);
	}

	public override void TutorialFinish(object obj)
	{
		FluryWrapper.LogEvent("Tutorial Success", AddPlayerData(new Dictionary<string, string>()));
		base.TutorialFinish(obj);
	}

	public override void WalletOperation(object obj)
	{
		FluryWrapper.LogEvent("Wallet Operation", AddPlayerData(DataToFluryDictionary(obj)));
		base.WalletOperation(obj);
	}

	/// <summary>
	/// Flattens an event payload into string pairs. Null gives an empty dictionary; string/object,
	/// string/string and string/double dictionaries are copied key by key; any other object
	/// contributes its public instance fields.
	/// </summary>
	private Dictionary<string, string> DataToFluryDictionary(object data)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		if(data != null)
		{
			if (data is Dictionary<string, object>)
			{
				Dictionary<string, object> objectValues = data as Dictionary<string, object>;
				foreach (string key in objectValues.Keys)
				{
					// The keys come from a dictionary, so they are unique and Add cannot collide
					// here. A null value throws on ToString.
					dictionary.Add(key, objectValues[key].ToString());
				}
			}
			else
			{
				if (data is Dictionary<string, string>)
				{
					Dictionary<string, string> stringValues = data as Dictionary<string, string>;
					foreach (string key in stringValues.Keys)
					{
						dictionary.Add(key, stringValues[key]);
					}
				}
				else if (data is Dictionary<string, double>)
				{
					Dictionary<string, double> doubleValues = data as Dictionary<string, double>;
					foreach (string key in doubleValues.Keys)
					{
						// double.ToString uses the current culture, so 1.5 may be sent as "1,5" on
						// some devices.
						dictionary.Add(key, doubleValues[key].ToString());
					}
				}
				else
				{
					// With no binding flags, GetFields returns public static fields as well as
					// instance ones. Properties are not included.
					System.Reflection.FieldInfo[] fields = data.GetType().GetFields();
					for (int i = 0; i < fields.Length; i++)
					{
						System.Reflection.FieldInfo fieldInfo = fields[i];
						object value = fieldInfo.GetValue(data);
						// Null fields are reported and left out rather than sent. For example, an
						// object with public int score = 5 and public string tag = null yields
						// {"score":"5"} and logs "tag is null".
						if(value != null)
						{
							dictionary.Add(fieldInfo.Name, value.ToString());
						}
						else
						{
							Debug.LogError(fieldInfo.Name + " is null");
						}
					}
				}
			}
		}		
		return dictionary;
	}

	private Dictionary<string, string> AddPlayerData(Dictionary<string, string> data)
	{
		// Add throws ArgumentException when the payload already holds one of these keys, for
		// example "Gender". Because of the try, pairs added before the failing call stay in data,
		// and one error is logged.
		try
		{
			data.Add("Time played so far", PlayerData.nowSecondsTotal.ToString());
			if (MissionManager.Find())
			{
				// The entry is skipped when no MissionManager is found. Otherwise it reports
				// GetLast() plus one, so a return of 4 is sent as "5".
				data.Add("Max level reached", (MissionManager.Find().GetLast() + 1).ToString());
			}
			// TimeSpan.Days gives whole days, rounded down. A gap of 1 day 23 hours reports "1".
			data.Add("Game-age", (DateTime.Now - PlayerData.firstRunDate).Days.ToString());
			data.Add("Coin balance", PlayerData.coinsTotal.ToString());
			data.Add("Gender", SocialManager.gender);
			data.Add("Lives count", PlayerData.lives.ToString());
			data.Add("Facebook ID", SocialManager.socialUser);
			data.Add("Age", SocialManager.age);
			// SetConsumableCount appends " count" to the key, so this entry is sent as "Clover
			// balance count".
			SetConsumableCount("CloverKeeper", "Clover balance", data);
			SetConsumableCount("Boost", "Wind shoes count", data);
			SetPowerupLevel("Magnet", data);
			SetPowerupLevel("2x Distance", data);
			SetPowerupLevel("2x Coins", data);
			SetPowerupLevel("Shield", data);
		}
		catch (System.Exception)
		{
			Debug.LogError("Not all components have been initialized");
		}
		return data;
	}

	private void SetPowerupLevel(string powerup, Dictionary<string, string> data)
    {
		// A name is cached only once its GameObject is found. Until then, every call repeats
		// GameObject.Find.
		if (!powerupsCache.ContainsKey(powerup))
        {
			GameObject item = GameObject.Find(powerup);
			if (item)
            {
				powerupsCache.Add(powerup, item.GetComponent<UpgradeableShopItem>());
			}
		}
		if (powerupsCache.ContainsKey(powerup))
        {
			// The key is the powerup name plus " level", for example "Magnet level".
			data.Add(powerup + " level", powerupsCache[powerup].level.ToString());
		}
	}

	private void SetConsumableCount(string item, string key, Dictionary<string, string> data)
    {
		// Same lookup-then-cache pattern as SetPowerupLevel, but for ConsumableShopItem components
		// and their count.
		if (!consumableCache.ContainsKey(item))
        {
			GameObject cons = GameObject.Find(item);
			if (cons)
            {
				consumableCache.Add(item, cons.GetComponent<ConsumableShopItem>());
			}
		}
		if (consumableCache.ContainsKey(item))
        {
			data.Add(key + " count", consumableCache[item].count.ToString());
		}
	}

	/// <summary>
	/// Both caches are keyed by GameObject name and hold the component found on the first
	/// successful lookup for the lifetime of this instance.
	/// </summary>
	Dictionary<string, UpgradeableShopItem> powerupsCache = new Dictionary<string, UpgradeableShopItem>();
	Dictionary<string, ConsumableShopItem> consumableCache = new Dictionary<string, ConsumableShopItem>();
}
