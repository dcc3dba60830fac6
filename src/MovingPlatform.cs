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

    private void Update() {
        Vector3 toTarget = (_forward ? _start + endOffset : _start) - transform.position;
        float step = speed * Time.deltaTime;
        if (toTarget.magnitude <= step) {
            transform.position += toTarget;
            _forward = !_forward;
            return;
        }
        toTarget.Normalize();
        velocity = toTarget * speed;
        transform.position += toTarget * step;
    }
}
