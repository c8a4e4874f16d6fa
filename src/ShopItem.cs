using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {

	/// <summary>
	/// How much this item cost
	/// </summary>
	/// 
	public int ItemPrice;
	
	/// <summary>
	/// ID of the item; this is used to save purchases.
	/// </summary>
	public string ItemId;

	/// <summary>
	/// If this item is consumable, purchased multiple times
	/// </summary>
	public bool Consumable;
	
	protected Text PriceText;
	
	public void EquipOrBuy() {
		if (UserWallet.IsPurchased(ItemId) && !Consumable) {
			UseThisItem();
			GoogleAnalytics.Client.SendEventHit("Shop", "Equip", ItemId, ItemPrice);
		}
		else {
			BuyThisItem();
		}
	}
	
	
	/// <summary>
	/// Call ShopManager to buy this item and update associated UI
	/// </summary>
	public virtual void BuyThisItem() {
		ShopManager.Instance.BuyItem(this);
	}
	
	/// <summary>
	/// Override this method to choose what to do when the player
	/// chooses to use the item. If the item is a color, set the
	/// color, if the item has a mesh, set the mesh, etc..
	/// </summary>
	public virtual void UseThisItem() {
		Debug.LogWarning("[ShopItem] You must override the UseThisItem() function to use this item.");
	}

}
