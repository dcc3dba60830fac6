using UnityEngine;

public class CharacterJump : CharacterBehaviour {

    public float jumpSpeed = 8f;                //	To hve more explicit player actions, we chagned the speed [DEFAULT 5.0F -> 8.0F].
    public float jumpDelay = 0.3f;
	public int jumpCount=2;
	internal int jumpRemain;            //	The number of remaining jumps of the current action.

	public GameObject dustEffect;       //	The dust effect displayed under the player's foot
	public Transform jumpPoint;         //	The jumping starting point of the dust effect at the player's foot

    protected float lastJumpTime;

	private CharacterDuck _duck;

    void Start()
    {
		_duck = GetComponent<CharacterDuck> ();
		dustEffect.SetActive(false);
		// Unparented so the dust stays where it appeared instead of following the player.
		dustEffect.transform.parent = null;
    }

	protected virtual void Update(){
		if (Time.timeScale == 0)
		    return;

		//	Enable the jump script only when the player is not jumping
		ToggleScripts(collisionState.onGround || collisionState.onWall);

		float buttonTime = Singleton<InputManager>.Instance.GetButtonHoldTime(Buttons.B);


		//	Reset the counter for remaining jumps after the player touch the ground
		if (collisionState.onGround || collisionState.onWall){
			jumpRemain = jumpCount;

			if (InputManager.B_CLICKED  && buttonTime<0.1f)
				OnJump();
		}else if (InputManager.B_CLICKED && buttonTime<0.1f
		          && Time.time - lastJumpTime>jumpDelay
		          && jumpRemain > 0){
			// The first jump after leaving a surface without jumping costs two. With jumpCount 2,
			// this leaves one jump, and OnJump uses it.
			if (jumpRemain==jumpCount)
				jumpRemain--;
			OnJump();

			//	If jumpping when not ducking, display the air jumping effect
			if (!_duck.isDucking){
				dustEffect.SetActive(true);
				dustEffect.transform.position = jumpPoint.position;
				// Called by name, so renaming DisableDustEffect breaks this without a compile
				// error.
				Invoke("DisableDustEffect",0.25f);
			}

		}
	}

	private void DisableDustEffect(){
		dustEffect.SetActive(false);
	}

	//	Reset the counter for remaining jumps when disabled
	void OnDisable(){
		// For example, jumpCount 2 leaves one jump.
		jumpRemain = jumpCount-1;
	}

	protected virtual void OnJump(){
	
		// A ducking jump drops through a one-way platform instead. It uses no jump and leaves
		// lastJumpTime unchanged.
		if (_duck.isDucking) 
			CheckDownOneSidePlatform();
		else {
			// On a surface, jumpRemain equals jumpCount, so only air jumps play the clip.
			if (jumpRemain < jumpCount && Singleton<SFXManager>.Instance != null) {
				Singleton<SFXManager>.Instance.PlayJumpClip();
			}
			jumpRemain--;
			Vector2 velocity = rigidbody2d.velocity;
			lastJumpTime = Time.time;
			rigidbody2d.velocity = new Vector2(velocity.x, jumpSpeed);
		}
	}

	private void CheckDownOneSidePlatform() {
		if (collisionState.onOneSidePlatform.collider != null) {
			EVENT.EventCharacterJumpDown();
		}
	}
}
