/*
 * Two trigger axes, with LeftRight first as the default value zero.
 */
using UnityEngine;

public enum TriggerDirection {
	LeftRight,
	UpDown
}
