using UnityEngine;

/// <summary>
/// The stats of a projectile; rate is the least number of seconds between two shots.
/// </summary>
[System.Serializable]
public class ProjectileEntity
{
	public string id;
	public int poolQuantity;
	public float damage;
	public float speed;
	public float range;
	public float rate;
	public AudioClip fireClip;
	public AudioClip hitClip;
}
