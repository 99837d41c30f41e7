/*
 * Captures and restores a run checkpoint through context-menu commands: CaptureInfo copies the
 * hero's block, road, lane, distance and direction into serialized fields, along with the active
 * mission's block progress and identifier, count-task counters and the hero's initial state, and
 * SetCheckpoint applies them back to the hero and mission.
 */
using System.Linq;
using UnityEngine;

public class CheckPointInfo : MonoBehaviour 
{
	public int blockID;

	public string roadName;

	public float direction;

	public int line;

	public float progress;
	
	public int missionProgress;
	
	public string missionID;
	
	public HeroState state;

	/// <summary>
	/// Slot i mirrors task i of the mission's TaskManager when that task is a CountTask; other
	/// slots keep their previous values.
	/// </summary>
	public int[] counters = new int[3];

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	[ContextMenu("Capture")]
	public void CaptureInfo()
	{
		var hero = Hero.Find();

		blockID = WorldEditor.Find().GetWorldBlockAtPoint(hero.movement.block.position).indexInWorld;

		line = hero.movement.line;

		progress = hero.movement.distance;

		direction = hero.movement.direction;

		roadName = hero.movement.road.name;

		var missionManager = Finder.Find<MissionManager>();
		
		missionProgress = missionManager.activeMission.GetComponent<MissionProgress>().blocks;

		missionID = missionManager.activeMission.identifier;

		var tasks = missionManager.activeMission.GetComponentInChildren<TaskManager>();

		for (int i = 0; i < tasks.tasks.Length; i++) 
		{
			var count = tasks.tasks[i] as CountTask;

			if (count)
			{
				counters[i] = count.counter;
			}
		}

		state = Finder.Find<HeroStateController>().initialState;
	}	

	[ContextMenu("Set")]
	public void SetCheckpoint()
	{
		var hero = Hero.Find();

		var block = WorldEditor.Find().GetBlockWithWorldID(blockID);

		// Finds the saved road by name in the restored block; if no road matches, this yields the
		// default value.
		var road = block.roads.FirstOrDefault((e)=>e.name == roadName);

		hero.movement.direction = direction;

		hero.movementState.SetInitialBlock(block);

		SpeedCurve.Find().time = 0;

		Hero.Find().Reset();

		var missionManager = Finder.Find<MissionManager>();

		// Starts the saved mission only when none is active, so a mission that is already running
		// is kept as it is.
		if (!missionManager.activeMission)
			missionManager.StartMission(missionID);

		// The road is set after the resets, which turn its face jump off.
		hero.road = road;

		hero.movement.distance = progress;

		hero.movement.line = line;

		hero.movement.ForceLine(line);


		if (missionManager.activeMission)
		{
			var tasks = missionManager.activeMission.GetComponentInChildren<TaskManager>();

			for (int i = 0; i < tasks.tasks.Length; i++) 
			{
				var count = tasks.tasks[i] as CountTask;
				
				if (count)
				{
					count.counter = counters[i];
				}
			}
		}
		
		Finder.Find<HeroStateController>().SetStateAsInitial(state);
	}
}
