/*
 * While standing on a moving platform with no jump or move input, copies that platform's velocity
 * onto the character's rigidbody every frame.
 */
using UnityEngine;

public class MoveWithPlatform : CharacterBehaviour
{
    private void Update() {
        if (this.collisionState.onMovingPlatform.collider != null
            && !InputManager.B_CLICKED
            && !InputManager.LEFT_CLICKED
            && !InputManager.RIGHT_CLICKED) {

            this.rigidbody2d.velocity = this.collisionState.onMovingPlatform.collider.GetComponent<MovingPlatform>().velocity;
        }
    }
}
