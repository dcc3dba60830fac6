/*
 * Kinds of item a shop can offer: a weapon or an ability.
 */
using UnityEngine;

public enum ShopItemType {
	Weapon,
	Ability
}
