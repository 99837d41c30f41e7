/*
 * Builds a scrolling shop list from the inspector categories. GenerateTab adds a label per named
 * category and a ShopItemButton per item, stacking them downward from y 0, and sizes the
 * scroller's range from the total height. SetButtonData picks a typed overload by item kind to
 * fill the button and attach a purchase handler. OnShow repeats that fill for every child button,
 * without reloading icons.
 */
using UnityEngine;
using System;

public class ShopTab : MonoBehaviour {
	[Serializable]
	public class ShopCategory{
		public ShopItemBase[] items;
		public string name = "Category";
	}

	public UIElement	tabRoot;
	public int currentY;
	public int categorySpace = 50;
	public int itemSpace = 200;
	public ShopCategory []categories;

	public UIText cateforyLabelPrefab;
	public ShopItemButton buttonPrefab;
	
	public UITouchScroller scroller;

	/// <summary>
	/// Carries the icon flag from the generic SetButtonData to the typed overloads, which have no
	/// such parameter.
	/// </summary>
	private bool updateIcon = true;
	[ContextMenu("Generate")]
	void GenerateTab(){
		currentY = 0;
		vSize = 0;
		foreach(ShopCategory cat in categories){
			AddCategory(cat);
		}
		// vSize becomes the height of the content beyond the viewport. One named category with
		// three items gives 50 + 600 = 650. With a 400-high scroller that leaves 250, and with
		// yArea.min 0 the max becomes 300.
		vSize -= scroller.size.y;
		if(vSize > scroller.yArea.min){
			scroller.yArea.max = scroller.yArea.min + vSize + 50;
		}
		else{
			scroller.yArea.max = scroller.yArea.min;
		}
	}

	private float vSize;
	public void AddCategory(ShopCategory category){
		// An empty name adds neither a label nor its spacing.
		if(category.name != string.Empty){
			UIText label = Instantiate(cateforyLabelPrefab, Vector3.zero, Quaternion.identity) as UIText;
			label.name += "[" + category.name + "]";
			label.transform.parent = tabRoot.transform;
			label.transform.localPosition = new Vector3(0,currentY, 0);
			label.text = category.name;
			label.show = tabRoot.show;
			currentY -= categorySpace;
			
			vSize += categorySpace;
		}
		foreach(ShopItemBase item in category.items){
			ShopItemButton button = Instantiate(buttonPrefab, Vector3.zero, Quaternion.identity) as ShopItemButton;
			button.name += "[" + item.name + "]";
			button.transform.parent = tabRoot.transform;
			button.transform.localPosition = new Vector3(0,currentY, 0);
			SetButtonData(item, button);
			currentY -= itemSpace;
			
			tabRoot.GetComponent<UILayer>().AddListener(button.button);
			
			vSize += itemSpace;
			this.GetComponent<ScrollCentring>().materials.Add(button.icon.renderer.material);
		}
	}



	/// <summary>
	/// The type checks run in order and the first match wins. An item matching none gets only its
	/// visibility set.
	/// </summary>
	private void SetButtonData(ShopItemBase item, ShopItemButton button, bool icon = true){
		updateIcon = icon;
		// ConsumableShopItemLong is handled as a consumable; the cast picks its own overload.
		if(item is ConsumableShopItemLong){
			SetButtonData((ConsumableShopItemLong)item, button);
		}
		else if(item is UpgradeableShopItem){
			SetButtonData((UpgradeableShopItem)item, button);
		}
		else if(item is ConsumableShopItem){
			SetButtonData((ConsumableShopItem)item, button);
		}
		button.button.show = tabRoot.show;
	}

	void OnShow(){
		ShopItemButton[] buttons = GetComponentsInChildren<ShopItemButton>();
		foreach(ShopItemButton button in buttons){
			SetButtonData(button.item, button, false);
		}
	}


	private void SetButtonData(ConsumableShopItem item, ShopItemButton button){
		button.Label = item.itemName;
		button.Count = item.count;
		button.Description = item.longDescription;
		if(updateIcon){
			button.Icon = item.icon;
		}
		if(item.money is RealCurrency){
			button.SetRealPrice((item.money as RealCurrency).realPrice);
		}
		else{
		button.Price = item.money.GetAmount();
		}
		button.Upgradable = false;

		// OnShow calls this on every show; the seted flag keeps the click handler from being added
		// more than once.
		if(!button.seted){
			button.seted = true;
			button.button.onClicked += (UIButton a) => {
				item.Purchase(null);
				button.Count = item.count;
				if(item.money is RealCurrency){
					button.SetRealPrice((item.money as RealCurrency).realPrice);
				}
				else{
					button.Price = item.money.GetAmount();
				}
			};
		}

	}

	private void SetButtonData(ConsumableShopItemLong item, ShopItemButton button){
		button.Label = item.itemName;
		button.Count = item.count;
		button.Description = item.longDescription;
		if(updateIcon){
			button.Icon = item.icon;
		}
		button.Price = item.money.GetAmount();
		button.Upgradable = false;

		if(!button.seted){
			button.seted = true;
			button.button.onClicked += (UIButton a) => {
				item.Purchase(null);
				button.Count = item.count;
			};
		}
	}

	private void SetButtonData(UpgradeableShopItem item, ShopItemButton button){
		button.Label = item.itemName;
		button.UpgradeLevel = item.level;
		button.Description = item.longDescription;
		if(updateIcon){
			button.Icon = item.icon;
		}
		button.Upgradable = true;
		button.Price = item.money.GetAmount();

		// Only upgradeable items are linked back to the button here; the button's Update uses that
		// link to track level and price.
		button.item =item;

		// A price of zero or less at setup attaches no click handler at all. The handler also
		// checks the price again before each purchase.
		if(item.money.GetAmount() > 0){
			if(!button.seted){
				button.seted = true;
				button.button.onClicked += (UIButton a) => {
					if(item.money.GetAmount() > 0){
						item.Purchase(null);
						button.UpgradeLevel = item.level;
						button.Price = item.money.GetAmount();
					}
				};
			}
		}
	}
}
