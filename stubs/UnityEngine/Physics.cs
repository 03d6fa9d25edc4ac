// Stand-in for Unity (UnityEngine) physics, plainly: rigidbody steps, sphere overlaps, raycasts, layers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        private Vector3 force;

        public void AddForce(Vector3 force) { this.force += force; }
        public void AddRelativeForce(Vector3 force) { this.force += transform.rotation * force; }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt;
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                Rigidbody body = null;
                for (Transform t = transform; t != null && body == null; t = t.parent) body = t.GetComponent<Rigidbody>();
                return body;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly Collider collider;
        public readonly ContactPoint[] contacts;

        internal Collision(Collider collider, Vector3 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>Unity's built-in layers; a name it doesn't know gets the next free layer from 8 on.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layers.Count == 0)
                foreach (string builtIn in new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" })
                    layers[builtIn] = layers.Count;
            int layer;
            if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = layers.Count + 2;
            return layer;
        }

        internal static void Reset() { layers.Clear(); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>Nearest sphere collider in the mask's layers that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            Vector3 d = direction.normalized;
            foreach (SphereCollider c in Host.Components<SphereCollider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 m = origin - c.transform.position;
                float b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - c.radius * c.radius);
                if (disc < 0) continue;
                float t = -b - (float)System.Math.Sqrt(disc);
                if (t < 0 || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = t };
                found = true;
            }
            return found;
        }

        /// <summary>Moves the bodies, then sends enter and exit messages for the sphere pairs that overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Host.Components<Rigidbody>()) body.Step(dt);
            List<SphereCollider> colliders = Host.Components<SphereCollider>().Where(c => c.enabled).OrderBy(c => c.id).ToList();
            Dictionary<SphereCollider, Rigidbody> bodies = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (bodies[a] == bodies[b] || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Contact(a, b, "Enter");
                }
            }
            foreach ((SphereCollider a, SphereCollider b) in touching)
                if (!now.Contains((a, b)) && bodies.ContainsKey(a) && bodies.ContainsKey(b)) Contact(a, b, "Exit");
            touching = now;
        }

        private static void Contact(SphereCollider a, SphereCollider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Notify(a, "OnTrigger" + phase, b);
                Notify(b, "OnTrigger" + phase, a);
                return;
            }
            Vector3 point = a.transform.position + (b.transform.position - a.transform.position).normalized * a.radius;
            Notify(a, "OnCollision" + phase, new Collision(b, point));
            Notify(b, "OnCollision" + phase, new Collision(a, point));
        }

        private static void Notify(Collider collider, string message, object arg)
        {
            Host.Send(collider.gameObject, message, arg);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) Host.Send(body.gameObject, message, arg);
        }

        internal static void Reset()
        {
            touching.Clear();
            LayerMask.Reset();
        }
    }
}
