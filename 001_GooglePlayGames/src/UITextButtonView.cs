/*
 * Button view that shows one state element (normal, pressed or disabled) at a time, plus a text
 * label. Press and Disable switch the state, while Show controls whether anything is drawn and
 * keeps the chosen state.
 */
using UnityEngine;

public class UITextButtonView : UIButtonView
{
    public enum State
    {
        Normal,
        Pressed,
        Disabled,
    }

    /// <summary>
    /// Matches the three State values; the states array is indexed by each value's integer.
    /// </summary>
    private const int STATES = 3;

    public UIText label;
    public UIElement[] states = new UIElement[STATES];
    public State state = State.Normal;

    private bool visible = false;

    public string text
    {
        get
        {
            // A null label reads as empty text, and writes to it are dropped.
            return label != null ? label.text : string.Empty;
        }
        set
        {
            if(label != null)
                label.text = value;
        }
    }

    public override void Show(bool value)
    {
        // Stored before SetState runs, because SetState shows an element only while visible is
        // true.
        visible = value;
        if(value)
            SetState(state);
        else
        {
            foreach (var eachState in states)
            {
                if(eachState != null)
                    eachState.show = false;   
            }
            label.show = false;
        }
    }

    public override void Press(bool value)
    {
        SetState(value ? State.Pressed : State.Normal);
    }

    public override void Disable(bool value)
    {
        SetState(value ? State.Disabled : State.Normal);
    }

    public void SetState(State value)
    {
        state = value;
        for(int i = 0; i < states.Length; ++i)
        {
            if(states[i] != null)
                states[i].show = visible && i == (int)state;
            
        }
        // The label is touched only while visible and is hidden in the Disabled state.
        if(visible)
            label.show = (state != State.Disabled);
    }
}
