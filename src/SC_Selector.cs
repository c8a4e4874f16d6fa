using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SC_Selector : ShopItem {

	/// <summary>
	/// If this selector doesn't have money, add an image that showes a lock.
	/// </summary>
	private Image LockImage;
	private GameObject CoinIcon;
	private SC_Category ParentCategory;
	private string m_UniqueId;
	private string id;

	private static List<string> RegisteredUniqueIds = new List<string>();

	public string UniqueId {
		get {return m_UniqueId;}
	}

	public string SelectorId {
		get {return id;}
	}

	void Awake() {
		id = name;
	}

	void Start () {
		LockImage = transform.Find("Image").GetComponent<Image>();
		PriceText = transform.Find("PriceTag/Price Text").GetComponent<Text>();
		CoinIcon = transform.Find("PriceTag/Price Text/Coin Image").gameObject;
		UpdateSelectorState();
	}

	public void UpdateSelectorState() {
		if (UserWallet.IsPurchased(ItemId) && !Consumable) {
			LockImage.gameObject.SetActive(false);
			PriceText.text = "OWNED";
			CoinIcon.SetActive(false);
		}
		else {
			LockImage.gameObject.SetActive(true);
			CoinIcon.SetActive(true);
			PriceText.text = ItemPrice.ToString();
		}
	}

	public void SetParentCategory(SC_Category c) {
		ParentCategory = c;
	}

	public void Action() {
		/// change if if the player has purchased already, or if he has to purchase this.

		if (UserWallet.IsPurchased(ItemId))
		{
			UseThisItem();
		}
		else
		{
			BuyThisItem();
		}

		UpdateSelectorState();
	}

	public void SetUniqueId(string s) {
		/// debug
		if (RegisteredUniqueIds.Contains(s)) {
			Debug.LogError("[SC_Selector] The following id is already taken : "+s+". Check that every selector in the category has a different name, and that every category has a different name.");
		}

		/// set selector unique id
		ItemId = s;
		m_UniqueId = s;

		/// register this id.
		RegisteredUniqueIds.Add(s);
	}

	public override void UseThisItem() {
		ParentCategory.SetActiveSelector(this);
	}
}
