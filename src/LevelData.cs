/*
 * A fixed, static table that the game reads by world id. Each level gives its scene name, two
 * display names, and its gold, silver and bronze times, where a lower time is a better rank; for
 * example, Level 1-1 asks 30, 45 and 60.
 */
using System.Collections.Generic;

/// <summary>
/// The worlds and their levels, in order of play.
/// </summary>
public static class LevelData
{
	/// <summary>
	/// This is a mutable list shared by every caller. The isUnlocked, rank and record fields of its
	/// levels are left at their defaults here.
	/// </summary>
	public static List<WorldEntity> WORLDS = new List<WorldEntity>
	{
		new WorldEntity
		{
			worldID = "World_1",
			displayName = "Forest",
			levels = new List<LevelEntity>
			{
				new LevelEntity("Level1_01_build", "Level 1-1", "1", 30, 45, 60),
				new LevelEntity("Level1_02_build", "Level 1-2", "2", 35, 50, 70),
				new LevelEntity("Level1_03_build", "Level 1-3", "3", 40, 60, 80),
				new LevelEntity("Level1_04_build", "Level 1-4", "4", 45, 65, 90),
				new LevelEntity("Level1_05_boss_build", "Boss 1", "Boss", 60, 90, 120),
			}
		},
		new WorldEntity
		{
			worldID = "World_2",
			displayName = "Castle",
			levels = new List<LevelEntity>
			{
				new LevelEntity("Level2_01_build", "Level 2-1", "1", 40, 60, 80),
				new LevelEntity("Level2_02_boss_build", "Boss 2", "Boss", 70, 100, 140),
			}
		},
		new WorldEntity
		{
			worldID = "World_Tutorial",
			displayName = "Tutorial",
			levels = new List<LevelEntity>
			{
				new LevelEntity("Tutorial", "Tutorial", "Tutorial", 0, 0, 0),
			}
		},
	};

	/// <summary>
	/// Find returns null for an unknown id, such as "World_3".
	/// </summary>
	public static WorldEntity GetWorld(string worldID)
	{
		return WORLDS.Find(m => m.worldID == worldID);
	}
}
