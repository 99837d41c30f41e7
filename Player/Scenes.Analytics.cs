// Analytics, ads and achievements as the scenes hold them: scene 0's services that live on (the
// Flurry and Zalroro listeners, billing and ads), scene 1's run statistics, tutorial funnel,
// achievements and the Google connect button on the trophies screen.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    public static AchivementManager achievements;
    static UIController googlePlay;

    static partial void LoaderServices()
    {
        GameObject services = Make("Services");
        services.AddComponent<FluryAnalitycsProvider>().androidAPIKey = "FLURRY_ANDROID_KEY";
        services.AddComponent<ZalroroAnalitycsProvider>();
        services.AddComponent<AndroidBillingManager>().base64Key = "BILLING_PUBLIC_KEY";
        services.AddComponent<AdsManager>();
    }

    static partial void Analytics()
    {
        Make<StatisticCollector>("Statistic Collector");
        // The tutorial is the first mission; its funnel reports the mission's progress.
        Mission tutorial = missionManager.missions[0];
        tutorial.gameObject.AddComponent<TutorialAnalytics>().mission = tutorial;

        achievements = Make<AchivementManager>("Achievements");
        Achivement first = Achievement<MissionCompleteEvent>("achievement_first_mission", "Finish the first mission", 0);
        first.GetComponent<MissionCompleteEvent>().missionID = tutorial.identifier;
        Achivement coins = Achievement<CoinPickEvent>("achievement_coins_5", "Pick up {count} coins", 4);
        Achivement moreCoins = Achievement<CoinPickEvent>("achievement_coins_50", "Pick up {count} coins", 49);
        coins.updateOnProgress = moreCoins.updateOnProgress = true;
        moreCoins.prevAchievement = coins;
        moreCoins.prevProgress = 0.1f;
        achievements.achivements = new[] { first, coins, moreCoins };
        achievements.achievemtsData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Achievements.csv")));

        googlePlay = UiScreen<UIController>("GooglePlay", "Trophies");
        UIButton connect = Button("GoogleConnect", googlePlay, 0f, -350f);
        connect.gameObject.AddComponent<GoogleConnectButton>().view = googlePlay.view;
    }

    // An achievement over a count of events: done once the count passes target.
    static Achivement Achievement<T>(string id, string description, int target) where T : TaskEvent
    {
        Achivement achievement = Make<Achivement>(id, achievements.transform);
        achievement.achivementId = id;
        CountTask task = achievement.gameObject.AddComponent<CountTask>();
        task.description = description;
        task.compare = CompareFunc.Greater;
        task.target = target;
        task.requirements = new TaskRequirement[0];
        achievement.task = task;
        achievement.gameObject.AddComponent<T>().task = task;
        return achievement;
    }

    // On the trophies screen: the sign-in and each achievement's progress.
    static partial void DescribeAnalytics(StringBuilder text)
    {
        if (Application.loadedLevel != 1 || !googlePlay || !googlePlay.view.show)
        {
            return;
        }
        text.AppendLine("google play: " + (PlayServicesController.IsLoggedIn() ? "signed in as " + UnityEngine.Social.localUser.userName : "signed out"));
        foreach (Achivement achievement in achievements.achivements)
        {
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "achievement {0}: {1:0.00}", achievement.achivementId, achievement.progress));
        }
    }
}
