/*
 * A pickup item that runs the base pickup handling and then applies its assigned buff to the hero.
 */
using UnityEngine;

public class BuffProxy : Item 
{
	public Buff buffToApply;

	public override void OnHeroPicked(Hero hero)
	{ 
		base.OnHeroPicked(hero);
		buffToApply.Apply(hero);
	}
}
