/*
 * On each physics step, hands every registered coin and the hero's view position to a
 * CoinPhysicSolver and picks the coins it accepts. Coins fill the static list themselves as they
 * are enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinPhysics : MonoBehaviour
{
	private CoinPhysicSolver solver;
	private Hero hero;
	/// <summary>
	/// The list is static and shared, so coins can register before any CoinPhysics has started.
	/// </summary>
	private static List<CoinsSolver> coins = new List<CoinsSolver>();


	void Start()
	{
		solver = new CoinPhysicSolver();
		solver.RegisterEvents();
		hero = Hero.Find();
	}


	void FixedUpdate()
	{
		var pos = hero.view.position;
		for (int i = 0; i < coins.Count; i++)
		{
			if (solver.SolveCoin(coins[i], pos))
			{
				coins[i].Pick();
			}
		}
	}


	public static void RegisterCoin(CoinsSolver coin)
	{
		coins.Add(coin);
	}

	public static void UnregisterCoin(CoinsSolver coin)
	{
		coins.Remove(coin);
	}

}
