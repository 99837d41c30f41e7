using System;
using UnityEngine;

/// <summary>
/// A button of the mission grid: shows its mission's description and stars, locked until the
/// mission is available; a click hands the button on.
/// </summary>
public class MissionButton : MonoBehaviour
{
    public event Action<MissionButton> onClicked = (b) => { };

    public Mission mission;
    public UIButton button;
    public UIText label;
    public UIIndicator stars;
    public UIElement lockView;
    public bool available;

    public void SetMission(Mission mission, bool available)
    {
        this.mission = mission;
        this.available = available;
    }

    /// <summary>
    /// A button without a mission is hidden.
    /// </summary>
    public void UpdateMission()
    {
        button.show = mission;
        if (!mission)
        {
            return;
        }
        button.disable = !available;
        label.text = mission.description;
        stars.SetState(available ? mission.raiting : 0);
        lockView.show = !available;
    }

    void Start()
    {
        button.onClicked += (b) => onClicked(this);
    }
}
