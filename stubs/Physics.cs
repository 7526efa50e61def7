// Stand-in for Unity's camera, raycasts and physics: box colliders (position ± size/2, no
// rotation), a camera looking straight down, collision contacts once a frame, and a plain push.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;

        public void MovePosition(Vector3 position) { transform.position = position; }

        /// <summary>A plain push away from the centre, for a body that is not kinematic.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            if (isKinematic) return;
            var away = transform.position - explosionPosition;
            // explosionRadius, upwardsModifier and mode are ignored, and the velocity is replaced
            // by one of explosionForce pointing away from the centre, unlike Unity, which adds a
            // force that fades with distance and leaves bodies beyond the radius alone.
            velocity = away.magnitude > 0 ? away * (explosionForce / away.magnitude) : new Vector3(0, explosionForce, 0);
        }
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Any enabled camera is taken, unlike Unity, which looks for one tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        /// <summary>Screen pixels map to x and z around the camera, orthographicSize units per half height.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // The camera's rotation and projection are ignored and the ray always points straight
            // down, unlike Unity, where it follows the camera's view.
            float unit = orthographicSize / (Screen.height / 2f);
            var p = transform.position;
            return new Ray
            {
                origin = new Vector3(p.x + (pos.x - Screen.width / 2f) * unit, p.y, p.z + (pos.y - Screen.height / 2f) * unit),
                direction = new Vector3(0, -1, 0)
            };
        }
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        /// <summary>The nearest enabled collider on a mask layer whose box the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = best;
                var o = new[] { ray.origin.x, ray.origin.y, ray.origin.z };
                var d = new[] { ray.direction.x, ray.direction.y, ray.direction.z };
                var p = new[] { c.transform.position.x, c.transform.position.y, c.transform.position.z };
                var s = new[] { c.size.x, c.size.y, c.size.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float lo = p[i] - s[i] / 2, hi = p[i] + s[i] / 2;
                    if (d[i] == 0) { if (o[i] < lo || o[i] > hi) near = far + 1; continue; }
                    float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far) continue;
                best = near;
                found = true;
                // Only the point is filled in, unlike Unity, which also gives the collider, normal
                // and distance.
                hitInfo.point = ray.origin + ray.direction * near;
            }
            return found;
        }

        static Collider[] Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray(); }

        /// <summary>Moves pushed bodies, then sends OnCollisionEnter to both sides of each new overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position = body.transform.position + body.velocity * dt;
            var all = Colliders();
            var now = new HashSet<(int, int)>();
            var enter = new List<(Collider, Collider)>();
            foreach (var a in all.Where(c => c.GetComponent<Rigidbody>() != null))
                foreach (var b in all)
                {
                    if (a == b || (b.GetComponent<Rigidbody>() != null && b.id < a.id) || !a.Overlaps(b)) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(key);
                    if (!touching.Contains(key)) enter.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in enter)
            {
                Contact(a, b);
                Contact(b, a);
            }
        }

        static void Contact(Collider self, Collider other)
        {
            var collision = new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } };
            foreach (var c in self.gameObject.components.ToArray())
                if (self.gameObject.activeInHierarchy) Engine.Send(c, "OnCollisionEnter", collision);
        }
    }
}
