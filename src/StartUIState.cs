/*
 * Start screen panels, with None first so it is the default value zero.
 */
using UnityEngine;

public enum StartUIState
{
	None,
	LevelSelection,
	WorldSelection,
	Setting,
	Statistics,
	Leaderboard
}
