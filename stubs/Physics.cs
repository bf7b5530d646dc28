// A plain stand-in for Unity's physics: axis-aligned box colliders around their object's world
// position, raycasts, gravity and push-out for bodies, and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 min { get; }
        internal abstract Vector3 max { get; }

        public override string ToString() => GetType().Name + (enabled ? " on" : " off") + (isTrigger ? " trigger" : "");
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Bounds ignore the transform's rotation and scale here, unlike Unity, where a box
        /// collider turns and scales with its object.
        /// </summary>
        internal override Vector3 min => transform.position + center - size / 2f;
        internal override Vector3 max => transform.position + center + size / 2f;
    }

    // Only impulses are applied, to a body of mass 1.
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Moves the transform at once here; Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        // The nearest solid collider that the ray enters; triggers and colliders that hold the origin are not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            // Triggers are always skipped here, while Unity's raycasts hit triggers by default
            // (Physics.queriesHitTriggers).
            foreach (Collider collider in Colliders().Where(c => !c.isTrigger))
            {
                float distance = Entry(collider, origin, direction.normalized);
                if (distance >= 0 && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }

        internal static void Step()
        {
            Collider[] colliders = Colliders();
            var nowTouching = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Host.Components<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy))
            {
                // Gravity is a fixed constant here, where Unity reads Physics.gravity, whose
                // default is this same 9.81 downward.
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                body.position = body.position + body.velocity * Time.deltaTime;
                Collider own = body.GetComponent<Collider>();
                if (own == null || !own.enabled || own.isTrigger) continue;
                foreach (Collider other in colliders.Where(c => !c.isTrigger && c.transform.root != own.transform.root))
                {
                    float overlap = Overlap(own, other, out int axis);
                    if (overlap > 0)
                    {
                        Vector3 position = body.position;
                        position[axis] += own.min[axis] + own.max[axis] < other.min[axis] + other.max[axis] ? -overlap : overlap;
                        body.position = position;
                        body.velocity[axis] = 0;
                    }
                    if (overlap > -0.001f) nowTouching.Add((own, other));
                }
            }
            var nowOverlapping = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => c.GetComponent<Rigidbody>() != null && c.transform.root != trigger.transform.root))
                {
                    if (Overlap(trigger, other, out _) > 0) nowOverlapping.Add((trigger, other));
                }
            }
            touching = Report(touching, nowTouching, "OnCollision");
            overlapping = Report(overlapping, nowOverlapping, "OnTrigger");
        }

        static Collider[] Colliders() => Host.Components<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();

        // How far the ray runs before it enters the box, or -1.
        static float Entry(Collider box, Vector3 origin, Vector3 direction)
        {
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float low = box.min[i], high = box.max[i];
                inside &= origin[i] > low && origin[i] < high;
                if (direction[i] == 0)
                {
                    if (origin[i] < low || origin[i] > high) return -1;
                    continue;
                }
                float first = (low - origin[i]) / direction[i], second = (high - origin[i]) / direction[i];
                enter = MathF.Max(enter, MathF.Min(first, second));
                exit = MathF.Min(exit, MathF.Max(first, second));
            }
            return inside || enter > exit ? -1 : enter;
        }

        // The least overlap of two boxes over the three axes (negative when apart), and its axis.
        static float Overlap(Collider a, Collider b, out int axis)
        {
            float least = float.PositiveInfinity;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float overlap = MathF.Min(a.max[i], b.max[i]) - MathF.Max(a.min[i], b.min[i]);
                if (overlap < least)
                {
                    least = overlap;
                    axis = i;
                }
            }
            return least;
        }

        // Enter for new pairs, Stay for lasting ones, Exit for ended ones; both sides get the message.
        static HashSet<(Collider, Collider)> Report(HashSet<(Collider, Collider)> before, HashSet<(Collider, Collider)> now, string prefix)
        {
            foreach (var pair in now)
            {
                Both(pair, prefix + (before.Contains(pair) ? "Stay" : "Enter"));
            }
            foreach (var pair in before.Where(p => !now.Contains(p)))
            {
                Both(pair, prefix + "Exit");
            }
            return now;
        }

        static void Both((Collider a, Collider b) pair, string message)
        {
            bool collision = message.StartsWith("OnCollision");
            Host.Send(pair.a.gameObject, message, collision ? new Collision { gameObject = pair.b.gameObject } : (object)pair.b);
            Host.Send(pair.b.gameObject, message, collision ? new Collision { gameObject = pair.a.gameObject } : (object)pair.a);
        }
    }
}
