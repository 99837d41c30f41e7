using UnityEngine;

/// <summary>
/// Preloader of all needed data like configuration, save data and other data which allows not to declare same loading in several scripts.
/// </summary>
public class DataPreloader : MonoBehaviour
{
    void Awake()
    {
        PlayerData.Load();
        SocialManager.LoadSocialNetworkStatus();
        SocialManager.Init();
        // The saved spot resumes the scene's first start only; mission starts keep their own.
        System.Action<object> onInitialize = null;
        onInitialize = e => { EventDispatcher.UnregisterEvent(InitialSetup.ON_INITIALIZE, this, onInitialize); HandleInitialSetuponInitialize((InitialSetup)e); };
        EventDispatcher.RegisterEvent(InitialSetup.ON_INITIALIZE, this, onInitialize);
        StartInfoReserver.onDestroy += HandleStartInfoReserveronDestroy;
        // Counts the seconds played, a second at a time; PlayerData.Save adds them to the total.
        Timer timer = gameObject.AddComponent<Timer>();
        timer.realtime = true;
        timer.SetTime(1f);
        timer.onTimeUp += t => PlayerData.timeInSecondsThis++;

        // The preloader lives across scene loads, so its OnDestroy save runs at shutdown.
        DontDestroyOnLoad(this.gameObject);
    }

    void HandleInitialSetuponInitialize(InitialSetup obj)
    {
        // An empty stored string means there is no start info; invalid start info is ignored.
        StartInfo info = PlayerData.startInfo == string.Empty ? null : StartInfo.Deseralize(PlayerData.startInfo);

        if (info != null && info.IsValid())
        {
            obj.startInfo = info;
        }
    }

    void OnDestroy()
    {
        SocialManager.SaveSocialNetworkStatus();
        PlayerPrefs.Save();
    }

    void HandleStartInfoReserveronDestroy(StartInfoReserver obj)
    {
        // Only valid start info is stored, so an invalid one keeps the previous saved value.
        if (obj.info.IsValid())
        {
            PlayerData.startInfo = obj.info.Serialize();
            PlayerData.Save();
        }
    }

    [ContextMenu("ClearPlayerPrefs")]
    void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
