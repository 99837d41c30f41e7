using UnityEngine;

/// <summary>
/// Asks for a store review until the player rates the game or declines for good, and reports the
/// prompt, the answer (the native RATE_* events) and the return from the store as the RateUs
/// analytics events.
/// </summary>
public static class RateMeDialog
{
    private const string DONE_KEY = "RateMeDone";

    public static void ShowRateMe()
    {
        if (PlayerPrefs.GetInt(DONE_KEY, 0) == 1)
        {
            return;
        }
        Forget();
        EventDispatcher.RegisterEvent("RATE_NOW", typeof(RateMeDialog), Rate);
        EventDispatcher.RegisterEvent("RATE_LATER", typeof(RateMeDialog), Later);
        EventDispatcher.RegisterEvent("RATE_NEVER", typeof(RateMeDialog), Never);
        EtceteraActionManager.ShowRateMe();
        EventDispatcher.CallEvent(AnalitycsEvents.RateUsDialogShown.ToString(), null);
    }

    static void Rate(object sender)
    {
        Answered(AnalitycsEvents.RateUsDialogRate, true);
        EventDispatcher.RegisterEvent("APP_RESUME", typeof(RateMeDialog), Returned);
    }

    // The game comes back to the foreground from the store.
    static void Returned(object sender)
    {
        EventDispatcher.UnregisterEvent("APP_RESUME", typeof(RateMeDialog), Returned);
        EventDispatcher.CallEvent(AnalitycsEvents.RateUsReturn.ToString(), "ok");
    }

    static void Later(object sender)
    {
        Answered(AnalitycsEvents.RateUsDialogLater, false);
    }

    static void Never(object sender)
    {
        Answered(AnalitycsEvents.RateUsDialogNever, true);
    }

    static void Forget()
    {
        EventDispatcher.UnregisterEvent("RATE_NOW", typeof(RateMeDialog), Rate);
        EventDispatcher.UnregisterEvent("RATE_LATER", typeof(RateMeDialog), Later);
        EventDispatcher.UnregisterEvent("RATE_NEVER", typeof(RateMeDialog), Never);
    }

    static void Answered(AnalitycsEvents answer, bool done)
    {
        Forget();
        if (done)
        {
            PlayerPrefs.SetInt(DONE_KEY, 1);
            PlayerPrefs.Save();
        }
        EventDispatcher.CallEvent(answer.ToString(), null);
    }
}
