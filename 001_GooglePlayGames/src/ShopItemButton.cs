/*
 * View for one shop entry. Write-only properties push label, count, description, icon, price and
 * upgrade pips into optional UI parts, and each part is skipped when its reference is unset. While
 * shown, Update re-reads the linked item every frame. OnShow refreshes a real-money price and
 * hides buying once an upgrade is maxed.
 */
using UnityEngine;

public class ShopItemButton : MonoBehaviour {
	public UIButton		button;
	[SerializeField]
	private UIText		label;
	[SerializeField]
	private UIText		count;
	[SerializeField]
	private UIText		description;
	[SerializeField]
	public UIView		icon;
	[SerializeField]
	private UIText		price;
	[SerializeField]
	private UIIndicator	countOrUpgrade;
	[SerializeField]
	private UIIndicator[] upgradeLevel;

	
	public ShopItemBase item;

	/// <summary>
	/// Set by ShopTab once it has attached the click handler, so repeated setup does not add the
	/// handler again.
	/// </summary>
	public bool seted = false;

	public bool updatePrice = true;

	void OnShow(){
		if(updatePrice && item && item.GetComponent<RealCurrency>()){
			price.text = item.GetComponent<RealCurrency>().realPrice;
		}
		if(item is UpgradeableShopItem){
			UpgradeableShopItem upgradeable = item as UpgradeableShopItem;
			// Once fully upgraded the buy button and the price are hidden.
			if(upgradeable.level >= upgradeable.maxLevel){
				button.gameObject.SetActive(false);
				price.gameObject.SetActive(false);
			}
			else{
				button.gameObject.SetActive(true);
				price.gameObject.SetActive(true);
			}
		}
	}

	public void SetRealPrice(string price){
		this.price.text = price;
	}
	#region Properties
	public string Label {
		set {
			if(label){
				label.text = value;
			}
		}
	}

	public int Count {
		set {
			if(count){
				count.text = "You have: " + value;
			}
		}
	}

	public string Description {
		set {
			if(description){
				description.text = value;
				Debug.Log(value);
			}
		}
	}

	public Texture2D Icon {
		set {
			if(icon){
				icon.renderer.material.mainTexture = value;
			}
		}
	}
	
	public float Price {
		set {
			if(price){
				// Up to 10000 the full value is shown; above that, whole thousands with K, so
				// 25500 shows 25K. Negative values show ---.
				price.text = value <= 10000 ? value.ToString() : ((int )value/1000).ToString() + "K";
				if(value < 0 ){
					price.text = "---";
				}
			}
		}
	}

	public int UpgradeLevel {
		set {
			if(upgradeLevel.Length > 0){
				for(int i = 0; i < upgradeLevel.Length; i ++){
					// Level 2 on five pips lights the first two and clears the other three.
					if(i < value){
						upgradeLevel[i].SetState(1);
					}
					else{
						upgradeLevel[i].SetState(0);
					}
				}
			}
		}
	}

	void Update(){
		if(button.show && item){
			if(item is UpgradeableShopItem){
				UpgradeLevel = (item as UpgradeableShopItem).level;
				Price = item.money.GetAmount();
			}
			if(item is ConsumableShopItem){
				Count = (item as ConsumableShopItem).count;
			}
		}
	}

	public bool Upgradable {
		set {
			if(countOrUpgrade){
				countOrUpgrade.SetState(value ? 1 : 0);
			}
		}
	}
	#endregion

}
