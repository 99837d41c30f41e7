using System;
using UnityEngine;

/// <summary>
/// Google Play Games through Unity's Social API: sign-in, achievements and their progress (0..1 here,
/// percent on the service).
/// </summary>
public static class PlayServicesController
{
    public static bool IsLoggedIn()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Signs in and then shows the achievements; the service's achievement state is merged on sign-in.
    /// </summary>
    public static void ConnectOrShowAchivements()
    {
        if (IsLoggedIn())
        {
            Social.ShowAchievementsUI();
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                EventDispatcher.CallEvent(AnalitycsEvents.GpgsLogin.ToString(), Social.localUser.id);
                Social.LoadAchievements(achievements =>
                {
                    AchivementManager achivementManager = Finder.Find<AchivementManager>();
                    if (achivementManager)
                    {
                        achivementManager.UpdateAchivements(achievements);
                    }
                });
                Social.ShowAchievementsUI();
            }
        });
    }

    public static void ReportAchivement(string achivementId, float progress, Action<bool> callback)
    {
        Social.ReportProgress(achivementId, progress * 100.0, callback);
    }
}
