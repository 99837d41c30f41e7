/*
 * StarsInfo maps a score to 0 to 3 stars. Mission loads its highscore, first-time and done flags
 * from PlayerPrefs under keys built from identifier. On start it hooks the hero's block changes
 * and resets the hero. Leaving its block sequence ends the run as a failure, and on success it
 * scores the run, raises the highscore and saves. Other components attach to its start, update and
 * end events through AddListener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class StarsInfo
{
	public int oneStarScore = 100;
	public int twoStarScore = 200;
	public int threeStarScore = 300;

	/// <summary>
	/// Thresholds are inclusive lower bounds: with the defaults, 199 gives 1 star, 200 gives 2, and
	/// any score from 300 up gives 3.
	/// </summary>
	public int GetRaiting(int highscore)
	{
		if (highscore < oneStarScore)
		{
			return 0;
		}
		else if (highscore >= oneStarScore && highscore<twoStarScore)
		{
			return 1;
		}
		else if (highscore >= twoStarScore && highscore < threeStarScore)
		{
			return 2;
		}
		else
		{
			return 3;
		}
	}
}

public class Mission : MonoBehaviour
{
	public bool firstTime = true;

	/// <summary>
	/// -1 means no stored score; StartMisssion raises it to 0 before play.
	/// </summary>
	public int highscores = -1;

	public string identifier;

	public string description;

	public bool done;

	public bool gifted;

	public event Action<Mission> onStart = delegate {};

	public event Action<Mission, bool> onEnded = delegate {};

	public event Action<Mission, float> onUpdated = delegate {};

	public event Action<Mission> onDone = delegate { };


	public StartInfo startInfo;

	public WorldBlockScheme entryBlock;

	public WorldBlockScheme endBlock;

	public int raiting;

	public StarsInfo starsInfo;

	public bool wasCompleted{get;private set;}



	public MissionProgress progress;

	public PoolPrepare poolPrepare;

	public bool localize;

	private List<int> initializedBlocks = new List<int>();

	BlockIdDependendSequence sequence;

	void Awake()
	{
		progress = GetComponent<MissionProgress>();

		highscores = PlayerPrefs.GetInt(identifier + "_Highscores", -1);

		firstTime = PlayerPrefs.GetInt(identifier + "_FirstTime", 1) == 1;

		done = PlayerPrefs.GetInt(identifier + "_Done") != 0;

		UpdateRaiting();

		sequence = GetComponent<BlockIdDependendSequence>();

		if (localize)
		{
			LoadLocalization();
		}
	}

	void LoadLocalization()
	{
		description = LanguageManager.Instance.GetTextValue(string.Format("Missions.{0}.Description",identifier));
	}

	public void UpdateRaiting ()
	{
		raiting = starsInfo.GetRaiting(highscores);
	}

	public void StartMisssion()
	{
		Hero.Find().movementState.onBlockChange+=HandleMovementonBlockChange;

		if (highscores < 0)
		{
			highscores = 0;
		}

		// True only when highscores is 0 at this point, that is, when there was no stored score or
		// the stored score was 0.
		wasCompleted = highscores == 0;

		Hero.Find().onBorn+=OnHeroBorn;
		
		Hero.Find().Reset();
		
		onStart(this);
	
	}

	void OnHeroBorn (Hero obj)
	{
		// Unsubscribes itself, so only the first birth clears firstTime; Save persists the flag.
		Hero.Find().onBorn -= OnHeroBorn;
		firstTime = false;
	}

	void HandleMovementonBlockChange (MovementState transitioningMovement, Block fromBlock, Block toBlock)
	{
		var worldBlock = WorldEditor.Find().GetWorldBlockAtPoint(toBlock.position);

		var inSequence = sequence.blocks.Any((e)=>e.blockId == worldBlock.indexInWorld);

		// Moving onto any block that is neither in the sequence nor the entry block fails the
		// mission.
		if (!inSequence && worldBlock.indexInWorld != entryBlock.blockId)
		{
			EndMission(false);
		}
	}

	public void UpdateMission (float deltaTime)
	{
		onUpdated (this, deltaTime);
	}

	public void EndMission(bool success)
	{
		Hero.Find().movementState.onBlockChange-=HandleMovementonBlockChange;

		// onEnded fires first, so TaskManager's handler has already set tasksMultiplyer to the
		// completed-task count before the score below is multiplied by it.
		onEnded (this, success);

		if (success && !done)
		{
			done = true;
		}

		if (success)
		{
			var stats = Finder.Find<PlayerStatistics>();

			var total = stats.distanceInRun + stats.scoreByCoins;

			PlayerData.lastScore = (int)total;

			// For example, distance 500 plus coin score 100 with two completed tasks gives
			// lastScore 600 and finalScore 1200; with no completed tasks the final score is 0.
			total *= stats.tasksMultiplyer;

			stats.finalScore = (int)total;

			// Keeps the better score, comparing the float total before truncating it.
			highscores = total>highscores?(int)total:highscores;

			raiting = starsInfo.GetRaiting(highscores);

			Save ();

			if (success)
			{
				onDone(this);
			}
		}
	}

	public void Save()
	{
		PlayerPrefs.SetInt(identifier + "_Highscores", highscores);
		PlayerPrefs.SetInt(identifier + "_FirstTime", firstTime ? 1 : 0);
		PlayerPrefs.SetInt(identifier + "_Done", done ? 1 : 0);
	}

	public void AddListener (IMissionListener listener)
	{
		onStart += listener.OnMissionStart;
		onUpdated += listener.OnMisssionUpdate;
		onEnded += listener.OnMissionEnded;
	}

	public void RemoveListener (IMissionListener listener)
	{
		onStart -= listener.OnMissionStart;
		onUpdated -= listener.OnMisssionUpdate;
		onEnded -= listener.OnMissionEnded;
	}

	public void PreparePool()
	{
		if (poolPrepare)
			poolPrepare.PreparePool();
	}

	[ContextMenu("SpawnRoad")]
	public void SpawnRoad()
	{
		HeroBasedCulling.HideAll();

		initializedBlocks.Clear();
		
		var slots = GetComponent<BlockIdDependendSequence>();
		
		var list = new List<int>();
		
		foreach (var slot in slots.blocks)
		{
			list.Add(slot.blockId);
			
			// Each sequence block and its neighbours are recorded once; list keeps the sequence
			// order, and initializedBlocks holds the deduplicated set passed to culling.
			var worldBlock = WorldEditor.Find().blocks[slot.blockId];
			
			var neightbours = WorldEditor.Find().GetNeighboursToBlockAtPoint(worldBlock.position);
			
			if (!initializedBlocks.Contains(worldBlock.indexInWorld))
			{
				initializedBlocks.Add(worldBlock.indexInWorld);
			}
			
			foreach (var neightbour in neightbours) 
			{
				if (!initializedBlocks.Contains(neightbour.indexInWorld))
				{
					initializedBlocks.Add(neightbour.indexInWorld);
				}
			}
		}
		
		HeroBasedCulling.BuildMap(list,initializedBlocks);
		
		var block = WorldEditor.Find().GetWorldBlockAtPoint(Hero.Find().position);
		
		HeroBasedCulling.ShowBlock(block.indexInWorld);
		
		System.GC.Collect();
	}
	
	[ContextMenu("ClearRoad")]
	public void ClearRoad()
	{
		HeroBasedCulling.HideAll();
	}
}
