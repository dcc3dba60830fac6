/*
 * Weapon kinds numbered zero to two in order, with Boomerang as the default.
 */
using UnityEngine;

public enum WeaponType {
	Boomerang,
	Shuriken,
	Axe
}
