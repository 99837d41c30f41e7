/*
 * Counts each "COIN_PICK" dispatch once, or twice while PlayerStatistics.coinMultiplier is 2.
 */
using UnityEngine;

public class CoinPickEvent : TaskEvent{

	// Use this for initialization
	void Start () {
		EventDispatcher.RegisterEvent("COIN_PICK",this,HandleCoinOnPick);
	}

	void HandleCoinOnPick (object sender)
	{
		OnEvent();

		if (PlayerStatistics.coinMultiplier == 2)
		{
			OnEvent();
		}
	}
}
