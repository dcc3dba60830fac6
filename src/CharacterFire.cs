/*
 * Fires pooled projectiles when A is clicked and the fire interval has passed. Start reads the
 * saved projectile's prefab, fire rate and pool cap; Update throttles shots and lowers the spawn
 * point while ducking. CreateProjectile first moves inactive shots into a reuse list, then
 * reactivates one or clones the prefab, but only while active shots number below the cap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterFire : CharacterBehaviour {
	//	projectile definition 
	[SerializeField]
	private ProjectileCollection projectileCollection;
	private List<GameObject> _listProjecttile = new List<GameObject>(); //	this is the current fire projectile pool. 
	private List<GameObject> _listReuseProjecttile = new List<GameObject>();//	this is the projectile pool waiting for reuse.
	private float _rate;
	private float _poolQuantity;
	private CharacterDuck _duck;
	private GameObject _currentProjectile;

	void Start () {
		_duck = GetComponent<CharacterDuck> ();
		_currentProjectile = SavedData.GetCurrentProjectile ();

		//	refer the projectile entity to update inspector value;
		ProjectileEntity projectile = 
			projectileCollection.projectiles.Find( m=>m.id == SavedData.currentProjectile);
		_rate = projectile.rate;
		_poolQuantity = projectile.poolQuantity;
	}
	
	private float _timeElapsed;
	internal bool isFiring;

	void Update () {
		if (Time.timeScale == 0)
		    return;
		// _timeElapsed grows every frame and resets only after a shot, so with rate 0.2 a held
		// click fires about every 0.2 seconds.
		if (InputManager.A_CLICKED && _timeElapsed > _rate) {
			Vector3 pos = this.transform.position;
			if (_duck.isDucking) 
				pos = new Vector3(pos.x,pos.y-0.3f); //an arbitrary number. 
			CreateProjectile(pos);
			_timeElapsed = 0;
		} else {
			isFiring =false;

		}
		_timeElapsed += Time.deltaTime;
	}

	void CreateProjectile(Vector2 pos) {

		//	recycle inactive projectile object.
		for (int i = 0; _listProjecttile.Count != i; i++) {
			if (!_listProjecttile[i].activeSelf) {
				_listReuseProjecttile.Add(_listProjecttile[i]);
				_listProjecttile.Remove(_listProjecttile[i]);
				// Remove shifts later items down, so stepping back keeps the next item from being
				// skipped.
				i--;
			}
		}

		//	if node is emptyï¼Œcreate new projectile object.
		if (_listProjecttile.Count < _poolQuantity) {
			if (_listReuseProjecttile.Count > 0) {
				_listReuseProjecttile[0].transform.position = pos;
				_listReuseProjecttile[0].GetComponent<CharacterProjectile>().SetStartPosition(pos);
				_listReuseProjecttile[0].SetActive(true);

				_listProjecttile.Add(_listReuseProjecttile[0]);
				_listReuseProjecttile.Remove(_listReuseProjecttile[0]);
			} else {

				// The prefab is deactivated so the clone starts inactive and gets its start
				// position before activating; it is re-enabled afterward.
				_currentProjectile.SetActive(false);

				var go = (GameObject) Instantiate(_currentProjectile, pos, Quaternion.identity);
				go.GetComponent<CharacterProjectile>().SetStartPosition(pos);
				go.GetComponent<CharacterProjectile>().enabled = true;
				_listProjecttile.Add(go);
				go.SetActive(true);
				_currentProjectile.SetActive(true);
			}
			isFiring = true;
		} else {
			isFiring = false;
		}

	}

}
