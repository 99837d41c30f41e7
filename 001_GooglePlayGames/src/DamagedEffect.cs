/*
 * Toggles the hero's damaged look by setting the layer of this object and all its children. They
 * go to layer 0 after a hit that leaves hp in [0.5, 1), and to layer 31 at Awake, on regen and on
 * death.
 */
using UnityEngine;

public class DamagedEffect : MonoBehaviour
{	
	private Transform[] childs;
	
	private void Awake()
	{
		childs = GetComponentsInChildren<Transform>();

		Hero hero = Hero.Find();
		hero.onHit += (a) =>
		{
			if (hero.hp < 1 && hero.hp >= 0.5f)
			{
				Show();
			}
		};
		hero.onRegen += (a) =>
		{
			Hide();
		};
		hero.onDie += (a,b) =>
		{
			Hide();
		};
		
		Hide();
	}
	
	private void Show()
	{
		for (int i = 0; i < childs.Length; i++)
		{
			childs[i].gameObject.layer = 0;
		}
	}
	
	private void Hide()
	{
		for (int i = 0; i < childs.Length; i++)
		{
			childs[i].gameObject.layer = 31;
		}
	}	
}
