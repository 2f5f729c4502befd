// Stand-in for the Unity engine: colliders, rigidbodies and physics as src/ reads them: rays
// against collider bounds, ignored pairs and layers, and OnCollisionEnter when the bounds of two
// colliders begin to overlap where one of them moved this frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal Vector3 _lastPosition = new Vector3(float.NaN, 0, 0);
        protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
        public Bounds bounds { get { return WorldBox.Of(transform, LocalBounds); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is treated as its bounding box for rays and contacts in this stub, whereas
        /// Unity tests the sphere itself.
        /// </summary>
        protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        private static readonly HashSet<KeyValuePair<Collider, Collider>> _ignored = new HashSet<KeyValuePair<Collider, Collider>>();
        private static readonly HashSet<int> _ignoredLayers = new HashSet<int>();
        private static readonly HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { _ignored.Clear(); _ignoredLayers.Clear(); _touching.Clear(); }

        private static IEnumerable<Collider> Live()
        {
            return Engine.Active<Collider>().Where(c => c.enabled);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            foreach (var c in Live())
            {
                float d;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var b = c.bounds;
                // As in Unity, a collider that holds the ray's origin is not hit.
                if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > maxDistance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hitInfo.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        private static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
        {
            return a.GetHashCode() <= b.GetHashCode() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
        }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (a == null || b == null) return;
            if (ignore) _ignored.Add(Pair(a, b)); else _ignored.Remove(Pair(a, b));
        }

        private static int LayerKey(int a, int b) { return System.Math.Min(a, b) * 32 + System.Math.Max(a, b); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = LayerKey(layer1, layer2);
            if (ignore) _ignoredLayers.Add(key); else _ignoredLayers.Remove(key);
        }

        /// <summary>Sends OnCollisionEnter to both objects of each pair that began to overlap, where one side moved this frame.</summary>
        internal static void Contacts()
        {
            // A collider whose scripts have not started yet (made this frame) waits for the next
            // frame, as Unity runs Start before an object's first physics step.
            // Layers that collide with no layer are left out at once (a grid of tiles, say).
            var lonely = Enumerable.Range(0, 32).Where(l => Enumerable.Range(0, 32).All(o => _ignoredLayers.Contains(LayerKey(l, o)))).ToList();
            var all = Live().Where(c => !lonely.Contains(c.gameObject.layer) && c.GetComponents<MonoBehaviour>().All(b => b._started || !b.enabled)).ToList();
            var bounds = new Dictionary<Collider, Bounds>();
            System.Func<Collider, Bounds> boundsOf = c =>
            {
                Bounds found;
                if (!bounds.TryGetValue(c, out found)) bounds[c] = found = c.bounds;
                return found;
            };
            // A collider seen for the first time has not moved yet: it is only placed.
            var positions = all.ToDictionary(c => c, c => c.transform.position);
            foreach (var c in all.Where(c => float.IsNaN(c._lastPosition.x))) c._lastPosition = positions[c];
            var moved = all.Where(c => positions[c] != c._lastPosition).ToList();
            var movedSet = new HashSet<Collider>(moved);
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            // No Rigidbody is needed for a pair here, while Unity sends collision messages only
            // when at least one side has a non-kinematic Rigidbody.
            foreach (var a in moved)
                foreach (var b in all)
                {
                    if (a == b || a.gameObject == b.gameObject || !boundsOf(a).Intersects(boundsOf(b))) continue;
                    var pair = Pair(a, b);
                    if (_ignored.Contains(pair) || _ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer))) continue;
                    now.Add(pair);
                }
            foreach (var c in moved) c._lastPosition = positions[c];
            foreach (var pair in now.Where(p => !_touching.Contains(p)).ToList())
            {
                var point = (boundsOf(pair.Key).center + boundsOf(pair.Value).center) * 0.5f;
                Send(pair.Key, pair.Value, point);
                Send(pair.Value, pair.Key, point);
            }
            _touching.RemoveWhere(p => !p.Key || !p.Value || (movedSet.Contains(p.Key) || movedSet.Contains(p.Value)) && !boundsOf(p.Key).Intersects(boundsOf(p.Value)));
            _touching.UnionWith(now);
        }

        private static void Send(Collider self, Collider other, Vector3 point)
        {
            if (!self || !other) return;
            // Each contact is the midpoint of the two box centres with a zero normal, while Unity
            // gives points on the touching surfaces with their normals.
            var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
            foreach (var b in self.GetComponents<MonoBehaviour>())
            {
                try { Engine.Call(b, "OnCollisionEnter", collision); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
