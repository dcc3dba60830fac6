using UnityEngine;

/// <summary>
/// What the character touches, read from the scene's colliders before each frame: the ground under
/// its feet (its slope angle, and whether it is a one-way or a moving platform) and a wall on the
/// side it faces. A one-way platform holds the character only when its feet are on top of it.
/// </summary>
public class CollisionState : MonoBehaviour
{
    public bool onGround;
    public bool onWall;
    public float angleGround;
    public RaycastHit2D onOneSidePlatform;
    public RaycastHit2D onMovingPlatform;
    public float skin = 0.1f;

    private Collider2D _box;

    private void Awake() {
        _box = GetComponent<Collider2D>();
    }

    private void FixedUpdate() {
        Vector2 center = transform.position;
        Vector2 half = _box.size / 2f;

        RaycastHit2D ground = Physics2D.Raycast(center, new Vector2(0f, -1f), half.y + skin);
        onGround = ground.collider != null && (!ground.collider.usedByEffector || ground.distance >= half.y - 0.05f);
        angleGround = onGround ? Mathf.Atan2(ground.normal.x, ground.normal.y) * Mathf.Rad2Deg : 0f;
        onOneSidePlatform = onGround && ground.collider.usedByEffector ? ground : new RaycastHit2D();
        onMovingPlatform = onGround && ground.collider.GetComponent<MovingPlatform>() != null ? ground : new RaycastHit2D();

        RaycastHit2D wall = Physics2D.Raycast(center, new Vector2((int)CharacterBehaviour.direction, 0f), half.x + skin);
        onWall = wall.collider != null && !wall.collider.usedByEffector;
    }
}
