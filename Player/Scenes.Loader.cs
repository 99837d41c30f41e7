// Scene 0's loader screen: the progress bar of the loading, a tip and the version; it loads scene 1 once started.
using UnityEngine;

public static partial class Scenes
{
    static partial void LoaderScreen()
    {
        Make<EtceteraActionManager>("EtceteraActionManager");
        Loader loading = Make<Loader>("Loader");
        loading.progressBar = Make<UILinearProgressBar>("Progress", loading.transform);
        TipChanger tips = Make<TipChanger>("Tips", loading.transform);
        tips.tip = Make<UIText>("Tip", tips.transform);
        tips.file = Resources.Load("Tips") as TextAsset;
        VersionNumber version = Make<VersionNumber>("Version", loading.transform);
        version.label = Make<UIText>("VersionLabel", version.transform);
        version.version = "1.0";
        version.build = "1";
        Timer.Create().onTimeUp += t =>
        {
            t.Remove();
            loading.Load();
        };
    }
}
