/*
 * Carries the new state each time LevelStates.State is assigned.
 */
using System;

public class LevelStateChangedEventArgs : EventArgs
{
	public LevelState levelState;
}
