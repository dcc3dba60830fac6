using UnityEngine;

public class CharacterDuck : CharacterBehaviour
{
    public bool isDucking;

    private void Update() {
        this.isDucking = InputManager.DOWN_CLICKED && this.collisionState.onGround;
    }
}
