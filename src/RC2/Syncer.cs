/*
 * Runs startup as a coroutine, then initializes the area camera manager and character spawner
 * after area generation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
	public class Syncer : Singleton<Syncer>
	{
		void Start()
		{
			StartCoroutine(Sync());
		}

		IEnumerator Sync()
		{
			// Yielding the nested coroutine suspends here until generation completes, so both
			// initializers see finished areas.
			yield return StartCoroutine(Singleton<AreaGenerator>.Instance.GenerateAreas());

			Singleton<AreasCameraManager>.Instance.Initialize();
			Singleton<CharacterSpawner>.Instance.Initialize();
		}
	}
}
