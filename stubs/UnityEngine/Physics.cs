// Stand-in for the Unity engine: physics on axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders() => Host.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();

        /// <summary>The nearest enabled collider of an active object on the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var box in Colliders())
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < min[i] || o > max[i]) far = -1;
                        continue;
                    }
                    float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A box that contains the ray's origin is hit at distance 0, whereas Unity's
                // raycast misses such a box.
                if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>One physics step: overlapping boxes send OnTriggerEnter once on entering when a trigger
        /// is involved, else OnCollisionStay every step, to the scripts of both objects.</summary>
        internal static void Simulate()
        {
            var boxes = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Vector3 gap = a.transform.position - b.transform.position, reach = (a.size + b.size) / 2;
                    if (Math.Abs(gap.x) >= reach.x || Math.Abs(gap.y) >= reach.y || Math.Abs(gap.z) >= reach.z) continue;
                    // Unlike Unity, no Rigidbody is needed for these events. Triggers send only
                    // OnTriggerEnter, never Stay or Exit, and solid boxes are never pushed apart.
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b))) continue;
                        a.gameObject.Send("OnTriggerEnter", b);
                        b.gameObject.Send("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = a, otherCollider = b } } });
                        b.gameObject.Send("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = b, otherCollider = a } } });
                    }
                }
            touching = now;
        }
    }
}
