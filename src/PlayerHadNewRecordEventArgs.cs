/*
 * Arguments of EVENT.OnPlayerHadNewRecord, carrying the new record value.
 */
using System;

public class PlayerHadNewRecordEventArgs : EventArgs
{
	public float newRecord;
}
