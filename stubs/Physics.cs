// Stand-in for the Unity engine: a plain 2D physics step with axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        /// <summary>
        /// Mass 1: the force acts for one physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Engine.fixedStep, velocity.y + force.y * Engine.fixedStep); }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 center;

        internal abstract Vector2 extents { get; }

        internal float Min(int axis) { return Center(axis) - (axis == 0 ? extents.x : extents.y); }
        internal float Max(int axis) { return Center(axis) + (axis == 0 ? extents.x : extents.y); }
        internal float Center(int axis) { return axis == 0 ? transform.position.x + center.x : transform.position.y + center.y; }

        /// <summary>
        /// How deep the two boxes overlap along the axis; zero or less when apart.
        /// </summary>
        internal float Overlap(Collider2D other, int axis) { return Math.Min(Max(axis), other.Max(axis)) - Math.Max(Min(axis), other.Min(axis)); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 extents { get { return size * 0.5f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// A circle collides here as the square that bounds it, unlike Unity, which tests the true
        /// circle shape.
        /// </summary>
        internal override Vector2 extents { get { return new Vector2(radius, radius); } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity;
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        /// <summary>
        /// A collider on one of the mask's layers that touches the circle, or null.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Engine.Active<Collider2D>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                float dx = Math.Max(0, Math.Max(collider.Min(0) - point.x, point.x - collider.Max(0)));
                float dy = Math.Max(0, Math.Max(collider.Min(1) - point.y, point.y - collider.Max(1)));
                if (dx * dx + dy * dy <= radius * radius)
                    return collider;
            }
            return null;
        }

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            touching.Clear();
        }

        /// <summary>
        /// Moves the bodies, pushes them out of solid colliders, then sends the trigger messages.
        /// </summary>
        internal static void Step(float step)
        {
            List<Collider2D> colliders = Engine.Active<Collider2D>();
            foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
            {
                if (body.isKinematic)
                    continue;
                body.velocity = new Vector2(body.velocity.x + gravity.x * step, body.velocity.y + gravity.y * step);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * step);
                foreach (Collider2D own in body.gameObject.GetComponents<Collider2D>())
                    foreach (Collider2D solid in colliders)
                        if (!own.isTrigger && !solid.isTrigger && !IsMoving(solid))
                            PushOut(body, own, solid);
            }

            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            foreach (Collider2D a in colliders)
                foreach (Collider2D b in colliders)
                    if (a.id < b.id && a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.rigidbody2D || b.rigidbody2D) && a.Overlap(b, 0) > 0 && a.Overlap(b, 1) > 0)
                        now.Add(Tuple.Create(a, b));
            foreach (Tuple<Collider2D, Collider2D> pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (Tuple<Collider2D, Collider2D> pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool IsMoving(Collider2D collider)
        {
            Rigidbody2D body = collider.rigidbody2D;
            return body && !body.isKinematic;
        }

        /// <summary>
        /// Pushes the body out along the shallower axis and stops its motion into the solid; a body
        /// resting on top also stops sliding.
        /// </summary>
        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid)
        {
            float overlapX = own.Overlap(solid, 0);
            float overlapY = own.Overlap(solid, 1);
            if (overlapX <= 0 || overlapY <= 0 || own.gameObject == solid.gameObject)
                return;
            Vector3 position = body.transform.position;
            Vector2 velocity = body.velocity;
            if (overlapX < overlapY)
            {
                float side = own.Center(0) < solid.Center(0) ? -1 : 1;
                position.x += side * overlapX;
                if (velocity.x * side < 0)
                    velocity.x = 0;
            }
            else
            {
                float side = own.Center(1) < solid.Center(1) ? -1 : 1;
                position.y += side * overlapY;
                if (velocity.y * side < 0)
                    velocity.y = 0;
                // Landing on top zeroes the sideways speed outright, where Unity would slow it
                // through friction.
                if (side > 0)
                    velocity.x = 0;
            }
            body.transform.position = position;
            body.velocity = velocity;
        }

        static void Send(Tuple<Collider2D, Collider2D> pair, string message)
        {
            Engine.Send(pair.Item1.gameObject, message, pair.Item2);
            Engine.Send(pair.Item2.gameObject, message, pair.Item1);
        }
    }
}
