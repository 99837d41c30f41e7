using UnityEngine;
/// <summary>
/// Changes the state of progress bar control
/// </summary>
public class MissionProgressBar : MonoBehaviour {
    public UIProgressBar bar;

    void OnShow()
    {
        // Reads progress each time the bar is shown; a free run has no mission to show it of.
        if (MissionManager.Find().activeMission)
            bar.progress = MissionManager.Find().activeMission.progress.GetProgress();
    }
}
