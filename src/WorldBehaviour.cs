/*
 * A world tile in level selection. Start shows the world's name and its passed/total level count.
 * CheckAvailable shows the tile as locked or unlocked from SavedData.worldsUnlocked, and the first
 * unlock creates one LevelSelection per level under levelGrid, guarded by _isCreated. ReSync
 * rechecks availability and passes ReSync on to every created level button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WorldBehaviour : MonoBehaviour {

	[SerializeField]
	private string _worldID;

	public UILabel worldNameLabel;
	public UILabel totalLevelsLabel;

	public Transform worldPanel;
	public GameObject levelSelectionPrefab;
	public Transform levelGrid;

	public string unlockedSpriteName;
	public string lockSpriteName;

	private bool _isCreated;

	[SerializeField]
	private List<LevelSelection> _listLevel = new List<LevelSelection>();

	// Use this for initialization
	void Start ()
	{
		WorldEntity world = LevelData.GetWorld(_worldID);
		worldNameLabel.text = world.displayName;

		int numberOfLevelsPass = GetNumberOfLevelPass(_worldID);

		// For example, 3 passed levels out of 10 show "3/10"; this label is set only here, not in
		// ReSync.
		totalLevelsLabel.text = numberOfLevelsPass + "/" + world.levels.Count.ToString();
	}

	internal void CheckAvailable()
	{
		List<string> worldsUnlocked = SavedData.worldsUnlocked;
		
		if (worldsUnlocked.Contains(_worldID))
		{
			WorldEntity world = LevelData.GetWorld(_worldID);
			Unlock(world);
		}
		else
		{
			Lock();
		}
	}

	private void Lock()
	{
		GetComponent<UISprite>().spriteName = lockSpriteName;
		GetComponent<UIButton>().enabled = false;
	}

	private void Unlock(WorldEntity world)
	{
		GetComponent<UISprite>().spriteName = unlockedSpriteName;
		GetComponent<UIButton>().enabled = true;

		if (!_isCreated)
		{
			CreateLevelsOfWorld(world);
		}
	}

	private void CreateLevelsOfWorld(WorldEntity world)
	{
		// Buttons are created here only once, because _isCreated blocks later calls.
		_listLevel = new List<LevelSelection>();

		List<string> levelsUnlocked = SavedData.levelsUnlocked;
		for (int i = 0; i < world.levels.Count; i++)
		{
			LevelEntity lvEntity = world.levels[i];
			GameObject prefab = (GameObject)Instantiate(levelSelectionPrefab);
			prefab.transform.parent = levelGrid;
			prefab.transform.localScale = new Vector3(1f, 1f, 1f);
			// After parenting, scale and position are reset, and the grid's Reposition then places
			// each button.
			prefab.transform.localPosition = Vector3.zero;

			if (levelsUnlocked.Contains(lvEntity.levelID))
			{
				// Unlock state, rank and record are written into the shared LevelEntity before
				// Assign reads them.
				lvEntity.isUnlocked = true;
				lvEntity.rank = SavedData.GetRankByLevelId(lvEntity.levelID);
				lvEntity.record = SavedData.GetTimeRecordByLevelId(lvEntity.levelID);
			}
			else
			{
				lvEntity.isUnlocked = false;
			}
			
			prefab.GetComponent<LevelSelection>().Assign(lvEntity);
			_listLevel.Add(prefab.GetComponent<LevelSelection>());

			levelGrid.GetComponent<UIGrid>().Reposition();
		}

		_isCreated = true;
	}

	private static int GetNumberOfLevelPass(string worldID)
	{
		// Counts the levels listed in SavedData.levelsPassed, which is a different list from
		// levelsUnlocked.
		WorldEntity world = LevelData.WORLDS.Find(m=>m.worldID == worldID);
		List<LevelEntity> levels = world.levels;
		List<string> levelsPassed = SavedData.levelsPassed;
		int levelPassed = 0;

		for (int i = 0; i < levels.Count; i++)
		{
			if (levelsPassed.Contains(levels[i].levelID))
			{
				levelPassed++;
			}
		}

		return levelPassed;
	}

	internal void ReSync()
	{
		CheckAvailable();
		// The list stays empty until the world is first unlocked, so a locked world passes ReSync
		// to no level buttons.
		for (int i = 0; i < _listLevel.Count; i++)
		{
			_listLevel[i].ReSync();
		}
	}
}
