/*
 * Spawns a row of quantity bonus objects along the road between distances from and to. Each bonus
 * is lifted on a sine arc near jump points and shifted sideways after lane transitions. Spawn
 * sorts jumpPoints, resets progress and runs SpawnBonuses, which asks GetSpawnLocation for one
 * location per slot. Each call advances currentProgress by 1/quantity whether or not the slot lies
 * in a SpawnInterval, and slots outside every interval are skipped. Spawned objects are kept in
 * bonuses so RemoveObject can return them. The editor gizmos replay the same placement rules.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadCurveBonusSpawnerDelegate : ObjectSpawnerDelegate
{
    public const float MIN_HEIGHT = 0.2f;
    private const float BONUS_DEGREE = 20f;
    public const float DISTANCE = 1f;
	public float to = 1f;
	public float from = 0f;
    public float offset = 0f;
	public int quantity = 10;
	public float jumpMultiplier = 1f;
	public List<float> jumpPoints = new List<float>();
	public List<LineTransitionPoint> lineTransitions = new List<LineTransitionPoint>();
	public List<SpawnInterval> spawnIntervals = new List<SpawnInterval>();
	private List<SchemeObject> bonuses = new List<SchemeObject>();
	private CurveJump curveJump;
    private float currentProgress;
	public Color color = new Color(255, 179, 0, 255);

	private float lineOffset;
	private float prevLineOffset;

	[SerializeField]
	public SchemeObject bonusPrefab;

	/// <summary>
	/// position is a fraction of the road length, and lineShift is the lateral offset applied to
	/// bonuses past it.
	/// </summary>
	[System.Serializable]
	public class LineTransitionPoint
	{
		public float position;
		public int lineShift;
	}

    /// <summary>
    /// spawnFrom and spawnTo are fractions of road length, inclusive at both ends. height sets the
    /// bonus height inside the range.
    /// </summary>
    [System.Serializable]
	public class SpawnInterval
    {
        public float spawnFrom;
        public float spawnTo;
        public float height = 1f;

		public bool Contains(float val)
        {
            return val >= spawnFrom && val <= spawnTo;
        }
    }

    /// <summary>
    /// The default value has valid false, which GetSpawnLocation returns for skipped slots. Both
    /// constructors mark the location valid.
    /// </summary>
    public struct LocationData
    {
        public bool valid;
        public Vector3 position;
        public Quaternion rotation;

        public LocationData(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
            valid = true;
        }

        public LocationData(Transform transform)
        {
            this.position = transform.position;
            this.rotation = transform.rotation;
            valid = true;
        }
    }

    private void Awake()
    {
        var heroJumpState = Finder.Find<HeroJumpState>();
        if (heroJumpState)
        {
            this.curveJump = heroJumpState.movement as CurveJump;
        }
    }

	/// <summary>
	/// Finds the first jump point, in list order, whose window of speed*time*0.5 on each side
	/// contains distance. It returns the sine of the position across that window: 0 at the edges, 1
	/// over the point, and 0 outside every window. Speeds below 8 are raised to 8. Example: speed 8
	/// and time 1 give a window of 4, so a point at distance 20 covers 16..24, and distance 18
	/// yields sin(2/8·π) ≈ 0.71.
	/// </summary>
	private float GetSinAtDistance(float distance, float speed, float time)
	{
		if (speed < 8f)
			speed = 8f;
		
		float window = speed * time * 0.5f;
		float length = to - from;
		foreach (var point in jumpPoints)
		{
			float plocation = from + point * length;
			if(plocation + window >= distance && plocation - window <= distance)
			{
				distance -= plocation - window;
				return Mathf.Sin(distance / (window * 2) * Mathf.PI);
			}
		}
		return 0f;
	}


	public override void Spawn()
	{
		// Sorting makes GetSinAtDistance's first match the earliest point along the segment when
		// windows overlap.
		jumpPoints.Sort();
		currentProgress = 0;
		if (road)
		{
			SpawnBonuses();
		}
	}

    public override void RemoveObject()
    {
        RemoveBonuses();
    }

	private void SpawnBonuses()
	{
		var quantity = this.quantity;

		bonuses = new List<SchemeObject>();

		// Every iteration consumes one slot, so at most quantity bonuses appear. A null
		// bonusPrefab stops at the first valid slot. Each bonus is turned a further BONUS_DEGREE
		// around local up per slot index; for example, slot 3 gets 60 degrees on top of rotation.
		for (int i = 0; i < quantity; ++i)
		{
			var loc = GetSpawnLocation();
			if (loc.valid)
			{
				if (bonusPrefab != null)
				{
				    var obj = bonusPrefab.Instantiate(loc.position, rotation * Quaternion.Euler(Vector3.up * BONUS_DEGREE * i), this);
					bonuses.Add(obj);
				}
				else
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns each spawned bonus to its pool through SchemeObject.Remove, then empties the list.
	/// </summary>
	private void RemoveBonuses()
	{
		var list = bonuses;
		while (list.Count > 0)
		{
			list[0].Remove();
			list.RemoveAt(0);
		}
		list.Clear();
	}

	/// <summary>
	/// Turns the current slot into a road distance and normalizes it by road length to look up the
	/// interval height and lane shift. It then scales back to a distance to sample the road.
	/// Example: from 10, to 30 and progress 0.3 give 16; on a road of length 100 that is 0.16.
	/// </summary>
	private LocationData GetSpawnLocation()
	{
		float roadPathLength = from + currentProgress * (to - from);
		roadPathLength /= road.GetLength();

        bool found = false;
        float currentHeight = MIN_HEIGHT;
        for (int n = 0; n < spawnIntervals.Count; ++n)
        {
            if (spawnIntervals[n].Contains(roadPathLength))
            {
                currentHeight = spawnIntervals[n].height <= MIN_HEIGHT 
                    ? MIN_HEIGHT 
                    : spawnIntervals[n].height;
                found = true;
			    break;
            }
        }
        if (!found)
        {
            // The skipped slot still advances progress, and the default LocationData is invalid.
            currentProgress += 1f / quantity; //Just move to the next.
            return new LocationData();
        }
        
		// The last transition passed, in list order, sets the lane shift. Within one road unit
		// past a transition, the offset is halfway between the previous offset and the new shift;
		// for example, previous 0 and shift 2 give 1.
		lineOffset = 0f;
		for (int i = 0; i < lineTransitions.Count; ++i)
		{
		   if(roadPathLength > lineTransitions[i].position)
		   {
				if(Mathf.Abs(lineTransitions[i].position - roadPathLength) > 1f / road.GetLength())
				{
					lineOffset = lineTransitions[i].lineShift;
				}
				else
				{
					prevLineOffset = lineOffset;
					lineOffset = lineTransitions[i].lineShift + (prevLineOffset - lineTransitions[i].lineShift) * 0.5f;
				} 
		   }
		}		

		float hero_speed = 8f;
		float hero_jump_multiplier = 1f;
		hero_speed = Finder.Find<MovementState>() ? Finder.Find<MovementState>().speed : 8f;
		// The arc height is CurveJump.jumpHeight, or 1.5 when there is none, times jumpMultiplier.
		// Speed falls back to 8 without a MovementState.
		hero_jump_multiplier = (curveJump ? curveJump.jumpHeight : 1.5f) * jumpMultiplier;

		roadPathLength *= road.GetLength();

		Vector3 groundPosition = road.GetPointByDistance(roadPathLength, offset + DISTANCE + lineOffset);
		Quaternion roadRotation = road.GetRotationByDistance(roadPathLength, 0);

		var roadUp = up;

		// The sine lift uses a one-second window at the current speed. Subtracting 1 makes height
		// 1 the baseline, so the 0.2 floor sits 0.8 lower along up.
		Vector3 bonusPosition = groundPosition + roadUp * GetSinAtDistance(roadPathLength, hero_speed, 1f) * hero_jump_multiplier;
		var location = new LocationData(bonusPosition + roadUp * (currentHeight - 1), roadRotation);
		currentProgress += 1f / quantity;
		return location;
	}

	/// <summary>
	/// Editor replay of the placement, which moves this transform to the segment start. It draws a
	/// sphere for each slot inside an interval using fixed speed 8, no jump multiplier and an extra
	/// 0.5 up. It also draws a magenta sphere at each jump point, applying lane shifts without the
	/// halfway blending.
	/// </summary>
	private void DrawGizmos(Color color)
	{
		if (road)
		{
			transform.position = road.GetPointByDistance(from, offset + DISTANCE);

			for (float progress = 0; progress < 1; progress += 1f / quantity)
			{
				float distance = from + progress * (to - from);

				lineOffset = 0f;

				bool found = false;
				float currentHeight = MIN_HEIGHT;
				for (int n = 0; n < spawnIntervals.Count; ++n)
				{
					if (spawnIntervals[n].Contains(distance / road.GetLength()))
					{
						found = true;
						currentHeight = spawnIntervals[n].height <= MIN_HEIGHT 
							? MIN_HEIGHT 
							: spawnIntervals[n].height;
						break;
					}
				}
				if (!found)
				{
					continue;
				}
				
				for (int i = 0; i < lineTransitions.Count; ++i)
				{
				   if(distance / road.GetLength() > lineTransitions[i].position)
				   {
						if(Mathf.Abs(lineTransitions[i].position - distance / road.GetLength()) > 1f / road.GetLength())
						{
							lineOffset = lineTransitions[i].lineShift;
						}
						else
						{						
							prevLineOffset = lineOffset;
							lineOffset = lineTransitions[i].lineShift + (prevLineOffset - lineTransitions[i].lineShift) * 0.5f;
						} 
				   }
				}

				Vector3 roadPosition = road.GetPointByDistance(distance, offset + DISTANCE + lineOffset);
	
				Quaternion roadRotation = road.GetRotationByDistance(distance, 0);
				Vector3 roadUp = roadRotation * Vector3.up;

				Vector3 bonusPosition = roadPosition + roadUp * GetSinAtDistance(distance, 8f, 1f);
				Gizmos.color = color;
				Gizmos.DrawSphere(bonusPosition + roadUp * (currentHeight - 1) + roadUp * 0.5f, .1f);
			}

			for (int n = 0; n < jumpPoints.Count; ++n)
			{
				var jumpPoint = jumpPoints[n];
				float distance = from + jumpPoint * (to - from);
				distance /= road.GetLength();
				lineOffset = 0f;
				for (int i = 0; i < lineTransitions.Count; ++i)
				{
				   if(distance > lineTransitions[i].position)
				   {
						if(Mathf.Abs(lineTransitions[i].position - distance) > 1f / road.GetLength())
							lineOffset = lineTransitions[i].lineShift;
				   }
				}				
				var point = road.GetPointByDistance(distance * road.GetLength(), offset + DISTANCE + lineOffset);
				Gizmos.color = Color.magenta;
                Gizmos.DrawSphere(point + up * 0.1f, 0.1f);
			}
		}
	}

	void OnDrawGizmos()
	{
		if (isShownInEditor)
		{
			DrawGizmos(Color.yellow);
		}
	}
}
