// Stand-in for Unity's runtime (UnityEngine): 2D colliders (circle, box), LinecastAll over the
// active ones in a layer mask, and LayerMask with its layer names. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        /// <summary>Where the segment a-b first meets the collider, as a fraction of it; -1 if never.</summary>
        internal virtual float Intersect(Vector2 a, Vector2 b) { return -1f; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Intersect(Vector2 a, Vector2 b)
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 d = b - a, f = a - c;
            if (f.sqrMagnitude <= r * r) return 0f;
            float qa = Vector2.Dot(d, d), qb = 2 * Vector2.Dot(f, d), qc = f.sqrMagnitude - r * r;
            float disc = qb * qb - 4 * qa * qc;
            if (qa == 0f || disc < 0f) return -1f;
            float t = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
            return t >= 0f && t <= 1f ? t : -1f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override float Intersect(Vector2 a, Vector2 b)
        {
            Vector2 la = transform.InverseTransformPoint(a), lb = transform.InverseTransformPoint(b);
            Vector2 min = offset - size / 2, max = offset + size / 2;
            float t0 = 0f, t1 = 1f;
            Vector2 d = lb - la;
            for (int axis = 0; axis < 2; axis++)
            {
                float p = axis == 0 ? la.x : la.y, dp = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (dp == 0f)
                {
                    if (p < lo || p > hi) return -1f;
                    continue;
                }
                float u0 = (lo - p) / dp, u1 = (hi - p) / dp;
                if (u0 > u1) { float tmp = u0; u0 = u1; u1 = tmp; }
                t0 = Math.Max(t0, u0);
                t1 = Math.Min(t1, u1);
                if (t0 > t1) return -1f;
            }
            return t0;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float fraction { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Every active collider in the mask that the segment crosses, nearest first.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var hits = new List<RaycastHit2D>();
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                // The default mask of -1 also hits layer 2 (Ignore Raycast), which Unity's default
                // raycast layers leave out.
                if (go.m_asset || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (!c.enabled) continue;
                    float t = c.Intersect(start, end);
                    if (t < 0f) continue;
                    hits.Add(new RaycastHit2D { collider = c, fraction = t });
                }
            }
            hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>();

        int m_mask;

        public static implicit operator int(LayerMask mask) { return mask.m_mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_mask = intVal }; }

        /// <summary>A name not yet known gets the next user layer, from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer here, where Unity returns -1.
            if (!s_layers.TryGetValue(layerName, out int layer))
            {
                layer = Math.Max(7, MaxLayer()) + 1;
                s_layers[layerName] = layer;
            }
            return layer;
        }

        static int MaxLayer()
        {
            int max = 0;
            foreach (int l in s_layers.Values) max = Math.Max(max, l);
            return max;
        }
    }
}
