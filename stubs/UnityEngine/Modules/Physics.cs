// Engine stand-in: colliders, rigidbodies and Physics queries (no simulation: rays meet the active colliders' bounds, a controller moves where it is told and reports what it touches, a trigger tells when a moving collider enters it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        /// <summary>The ray against the bounds (slab test); a ray that starts inside does not hit, as in Unity.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Bounds b = bounds;
            Vector3 o = ray.origin, d = ray.direction, mn = b.min, mx = b.max;
            if (b.Contains(o) || d == Vector3.zero) return false;
            float near = 0f, far = maxDistance;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
                float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > near) { near = t1; axis = i; }
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            var normal = Vector3.zero;
            if (axis >= 0) normal[axis] = d[axis] > 0 ? -1f : 1f;
            hitInfo = new RaycastHit { point = ray.GetPoint(near), normal = normal, distance = near, collider = this };
            return true;
        }

        /// <summary>The world box of a local box (the axis-aligned box around its eight corners).</summary>
        internal Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => WorldBounds(center, size);
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The box encloses the rotated cube around the sphere, so a rotated sphere's bounds grow:
        /// with radius 0.5 turned 45 degrees about y, the box spans about 1.41 in x and z instead
        /// of 1, while Unity's sphere bounds stay the same under rotation.
        /// </summary>
        public override Bounds bounds => WorldBounds(center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds { get { var size = Vector3.one * radius * 2f; size[direction] = Mathf.Max(height, radius * 2f); return WorldBounds(center, size); } }
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public override Bounds bounds => sharedMesh != null ? WorldBounds(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds;
    }

    public class CharacterController : Collider
    {
        Vector3 m_Velocity;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 velocity => m_Velocity;

        // The capsule stands upright whatever the rotation: a vertical segment of half length (height / 2 - radius) around the centre.
        float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.z));
        float HalfSegment => Mathf.Max(height * 0.5f * Mathf.Abs(transform.lossyScale.y) - Radius, 0f);
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(Radius * 2f, (HalfSegment + Radius) * 2f, Radius * 2f));

        /// <summary>Moves by the motion, then calls OnControllerColliderHit on the object's scripts for each active collider the capsule touches (triggers and layers that ignore each other excepted).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // The whole motion is applied even when it runs into colliders, so hits are reported
            // for overlaps after the move; Unity's controller stops at colliders or slides along
            // them instead.
            transform.position += motion;
            m_Velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            var flags = CollisionFlags.None;
            Vector3 c = transform.TransformPoint(center);
            float r = Radius, half = HalfSegment;
            foreach (var other in FindObjectsOfType<Collider>())
            {
                if (other == this || !other.enabled || other.isTrigger || Physics.GetIgnoreLayerCollision(gameObject.layer, other.gameObject.layer)) continue;
                Bounds b = other.bounds;
                // The box's point nearest the centre is also nearest the segment, which only spans y.
                var p = b.ClosestPoint(c);
                var onSegment = new Vector3(c.x, Mathf.Clamp(p.y, c.y - half, c.y + half), c.z);
                var away = onSegment - p;
                if (away.magnitude > r) continue;
                var normal = away.magnitude > 0 ? away.normalized : -motion.normalized;
                flags |= normal.y > 0.7f ? CollisionFlags.Below : normal.y < -0.7f ? CollisionFlags.Above : CollisionFlags.Sides;
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = other, point = p, normal = normal }, SendMessageOptions.DontRequireReceiver);
            }
            return flags;
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// Force and Acceleration are added whole rather than scaled by the fixed time step as in
        /// Unity: a Force of 10 on mass 2 adds 5 to velocity here at once, against 0.1 per step in
        /// Unity with a 0.02 step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass; }
        public void Sleep() { velocity = Vector3.zero; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<int> s_Ignored = new HashSet<int>();
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The physics step's trigger messages: a trigger and a collider that moves (a
        /// CharacterController or one with a Rigidbody) whose bounds have begun to overlap since
        /// the last step send OnTriggerEnter(other) to both objects' scripts, once for the overlap.
        /// </summary>
        internal static void SendTriggers()
        {
            var all = Object.FindObjectsOfType<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            foreach (var a in all)
            {
                Rigidbody body = a.attachedRigidbody;
                if (!a.enabled || !(a is CharacterController || body != null)) continue;
                foreach (var b in all)
                {
                    if (b == a || !b.enabled || !(a.isTrigger || b.isTrigger) || b.gameObject == a.gameObject || (body != null && b.attachedRigidbody == body)
                        || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (touching.Add(pair) && !s_Touching.Contains(pair)) entered.Add(pair);
                }
            }
            s_Touching = touching;
            // Only OnTriggerEnter is sent; Unity also sends OnTriggerStay while a pair keeps
            // overlapping and OnTriggerExit when it separates, which this step never does.
            foreach (var (a, b) in entered)
            {
                if (a != null && a.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (b != null && b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int AllLayers = ~0;

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(new Ray(origin, direction), out _);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        /// <summary>
        /// The QueryTriggerInteraction argument is dropped here and in the Ray overload below, so
        /// triggers are hit even with Ignore; in Unity Ignore leaves triggers out of the query.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Ray ray) => Raycast(ray, out _);
        public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out _, maxDistance);
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) => Raycast(ray, out hitInfo, maxDistance, layerMask);
        /// <summary>The nearest hit among the active colliders on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, Mathf.Infinity);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        /// <summary>Every hit among the active colliders on the mask's layers, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out var hit, maxDistance)) hits.Add(hit);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            int k = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) s_Ignored.Add(k); else s_Ignored.Remove(k);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_Ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
    }
}
