// Stand-in for the Unity engine (not Unity's code): plain physics with no dynamics. Rigidbodies
// move by their velocity, colliders are axis-aligned boxes, overlaps send trigger and collision
// messages, and raycasts find the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A plain Collider or a MeshCollider is a one-unit box centred on its transform in this
        /// stub, whatever its mesh. Unity collides against the mesh's own shape.
        /// </summary>
        internal virtual Vector3 HalfSize => new Vector3(0.5f, 0.5f, 0.5f);
        internal virtual Vector3 Offset => Vector3.zero;
        internal Vector3 Min => transform.position + Offset - HalfSize;
        internal Vector3 Max => transform.position + Offset + HalfSize;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal override Vector3 HalfSize => size / 2f;
        internal override Vector3 Offset => center;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;

        /// <summary>
        /// The capsule always stands along the y axis in this stub. Unity's CapsuleCollider also
        /// has a direction setting that can lay it along x or z.
        /// </summary>
        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2f, radius), radius);
        internal override Vector3 Offset => center;
    }

    public class MeshCollider : Collider
    {
    }

    /// <summary>
    /// Carries only the other collider in this stub. Unity's Collision also reports contact points
    /// and relative velocity.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        internal static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        static List<Collider> Colliders() => Host.Live<Collider>().Where(c => c.enabled).ToList();

        internal static void Step(float deltaTime)
        {
            // Gravity is never applied, so a body with zero velocity stays put. A Unity Rigidbody
            // falls under gravity by default. Rotation constraints have no effect here, since
            // nothing rotates a body.
            foreach (Rigidbody rb in Host.Live<Rigidbody>())
            {
                Vector3 v = rb.velocity;
                RigidbodyConstraints k = rb.constraints;
                Vector3 move = new Vector3(
                    (k & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x,
                    (k & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y,
                    (k & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z);
                rb.transform.position = rb.transform.position + move * deltaTime;
            }
            foreach (NavMeshAgent agent in Host.Live<NavMeshAgent>())
            {
                if (agent.updatePosition)
                {
                    agent.transform.position = agent.transform.position + agent.desiredVelocity * deltaTime;
                }
            }

            List<Collider> all = Colliders();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra != null || rb != null) && ra != rb && Overlap(a, b))
                    {
                        now[(a, b)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            List<(Collider, Collider, string, bool)> messages = new List<(Collider, Collider, string, bool)>();
            foreach (KeyValuePair<(Collider, Collider), bool> pair in contacts)
            {
                if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value)
                {
                    messages.Add((pair.Key.Item1, pair.Key.Item2, "Exit", pair.Value));
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
            {
                bool stays = contacts.TryGetValue(pair.Key, out bool trigger) && trigger == pair.Value;
                messages.Add((pair.Key.Item1, pair.Key.Item2, stays ? "Stay" : "Enter", pair.Value));
            }
            contacts.Clear();
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
            {
                contacts[pair.Key] = pair.Value;
            }
            foreach ((Collider a, Collider b, string phase, bool trigger) in messages)
            {
                if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (trigger)
                {
                    a.gameObject.SendMessage("OnTrigger" + phase, b);
                    b.gameObject.SendMessage("OnTrigger" + phase, a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollision" + phase, new Collision(b));
                    b.gameObject.SendMessage("OnCollision" + phase, new Collision(a));
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        /// <summary>
        /// The nearest enabled collider on the mask's layers within maxDistance; colliders that hold
        /// the ray's origin are skipped.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                Vector3 cmin = c.Min, cmax = c.Max;
                float[] lo = { cmin.x, cmin.y, cmin.z };
                float[] hi = { cmax.x, cmax.y, cmax.z };
                float enter = 0f, exit = float.PositiveInfinity;
                int axis = -1;
                bool inside = true, miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (o[i] <= lo[i] || o[i] >= hi[i])
                    {
                        inside = false;
                    }
                    if (d[i] == 0f)
                    {
                        miss = o[i] < lo[i] || o[i] > hi[i];
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    if (t1 > t2)
                    {
                        (t1, t2) = (t2, t1);
                    }
                    if (t1 > enter)
                    {
                        enter = t1;
                        axis = i;
                    }
                    exit = Math.Min(exit, t2);
                    miss = enter > exit;
                }
                if (inside || miss || axis < 0 || enter > best)
                {
                    continue;
                }
                float[] n = new float[3];
                n[axis] = d[axis] > 0 ? -1f : 1f;
                best = enter;
                found = true;
                hitInfo = new RaycastHit
                {
                    point = ray.origin + ray.direction * enter,
                    normal = new Vector3(n[0], n[1], n[2]),
                    collider = c
                };
            }
            return found;
        }
    }
}
