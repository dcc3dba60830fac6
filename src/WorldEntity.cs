/*
 * One entry of LevelData: its id, name and levels.
 */
using System.Collections.Generic;

public class WorldEntity
{
	public string worldID;
	public string displayName;
	public List<LevelEntity> levels = new List<LevelEntity>();
}
