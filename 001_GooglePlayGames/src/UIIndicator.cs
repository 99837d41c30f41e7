/// <summary>
/// Multi-state image: only states[state] is shown.
/// </summary>
public class UIIndicator : UIElement
{
    public UIElement[] states = new UIElement[0];
    public int state;

    public void SetState(int state)
    {
        this.state = state;
        // Reapplies the current show state, so only the new state's element stays visible; an
        // index out of range hides them all.
        ShowChildren(show);
    }

    protected override void ShowChildren(bool value)
    {
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i])
            {
                states[i].show = value && i == state;
            }
        }
    }
}
