/*
 * Shows and sells the Key Finder range upgrade in the shop. The saved keyFinderLevel indexes a
 * six-entry table of ranks, and the panel shows the next rank's title and price. Confirming a
 * purchase in the shop's popup deducts coins, saves the new level and refreshes the panel.
 * Reaching the last rank switches the panel to its max state and unlocks an achievement when the
 * game services singleton exists.
 */
using UnityEngine;

public class VisibleRangeUpgrade : MonoBehaviour
{
    public UILabel priceLabel;
    public UILabel desLabel;

    public UILabel maxLabel;

    public UIButton upgradeButton;

    public UISprite coinSprite;

    /// <summary>
    /// Index into visibleRangeLevels that follows SavedData.keyFinderLevel: 0 is the base rank and
    /// 5 is the highest.
    /// </summary>
    int _currentRank;

    AbilityRank[] visibleRangeLevels = new AbilityRank[]
    {
        new AbilityRank
        {
            // Entry 0 is the unupgraded base with no price; each later entry's price is the cost
            // of moving up to that rank.
            title= "+0",
            price = 0,
            description = string.Empty
        },
        new AbilityRank
        {
            title= "Key Finder +1",
            price = 100,
            description = "Visbile range of Key Finder up to 17 meter"
        },
        new AbilityRank
        {
            title= "Key Finder +2",
            price = 200,
            description = "Visbile range of Key Finder up to 18 meter"
        },
        new AbilityRank
        {
            title= "Key Finder +3",
            price = 300,
            description = "Visbile range of Key Finder up to 19 meter"
        },
        new AbilityRank
        {
            title= "Key Finder +4",
            price = 400,
            description = "Visbile range of Key Finder up to 20 meter"
        },
        new AbilityRank
        {
            title= "Key Finder +5",
            price = 500,
            description = "Visbile range of Key Finder up to 21 meter"
        },
    };

    void Start()
    {
        maxLabel.enabled = false;
        _currentRank = SavedData.keyFinderLevel;
        priceLabel.text = visibleRangeLevels[_currentRank].price.ToString();
        desLabel.text = visibleRangeLevels[_currentRank].title.ToString();
        SetInfo();
        // This is checked on load as well as after a purchase, so a player already at max rank
        // triggers the unlock call each time the panel starts.
        if(_currentRank == visibleRangeLevels.Length - 1 && Singleton<GameServices>.Instance != null)
        {
            Singleton<GameServices>.Instance.UnlockAchievedment("ALL_IN_MY_SIGHT");
        }
    }

    public void Upgrade_Pressed()
    {
        // Compares coins against the next rank's price. For example, at rank 2 with 250 coins,
        // rank 3 costs 300, so the press is ignored and no popup opens.
        if (SavedData.totalCoin < visibleRangeLevels[_currentRank + 1].price) return;
        Singleton<ShopManager>.Instance.ShowConfimPopup(visibleRangeLevels[_currentRank + 1].description, string.Empty, () =>
        {
            SavedData.totalCoin -= visibleRangeLevels[_currentRank + 1].price;
            // The level is saved before the increment, so the stored value and _currentRank both
            // end at the old rank plus one.
            SavedData.keyFinderLevel = _currentRank + 1;
            _currentRank++;
            SetInfo();

            EVENT.EventBoughtAnItem(false);

            if (_currentRank == visibleRangeLevels.Length - 1 && Singleton<GameServices>.Instance != null)
            {
                Singleton<GameServices>.Instance.UnlockAchievedment("ALL_IN_MY_SIGHT");
            }
        }); ;
    }

    void SetInfo()
    {
        // At the last rank there is no next entry, so instead of reading index plus one, the panel
        // hides the price and coin icon, shows the max label and disables the button.
        if (_currentRank >= visibleRangeLevels.Length - 1)
        {
            maxLabel.enabled = true;
            upgradeButton.enabled = false;
            upgradeButton.defaultColor = upgradeButton.disabledColor;
            priceLabel.enabled = false;
            coinSprite.enabled = false;
            priceLabel.text = visibleRangeLevels[_currentRank].price.ToString();
        }
        else
        {
            priceLabel.text = visibleRangeLevels[_currentRank + 1].price.ToString();
            desLabel.text = visibleRangeLevels[_currentRank + 1].title.ToString();
        }
    }
}
