/*
 * Handles touches on a vertical scroll bar: a touch over 32 units from scrollElement jumps the
 * list once, and a nearer one drags it until release.
 */
using UnityEngine;

public class UIScrollBar : UILayer, UIEventListener 
{
	public Transform barPoint;
	public float yMax;
	public float yMin;
	public float xMax;
	public float xMin;
	public float deltaFactor = 5f;
	public UIView scrollElement;
	public UITouchScroller scroler;
	private Vector2 last;
	private bool isMoving;
	private Vector2 delta = Vector2.zero;

	public void SetState(float x, float y) 
	{
		// Maps x and y from 0 to 1 onto the bar's range; an axis whose min is not below its max
		// stays at 0.
		barPoint.localPosition = new Vector3(xMin < xMax ? Mathf.Lerp(xMin, xMax, x) : 0f, yMin < yMax ? Mathf.Lerp(yMin, yMax, y) : 0f, 0f);
	}

	public override bool SetEvent(UITouch touch) 
	{
		switch (touch.phase) 
		{
		case TouchPhase.Began: 
			{
				last = scrollElement.position;

				if (Vector2.Distance(last, touch.ray.origin) > 32f) 
				{
					delta = (scrollElement.position - touch.ray.origin);

					// Horizontal motion is dropped, so the list scrolls only vertically.
					delta.x = 0;

					scroler.MoveList(delta * deltaFactor);
				}
				else 
				{
					isMoving = true;
				}
				break;
			}
		case TouchPhase.Moved: 
			{
				if (isMoving) 
				{
					delta = last - (Vector2)touch.ray.origin;

					delta.x = 0;

					scroler.MoveList(delta * deltaFactor);

					last = touch.ray.origin;
				}
				break;
			}
		case TouchPhase.Ended:
			{
				isMoving = false;
				break;
			}
		}

		return base.SetEvent(touch);
	}
}
