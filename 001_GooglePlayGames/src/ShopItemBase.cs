/*
 * Base shop item. It holds the paying Currency, display data and a buff, localizes its name and
 * description on enable, and reports affordability.
 */
using UnityEngine;
using System;

public class ShopItemBase : MonoBehaviour {

	public Currency money;
	public int id;
	public Texture2D icon;
	public Buff itemToUse;	
	public SoundClipWrap purchaseSound;

	public string itemName = string.Empty;
	public string longDescription = string.Empty;

	public bool localize = true;
	private string localizationKey;

	[ContextMenu("GenerateID")]
	protected void GenerateID()
	{
		id = name.GetHashCode();
	}

	public virtual void Purchase (Action callback = null)
	{
	}

	protected virtual void OnEnable()
	{
		ApplyLocalization();
	}

	public int CanPurchase()
	{
		if(money.CanSpend())
		{
			return 0;
		}
		else
		{
			// Returns 0 when affordable, otherwise the shortfall as a positive number; a price of
			// 300 with 120 coins gives 180.
			return Mathf.Abs(money.GetDifference());
		}
	}

	protected void ApplyLocalization()
	{
		if(localize)
		{
			// The key is formed from the name given in the scene, before it is localized.
			if(localizationKey == null)
				localizationKey = "Shop." + itemName.Replace(" ", string.Empty);
			// itemName is replaced below, so later OnEnable calls reuse this key; "Magnet Boost"
			// gives Shop.MagnetBoost.Name.
			string _key = localizationKey;
			string _nameKey = _key + ".Name";
			string _descKey = _key + ".Description";
			itemName = LanguageManager.Instance.GetTextValue(_nameKey);
			longDescription = LanguageManager.Instance.GetTextValue(_descKey);
		}
	}

	[ContextMenu("Form keys")]
	public void FormKeys()
	{
		// Built from the current itemName, so it matches the cached key only before localization
		// replaces the name.
		string key = "Shop." + itemName.Replace(" ", string.Empty);
		string keyN = key + ".Name";
		string keyD = key + ".Description";
		Debug.Log(keyN + "||" + keyD);
	}
}
