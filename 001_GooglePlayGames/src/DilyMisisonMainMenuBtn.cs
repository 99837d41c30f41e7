/*
 * Main-menu button that starts the daily mission when one is available and, while the button is
 * shown and none is available, shows the countdown to the next.
 */
using UnityEngine;

public class DilyMisisonMainMenuBtn : MonoBehaviour
{

    public UIButton btn;
    public UIText timer;

    void Start()
    {
        btn.onClicked += (UIButton button) =>
        {
            if (DailyMissionController.Find().missionAvailable)
            {
                DailyMissionController.Find().InitDailyMission();
            }
        };
    }


    void Update()
    {
        if (btn.show)
        {
            timer.show = !DailyMissionController.Find().missionAvailable;

            if (timer.show)
            {
                timer.text = DailyMissionController.Find().timeToNextDailyMissoin;
            }
        }
    }

}
