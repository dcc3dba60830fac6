/*
 * Pairs a treasure object with a float rate; serializable so Unity can show and save it.
 */
using UnityEngine;

[System.Serializable]
public struct TreasureRate {
	public GameObject treasure;
	public float rate;
}
