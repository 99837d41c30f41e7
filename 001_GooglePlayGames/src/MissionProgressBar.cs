using UnityEngine;
/// <summary>
/// Changes the state of progress bar control
/// </summary>
public class MissionProgressBar : MonoBehaviour {
    public UIProgressBar bar;

    void OnShow()
    {
        // Reads progress each time the bar is shown, so it needs an active mission at that moment.
        bar.progress = MissionManager.Find().activeMission.progress.GetProgress();
    }
}
