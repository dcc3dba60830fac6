/*
 * Numbers the player's animation states, with movement states from zero to six.
 */
using UnityEngine;

public enum PlayerAnimState {
	IDLE = 0,
	RUN = 1,
	JUMP = 2,
	DUCK = 3,
	SLIDE = 4,
	DOUBLE_JUMP = 5,
	FALL = 6,
    /// <summary>
    /// Attack values are base state times ten plus one, so JUMP 2 gives 21.
    /// </summary>
    JUMP_ATTACK = 2 * 10 + 1,
    IDLE_ATTACK = 1 * 10 + 0,
    RUN_ATTACK = 1 * 10 + 1,
    DUCK_ATTACK = 3 * 10 + 1,
    SLIDE_ATTACK = 4 * 10 + 1,
    DOUBLE_JUMP_ATTACK = 5 * 10 + 1,
    FALL_ATTACK = 6 * 10 + 1,
}
