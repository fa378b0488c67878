// Stand-in for the Unity engine: 2D colliders, bodies and overlap queries, with no motion of their
// own: only code moves a body. Not the engine; see README.md.
using System;
using System.Linq;

namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float friction;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public PhysicsMaterial2D sharedMaterial;

        // A force acts for one fixed step on a mass of 1.
        public void AddForce(Vector2 force) => velocity = velocity + force * Engine.FixedStep;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        // The box's world corners: offset and size follow the transform's scale.
        internal (Vector2 min, Vector2 max) Bounds()
        {
            var s = transform.lossyScale;
            var scale = new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            var center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            var half = new Vector2(size.x * scale.x, size.y * scale.y) * 0.5f;
            return (center - half, center + half);
        }

        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            var box = Bounds();
            return min.x <= box.max.x && max.x >= box.min.x && min.y <= box.max.y && max.y >= box.min.y;
        }

        internal bool Overlaps(Vector2 point, float radius)
        {
            var box = Bounds();
            var dx = point.x - Math.Clamp(point.x, box.min.x, box.max.x);
            var dy = point.y - Math.Clamp(point.y, box.min.y, box.max.y);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        internal Collision2D(Collider2D collider) => this.collider = collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Query(layerMask, b => b.Overlaps(point, radius));

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) =>
            Query(layerMask, b => b.Overlaps(
                new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y)),
                new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y))));

        /// <summary>
        /// Only box colliders are tested, and their boxes never rotate; Unity tests every collider
        /// shape and turns boxes with their transforms.
        /// </summary>
        private static Collider2D Query(int layerMask, Func<BoxCollider2D, bool> hit) =>
            Engine.Live<BoxCollider2D>().FirstOrDefault(b => b.enabled && (layerMask & (1 << b.gameObject.layer)) != 0 && hit(b));
    }
}
