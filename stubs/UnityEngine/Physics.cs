// Stand-in for the Unity engine: plain axis-aligned physics (box colliders, queries, trigger messages).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Bounds follow only position and center in this stub; Unity's collider bounds also
        /// reflect the object's rotation and scale.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    /// <summary>
    /// Nothing is simulated here; the component only marks objects for trigger messages, whereas
    /// Unity's Rigidbody moves under gravity and forces.
    /// </summary>
    public class Rigidbody : Component { }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => s_Touching.Clear();

        static IEnumerable<Collider> Colliders(int layerMask, bool triggers = true) =>
            Engine.Components<Collider>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0 && (triggers || !c.isTrigger));

        static float Axis(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int k = 0; k < 3; k++)
                if (Axis(a.min, k) >= Axis(b.max, k) || Axis(b.min, k) >= Axis(a.max, k)) return false;
            return true;
        }

        static Vector3 ClosestPoint(Bounds b, Vector3 p) => new Vector3(
            Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));

        /// <summary>Sweeps the box along direction; colliders it overlaps at its start are ignored.</summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation,
            float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            // Orientation is ignored here and in OverlapBox, so every box stays axis-aligned;
            // Unity rotates the box by it.
            var box = new Bounds(center, halfExtents * 2);
            foreach (var c in Colliders(layerMask, queryTriggerInteraction != QueryTriggerInteraction.Ignore))
            {
                var b = c.bounds;
                if (Overlap(box, b)) continue;
                float enter = 0, exit = maxDistance;
                for (int k = 0; k < 3; k++)
                {
                    float low = Axis(b.min, k) - Axis(box.max, k), high = Axis(b.max, k) - Axis(box.min, k), d = Axis(direction, k);
                    if (d == 0)
                    {
                        if (low >= 0 || high <= 0) exit = -1;
                        continue;
                    }
                    float t1 = low / d, t2 = high / d;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ClosestPoint(b, center + direction * enter);
                }
            }
            return nearest != float.MaxValue;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Colliders(layerMask).Where(c => Overlap(new Bounds(center, halfExtents * 2), c.bounds)).ToArray();

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask) =>
            OverlapBox(center, halfExtents, orientation, layermask).Length > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Where(c =>
            {
                var d = ClosestPoint(c.bounds, position) - position;
                return d.x * d.x + d.y * d.y + d.z * d.z <= radius * radius;
            }).ToArray();

        /// <summary>After each fixed step: OnTriggerEnter or OnTriggerStay to both objects of each overlapping pair
        /// where one collider is a trigger and one object has a Rigidbody.</summary>
        internal static void Step()
        {
            var colliders = Engine.Components<Collider>().ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null
                        || a.destroyed || b.destroyed || !Overlap(a.bounds, b.bounds)) continue;
                    // No OnTriggerExit is sent when a pair stops overlapping, unlike Unity.
                    var message = s_Touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    touching.Add((a, b));
                    Engine.Send(a.gameObject, message, b);
                    Engine.Send(b.gameObject, message, a);
                }
            s_Touching = touching;
        }
    }
}
