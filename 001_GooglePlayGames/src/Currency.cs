/*
 * Base currency. CanSpend reads the available flag, and Spend reports that check to onSpend and
 * runs the callback only when spending is allowed. The other members do nothing or return zero.
 */
using UnityEngine;
using System;

public class Currency : MonoBehaviour {

	public Action<bool> onSpend = (a) => {};
	public bool available;

	public virtual bool CanSpend()
	{
		return available;
	}
	
	public virtual void Spend(Action callback)
	{
		onSpend(CanSpend());

		if(CanSpend() && callback != null)
			callback();
	}

	public virtual void Add()
	{

	}

	public virtual float GetAmount()
	{
		return 0;
	}

	public virtual void SetAmount(int amount)
	{
		
	}

	public virtual int GetDifference()
	{
		return 0;
	}
}
