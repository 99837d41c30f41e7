/*
 * Screen shown after a daily mission. When it appears with completed set, as a picked daily
 * mission item does, it pays the day's reward through DailyMissionController and marks earlier day
 * cells received. One second later it marks today's cell received and reveals the reward counts
 * and the continue button. Without completed it goes straight to the MissionFinished state.
 */
using UnityEngine;

public class DailyMissionCompleteScreen : UIController
{
    /// <summary>
    /// Static so the item pick-up and this screen share it; cleared once the reward is paid, so a
    /// later appearance does not pay again.
    /// </summary>
    public static bool completed = false;
    public DayElement[] dayElements;
    public UIButton continueBtn;
    public UIContainer presents;
    DailyMissionController dailyCtrl;
    public UIText coinsCount;
    public UIText cloverCount;
    public UIText boostCount;

	// Use this for initialization
	void Start () {
        dailyCtrl = DailyMissionController.Find();
        continueBtn.onClicked += (button) => { UIStatesController.Find().Show("MissionFinished", false); };
	}

    /// <summary>
    /// Today's cell, kept for OnGifted, which runs from the one-second timer.
    /// </summary>
    DayElement elem;

    void OnGifted(Timer timer)
    {
        timer.Remove();
        elem.Set(DayElement.RECIEVED);
        ShowPrises();
    }

    void ShowPrises()
    {
        continueBtn.show = true;
        presents.show = true;
        var reward = dailyCtrl.actualReward;
        coinsCount.text = reward.coins.ToString();
        cloverCount.text = reward.clovers.ToString();
        boostCount.text = reward.boosts.ToString();
    }

    public override void ViewDidAppear()
    {
        // Hidden until OnGifted reveals them after the delay.
        continueBtn.show = false;
        presents.show = false;
        if(!completed)
        {
            UIStatesController.Find().Show("MissionFinished", false);
            return;
        }
        // This advances dailyProgress before the cells are set, so today is taken from the new
        // streak.
        dailyCtrl.CompleteDailyMission();
        completed = false;
        base.ViewDidAppear();
        // Past the last cell, today is the last cell, as the last reward keeps being paid.
        int today = Mathf.Min(dailyCtrl.dailyProgress, dayElements.Length) - 1;
        // Example: dailyProgress 3 with 7 cells gives today 2: cells 0 and 1 received, cell 2
        // unreceived now and received a second later, cells 3 to 6 unreceived.
        for (int i = 0; i < dayElements.Length; i++)
        {
            if (i < today)
            {
                dayElements[i].Set(DayElement.RECIEVED);
            }else if (i > today)
            {
                dayElements[i].Set(DayElement.UNRECIEVED);
            }else
            {
                dayElements[i].Set(DayElement.UNRECIEVED);
                elem = dayElements[i];
                Timer.Create(1, false).onTimeUp += OnGifted;
            }
        }
    }

}
