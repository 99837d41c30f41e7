/*
 * Turns the in-game HUD's pause, boost and multiplier buttons into events. It opens the
 * PauseScreen state on a pause click, when the app is paused, or on the back button, each only
 * while the hero is alive. ViewDidAppear switches on a run's gameplay state and, half a second
 * later, vertex-lit rendering. ViewDidDisappear switches these off and restores forward rendering.
 */
using UnityEngine;

public class HUD : UIController
{
    public UIButton boostButton;
    public UIButton pauseButton;
    public UIButton fiveMulButton;
    public TaskStatePanelController taskPanelController;
    /// <summary>
    /// Null when the root controller is not a UIStatesController.
    /// </summary>
    private UIStatesController stateController { get { return rootControler as UIStatesController; }}
    public static HUD Find()
    {
        return Finder.Find<HUD>();
    }

    /// <summary>
    /// Empty delegates let these events be raised with no subscribers without throwing.
    /// </summary>
    public event System.Action<HUD> onPauseClicked = delegate {};
    public event System.Action<HUD> onBoostClicked = delegate {};
    public event System.Action<HUD> onMultiplierClicked = delegate {};
    public event System.Action<HUD> onShow = delegate {};

    void Start()
    {
        pauseButton.onClicked += delegate(UIButton a) {
            HeroStateController heroStateController = Finder.Find<HeroStateController>();
            // Clicks in the death state are dropped. Otherwise the event fires even for a dead
            // hero, but the pause screen opens only for a living one.
            if (heroStateController.GetActiveState() is HeroDeathState)
            {
                return;
            }
            onPauseClicked(this);
            if (Hero.Find().alive)
            {
                stateController.Show("PauseScreen",false);
            }
        };
        boostButton.onClicked += a => onBoostClicked(this);
        fiveMulButton.onClicked += a => onMultiplierClicked(this);

    }

    void OnApplicationPause(bool pauseStatus)
    {    
        if (pauseStatus)
        {
            // Only pauses when the app goes to the background while the HUD view is showing.
            if(view.show && Hero.Find().alive)
            {
                stateController.Show("PauseScreen",false);
            }           
        }   
    } 

    public void SetMultiplierButtonVisible(bool isVisible)
    {
        fiveMulButton.show =  isVisible;
    }

    public void SetBoostButtonVisible(bool isVisible)
    {
        boostButton.show = isVisible;
    }

    public void Show()
    {        
        this.stateController.Show("HUD",false);
    }

    public override void ViewDidAppear()
    {
        MusicHelper.Find().AmbientState(1);
        BonusBarController.Find().gameObject.SetActive(true);
        SpeedCurve.growScale = 1f;
        Hero.Find().Born();
        onShow(this);
        Movement.canMove = true;
        HeroIdleState.isActive = true;
        // One-shot: the timer removes itself after switching the camera.
        Timer.Create(0.5f, false).onTimeUp += obj => {
            obj.Remove();
            UIManager.current.camera.renderingPath = RenderingPath.VertexLit;
        };
    }

    public override void ViewDidDisappear()
    {
        MusicHelper.Find().AmbientState(0);
        BonusBarController.Find().gameObject.SetActive(false);
        SpeedCurve.growScale = 0f;
        base.ViewDidDisappear();
        HeroIdleState.isActive = false;
        UIManager.current.camera.renderingPath = RenderingPath.Forward;
    }

    void Update()
    {
        if (UIStatesController.IsBackButton(view) && Hero.Find().alive)
        {
            this.stateController.Show("PauseScreen",false);
        }
    }
}
