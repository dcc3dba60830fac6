using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyNumberChangedEventArgs : EventArgs
{
	/// <summary>
	/// All keys of the level; taken keys are inactive.
	/// </summary>
	public List<GameObject> keyList;
	public int remainNumber;
}
