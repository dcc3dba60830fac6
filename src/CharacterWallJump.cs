/*
 * Lets the character jump away from a wall on the B input by flipping the shared facing direction
 * and setting a launch velocity. In the air against a wall it pushes outward and up, while on the
 * ground against a wall it sets only upward speed. After either jump it calls
 * ToggleScripts(false), and once resetDelay has passed it calls ToggleScripts(true) and clears
 * jumpingOffWall so another wall jump can start.
 */
using UnityEngine;

public class CharacterWallJump : CharacterBehaviour
{
    public bool jumpingOffWall;

    public Vector2 jumpVelocity = new Vector2(5f, 11f);
    public float resetDelay = 0.35f;

    private float timeElapsed;

    // Update is called once per frame
    private void Update() {

        if (Time.timeScale == 0)
            return;

        if (this.collisionState.onWall && !this.collisionState.onGround) {
            if (InputManager.B_CLICKED && !this.jumpingOffWall) {
                CharacterBehaviour.direction = (CharacterBehaviour.direction == Directions.Right) ? Directions.Left : Directions.Right;
                // The x component uses the already flipped direction, so with the default (5, 11)
                // the character leaves at 5 times the new direction's value, moving away from the
                // wall, and 11 upward.
                this.rigidbody2d.velocity = new Vector2(this.jumpVelocity.x * (int)CharacterBehaviour.direction, this.jumpVelocity.y);
                SFXManager.Instance.PlayJumpClip();
                ToggleScripts(false);
                this.jumpingOffWall = true;
            }
        } else if (this.collisionState.onWall && this.collisionState.onGround && InputManager.B_CLICKED && !this.jumpingOffWall) {
            CharacterBehaviour.direction = (CharacterBehaviour.direction == Directions.Right) ? Directions.Left : Directions.Right;
            this.rigidbody2d.velocity = new Vector2(0f, this.jumpVelocity.y);
            SFXManager.Instance.PlayJumpClip();
            ToggleScripts(false);
            this.jumpingOffWall = true;
        }
        if (this.jumpingOffWall) {
            this.timeElapsed += Time.deltaTime;
            if (this.timeElapsed > this.resetDelay) {
                ToggleScripts(true);
                this.jumpingOffWall = false;
                this.timeElapsed = 0f;
            }
        }
    }
}
