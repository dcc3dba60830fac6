using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The weapon shop: it creates a row for each item, asks the player to confirm a purchase, and
/// shows a hint on the shop's button when an item not yet owned is affordable.
/// </summary>
public class ShopManager : Singleton<ShopManager> {

	private class ShopItemData {
		public string id;
		public string name;
		public int price;
		public string spriteName;
	}

	public GameObject itemShopPrefab;
	public Transform itemGrid;

	public GameObject confirmPopup;
	public UILabel confirmLabel;
	public UISprite confirmSprite;

	public GameObject hintObject;

	// The first item is the default one, given for free.
	private ShopItemData[] _shopItems = new ShopItemData[] {
		new ShopItemData { id = "item_shop_1", name = "Boomerang", price = 0, spriteName = "boomerang" },
		new ShopItemData { id = "item_shop_2", name = "Shuriken", price = 300, spriteName = "shuriken" },
		new ShopItemData { id = "item_shop_10", name = "Axe", price = 1000, spriteName = "axe" },
	};

	private List<ItemShop> _itemShops = new List<ItemShop>();
	private System.Action _onConfirm;

	protected override void Awake () {
		base.Awake();
		confirmPopup.SetActive(false);

		for (int i = 0; i < _shopItems.Length; i++) {
			GameObject row = (GameObject)Instantiate(itemShopPrefab);
			row.transform.parent = itemGrid;
			row.GetComponent<ItemShop>().Initialize(_shopItems[i].id, _shopItems[i].name, _shopItems[i].price, _shopItems[i].spriteName, i == 0);
			_itemShops.Add(row.GetComponent<ItemShop>());
		}
		itemGrid.GetComponent<UIGrid>().Reposition();
		ShowHintOnButton();

		GameSparksService.OnSyncData += ReSync;
	}

	void OnDestroy () {
		GameSparksService.OnSyncData -= ReSync;
	}

	internal void ShowConfimPopup(string text, string spriteName, System.Action onConfirm) {
		confirmLabel.text = text;
		confirmSprite.spriteName = spriteName;
		_onConfirm = onConfirm;
		confirmPopup.SetActive(true);
	}

	public void Yes_Pressed() {
		confirmPopup.SetActive(false);
		System.Action onConfirm = _onConfirm;
		_onConfirm = null;
		if (onConfirm != null)
			onConfirm();
	}

	public void No_Pressed() {
		confirmPopup.SetActive(false);
		_onConfirm = null;
	}

	internal void ShowHintOnButton() {
		hintObject.SetActive(_shopItems.Any(m => !SavedData.projectilesStr.Contains(m.id) && m.price <= SavedData.totalCoin));
	}

	void ReSync () {
		for (int i = 0; i < _itemShops.Count; i++) {
			_itemShops[i].ReSync();
		}
	}
}
