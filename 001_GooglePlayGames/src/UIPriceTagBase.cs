/*
 * Base price tag. Its defaults accept no item and do nothing, so subclasses must override them.
 */
using UnityEngine;

public class UIPriceTagBase : UILayer
{
	public virtual void Setup(ShopScreen showingScreen, ShopItemBase itemToShow)
	{

	}

	public virtual bool CanShow(ShopItemBase itemToShow)
	{
		return false;
	}

	public virtual void UpdateTag()
	{

	}
}
