/*
 * Holds shared float timing constants for character effects, respawn camera, hit colour and
 * invincibility.
 */
using UnityEngine;

public class CharacterConfig {

	//-----------------EFFECT---------------

	public const float EFFECT_TIME = 1f;
	public const float CAMERE_RESPAWN_TIME = 0.35f;
	public const float HIT_COLOR_TIME = 0.4f;
	public const float INVICIBLE_TIME = 0.8f;

}
