// Stand-in for Unity's 2D physics (box and circle colliders at their object's position, overlap
// queries, trigger and collision messages each frame) and a flat 3D ray cast for picking.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal Vector2 Center => (Vector2)transform.position + Vector2.Scale(offset, transform.lossyScale);
        internal virtual Vector2 Half => Vector2.zero;
        public Bounds bounds => new Bounds(Center, Half * 2f);
        public virtual bool OverlapPoint(Vector2 p) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x) / 2, Mathf.Abs(size.y * transform.lossyScale.y) / 2);
        public override bool OverlapPoint(Vector2 p) { var c = Center; var h = Half; return Mathf.Abs(p.x - c.x) <= h.x && Mathf.Abs(p.y - c.y) <= h.y; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        internal override Vector2 Half => new Vector2(Radius, Radius);
        public override bool OverlapPoint(Vector2 p) => Vector2.Distance(p, Center) <= Radius;
    }

    /// <summary>A body: colliders on its object and below (without a body of their own) move and touch as one.</summary>
    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static void ResetContacts() => contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Live() => Host.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>A collider that holds the point, triggers included (the last one added is on top).</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Live().LastOrDefault(c => c.OverlapPoint(point));

        /// <summary>A collider below another's object is part of that body (no contacts between them) unless a Rigidbody2D of its own lies between.</summary>
        static bool OnBody(Collider2D child, Collider2D parent)
        {
            if (!child.transform.IsChildOf(parent.transform)) return false;
            for (var t = child.transform; t != parent.transform; t = t.parent) if (t.GetComponent<Rigidbody2D>() != null) return false;
            return true;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(ca.Center, cb.Center) <= ca.Radius + cb.Radius;
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
            if (b is CircleCollider2D c2 && a is BoxCollider2D b2) return CircleBox(c2, b2);
            var d = a.Center - b.Center; var h = a.Half + b.Half;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }
        static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            var bc = b.Center; var h = b.Half; var p = c.Center;
            var q = new Vector2(Mathf.Clamp(p.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(p.y, bc.y - h.y, bc.y + h.y));
            return Vector2.Distance(p, q) <= c.Radius;
        }

        /// <summary>One physics step: Enter/Stay/Exit messages for pairs that overlap (or stopped overlapping).</summary>
        internal static void Step()
        {
            var live = Live();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && !OnBody(live[i], live[j]) && !OnBody(live[j], live[i]) && Overlap(live[i], live[j]))
                        now.Add((live[i], live[j]));
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Message(p, "Exit");
            foreach (var p in now) Message(p, contacts.Contains(p) ? "Stay" : "Enter");
            contacts = now;
        }
        /// <summary>An object leaving (deactivated or destroyed) ends its contacts with Exit messages, as Unity does.</summary>
        internal static void Release(GameObject go)
        {
            foreach (var p in contacts.Where(p => p.Item1.transform.IsChildOf(go.transform) || p.Item2.transform.IsChildOf(go.transform)).ToList())
            {
                contacts.Remove(p);
                Message(p, "Exit");
            }
        }
        static void Message((Collider2D a, Collider2D b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            if (trigger)
            {
                if (p.a) Host.Send(p.a.gameObject, "OnTrigger" + phase + "2D", p.b);
                if (p.b) Host.Send(p.b.gameObject, "OnTrigger" + phase + "2D", p.a);
            }
            else
            {
                if (p.a) Host.Send(p.a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.b, otherCollider = p.a });
                if (p.b) Host.Send(p.b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.a, otherCollider = p.b });
            }
        }
    }

    // ---------------------------------------------------------------- 3D picking
    public class Collider : Behaviour
    {
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector2 textureCoord;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        /// <summary>Hits flat colliders facing the camera: a box from position and scale; textureCoord 0..1 across it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                var b = c.bounds;
                if (ray.direction.z == 0) continue;
                float t = (b.center.z - ray.origin.z) / ray.direction.z;
                if (t < 0 || t > best) continue;
                var p = ray.origin + ray.direction * t;
                // This stub fills textureCoord for the BoxCollider, from 0 to 1 across its face.
                // Unity fills textureCoord only for a MeshCollider and gives zero for any other
                // collider.
                float u = (p.x - b.min.x) / b.size.x, v = (p.y - b.min.y) / b.size.y;
                if (u < 0 || u > 1 || v < 0 || v > 1) continue;
                best = t; found = true;
                hit = new RaycastHit { collider = c, point = p, textureCoord = new Vector2(u, v), distance = t };
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, direction), out hit, maxDistance);
    }

}
