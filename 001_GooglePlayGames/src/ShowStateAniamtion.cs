/*
 * Plays curve animations when a view is shown. With startAt set to Hide, it instead keeps a hiding
 * view forced visible until its animations finish.
 */
using UnityEngine;

public class ShowStateAniamtion : MonoBehaviour 
{
    public CurveAnimation[] animations;
	public StartAt startAt;
	public UIElement view;

	void Start () 
	{
		view.onShow += ViewOnOnShow;	
	}

    void ViewOnOnShow(UIElement uiElement)
    {
	    if (uiElement.show)
		{
			if (startAt == StartAt.Show)
			{
				foreach (var eachAnimation in animations)
				{
					eachAnimation.Play (false);
				}
			}
		}

		if (!uiElement.show && startAt == StartAt.Hide) 
		{
			uiElement.ForceShow (true);
			var total = 0.0f;
			foreach (var eachAnimation in animations)
			{
				// Keeps the longest animation time, so times of 0.5 and 1.2 give 1.2 and the view
				// is hidden only after every animation ends.
				total = total < eachAnimation.time ? eachAnimation.time : total;
				eachAnimation.Play (false);
			}

			Timer.Create (total, false).onTimeUp += (obj) => 
			{
				obj.Remove ();
				uiElement.ForceShow (false);
			};
		}
    }
}
