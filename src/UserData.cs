using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The saved data as the player's cloud copy holds it. The results of the passed levels sit at
/// the index of the level in levelsPassed.
/// </summary>
[Serializable]
public class UserData
{
	public int totalCoin;
	public int keyFinderLevel;
	public bool tutorial;
	public string currentProjectile;
	public List<string> projectiles;
	public List<string> worldsUnlocked;
	public List<string> levelsUnlocked;
	public List<string> levelsPassed;
	public List<float> records;
	public List<int> ranks;
	public List<int> respawns;

	public static UserData FromSavedData()
	{
		UserData data = new UserData();
		data.totalCoin = SavedData.totalCoin;
		data.keyFinderLevel = SavedData.keyFinderLevel;
		data.tutorial = SavedData.tutorial;
		data.currentProjectile = SavedData.currentProjectile;
		data.projectiles = SavedData.projectilesStr;
		data.worldsUnlocked = SavedData.worldsUnlocked;
		data.levelsUnlocked = SavedData.levelsUnlocked;
		data.levelsPassed = SavedData.levelsPassed;
		data.records = data.levelsPassed.Select(SavedData.GetTimeRecordByLevelId).ToList();
		data.ranks = data.levelsPassed.Select(SavedData.GetRankByLevelId).ToList();
		data.respawns = data.levelsPassed.Select(SavedData.GetRespawnsByLevelId).ToList();
		return data;
	}

	/// <summary>
	/// Ids are added to the local lists; coins, upgrades and results take the cloud's values.
	/// </summary>
	public void ApplyToSavedData()
	{
		SavedData.totalCoin = totalCoin;
		SavedData.keyFinderLevel = keyFinderLevel;
		SavedData.tutorial = tutorial;
		SavedData.currentProjectile = currentProjectile;
		projectiles.ForEach(SavedData.AddNewProjectile);
		worldsUnlocked.ForEach(SavedData.AddWorldUnlocked);
		levelsUnlocked.ForEach(SavedData.AddLevelUnlocked);
		for (int i = 0; i < levelsPassed.Count; i++)
		{
			SavedData.AddLevelPassed(levelsPassed[i]);
			SavedData.SetLevelResult(levelsPassed[i], records[i], ranks[i], respawns[i]);
		}
	}
}
