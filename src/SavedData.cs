/*
 * Every property goes to PlayerPrefs on each access, with no cache. Keys never set read as 0,
 * false or an empty string, which are PlayerPrefs' defaults, so a new player starts with no coins,
 * no unlocks and sound on. List getters parse the stored string again each time and return a new
 * List, so changing that list saves nothing; only the Add methods grow a stored list. The
 * current-level properties take the active scene's name as the level id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's progress, kept in PlayerPrefs. Lists are stored as comma-separated ids, and the
/// record, rank and respawns of a level under its level id.
/// </summary>
public static class SavedData
{
	public static int totalCoin { get { return PlayerPrefs.GetInt("totalCoin"); } set { PlayerPrefs.SetInt("totalCoin", value); } }
	/// <summary>
	/// Booleans are stored as ints through GetBool and SetBool, and only 1 reads as true.
	/// </summary>
	public static bool x2CoinDrop { get { return GetBool("x2CoinDrop"); } set { SetBool("x2CoinDrop", value); } }
	/// <summary>
	/// A Resources path, which GetCurrentProjectile loads.
	/// </summary>
	public static string currentProjectile { get { return PlayerPrefs.GetString("currentProjectile"); } set { PlayerPrefs.SetString("currentProjectile", value); } }
	public static List<string> projectilesStr { get { return GetList("projectiles"); } }
	public static int keyFinderLevel { get { return PlayerPrefs.GetInt("keyFinderLevel"); } set { PlayerPrefs.SetInt("keyFinderLevel", value); } }
	public static bool muteSFX { get { return GetBool("muteSFX"); } set { SetBool("muteSFX", value); } }
	public static bool muteMusic { get { return GetBool("muteMusic"); } set { SetBool("muteMusic", value); } }
	public static bool bloody { get { return GetBool("bloody"); } set { SetBool("bloody", value); } }
	public static bool tutorial { get { return GetBool("tutorial"); } set { SetBool("tutorial", value); } }
	public static string displayName { get { return PlayerPrefs.GetString("displayName"); } set { PlayerPrefs.SetString("displayName", value); } }
	public static string userID { get { return PlayerPrefs.GetString("userID"); } set { PlayerPrefs.SetString("userID", value); } }
	public static bool submitedNewRecord { get { return GetBool("submitedNewRecord"); } set { SetBool("submitedNewRecord", value); } }
	public static int countCompletion { get { return PlayerPrefs.GetInt("countCompletion"); } set { PlayerPrefs.SetInt("countCompletion", value); } }
	/// <summary>
	/// Like every list getter, this returns a copy, so adding to it does not save anything.
	/// </summary>
	public static List<string> levelsUnlocked { get { return GetList("levelsUnlocked"); } }
	public static List<string> levelsPassed { get { return GetList("levelsPassed"); } }
	public static List<string> worldsUnlocked { get { return GetList("worldsUnlocked"); } }

	// The record, rank and respawns of the level of the active scene.
	public static float recordTime { get { return GetTimeRecordByLevelId(CurrentLevel); } set { PlayerPrefs.SetFloat(CurrentLevel + "_record", value); } }
	/// <summary>
	/// Each read or write uses the scene that is active at the time of the call, so the same
	/// property refers to another level after a scene change.
	/// </summary>
	public static int rankOfCurrentLevel { get { return GetRankByLevelId(CurrentLevel); } set { PlayerPrefs.SetInt(CurrentLevel + "_rank", value); } }
	public static int totaRespawnsInCurrentLevel { get { return GetRespawnsByLevelId(CurrentLevel); } set { PlayerPrefs.SetInt(CurrentLevel + "_respawns", value); } }

	// Summed over the passed levels, for the statistics board.
	public static int totalRespawns { get { return levelsPassed.Sum(id => GetRespawnsByLevelId(id)); } }
	/// <summary>
	/// Each passed level reads its own key, and a level with no saved record adds 0.
	/// </summary>
	public static float totalRecordTime { get { return levelsPassed.Sum(id => GetTimeRecordByLevelId(id)); } }

	public static GameObject GetCurrentProjectile()
	{
		// Resources.Load returns null when no asset exists at that path.
		return Resources.Load<GameObject>(currentProjectile);
	}

	public static void AddNewProjectile(string id) { AddToList("projectiles", id); }

	public static void AddLevelUnlocked(string id) { AddToList("levelsUnlocked", id); }

	public static void AddLevelPassed(string id) { AddToList("levelsPassed", id); }

	public static void AddWorldUnlocked(string id) { AddToList("worldsUnlocked", id); }

	public static int GetRankByLevelId(string id) { return PlayerPrefs.GetInt(id + "_rank"); }

	public static float GetTimeRecordByLevelId(string id) { return PlayerPrefs.GetFloat(id + "_record"); }

	public static int GetRespawnsByLevelId(string id) { return PlayerPrefs.GetInt(id + "_respawns"); }

	/// <summary>
	/// This writes all three keys for any level id, not only the active scene's. Applying the cloud
	/// copy depends on that.
	/// </summary>
	public static void SetLevelResult(string id, float record, int rank, int respawns)
	{
		PlayerPrefs.SetFloat(id + "_record", record);
		PlayerPrefs.SetInt(id + "_rank", rank);
		PlayerPrefs.SetInt(id + "_respawns", respawns);
	}

	/// <summary>
	/// The scene name serves as the level id, matching LevelEntity.levelID.
	/// </summary>
	private static string CurrentLevel { get { return SceneManager.GetActiveScene().name; } }

	private static bool GetBool(string key) { return PlayerPrefs.GetInt(key) == 1; }

	private static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

	private static List<string> GetList(string key)
	{
		// RemoveEmptyEntries makes an unset key give an empty list instead of one empty id. For
		// example, "a,b" gives [a, b].
		return PlayerPrefs.GetString(key).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	// An id already in the list is not added twice.
	private static void AddToList(string key, string id)
	{
		List<string> list = GetList(key);
		if (!list.Contains(id))
		{
			list.Add(id);
			// The whole list is written back, joined with commas, in the order the ids were first
			// added.
			PlayerPrefs.SetString(key, string.Join(",", list));
		}
	}
}
