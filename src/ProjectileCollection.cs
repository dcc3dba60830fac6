using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The projectiles of the weapon shop, by the shop item's id.
/// </summary>
public class ProjectileCollection : ScriptableObject
{
	public List<ProjectileEntity> projectiles = new List<ProjectileEntity>
	{
		new ProjectileEntity { id = "item_shop_1", poolQuantity = 3, damage = 1, speed = 10, range = 6, rate = 0.4f },
		new ProjectileEntity { id = "item_shop_2", poolQuantity = 4, damage = 2, speed = 12, range = 8, rate = 0.3f },
		new ProjectileEntity { id = "item_shop_10", poolQuantity = 5, damage = 4, speed = 14, range = 10, rate = 0.2f },
	};
}
