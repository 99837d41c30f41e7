using UnityEngine;
/// <summary>
/// This script enable and disable the collider from dependency it's owner display state
/// </summary>
public class TouchBlock : MonoBehaviour {

	// Use this for initialization
    UIElement element;
	void Start ()
	{
	    element = GetComponent<UIElement>();
	    element.onShow += ElementOnOnShow;
	}

    private void ElementOnOnShow(UIElement uiElement)
    {
        // The collider follows the element's visibility so that hidden elements block no touches.
        collider.enabled = uiElement.show;
    }
}
