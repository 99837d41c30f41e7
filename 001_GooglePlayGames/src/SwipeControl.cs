/*
 * Turns single-finger touches inside a rectangle centred on the element into swipe, hold,
 * hold-cancel and double-tap events. OnGUI takes the first touch once per frame, skips it if it
 * lies on the pause button or outside the rectangle, and passes it to ProcessTouch. ProcessTouch
 * reports a swipe as soon as a moving finger passes touchMaxDeltaPosition. A shorter release past
 * touchMinDeltaPosition also counts as a swipe. RecognizeSwipe then filters the directions through
 * the static move setting.
 */
using UnityEngine;
using System;

public class SwipeControl : UIElement, UIEventListener 
{
	public event Action onRightSwipe = () => {};
	public event Action onLeftSwipe = () => {};
	public event Action onUpSwipe = () => {};
	public event Action onDownSwipe = () => {};
	public event Action onDoubleTap = () => {};
	public event Action onHold = () => {};
	public event Action onHoldCancel = () => {};

	public Vector2 size;
	/// <summary>
	/// Static, so one setting limits the allowed swipe directions for every SwipeControl.
	/// </summary>
	public static MoveTypes move = MoveTypes.All;

	public float touchMaxDeltaPosition = 50f;
	public float touchMinDeltaPosition = 10f;

	public float doubleTapTime = 0.5f;
	public float touchFactor = 0.5f;

	public UIButton pauseBtn;

	private Rect bound
	{
		get {
			Vector3 screenpos = position;
			// Rectangle in the camera's world units, centred on the element's position.
			return new Rect(screenpos.x - size.x / 2f, screenpos.y - size.y / 2f, size.x, size.y);
		}
	}

	void OnDrawGizmos()
	{
		if(show) {
			Gizmos.color = Color.blue;
			Gizmos.DrawWireCube (position, new Vector3 (size.x, size.y, 0f));
		}
	}

	private bool isFocused = false;
	private Vector2 touchBeganPosition;
	private float doubleTapTimer;
	private int touches;
	private int touchFrame = -1;

	void Start()
	{
		doubleTapTimer = doubleTapTime;
	}

	public int order
	{
		get
		{
			return depth;
		}
	}

	public bool Contains(Ray ray)
	{
		return (this.show == true) && bound.Contains (ray.origin);
	}

	public bool SetEvent(UITouch touch)
	{
		return true;
	}

	void OnGUI () 
	{
		// OnGUI runs for several GUI events a frame; a touch is read once a frame.
		if (Input.touchCount > 0 && touchFrame != Time.frameCount)
		{	
			touchFrame = Time.frameCount;
			Touch touch = Input.touches[0];
			Ray ray = UIManager.current.camera.ScreenPointToRay(touch.position);
			Vector3 touchPosition = ray.origin;

			// A touch on the pause button is left for the button and never becomes a swipe.
			if(pauseBtn.Contains(ray)){
				return;
			}

			if(bound.Contains(touchPosition) && this.show == true)
			{
				using(UITouch uiTouch = new UITouch(ray, touch))
				{
					ProcessTouch(uiTouch);
				}
			}
		}
	}

	private void ProcessTouch(UITouch touch)
	{
		switch (touch.phase) 
		{
		case TouchPhase.Began:

			touchBeganPosition = touch.ray.origin;
			isFocused = true;
			break;
		case TouchPhase.Stationary:
			// Raised every frame while the finger stays still, not once per hold.
			onHold();
			break;
		case TouchPhase.Moved:

			// isFocused lets a moving finger report at most one swipe per touch.
			if(!isFocused) break;
			
			// The delta is start minus current, so it points opposite to the finger's movement.
			Vector2 delta = touchBeganPosition - (Vector2)touch.ray.origin;

			if(delta.magnitude > touchMaxDeltaPosition)
			{
				RecognizeSwipe(delta);
				isFocused = false;			
			}

			break;
		case TouchPhase.Ended:

			Vector2 releaseDelta = touchBeganPosition - (Vector2)touch.ray.origin;

			// If the release moved at least the maximum distance, holdCancel is raised instead of
			// a swipe or double tap.
			if(releaseDelta.magnitude < touchMaxDeltaPosition)
			{
			    if(releaseDelta.magnitude > touchMinDeltaPosition){
					RecognizeSwipe(touchBeganPosition - (Vector2)touch.ray.origin);
				}
				
				// A double tap is reported only while BoostBuff.enableBuff is set.
				if(touch.tapCount > 1 && BoostBuff.enableBuff)
					onDoubleTap();
			}
			else	
			{
				onHoldCancel();
			}

			break;
		case TouchPhase.Canceled:
			break;
		}
	}

	private void RecognizeSwipe(Vector2 vector)
	{		
		if(move == MoveTypes.None) return;

		float magn = vector.magnitude;

		// With touchFactor 0.5, a diagonal can trigger both axes. For example, the delta (-30,
		// -40) has magnitude 50, and both 30 and 40 are at least 25, so it fires right and up.
		if(Mathf.Abs(vector.x) >= (magn * touchFactor))
		{
			// A negative x means the finger moved right, because the delta is start minus current.
			if(vector.x < 0)
			{
				if(move == MoveTypes.All || move == MoveTypes.SwipeRight) if(onRightSwipe != null)	onRightSwipe();
			} else 
			if(onLeftSwipe != null)
			{
				if(move == MoveTypes.All || move == MoveTypes.SwipeLeft)	 onLeftSwipe();
			}
		}

		if(Mathf.Abs(vector.y) >= (magn * touchFactor))
		{
			if(vector.y < 0)
			{
				if(onUpSwipe != null) if(move == MoveTypes.All || move == MoveTypes.SwipeUp) onUpSwipe();
			}
			else if(onDownSwipe != null)
			{
				if(move == MoveTypes.All || move == MoveTypes.SwipeDown) onDownSwipe();
			}
		}
	}
	
	void Update() {
		if (doubleTapTimer < doubleTapTime) {
			doubleTapTimer += Time.deltaTime;
		} else {
			touches = 0;
		}
	}
}
