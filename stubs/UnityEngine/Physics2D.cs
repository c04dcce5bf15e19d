// Stand-in for Unity's 2D physics (UnityEngine): colliders with world bounds, point hits for the mouse,
// OnTriggerEnter2D when two colliders begin to overlap, and Rigidbody2D falling with gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Colliders here have no offset or isTrigger, so every shape sits centred on its transform,
    /// whereas Unity's Collider2D has both.
    /// </summary>
    public abstract class Collider2D : Behaviour {
        public abstract Bounds bounds { get; }

        public abstract bool OverlapPoint(Vector2 point);

        // A rectangle of the given size centred on the object, in world space.
        internal Bounds BoxBounds(Vector2 size) {
            Vector2 h = size * 0.5f;
            return Physics.Enclose(new Vector2[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }, transform);
        }

        internal bool BoxOverlapPoint(Vector2 size, Vector2 point) {
            Vector3 scale = transform.lossyScale;
            if (scale.x == 0f || scale.y == 0f)
                return false;
            Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;

        public override Bounds bounds { get { return BoxBounds(size); } }

        public override bool OverlapPoint(Vector2 point) { return BoxOverlapPoint(size, point); }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        internal float WorldRadius {
            get {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        public override Bounds bounds {
            get {
                float r = WorldRadius;
                Vector3 c = transform.position;
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(2 * r, 2 * r, 0));
            }
        }

        public override bool OverlapPoint(Vector2 point) {
            Vector3 c = transform.position;
            return WorldRadius > 0f && Vector2.Distance(new Vector2(c.x, c.y), point) <= WorldRadius;
        }
    }

    // Its default shape only: a unit square.
    public class PolygonCollider2D : Collider2D {
        public override Bounds bounds { get { return BoxBounds(Vector2.one); } }

        public override bool OverlapPoint(Vector2 point) { return BoxOverlapPoint(Vector2.one, point); }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float mass = 1f;
        public bool isKinematic;

        // Force mode: velocity += force / mass over one physics step.
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    internal static class Physics {
        /// <summary>
        /// This gravity is a constant with no gravityScale or drag, whereas Unity's
        /// Physics2D.gravity can be set and each Rigidbody2D scales it.
        /// </summary>
        const float Gravity = -9.81f;

        internal static Bounds Enclose(Vector2[] localPoints, Transform t) {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0), max = new Vector3(float.MinValue, float.MinValue, 0);
            foreach (Vector2 lp in localPoints) {
                Vector3 p = t.TransformPoint(lp);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), 0);
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), 0);
            }
            return new Bounds((min + max) / 2, max - min);
        }

        /// <summary>
        /// Bodies never collide here and simply pass through one another, and every overlap counts
        /// as a trigger without isTrigger or any Rigidbody2D, whereas Unity resolves collisions
        /// between solid colliders and sends OnTriggerEnter2D only when one collider is a trigger
        /// and a Rigidbody2D is involved.
        /// </summary>
        internal static void Step(HashSet<(Collider2D, Collider2D)> overlaps) {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in World.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) {
                        if (c is Rigidbody2D body && !body.isKinematic) {
                            body.velocity += new Vector2(0, Gravity * Time.fixedDeltaTime);
                            go.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                        }
                        if (c is Collider2D col && col.enabled)
                            colliders.Add(col);
                    }
            Triggers(colliders, overlaps);
        }

        // OnTriggerEnter2D goes to both objects when two colliders begin to overlap; only pairs where one side
        // listens are looked at.
        static void Triggers(List<Collider2D> colliders, HashSet<(Collider2D, Collider2D)> overlaps) {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders) {
                if (!Listens(a.gameObject))
                    continue;
                foreach (Collider2D b in colliders) {
                    if (a.gameObject == b.gameObject || !Overlap(a, b))
                        continue;
                    var key = a.serial < b.serial ? (a, b) : (b, a);
                    if (now.Add(key) && !overlaps.Contains(key))
                        entered.Add(key);
                }
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
            foreach (var (a, b) in entered) {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    World.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    World.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static bool Listens(GameObject go) {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.enabled && World.Handles(b, "OnTriggerEnter2D"))
                    return true;
            return false;
        }

        static bool Overlap(Collider2D a, Collider2D b) {
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
                return Vector2.Distance(ca.transform.position, cb.transform.position) < ca.WorldRadius + cb.WorldRadius;
            if (ca != null || cb != null) {
                CircleCollider2D circle = ca ?? cb;
                Bounds box = (ca != null ? b : a).bounds;
                Vector3 c = circle.transform.position, min = box.min, max = box.max;
                Vector2 nearest = new Vector2(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y));
                return Vector2.Distance(nearest, c) < circle.WorldRadius;
            }
            Bounds ba = a.bounds, bb = b.bounds;
            return ba.min.x < bb.max.x && ba.max.x > bb.min.x && ba.min.y < bb.max.y && ba.max.y > bb.min.y;
        }
    }
}
