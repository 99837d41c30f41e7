/*
 * Base task that holds completion and failure flags, description text, bonus coins, requirements
 * and an optional reset condition. DoEvent raises onEvent, and StatusChanged lets subclasses raise
 * onStatusChanged. On every physics step where resetCondition holds, the task resets.
 */
using System;
using UnityEngine;

public class Task : MonoBehaviour 
{
	public event Action<Task> onEvent = delegate { };

	public event Action<Task> onStatusChanged = delegate { };

	public bool completed;

	public bool failed;

	public string description = string.Empty;

	public string initialDescription;

	protected string descriptionReserve = string.Empty;
    
	public string identifier;

	public float taskProgress{get;set;}

	public int bonusCoins;

	public TaskCondition resetCondition;

	public TaskRequirement[] requirements;



	public void LoadLocalization(Mission mission)
	{
		initialDescription = LanguageManager.Instance.GetTextValue(string.Format("Missions.{0}.{1}.InitialDescription",identifier,gameObject.name));

		// The localized description also becomes descriptionReserve, the template that subclasses
		// fill in.
		description = descriptionReserve = LanguageManager.Instance.GetTextValue(string.Format("Missions.{0}.{1}.Description", identifier, gameObject.name)); 
	}

	/// <summary>
	/// Every requirement must hold; an empty array counts as satisfied.
	/// </summary>
	public bool IsRequireSatisfy()
	{
		var result = true;
			
		foreach (var requirement in requirements)
		{
			result &= requirement.IsSatisfied();
		}

		return result;

	}

	public virtual void Reset()
	{
		completed = false;
	}

	public virtual void DoEvent()
	{
		onEvent(this);
	}

	void FixedUpdate()
	{
		if (resetCondition && resetCondition.IsSaisfied())
		{
			Reset();
		}
	}

	protected void StatusChanged()
	{
		onStatusChanged(this);
	}

	public string GetRequirement()
	{
		foreach (var req in requirements)
		{
			if (!req.IsSatisfied())
			return req.text;
		}

		// Returned when every requirement is satisfied.
		return "NAN";
	}

	public virtual string GetProgress()
	{
		return string.Empty;
	}
}
