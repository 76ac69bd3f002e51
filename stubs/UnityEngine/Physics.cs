// Stand-in for the Unity engine (not Unity's code): plain physics with axis-aligned box colliders
// and no gravity, and straight-line navigation with off-mesh links between floor levels.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    // Every collider is a box along the axes at the transform's position.
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 HalfSize { get; }
        /// <summary>
        /// Rotation and scale of the transform are not applied, where Unity scales and turns the
        /// collider with its object.
        /// </summary>
        internal Vector3 Middle { get { return transform.position + center; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size / 2; } }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 HalfSize { get { return new Vector3(radius, height / 2, radius); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        static Vector3 WithAxis(Vector3 v, int i, float value)
        {
            if (i == 0) v.x = value; else if (i == 1) v.y = value; else v.z = value;
            return v;
        }

        static Collider[] Colliders() { return (Collider[])Object.FindObjectsOfType(typeof(Collider)); }

        // Nearest active collider along the ray, skipping layer 2 (Ignore Raycast) and rays that
        // start inside a collider.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if (c.gameObject.layer == 2) continue;
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), d = Axis(dir, i);
                    float lo = Axis(c.Middle - c.HalfSize, i), hi = Axis(c.Middle + c.HalfSize, i);
                    if (d == 0)
                    {
                        if (o < lo || o > hi) far = float.MinValue;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near < 0 || near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + dir * near, distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }

        // Moves each non-kinematic body; a trigger it enters is told once, and a solid collider it
        // meets is told and bounced off along the axis of least overlap.
        internal static void Step()
        {
            Collider[] colliders = Colliders();
            foreach (Rigidbody body in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                // Kinematic bodies neither move nor raise triggers here, unlike Unity, where a
                // kinematic body still sets off triggers it overlaps.
                if (body.isKinematic) continue;
                body.transform.position += body.velocity * Time.deltaTime;
                Collider mine = body.GetComponent<Collider>();
                if (mine == null) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == body.gameObject || !other.gameObject.activeInHierarchy) continue;
                    Vector3 gap = mine.Middle - other.Middle;
                    Vector3 depth = mine.HalfSize + other.HalfSize - new Vector3(Mathf.Abs(gap.x), Mathf.Abs(gap.y), Mathf.Abs(gap.z));
                    if (depth.x <= 0 || depth.y <= 0 || depth.z <= 0)
                    {
                        // Leaving only forgets the pair: no OnTriggerExit or OnTriggerStay is
                        // sent, as Unity would send.
                        touching.Remove((mine, other));
                        continue;
                    }
                    if (mine.isTrigger || other.isTrigger)
                    {
                        if (!touching.Add((mine, other))) continue;
                        body.SendMessage("OnTriggerEnter", other);
                        other.SendMessage("OnTriggerEnter", mine);
                        continue;
                    }
                    int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
                    float push = Axis(gap, axis) < 0 ? -Axis(depth, axis) : Axis(depth, axis);
                    // The velocity along that axis is reversed, a full bounce, where Unity's
                    // default material has no bounciness and the body just stops against it.
                    body.velocity = WithAxis(body.velocity, axis, -Axis(body.velocity, axis));
                    body.transform.position = WithAxis(body.transform.position, axis, Axis(body.transform.position, axis) + push);
                    body.SendMessage("OnCollisionEnter", new Collision { collider = other });
                    other.SendMessage("OnCollisionEnter", new Collision { collider = mine });
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    public sealed class OffMeshLink : Behaviour
    {
        public Transform startTransform;
        public Transform endTransform;
        public bool activated = true;
    }

    public struct OffMeshLinkData
    {
        public OffMeshLink offMeshLink;
    }

    /// <summary>
    /// Walks straight to its destination at speed. A destination on another level (height) is
    /// reached through an active OffMeshLink: the agent walks to the link's end on its own level,
    /// then reports the link and waits for CompleteOffMeshLink.
    /// </summary>
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool hasPath;

        public float speed = 3.5f;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool isStopped { get; private set; }
        public Vector3 desiredVelocity { get; private set; }
        public bool isOnOffMeshLink { get; private set; }
        public OffMeshLinkData currentOffMeshLinkData { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public void ActivateCurrentOffMeshLink(bool activated) { currentOffMeshLinkData.offMeshLink.activated = activated; }
        public void CompleteOffMeshLink() { isOnOffMeshLink = false; }

        static bool SameLevel(Vector3 a, Vector3 b) { return Mathf.Abs(a.y - b.y) < 0.5f; }

        internal void Step()
        {
            desiredVelocity = Vector3.zero;
            if (!enabled || isStopped || !hasPath || isOnOffMeshLink) return;
            Vector3 position = transform.position, goal = destination;
            OffMeshLink link = null;
            if (!SameLevel(position, goal))
            {
                foreach (OffMeshLink l in (OffMeshLink[])Object.FindObjectsOfType(typeof(OffMeshLink)))
                {
                    if (!l.activated) continue;
                    Transform near = SameLevel(l.startTransform.position, position) ? l.startTransform : l.endTransform;
                    Transform far = near == l.startTransform ? l.endTransform : l.startTransform;
                    if (SameLevel(near.position, position) && SameLevel(far.position, goal)) link = l;
                    if (link != null) { goal = near.position; break; }
                }
                // No open way to that level: wait where it stands.
                if (link == null) return;
            }
            Vector3 way = goal - position;
            if (way.magnitude <= speed * Time.deltaTime)
            {
                position = goal;
                if (link != null)
                {
                    // The agent always waits for CompleteOffMeshLink, unlike Unity, whose agents
                    // cross links on their own by default.
                    isOnOffMeshLink = true;
                    currentOffMeshLinkData = new OffMeshLinkData { offMeshLink = link };
                }
            }
            else
            {
                desiredVelocity = way.normalized * speed;
                position += desiredVelocity * Time.deltaTime;
            }
            // updateRotation is not read: the agent never turns, where Unity turns it toward its
            // movement.
            if (updatePosition) transform.position = position;
        }
    }
}
