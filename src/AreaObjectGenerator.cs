/*
 * Collects the direct children of objectRoot into a list at Start; its object coroutine only
 * yields for one frame and then ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AreaObjectGenerator : MonoBehaviour {
	
	public Transform objectRoot;

	private List<Transform> _listObject = new List<Transform>();

	// Use this for initialization
	void Start ()
	{
		foreach (Transform item in objectRoot)
		{
			_listObject.Add(item);
		}
	}

	internal IEnumerator IECreateObject()
	{
		yield return null;
	}
}
