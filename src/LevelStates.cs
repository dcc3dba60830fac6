/// <summary>
/// The state of the level being played. Every assignment raises EVENT.OnLevelStateChanged.
/// </summary>
public static class LevelStates
{
	private static LevelState _state;

	public static LevelState State
	{
		get { return _state; }
		set
		{
			_state = value;
			LevelStateChangedEventArgs e = new LevelStateChangedEventArgs();
			e.levelState = value;
			EVENT.EventLevelStateChanged(null, e);
		}
	}
}
