/*
 * Shows an arrow above the character that points at the nearest active key, or at the exit door
 * once no keys remain, and only while that target is within range. Key-number events supply the
 * key list and switch between key and door mode. Level and character state events turn the whole
 * object on or off. Update does nothing until the first key event sets _enabled. The range is read
 * once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyFinder : MonoBehaviour {

	/// <summary>
	/// The range is 16 world units plus SavedData.keyFinderLevel, so level 3 gives 19.
	/// </summary>
	private const int DEFAULT_VISIBLE_RANGE = 16;

	public SpriteRenderer directionRenderer;
	public Sprite keyDirectionSprite;
	public Sprite doorDirectionSprite;
	
	private GameObject _currentKey;

	private List<GameObject> _keyList = new List<GameObject>();
	private GameObject _exitDoor;

	private bool _noKey;
	private int _visibleRange;

	private bool _enabled;

	void Start()
	{
		EVENT.OnKeyNumberChanged += EVENT_OnKeyNumberChanged;
		EVENT.OnLevelStateChanged += EVENT_OnLevelStateChanged;
		EVENT.OnCharacterStateChanged += EVENT_OnCharacterStateChanged;

		_visibleRange = DEFAULT_VISIBLE_RANGE + SavedData.keyFinderLevel;
	}

	void OnDestroy()
	{
		EVENT.OnKeyNumberChanged -= EVENT_OnKeyNumberChanged;
		EVENT.OnLevelStateChanged -= EVENT_OnLevelStateChanged;
		EVENT.OnCharacterStateChanged -= EVENT_OnCharacterStateChanged;
	}

	// Update is called once per frame
	void Update () {

		if (!_enabled)
		{
			return;
		}

		if (!_noKey)
		{
			// Besides the distance, this also updates _currentKey to the nearest active key.
			float distance = GetNearestKey();
			if (distance < _visibleRange)
			{
				directionRenderer.enabled = true;
				Vector2 tempVec = CharacterManager.Instance.transform.position;
				// Places the arrow one unit above the character.
				tempVec.y += 1f;
				transform.position = tempVec;

				if (_currentKey != null && _currentKey.activeSelf)
				{	
					// The vector runs from the key to the character, and subtracting 180 degrees
					// turns it around. For example, with the key straight to the right, point is
					// (-1,0), theta is 180 and the rotation is 0, so the arrow faces the key.
					Vector3 point = CharacterManager.Instance.transform.position - _currentKey.transform.position;
					point.Normalize();
					float theta = Mathf.Atan2(point.y, point.x) * Mathf.Rad2Deg;
					transform.rotation = Quaternion.Euler(0f, 0f, theta - 180);
				}
			}
			else
			{
				directionRenderer.enabled = false;
			}
		}
		else
		{
			float distanceToDoor = Vector2.Distance(CharacterManager.Instance.transform.position, _exitDoor.transform.position);
			if (distanceToDoor < _visibleRange)
			{
				directionRenderer.enabled = true;
				Vector2 tempVec = CharacterManager.Instance.transform.position;
				tempVec.y += 1f;
				transform.position = tempVec;

				if (_exitDoor != null && _exitDoor.activeSelf)
				{	
					Vector3 point = CharacterManager.Instance.transform.position - _exitDoor.transform.position;
					point.Normalize();
					float theta = Mathf.Atan2(point.y, point.x) * Mathf.Rad2Deg;
					transform.rotation = Quaternion.Euler(0f, 0f, theta - 180);
				}
			}
			else
			{
				directionRenderer.enabled = false;
			}
		}
	}

	float GetNearestKey()
	{
		if (_keyList != null)
		{
			// The 10000 start value is returned when no key is active, which is beyond any range,
			// so the arrow hides; _currentKey then keeps its last value.
			float distance = 10000;

			for (int i = 0; i < _keyList.Count; i++)
			{
				if (_keyList[i].activeSelf)
				{
					float temp = Vector2.Distance(CharacterManager.Instance.transform.position, _keyList[i].transform.position);
					if (distance > temp)
					{
						distance = temp;
						_currentKey = _keyList[i];
					}
				}
			}
			return distance;
		}
		// With no list, one past the range is returned so the arrow hides.
		return _visibleRange + 1;
	}

	void EVENT_OnKeyNumberChanged(object sender, KeyNumberChangedEventArgs e)
	{
		// When no keys remain the finder switches to door mode, and the door is looked up by tag
		// only the first time.
		if (e.remainNumber == 0)
		{
			if (_exitDoor == null)
			{
				_exitDoor = GameObject.FindGameObjectWithTag("Exit Door");
			}

			_noKey = true;
			_enabled = true;
			directionRenderer.sprite = doorDirectionSprite;
		}
		else
		{	
			_noKey = false;
			_enabled = true;
			directionRenderer.sprite = keyDirectionSprite;
			// Copies the event's list, so the edits below don't change the sender's list.
			_keyList = new List<GameObject>(e.keyList);
			for (int i = 0; i < _keyList.Count; i++)
			{
				if (!_keyList[i].activeSelf)
				{
					_keyList.Remove(_keyList[i]);
				}
			}
		}
	}

	void EVENT_OnLevelStateChanged (object sender, LevelStateChangedEventArgs e)
	{
		if (e.levelState == LevelState.PLAYING)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

		// This state also deactivates the object above, and it resets to key mode for the next key
		// event.
		if (e.levelState == LevelState.ND_HALF_REPLAYING)
		{
			_noKey = false;
			directionRenderer.sprite = keyDirectionSprite;
		}
	}

	/// <summary>
	/// The arrow object exists only while the character is living.
	/// </summary>
	void EVENT_OnCharacterStateChanged (object sender, CharacterStateChangedEventArgs e)
	{
		if (e.characterState == CharacterState.LIVING)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
