/*
 * Owns a mission's tasks. It hides them until the mission starts, then resets and shows them on
 * start. It resets all of them whenever the hero dies. When the mission ends, it pays out
 * completed tasks and hides the tasks again.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour, IMissionListener 
{
	public Task[] tasks;

	public Mission mission;

	public bool localize;

	void OnEnable()
	{
		if (localize)
		{
			for (int i = 0; i < tasks.Length; i++)
			{
				tasks[i].LoadLocalization(mission);		
			}
		}
	}

	void Start () 
	{
		mission.AddListener(this);

		for (int i = 0; i < tasks.Length; i++) 
		{
			tasks[i].gameObject.SetActive(false);
		}

		Hero.Find().onDead+=(obj)=>
		{
			foreach (var item in tasks)
			{
				item.Reset();
			}
		};
	}

	public void OnMissionStart(Mission sender)
	{
		for (int i = 0; i < tasks.Length; i++) 
		{
			tasks[i].Reset();
			tasks[i].gameObject.SetActive(true);
		}
	}


	public void OnMisssionUpdate(Mission sender, float deltaTime)
	{

	}

	public void OnMissionEnded(Mission sender, bool success)
	{
		// Zeroed first so a failed mission leaves a multiplier of 0; on success, the count set
		// below is what Mission.EndMission multiplies the score by.
		PlayerStatistics.Find().tasksMultiplyer = 0;

		if (!success)
		{
			for (int i = 0; i < tasks.Length; i++) 
			tasks[i].Reset();
		}
		else
		{
			int completedCount = 0;

			for (int i = 0; i < tasks.Length; i++) 
			{
				// Records whether each task shown during a successful run was completed, under the
				// mission identifier and task index.
				if (tasks[i].gameObject.activeSelf)
				PlayerPrefs.SetInt(mission.identifier+"_Task"+i.ToString(),tasks[i].completed ? 1 : 0);

				// Each completed task pays bonusCoins into the run statistics and the player's
				// coin total, while each unfinished task is marked failed.
				if (tasks[i].completed)
				{
					completedCount++;
					PlayerStatistics.Find().coinsByTasks+=tasks[i].bonusCoins;

					WalletHelper.FormOperation("Deposite",tasks[i].bonusCoins,"Coins","Level completed",string.Empty,string.Empty,"Coins for completed task", "Success", string.Empty);

					PlayerData.coinsTotal+=tasks[i].bonusCoins;
				}
				else
				{
					tasks[i].failed = true;
				}
			}

			// Saves player data once, after all bonuses have been added.
			PlayerData.Save();

			PlayerStatistics.Find().tasksMultiplyer = completedCount;
		}

		for (int i = 0; i < tasks.Length; i++) 
		{
			tasks[i].gameObject.SetActive(false);
		}
	}

}
