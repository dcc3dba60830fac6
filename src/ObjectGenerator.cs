using UnityEngine;

/// <summary>
/// Counts the coins of the level when it starts: the coins lying in it ("Coin") and the coins that
/// boxes drop, one a box ("Coin Box").
/// </summary>
public class ObjectGenerator : Singleton<ObjectGenerator> {

	private int _dropAbleCoinNumber;
	private int _pureCoinNumber;

	void Start () {
		_pureCoinNumber = GameObject.FindGameObjectsWithTag("Coin").Length;
		_dropAbleCoinNumber = GameObject.FindGameObjectsWithTag("Coin Box").Length;
	}

	internal int GetDropAbleCoinNumber() {
		return _dropAbleCoinNumber;
	}

	internal int GetPureCoinNumber() {
		return _pureCoinNumber;
	}
}
