using UnityEngine;

public class MoveWithPlatform : CharacterBehaviour
{
    private void Update() {
        if (!object.ReferenceEquals(this.collisionState.onMovingPlatform.collider, null)
            && !InputManager.B_CLICKED
            && !InputManager.LEFT_CLICKED
            && !InputManager.RIGHT_CLICKED) {

            Vector2 velocity;
            velocity = this.collisionState.onMovingPlatform.collider.GetComponent<MovingPlatform>().velocity;
            this.rigidbody2d.velocity = velocity;
        }
    }
}
