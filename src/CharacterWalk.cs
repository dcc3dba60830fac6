/*
 * Sets the character's horizontal velocity each frame from left/right input while keeping the
 * vertical velocity from physics. Update skips paused frames and frames touching ground and wall
 * together, then calls the two-argument CheckMove. That overload picks zero against a wall,
 * jumpSpeed in the air and speed on the ground. It then multiplies by the shared facing direction,
 * so which key is held does not set the sign, and scales the result on slopes.
 */
using UnityEngine;

public class CharacterWalk : CharacterBehaviour
{
    public bool running;
    public float speed = 6.5f;
    public float jumpSpeed = 5.25f;

    public float runMultiplier = 1.5f;

    protected void Update() {
        if (Time.timeScale == 0)
            return;
        if (this.collisionState.onGround && this.collisionState.onWall)
            return;
        CheckMove(InputManager.RIGHT_CLICKED, InputManager.LEFT_CLICKED);
    }

    /// <summary>
    /// On the ground with run pressed and a positive multiplier, speed is scaled, e.g. 6.5 × 1.5 =
    /// 9.75, and running is set to true.
    /// </summary>
    private void CheckMove(bool rightClicked, bool leftClicked, bool runClicked) {

        float moveSpeed;

        if (rightClicked || leftClicked) {
            if (this.collisionState.onWall) {
                moveSpeed = 0f;
            } else if (!this.collisionState.onGround) {
                moveSpeed = this.jumpSpeed;
            } else {
                moveSpeed = this.speed;
                if (runClicked && this.runMultiplier > 0f) {
                    moveSpeed *= this.runMultiplier;
                    this.running = true;
                }
            }
        } else {
            moveSpeed = 0f;
        }
        // The integer value of the facing direction multiplies the speed, so the enum's numeric
        // values set both sign and size of the velocity.
        float velocity = moveSpeed * (int)CharacterBehaviour.direction;
        this.rigidbody2d.velocity = new Vector2(velocity, this.rigidbody2d.velocity.y);
    }

    private void CheckMove(bool rightClicked, bool leftClicked) {
        if (this.collisionState.onWall && this.collisionState.onGround)
            return;
        float moveSpeed = 0f;
        if (rightClicked || leftClicked) {
            if (this.collisionState.onWall) {
                moveSpeed = 0f;
            } else if (!this.collisionState.onGround) {
                moveSpeed = this.jumpSpeed;
            } else {
                moveSpeed = this.speed;
            }
        } else {
            moveSpeed = 0f;
        }
        float velocity = moveSpeed * (int)CharacterBehaviour.direction;
        // The check uses last frame's x velocity, and the divisor is |angle / 20|, e.g. angle 40
        // halves the velocity while angle 10 doubles it, because the divisor falls below 1 for
        // angles under 20.
        if (this.collisionState.angleGround != 0f) {
            if (this.collisionState.angleGround > 0f) {
                if (this.rigidbody2d.velocity.x < 0f) {
                    velocity /= Mathf.Abs(this.collisionState.angleGround / 20f);
                }
            }
            else if (this.collisionState.angleGround < 0f) {
                if (this.rigidbody2d.velocity.x > 0f) {
                    velocity /= Mathf.Abs(this.collisionState.angleGround / 20f);
                }
            }
        } 
        this.rigidbody2d.velocity = new Vector2(velocity, this.rigidbody2d.velocity.y);
    }
}
