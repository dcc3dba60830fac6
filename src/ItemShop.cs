/*
 * Drives one shop entry for a projectile. Initialize fills the labels from its arguments and from
 * the ProjectileCollection entry with the same id. It then gives the button one of three looks,
 * price shown, "Equip" or "Equiped", based on SavedData's owned list and current projectile.
 * Pressing the button either opens a purchase popup or equips an owned item; both paths set
 * SavedData.currentProjectile and raise EVENT.EventBoughtAnItem. Every entry listens for that
 * event between Start and OnDestroy, so the other owned entries switch back to "Equip", and ReSync
 * reapplies the look from SavedData.
 */
using UnityEngine;
using System.Linq;

public class ItemShop : MonoBehaviour {

	public UIButton buyButton;
	public UILabel priceLabel;
	public UISprite coinSprite;
	public UILabel equipLabel;

	public UILabel attackLabel;
	public UILabel rangeLabel;

	public UILabel itemNameLabel;

	public UISprite iconSprite;

	public Color equipedColor;
	public Color equipColor;

	public ProjectileCollection projectileCollection;

	private bool _isDefault;

	private string _id;
	private int _price;
	private string _name;
	ProjectileEntity _projectileEntity;

	void Start()
	{
		EVENT.OnBoughtAnItem += EVENT_OnBoughtAnItem;
	}

	void OnDestroy()
	{
		EVENT.OnBoughtAnItem -= EVENT_OnBoughtAnItem;
	}

	internal void Initialize(string id, string name, int price, string spriteName, bool isDefault)
	{
		priceLabel.text = price.ToString();
		itemNameLabel.text = name;

		iconSprite.spriteName = spriteName;

		_id = id;
		_price = price;
		_name = name;

		_isDefault = isDefault;

		// An id missing from the collection logs an error, destroys this entry and returns before
		// SavedData or the labels below are touched.
		_projectileEntity = projectileCollection.projectiles.Find(m => m.id == _id);
		if (_projectileEntity == null)
		{
			Debug.LogError(_id + " does not exist");
			Destroy(gameObject);
			return;
		}

		// Default items are granted for free, and one becomes the current projectile only when
		// nothing is selected yet.
		if (_isDefault)
		{
			if (!SavedData.projectilesStr.Contains(_id))
			{
				SavedData.AddNewProjectile(_id);
			}
			if (string.IsNullOrEmpty(SavedData.currentProjectile))
			{
				SavedData.currentProjectile = _id;
			}
		}

		attackLabel.text = _projectileEntity.damage.ToString();
		rangeLabel.text = _projectileEntity.range.ToString();

		equipLabel.enabled = false;

		// The owned look is applied first and is then overridden by the next block when this item
		// is the current projectile, so the order of the two blocks matters.
		if (SavedData.projectilesStr.Contains(_id))
		{
			equipLabel.enabled = true;
			buyButton.defaultColor = Color.white;
			buyButton.enabled = true;
			equipLabel.text = "Equip";
			equipLabel.color = equipColor;

			priceLabel.enabled = false;
			coinSprite.enabled = false;

			if (_id == "item_shop_10" && Singleton<GameServices>.Instance != null)
			{
				Singleton<GameServices>.Instance.UnlockAchievedment("I_AM_SUPERIOR");
			}
		}

		if (!string.IsNullOrEmpty(SavedData.currentProjectile) && SavedData.currentProjectile == _id)
		{
			equipLabel.enabled = true;
			buyButton.defaultColor = buyButton.disabledColor;
			buyButton.enabled = false;
			equipLabel.text = "Equiped";
			equipLabel.color = equipedColor;

			priceLabel.enabled = false;
			coinSprite.enabled = false;
		}
	}

	public void BuyOrEquipItem_Pressed()
	{
		// A press is ignored only for an unowned item the player can't afford, for example 40
		// coins against a price of 50; owned items pass whatever the coin total.
		if (SavedData.totalCoin < _price && !SavedData.projectilesStr.Contains(_id))
		{
			return;
		}
		
		if (!SavedData.projectilesStr.Contains(_id))
		{
			// The purchase and the coin deduction happen only inside the callback passed to the
			// popup.
			Singleton<ShopManager>.Instance.ShowConfimPopup("Buy \n" + _name + "?", iconSprite.spriteName, delegate {
					
				SavedData.AddNewProjectile(_id);
				SavedData.totalCoin -= _price;
				
				equipLabel.enabled = true;
				buyButton.defaultColor = buyButton.disabledColor;
				buyButton.enabled = false;
				equipLabel.text = "Equiped";
				equipLabel.color = equipedColor;

				coinSprite.enabled = false;
				priceLabel.enabled = false;

				SavedData.currentProjectile = _id;

				// The handler in this class ignores the flag, so the false/true difference only
				// matters to other listeners.
				EVENT.EventBoughtAnItem(false);

				// Buying item_shop_10 unlocks one achievement, and any other purchase unlocks the
				// other one.
				if (_id == "item_shop_10")
				{
					if (Singleton<GameServices>.Instance != null)
					{
						Singleton<GameServices>.Instance.UnlockAchievedment("I_AM_SUPERIOR");
					}
				}
				else
				{
					if (Singleton<GameServices>.Instance != null)
					{
						Singleton<GameServices>.Instance.UnlockAchievedment("WEAPON_ON_SALE");
					}
				}

			});

		}
		else
		{
			
			equipLabel.enabled = true;
			buyButton.defaultColor = buyButton.disabledColor;
			buyButton.enabled = false;
			equipLabel.text = "Equiped";
			equipLabel.color = equipedColor;

			coinSprite.enabled = false;
			priceLabel.enabled = false;
			
			SavedData.currentProjectile = _id;
			Debug.Log(SavedData.currentProjectile);
			
			EVENT.EventBoughtAnItem(true);
		}
	}
	/// <summary>
	/// Resets every owned entry that isn't the current projectile to "Equip"; the current entry
	/// keeps the "Equiped" look it set itself.
	/// </summary>
	void EVENT_OnBoughtAnItem(bool isBought)
	{
		if (SavedData.currentProjectile != _id && SavedData.projectilesStr.Contains(_id))
		{
			equipLabel.enabled = true;
			buyButton.defaultColor = Color.white;
			buyButton.enabled = true;
			equipLabel.text = "Equip";
			equipLabel.color = equipColor;

			coinSprite.enabled = false;
			priceLabel.enabled = false;
		}
	}

	/// <summary>
	/// Unowned entries are left as they are; owned ones get "Equip", and the current one is then
	/// overridden to "Equiped".
	/// </summary>
	internal void ReSync()
	{
		if (SavedData.projectilesStr.Contains(_id))
		{
			equipLabel.enabled = true;
			buyButton.defaultColor = Color.white;
			buyButton.enabled = true;
			equipLabel.text = "Equip";
			equipLabel.color = equipColor;
			
			coinSprite.enabled = false;
			priceLabel.enabled = false;

			if (SavedData.currentProjectile == _id)
			{
				equipLabel.enabled = true;
				buyButton.defaultColor = buyButton.disabledColor;
				buyButton.enabled = false;
				equipLabel.text = "Equiped";
				equipLabel.color = equipedColor;
				
				coinSprite.enabled = false;
				priceLabel.enabled = false;
			}
		}
	}
}
