/*
 * Bridges the Etcetera Android plugin to EventDispatcher. It persists across scene loads and
 * starts text-to-speech. It turns review-prompt, quit-alert and resume callbacks into named
 * events, and writes each review outcome to TestGUI.lastMessaage. Static helpers schedule and
 * cancel notifications and show the progress, quit and rate dialogs.
 */
using UnityEngine;

public class EtceteraActionManager : MonoBehaviour
{
	const string APP_ID = "YOUR_APP_ID";

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		EtceteraAndroid.initTTS();
		RegisterEvents();
	}

	void RegisterEvents()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += HandlealertButtonClickedEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent += HandleaskForReviewDontAskAgainEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += HandleaskForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += HandleaskForReviewWillOpenMarketEvent;
	}

	public static int LivesNotification(long seconds, string header, string subtitle, string tickerText)
	{
		// Returns the plugin's notification id, which is the value CloseNotification expects.
		return EtceteraAndroid.scheduleNotification(seconds, header, subtitle, tickerText, string.Empty);
	}

	public static void CloseNotification(int notification)
	{
		EtceteraAndroid.checkForNotifications();
		// Cancels the given id, then every other scheduled notification as well.
		EtceteraAndroid.cancelNotification(notification);
		EtceteraAndroid.cancelAllNotifications();
	}

	void HandleaskForReviewWillOpenMarketEvent()
	{
		TestGUI.lastMessaage = "OpenMarket";
		EventDispatcher.CallEvent("RATE_NOW", gameObject);
	}

	void HandleaskForReviewRemindMeLaterEvent()
	{
		TestGUI.lastMessaage = "Later";
		EventDispatcher.CallEvent("RATE_LATER", gameObject);
	}

	void HandleaskForReviewDontAskAgainEvent()
	{
		TestGUI.lastMessaage = "DontAsk";
		EventDispatcher.CallEvent("RATE_NEVER", gameObject);
	}

	/// <summary>
	/// Only resuming raises APP_RESUME. Pausing raises nothing.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			EventDispatcher.CallEvent("APP_RESUME", gameObject);
		}
	}

	void HandlealertButtonClickedEvent(string obj)
	{
		// These strings must match the button labels passed to showAlert in ShowQuitDialog.
		// Renaming either side stops QUIT_YES or QUIT_NO from firing.
		if (obj == "Yes")
		{
			EventDispatcher.CallEvent("QUIT_YES", gameObject);
		}

		if (obj == "No")
		{
			EventDispatcher.CallEvent("QUIT_NO", gameObject);
		}
	}

	public static void ShowProgressDialog(string title = "", string message = "")
	{
		EtceteraAndroid.showProgressDialog(title, message);
	}

	public static void HideProgressDialog()
	{
		EtceteraAndroid.hideProgressDialog();
	}

	public static void ShowQuitDialog()
	{
		EtceteraAndroid.showAlert("Quit", "Do you want to quit?", "Yes", "No");
	}

	public static void ShowRateMe()
	{
		EtceteraAndroid.askForReviewNow("Do you like this game?", "Please review the game if you do!", false);
	}
}
