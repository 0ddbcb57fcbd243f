// Stand-in for the Unity engine: 2D colliders and queries. Circles (radius, transform position
// and scale) and tilemap colliders (one cell-sized box per tile); each frame overlapping pairs send
// OnTriggerEnter2D/Stay2D/Exit2D to both objects; Raycast, OverlapCircleAll and LinecastAll test
// against the same shapes, honouring the layer mask.
using System;
using System.Collections.Generic;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The bounds hold only the transform's position as centre, with zero size; Unity gives the
        /// collider's world-space box, whose size follows the shape and scale.
        /// </summary>
        public Bounds bounds { get { return new Bounds { center = transform.position }; } }

        internal bool Usable { get { return !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy; } }

        // Boxes (centre, half size) that make up a tilemap collider, or none.
        internal virtual IEnumerable<KeyValuePair<Vector2, Vector2>> Boxes() { yield break; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal Vector2 WorldCenter
        {
            get { return transform.position; }
        }

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static Dictionary<long, Tuple<Collider2D, Collider2D>> s_Contacts = new Dictionary<long, Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders(int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider2D && ((Collider2D)c).Usable) list.Add((Collider2D)c);
            }
            return list;
        }

        static bool Overlaps(CircleCollider2D a, Collider2D b)
        {
            CircleCollider2D bc = b as CircleCollider2D;
            if (bc != null)
            {
                float r = a.WorldRadius + bc.WorldRadius;
                return (a.WorldCenter - bc.WorldCenter).sqrMagnitude < r * r;
            }
            return CircleHitsBoxes(a.WorldCenter, a.WorldRadius, b);
        }

        static bool CircleHitsBoxes(Vector2 center, float radius, Collider2D b)
        {
            foreach (var box in b.Boxes())
            {
                float dx = Math.Max(Math.Abs(center.x - box.Key.x) - box.Value.x, 0f);
                float dy = Math.Max(Math.Abs(center.y - box.Key.y) - box.Value.y, 0f);
                if (dx * dx + dy * dy < radius * radius) return true;
            }
            return false;
        }

        // Called once per frame by EngineLoop.Step.
        internal static void Simulate()
        {
            List<Collider2D> all = Colliders(~0);
            var now = new Dictionary<long, Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D x = all[i], y = all[j];
                    // Colliders of one object, or of one rigidbody (a child without its own), do not meet.
                    if (x.m_GameObject == y.m_GameObject || Body(x) != null && Body(x) == Body(y) || !Meet(x.m_GameObject.layer, y.m_GameObject.layer)) continue;
                    // Every overlapping pair counts as a trigger contact, whatever its isTrigger
                    // setting and whether either side has a Rigidbody2D. Unity sends trigger
                    // messages only when one collider is a trigger and one of the two has a
                    // Rigidbody2D, and it pushes solid pairs apart with collision messages. The
                    // test here also runs once per frame rather than at Unity's fixed physics
                    // step.
                    bool hit = x is CircleCollider2D ? Overlaps((CircleCollider2D)x, y) : y is CircleCollider2D && Overlaps((CircleCollider2D)y, x);
                    if (hit) now[x.m_InstanceID < y.m_InstanceID ? ((long)x.m_InstanceID << 32) | (uint)y.m_InstanceID : ((long)y.m_InstanceID << 32) | (uint)x.m_InstanceID] = Tuple.Create(x, y);
                }
            var before = s_Contacts;
            s_Contacts = now;
            foreach (var pair in now)
                SendPair(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in before)
                if (!now.ContainsKey(pair.Key)) SendPair(pair.Value, "OnTriggerExit2D");
        }

        static void SendPair(Tuple<Collider2D, Collider2D> pair, string message)
        {
            SendTo(pair.Item1, pair.Item2, message);
            SendTo(pair.Item2, pair.Item1, message);
        }

        static void SendTo(Collider2D self, Collider2D other, string message)
        {
            if (self.m_Destroyed || !self.m_GameObject.activeInHierarchy) return;
            foreach (Component c in self.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) EngineLoop.Send((MonoBehaviour)c, message, other);
        }

        internal static void ResetContacts() { s_Contacts.Clear(); }

        // A collider of the object (or under it) that is destroyed ends its contacts at once, while
        // both objects still hold their components, as Unity's callbacks on disable do.
        internal static void EndContacts(GameObject go)
        {
            foreach (var pair in new List<KeyValuePair<long, Tuple<Collider2D, Collider2D>>>(s_Contacts))
                if (Under(pair.Value.Item1.transform, go.transform) || Under(pair.Value.Item2.transform, go.transform))
                {
                    s_Contacts.Remove(pair.Key);
                    SendPair(pair.Value, "OnTriggerExit2D");
                }
        }

        // The project's layer collision matrix: the detection areas (Ignore Raycast) meet only the
        // characters' layers; monsters and bullets meet nothing on the Default layer (the triggers
        // that wait for a player: circles, boxes, the tutorial's rooms).
        static bool Meet(int a, int b)
        {
            int detection = LayerMask.NameToLayer("Ignore Raycast");
            int characters = LayerMask.GetMask("LocalPlayer", "OtherPlayer", "Monster");
            int apart = LayerMask.GetMask("Monster", "Bullet", "MonsterBullet");
            if (a == detection || b == detection) return (characters & (1 << (a == detection ? b : a))) != 0;
            return !(a == 0 && (apart & (1 << b)) != 0 || b == 0 && (apart & (1 << a)) != 0);
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.m_Parent)
            {
                Rigidbody2D body = t.m_GameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.m_Parent)
                if (t == root) return true;
            return false;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                CircleCollider2D cc = c as CircleCollider2D;
                if (cc != null ? (cc.WorldCenter - point).magnitude <= radius + cc.WorldRadius : CircleHitsBoxes(point, radius, c))
                    list.Add(c);
            }
            return list.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, direction.normalized, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            return Cast(start, (end - start).normalized, (end - start).magnitude, layerMask).ToArray();
        }

        // All hits along the ray, nearest first; a ray that starts inside a shape hits it at distance 0.
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 dir, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                float best = float.PositiveInfinity;
                CircleCollider2D cc = c as CircleCollider2D;
                if (cc != null) best = RayCircle(origin, dir, cc.WorldCenter, cc.WorldRadius);
                else
                    foreach (var box in c.Boxes()) best = Math.Min(best, RayBox(origin, dir, box.Key, box.Value));
                if (best <= distance)
                    hits.Add(new RaycastHit2D { collider = c, distance = best, point = origin + dir * best });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 m = o - c;
            float cq = Vector2.Dot(m, m) - r * r;
            if (cq <= 0f) return 0f;
            float b = Vector2.Dot(m, d);
            float disc = b * b - cq;
            if (b > 0f || disc < 0f) return float.PositiveInfinity;
            return -b - (float)Math.Sqrt(disc);
        }

        static float RayBox(Vector2 o, Vector2 d, Vector2 c, Vector2 half)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = (axis == 0 ? c.x : c.y) - (axis == 0 ? half.x : half.y);
                float hi = (axis == 0 ? c.x : c.y) + (axis == 0 ? half.x : half.y);
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return float.PositiveInfinity;
            }
            return tmin;
        }
    }
}
