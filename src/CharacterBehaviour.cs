using UnityEngine;

/// <summary>
/// Base of the character's abilities. direction is the way the character faces, shared by all.
/// </summary>
public class CharacterBehaviour : MonoBehaviour
{
    public static Directions direction = Directions.Right;

    // The abilities that this one switches off while it acts.
    public MonoBehaviour[] disableScripts = new MonoBehaviour[0];

    protected CollisionState collisionState;
    protected Rigidbody2D rigidbody2d;

    protected virtual void Awake() {
        this.collisionState = GetComponent<CollisionState>();
        this.rigidbody2d = GetComponent<Rigidbody2D>();
    }

    protected void ToggleScripts(bool value) {
        foreach (MonoBehaviour script in this.disableScripts) {
            script.enabled = value;
        }
    }
}
