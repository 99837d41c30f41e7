/*
 * Fills the mission result screen when it appears. For MissionManager's lastMission it writes the
 * description and fills one TaskInfoView per task. It also lights stars by rating, initializes the
 * leaderboards and returns the scroller to the first page. The Facebook connect element is shown
 * only while SocialManager reports no login, even when there is no last mission.
 */
using UnityEngine;

/// <summary>
/// Task sequence and mission first and last results
/// </summary>
public class MissionInfoController : UIAnimatedController {
    public UIText missionName;
    public TaskInfoView[] taskViews;
    public UIIndicator[] stars;
    public LeaderboardsController leaderboards;
    public PagesScroller scroller;
    public UIElement facebookConnect;

    public bool showStars = true;
    public override void ViewDidAppear() {
        var mission = Finder.Find<MissionManager>().lastMission;
        if (mission) {
            missionName.text = mission.description;
            TaskManager taskList = mission.GetComponentInChildren<TaskManager>();
            // Views beyond the mission's task count are hidden.
            for (int i = 0; i < taskViews.Length; i++) {
                taskViews[i].gameObject.SetActive(i < taskList.tasks.Length);
                if (i < taskList.tasks.Length) taskViews[i].Show(taskList.tasks[i]);
            }
            if (showStars) {
                for (int i = 0; i < stars.Length; i++) {
                    // Stars with an index below the rating are lit: a raiting of 2 with three
                    // stars gives states 1, 1, 0.
                    stars[i].SetState(i < mission.raiting ? 1 : 0);
                }
            }
            leaderboards.Initialize(mission);
            scroller.currentPage = 0;
        }

        if (facebookConnect){
            facebookConnect.show = !SocialManager.IsLoggedIn();

        }

    }

    
}
