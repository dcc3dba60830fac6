using System;

public class CharacterStateChangedEventArgs : EventArgs
{
	public CharacterState characterState;
}
