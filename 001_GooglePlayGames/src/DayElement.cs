/*
 * Passes one of the state constants to a UIIndicator to draw a day cell; a context-menu action
 * fills indicator from its children.
 */
using UnityEngine;

public class DayElement : MonoBehaviour {

    public const int UNRECIEVED = 0;
    public const int RECIEVED = 1;
    public const int RECIEVING = 2;
    public UIIndicator indicator;

    public void Set(int state)
    {
        indicator.SetState(state);
    }


    [ContextMenu("Get indicator")]
    void GetIndicator()
    {
        indicator = GetComponentInChildren<UIIndicator>();
    }
}
