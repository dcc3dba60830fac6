/*
 * A Unity component whose enemy coroutine yields once and then ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AreaEnemyGenerator : MonoBehaviour {

	internal IEnumerator IECreateEnemy()
	{
		yield return null;
	}
}
