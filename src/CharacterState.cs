/// <summary>
/// ALIVE and LIVING are one state under two names.
/// </summary>
public enum CharacterState
{
	ALIVE,
	LIVING = ALIVE,
	DEAD,
	REPSAWN
}
