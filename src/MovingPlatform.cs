using UnityEngine;

/// <summary>
/// A platform that goes back and forth between where it starts and that point plus endOffset.
/// velocity is its current speed, which a character standing on it takes.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    public Vector2 velocity;
    public Vector3 endOffset = new Vector3(4f, 0f);
    public float speed = 2f;

    private Vector3 _start;
    private bool _forward = true;

    private void Start() {
        _start = transform.position;
    }

    // The platform moves before the physics step, by the velocity that it gave in the frame
    // before, so that a character on it, which takes that velocity, keeps its place.
    private void FixedUpdate() {
        transform.position += (Vector3)velocity * Time.deltaTime;
        Vector3 toTarget = (_forward ? _start + endOffset : _start) - transform.position;
        if (toTarget.magnitude < 0.001f) {
            _forward = !_forward;
            toTarget = (_forward ? _start + endOffset : _start) - transform.position;
        }
        velocity = toTarget * Mathf.Min(speed / toTarget.magnitude, 1f / Time.deltaTime);
    }
}
