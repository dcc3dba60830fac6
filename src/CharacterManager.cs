using UnityEngine;

/// <summary>
/// The character. It faces the way the player presses, which CharacterWalk moves along, and drops
/// through a one-way platform when it jumps down from one.
/// </summary>
public class CharacterManager : Singleton<CharacterManager>
{
    private void Start() {
        EVENT.OnCharacterJumpDown += EVENT_OnCharacterJumpDown;
    }

    private void OnDestroy() {
        EVENT.OnCharacterJumpDown -= EVENT_OnCharacterJumpDown;
    }

    private void Update() {
        if (InputManager.RIGHT_CLICKED)
            CharacterBehaviour.direction = Directions.Right;
        else if (InputManager.LEFT_CLICKED)
            CharacterBehaviour.direction = Directions.Left;
    }

    // Below the platform's top, the feet are no longer held by it.
    private void EVENT_OnCharacterJumpDown() {
        transform.position -= new Vector3(0f, 0.1f);
    }
}
