// Stand-in for Unity's 2D physics: box colliders (turned by the transform's z angle), raycasts,
// and bodies that fall under gravity and stop on colliders. A collider used by an effector is a
// one-way platform: it holds a body only from above. Rays pass colliders they start in.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// Every Collider2D here is a box with its own size; in Unity only BoxCollider2D has a size,
    /// and Collider2D is the base class of all shapes.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public bool usedByEffector;
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal;
        public float distance;

        public override string ToString() => collider != null ? collider.name : "none";
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity starts at (0, -20) here, where Unity's default is (0, -9.81).
        /// </summary>
        public static Vector2 gravity = new Vector2(0f, -20f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var best = new RaycastHit2D();
            foreach (var box in Engine.Live<Collider2D>())
            {
                float angle = box.transform.rotation.eulerAngles.z * Mathf.Deg2Rad, cos = Mathf.Cos(angle), sin = Mathf.Sin(angle);
                Vector2 rel = origin - (Vector2)box.transform.position;
                float[] o = { rel.x * cos + rel.y * sin, -rel.x * sin + rel.y * cos };
                float[] d = { direction.x * cos + direction.y * sin, -direction.x * sin + direction.y * cos };
                float[] h = { box.size.x / 2f, box.size.y / 2f };
                // A ray that starts inside a box skips it here, while Unity with its default
                // queriesStartInColliders setting reports that box at distance zero.
                if (Mathf.Abs(o[0]) <= h[0] && Mathf.Abs(o[1]) <= h[1]) continue;
                float enter = 0f, exit = distance;
                var n = Vector2.zero;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (Mathf.Abs(d[axis]) < 1e-6f)
                    {
                        if (Mathf.Abs(o[axis]) > h[axis]) exit = -1f;
                        continue;
                    }
                    float t1 = (-Mathf.Sign(d[axis]) * h[axis] - o[axis]) / d[axis], t2 = (Mathf.Sign(d[axis]) * h[axis] - o[axis]) / d[axis];
                    if (t1 > enter)
                    {
                        enter = t1;
                        n = axis == 0 ? new Vector2(-Mathf.Sign(d[0]), 0f) : new Vector2(0f, -Mathf.Sign(d[1]));
                    }
                    exit = Mathf.Min(exit, t2);
                }
                if (enter > exit || (best.collider != null && enter >= best.distance)) continue;
                best = new RaycastHit2D
                {
                    collider = box,
                    distance = enter,
                    normal = new Vector2(n.x * cos - n.y * sin, n.x * sin + n.y * cos)
                };
            }
            return best;
        }

        internal static void Simulate(float dt)
        {
            if (dt <= 0f) return;
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                var box = body.GetComponent<Collider2D>();
                var v = body.velocity + gravity * dt;
                Vector3 position = body.transform.position;
                Vector2 center = position, half = box.size / 2f;
                float dx = v.x * dt, dy = v.y * dt;
                if (dx != 0f)
                {
                    var hit = Raycast(center, new Vector2(Mathf.Sign(dx), 0f), half.x + Mathf.Abs(dx));
                    if (hit.collider != null && !hit.collider.usedByEffector)
                    {
                        dx = Mathf.Sign(dx) * System.Math.Max(0f, hit.distance - half.x);
                        v.x = 0f;
                    }
                }
                center.x += dx;
                var down = Raycast(center, new Vector2(0f, Mathf.Sign(dy)), half.y + Mathf.Abs(dy));
                if (down.collider != null && (!down.collider.usedByEffector || (dy < 0f && down.distance >= half.y - 0.05f)))
                {
                    dy = Mathf.Sign(dy) * (down.distance - half.y);
                    v.y = 0f;
                }
                center.y += dy;
                body.velocity = v;
                body.transform.position = new Vector3(center.x, center.y, position.z);
            }
        }
    }
}
