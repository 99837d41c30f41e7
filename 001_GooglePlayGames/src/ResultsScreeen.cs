/*
 * Runs the post-mission results screen. Coins and score count up together, each completed task
 * then adds its bonus coins and raises the multiplier, and the score counts on to the multiplied
 * final score. Stars then light one by one, and finally the shop scrolls and the buttons appear.
 * Each stage starts the next from a Timer callback, so the chain runs ScoresAnimation,
 * TaskAnimation per task, ScoreFinalize, ShowStar per star, then ShopDelay. The shown and done
 * flags are cleared when a mission starts, so the full sequence plays once per mission, and
 * holding the mouse speeds up game time until done is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultsScreeen : MissionInfoController {
    public UIButton nextBtn;
    public UIButton restartBtn;
    public UIText score;
    public UIText coins;
    public UIIndicator multiplier;
    public UIIndicator currentMultiplyer;
    public UIIndicator buttons;
    public PagesScroller shopScroller;
    public CubeMenuRouting route;
    public AudioSource scoreLoop;

    /// <summary>
    /// Durations in seconds for each animation stage; speedup is the Time.timeScale applied while
    /// the screen is held.
    /// </summary>
    public float coinSpeed = 5f;
    public float scoreTime = 0.25f;
    public float failedWait = 0.1f;
    public float delayToShop = 0.5f;
    public float delayToButtons = 0.5f;
    public float speedup = 20f;
    public float starTime = 1f;

    private Vector3 nextPosition;
    private int scoreByRun;
    private int currentScore;

    /// <summary>
    /// shown stops the animations from replaying when the view reappears within the same mission;
    /// done ends the hold-to-speed-up.
    /// </summary>
    private bool shown = false;
    private bool done = false;

    private int currentMul = 0;

    private Mission mission;

    private Timer scoreTimer;
    /// <summary>
    /// Coin count including task bonuses, set by the score and task stages; the coin tick shows
    /// whichever of this and its own count is larger.
    /// </summary>
    private int coinsCount;
    private Timer finalizeTimer;
    private int coinIncrement = 1;
    private UIStatesController statesController
    {
        get { return rootControler as UIStatesController; }
    }

    void Start()
    {
        restartBtn.onClicked += HandleRestartBtnonClicked;
        nextBtn.onClicked += HandleNextBtnonClicked;
        nextPosition = nextBtn.localPosition;

        MissionManager.Find().onMissionStart += (MissionManager a) =>
        {
            shown = false;
            done = false;
        };
    }

    void HandleNextBtnonClicked (UIButton obj)
    {
        MissionManager mm = MissionManager.Find();
        // Three routes. After the last mission in the list, show LastMission. When the next
        // mission has never been played, prepare the route animation from the last mission's index
        // and go to mission select. Otherwise start the next mission's details.
        if (mm.missions[mm.missions.Count-1].identifier == mm.lastMission.identifier)
        {
            (rootControler as UIStatesController).Show ("LastMission", false);
        } else if (mm.currentMissionID < 29 && mm.missions[mm.currentMissionID+1].firstTime){
            int index = mm.missions.IndexOf(MissionManager.Find().lastMission);
            route.SetRouteAnimations(index);
            GoToMissionSelect();
        }
        else
        {
            ShowNextMission();
        }
    }

    void ShowNextMission()
    {
        Finder.Find<MissionManager> ().PlayNext ();
        (rootControler as UIStatesController).Hide("MissionFinished", false);
        (rootControler as UIStatesController).Show ("MissionDetails", false);
    }
    
    void GoToMissionSelect()
    {
        Finder.Find<MissionManager> ().PlayNext ();
        (rootControler as UIStatesController).Show("MissionSelect", false);
    }

    void HandleRestartBtnonClicked (UIButton obj)
    {
        // When TryToPlay returns true, the mission restarts to its details screen at once; the
        // callback passed in restarts straight into InGame instead.
        if (LivesController.Find().TryToPlay(TryToPlayCallback))
        {
            Finder.Find<MissionManager>().Restart();
            statesController.Show("MissionDetails", false);
        }
    }

    void TryToPlayCallback()
    {
        Finder.Find<MissionManager>().Restart();
        statesController.Show("InGame", false);
    }

    public override void ViewDidDisappear ()
    {
        // Clears the run statistics, saves player data and unlights all stars so the next visit
        // starts blank.
        currentMultiplyer.SetState(0);
        multiplier.SetState(0);
        PlayerStatistics ps = Finder.Find<PlayerStatistics>();
        ps.Reset();
        PlayerData.Save();
        base.ViewDidDisappear();
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetState(0);
        }
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
        currentMul = 0;
        coinsCount = 0;
        AchivementManager achievementManager = Finder.Find<AchivementManager>();
        if (achievementManager)
        {
            achievementManager.UpdateAchivements();
        }

        // Arriving from any state other than a mission completion only redraws the stars and
        // multiplier for the last mission; for example, raiting 2 lights stars 0 and 1.
        if ((rootControler as UIStatesController).lastState != "MissionComplete" && (rootControler as UIStatesController).lastState != "DailyMissionComplete")
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetState(MissionManager.Find().lastMission.raiting > i ? 1 : 0);
            }
            multiplier.SetState(PlayerStatistics.Find().tasksMulIndex);
            return;
        }
        mission = MissionManager.Find().lastMission;
        UIManager.current.camera.renderingPath = RenderingPath.Forward;
        RateMeDialog.ShowRateMe ();
        multiplier.SetState(0);
        shopScroller.SetPage(0);
        FormView();
        coinIncrement = 1;
        // On the first visit this mission, the buttons start in state 0 and both counters start
        // from zero; a later visit only redraws the task views without animating.
        if (false == shown)
        {
            buttons.SetState(0);
            shown = true;
            coins.text = 0.ToString ();
            CoinsAnimation();
            score.text = 0.ToString();
            currentScore = 0;
            ScoresAnimation();
            // The score tick handler reads this field when it runs, so assigning it after
            // ScoresAnimation starts still sets the animation's target.
            scoreByRun = (int)PlayerStatistics.Find().scoreByCoins + (int)PlayerStatistics.Find().distanceInRun;
        }
        else
        {
            TaskManager tm = MissionManager.Find().lastMission.GetComponentInChildren<TaskManager>();
            for (int i = 0; i < tm.tasks.Length; i++)
            {
                taskViews[i].Show(tm.tasks[i]);
            }
        }
    }

    void Update()
    {
        if (view.show)
        {
            // Releasing the mouse, or finishing the sequence, puts time back to normal speed.
            if (Input.GetMouseButton(0) && false == done)
            {
                Time.timeScale = speedup;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
    }

    void CoinsAnimation()
    {
        int coinsCounter = 0;
        PlayerData.Save();
        // With no coins picked up there is no count-up and nothing is deposited.
        if (PlayerData.lastCoins > 0)
        {
            Timer t = Timer.Create(coinSpeed, false);
            t.OnTick += (Timer timer1, float f) =>
            {
                // Linear over coinSpeed seconds: 200 coins at rate 0.5 shows 100. Once the task
                // bonuses are counted onto coinsCount, the label shows that larger count.
                coinsCounter = (int)Mathf.Lerp(0, PlayerData.lastCoins, t.rate);
                coins.text = Mathf.Max(coinsCounter, coinsCount).ToString();
            };
            t.onTimeUp += (Timer timer1) =>
            {
                // At the end the picked-up coins are added to the total and saved once; the label
                // may show the larger coinsCount if task bonuses have already been counted.
                coinsCounter = PlayerData.lastCoins;
                Debug.Log("Results coins w/o tasks: "+PlayerData.lastCoins);
                WalletHelper.FormOperation("Deposite", PlayerData.lastCoins, "Coins", "Level completed", string.Empty, string.Empty, "Picked coins during level", "Success", string.Empty);
                PlayerData.coinsTotal += PlayerData.lastCoins;
                coins.text = Mathf.Max(coinsCounter, coinsCount).ToString();
                PlayerData.Save();
                t.Remove();
            };
        }
    }

    void ScoresAnimation()
    {
        foreach(var i in stars)
        {
            i.SetState(0);
        }
        // The timer is created once and then only paused, so later runs reuse it with SetTime
        // instead of creating another.
        if (scoreTimer == null)
        {
            if (scoreLoop && PlayerData.sound == 1)
            {
                scoreLoop.Play();
            }
            scoreTimer = Timer.Create(scoreTime, false);
            scoreTimer.OnTick += (Timer arg1, float arg2) =>
            {
                // Squaring the rate eases in: with scoreByRun 1000, halfway through shows 250.
                currentScore = (int)(Mathf.Lerp(0, scoreByRun, scoreTimer.rate * scoreTimer.rate));
                score.text = currentScore.ToString();
            };
            scoreTimer.onTimeUp += (Timer obj) =>
            {
                scoreTimer.isPaused = true;
                // The label jumps to the saved lastScore, and coinsCount starts from the picked-up
                // coins before task bonuses are added.
                score.text = PlayerData.lastScore.ToString();
                coinsCount = PlayerData.lastCoins;
                TaskAnimation();
                if (scoreLoop && PlayerData.sound == 1)
                {
                    scoreLoop.Pause();
                }
            };
        }
        else
        {
            scoreTimer.SetTime(scoreTime);
            scoreTimer.isPaused = false;
        }
    }

    void TaskAnimation(int taskID = 0)
    {
        TaskManager tm = MissionManager.Find().lastMission.GetComponentInChildren<TaskManager>();
        // Walks the tasks by index through recursion in timer callbacks, and past the last task
        // moves on to ScoreFinalize. taskViews must hold a view for each task index.
        if (taskID == tm.tasks.Length)
        {
            ScoreFinalize();
            return;
        }
        taskViews[taskID].ShowAnimation();
        if (tm.tasks[taskID].completed)
        {
            currentMul++;
            currentMultiplyer.SetState(currentMul);
            Timer t = Timer.Create(failedWait, false);
            // Captured before the timer so each tick interpolates from a fixed base: 200 start
            // coins and a 100 bonus give 225 coins and a reward of 75 at half time.
            int startCoins = coinsCount;
            t.onTimeUp += (Timer obj) =>
            {
                obj.Remove();
                Debug.Log("Results coins with task " + taskID+":" + coinsCount);
                // Sets the exact end values, since the eased tick may stop short of them.
                coinsCount = startCoins + tm.tasks[taskID].bonusCoins;
                coins.text = coinsCount.ToString();
                taskViews[taskID].reward.text = 0.ToString();
                taskViews[taskID].StopAnimation();
                TaskAnimation(taskID + 1);
            };
            t.OnTick += (Timer arg1, float arg2) => {
                coinsCount = (int)Mathf.Lerp(startCoins, startCoins + tm.tasks[taskID].bonusCoins, t.rate * t.rate);
                coins.text = coinsCount.ToString();
                int rew = (int)Mathf.Lerp(tm.tasks[taskID].bonusCoins, 0, t.rate * t.rate);
                taskViews[taskID].reward.text = rew.ToString();
            };
        }
        else if (tm.tasks[taskID].failed)
        {
            // Failed tasks only pause for failedWait; tasks neither completed nor failed move on
            // immediately.
            Timer.Create(failedWait, false).onTimeUp += (Timer obj) => {
                taskViews[taskID].StopAnimation();
                obj.Remove();
                TaskAnimation(taskID + 1);
            };
        }
        else TaskAnimation(taskID + 1);
    }

    void ScoreFinalize()
    {
        // Without a task multiplier the score is already final, so it goes straight to the stars.
        if (PlayerStatistics.Find().tasksMulIndex == 0)
        {
            done = true;
            ShowStars();
            return;
        }
        currentMultiplyer.SetState(0);
        multiplier.SetState(PlayerStatistics.Find().tasksMulIndex);
        // After delayToShop the score counts linearly from lastScore to finalScore; the
        // existing-timer branch restarts a count that is still running.
        Timer.Create(delayToShop, false).onTimeUp += (Timer t) => {
            if (finalizeTimer == null)
            {
                if (scoreLoop && PlayerData.sound == 1)
                {
                    scoreLoop.Play();
                }
                finalizeTimer = Timer.Create(scoreTime, false);
                finalizeTimer.OnTick += (Timer a, float b) =>
                {
                    int _score = (int)Mathf.Lerp(PlayerData.lastScore, PlayerStatistics.Find().finalScore, finalizeTimer.rate);
                    score.text = _score.ToString();
                };
                finalizeTimer.onTimeUp += (Timer obj) =>
                {
                    obj.Remove();
                    // Nulled so the next finalisation creates a fresh timer.
                    finalizeTimer = null;
                    score.text = PlayerStatistics.Find().finalScore.ToString();
                    done = true;
                    if (scoreLoop && PlayerData.sound == 1)
                    {
                        scoreLoop.Stop();
                    }
                    ShowStars();
                    PlayerData.finalizedScore = PlayerStatistics.Find().finalScore;
                };
            }
            else
            {
                finalizeTimer.SetTime(scoreTime);
                finalizeTimer.isPaused = false;
            }
            t.Remove();
        };
    }

    void ShowStar(int index, int raiting)
    {
        // Lights stars 0 to raiting-1, one per starTime, then goes to ShopDelay. With raiting 2 it
        // lights star 0, waits, lights star 1, waits, then calls ShopDelay; with raiting 0 it goes
        // there at once.
        if (index > raiting - 1)
        {
            ShopDelay();
            return;
        }
        else
        {
            stars[index].SetState(1);
            Timer.Create(starTime, false).onTimeUp += (Timer obj) =>
            {
                obj.Remove();
                ShowStar(index + 1, raiting);
            };
        }
    }

    void ShowStars()
    {
        StarsInfo si = mission.starsInfo;
        // The rating comes from the mission's star thresholds applied to the final score.
        int raiting = si.GetRaiting(PlayerStatistics.Find().finalScore);
        ShowStar(0, raiting);
    }

    void ShopDelay()
    {
        // Statistics are sent when a collector exists. Then the shop page advances and, after
        // delayToButtons more, the buttons indicator switches to state 1.
        StatisticCollector sc = Finder.Find<StatisticCollector>();
        if (sc)
        {
            sc.SendStatistic();
        }
        Timer.Create(delayToShop, false).onTimeUp += (Timer obj) => {
            shopScroller.Next();
            Timer.Create(delayToButtons, false).onTimeUp += (Timer obj2) => {
                obj2.Remove();
                buttons.SetState(1);
            };
            obj.Remove();
        };
    }

    void FormView()
    {
    }
}
