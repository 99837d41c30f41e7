/*
 * Moves balls through three successive quadratic Bézier hops across the road: max, mid and min,
 * each with its own control height, duration and color. Each hop is one roadWidth further to this
 * transform's left. OnEnable builds the curves and starts a spawn timer whose time-up launches a
 * ball. Each tick of a ball's own timer places it by the timer's rate, and the ball is cleaned up
 * when that timer ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class StackingPot : MonoBehaviour 
{
	public float roadWidth = 1.25f;

	public float maxHeight = 1.0f;
	public float maxTime = 1.0f;

	public float midHeight = 0.5f;
	public float midTime = 0.5f;

	public float minHeight = 0.1f;
	public float minTime = 0.1f;

	public float spawnInterval = 4;
	public StackingBall ballPrefab;

	public Color maxColor = Color.red;
	public Color midColor = Color.green;
	public Color minColor = Color.blue;

	private QuadBez maxCurve;
	private QuadBez midCurve;
	private QuadBez minCurve;
	private List<StackingBall> balls = new List<StackingBall>();
	private Timer spawnTimer;
	private bool isRemoved;

	private float GetJumpTime()
	{
		return minTime + midTime + maxTime;
	}

	private Color GetColor(float time)
	{
		time *= GetJumpTime();

		if(time >= maxTime + midTime)
		{
			time -= maxTime + midTime;
			return minColor;
		}
		else if(time >= maxTime)
		{
			time -= maxTime;
			return midColor;
		}

		return maxColor;
	}

	/// <summary>
	/// time is the 0..1 rate of the whole jump, and scaled to seconds it selects the hop and its
	/// local parameter. Example with defaults 1, 0.5 and 0.1 (total 1.6): rate 0.75 gives 1.2 s,
	/// which lands in the mid hop at (1.2 - 1) / 0.5 = 0.4.
	/// </summary>
	private Vector3 GetPoint(float time)
	{
		time *= GetJumpTime();

		if(time >= maxTime + midTime)
		{
			time -= maxTime + midTime;
			return minCurve.Interp(time / minTime);
		}
		else if(time >= maxTime)
		{
			time -= maxTime;
			return midCurve.Interp(time / midTime);
		}

		return maxCurve.Interp(time / maxTime);
	}

	private void SpawnBall()
	{
		StackingBall ball = ballPrefab.Instantiate(maxCurve.Interp(0), Quaternion.identity);
		Timer moveTimer = Timer.Create(GetJumpTime(), false);

		ball.gameObject.SetActive(true);

		// Shared by the tick and time-up paths: removes the timer and destroys the ball with its
		// trail.
		System.Action<Timer> cleanupDelegate = (Timer timer) =>
		{
			timer.Remove();
			balls.Remove(ball);
			ball.Remove();
		};

		// isRemoved, set by OnDisable, makes the tick run the cleanup for a ball whose pot was
		// disabled.
		moveTimer.OnTick += (Timer timer, float delta) =>
		{
			if(isRemoved)
			{
				cleanupDelegate(timer);
			}

			ball.position = GetPoint(timer.rate);
			ball.renderer.material.color = GetColor(timer.rate);
		};

		moveTimer.onTimeUp += (Timer afterRemove) =>
		{
			cleanupDelegate(moveTimer);
		};
	}

	private void OnEnable()
	{
		isRemoved = false;
		maxCurve = ComposeCurve(0.0f, maxHeight);
		midCurve = ComposeCurve(roadWidth, midHeight);
		minCurve = ComposeCurve(2 * roadWidth, minHeight);
		
		spawnTimer = Timer.Create(spawnInterval, false);
		spawnTimer.onTimeUp += (Timer self) => 
		{ 
			SpawnBall();
		};
	}

	private void OnDisable()
	{
		isRemoved = true;
		for(int i = 0; i < balls.Count; ++i)
		{
			balls[i].Remove();
		}
		balls.Clear();

		spawnTimer.Remove();
	}

	/// <summary>
	/// Keeps the curves in step with inspector and transform edits in the editor.
	/// </summary>
	private void OnDrawGizmos()
	{
		maxCurve = ComposeCurve(0.0f, maxHeight);
		midCurve = ComposeCurve(roadWidth, midHeight);
		minCurve = ComposeCurve(2 * roadWidth, minHeight);
	}

	/// <summary>
	/// Builds one hop centred shiftAlongRoad to this transform's left, spanning half a roadWidth
	/// each side with the control point height above the centre. Example: roadWidth 1.25 and shift
	/// 1.25 run from 0.625 to 1.875 left of the pot.
	/// </summary>
	private QuadBez ComposeCurve(float shiftAlongRoad, float height)
	{
		Vector3 leftDirection = transform.rotation * Vector3.left;

		Vector3 position = transform.position + leftDirection * shiftAlongRoad;

		float halfWidth = roadWidth * 0.5f;

		return new QuadBez(position + leftDirection * -halfWidth, 
									transform.rotation * Vector3.up * height + position, 
									position + leftDirection * halfWidth);
	}
}
