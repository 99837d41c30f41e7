using System;
using UnityEngine;

/// <summary>
/// On/off switch: a click on its button flips the state (shown by the indicator) and raises onClick.
/// </summary>
public class ButtonSwitcher : MonoBehaviour
{
    public event Action<ButtonSwitcher> onClick = (s) => { };

    public UIButton button;
    public UIIndicator indicator;
    [SerializeField] bool on;

    public bool state
    {
        get { return on; }
        set
        {
            on = value;
            if (indicator)
            {
                indicator.SetState(value ? 1 : 0);
            }
        }
    }

    void Start()
    {
        button.onClicked += (b) =>
        {
            state = !state;
            onClick(this);
        };
    }
}
