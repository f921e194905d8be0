// Stand-in for the geometry behind Unity's colliders (Unity is not on this machine): world-space
// oriented boxes and capsules (a sphere is a capsule of zero length) with closest points, bounds,
// overlap tests and ray hits.
using System;

namespace UnityEngine
{
    internal struct Shape
    {
        public bool IsBox;
        public Vector3 Center, Half;        // box: center, half extents along its own axes
        public Quaternion Rotation;          // box: orientation
        public Vector3 A, B;                 // capsule: the segment
        public float Radius;                 // capsule: radius

        public static Shape Box(Vector3 center, Quaternion rotation, Vector3 half)
        {
            return new Shape { IsBox = true, Center = center, Rotation = rotation, Half = half };
        }
        public static Shape Capsule(Vector3 a, Vector3 b, float radius) { return new Shape { A = a, B = b, Radius = radius }; }

        public Vector3 Mid { get { return IsBox ? Center : (A + B) * 0.5f; } }
        public Shape Moved(Vector3 d) { Shape s = this; s.Center += d; s.A += d; s.B += d; return s; }

        public Bounds Bounds
        {
            get
            {
                if (!IsBox)
                {
                    Vector3 r = new Vector3(Radius, Radius, Radius);
                    return new Bounds(Vector3.Min(A, B) - r, Vector3.Max(A, B) + r);
                }
                Vector3 x = Abs(Rotation * new Vector3(Half.x, 0, 0)), y = Abs(Rotation * new Vector3(0, Half.y, 0)), z = Abs(Rotation * new Vector3(0, 0, Half.z));
                Vector3 reach = x + y + z;
                return new Bounds(Center - reach, Center + reach);
            }
        }
        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        /// <summary>The point of the shape nearest to p: p itself when inside.</summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            if (IsBox)
            {
                Vector3 l = Quaternion.Inverse(Rotation) * (p - Center);
                l = new Vector3(Mathf.Clamp(l.x, -Half.x, Half.x), Mathf.Clamp(l.y, -Half.y, Half.y), Mathf.Clamp(l.z, -Half.z, Half.z));
                return Center + Rotation * l;
            }
            Vector3 q = OnSegment(A, B, p), v = p - q;
            return v.sqrMagnitude <= Radius * Radius ? p : q + v.normalized * Radius;
        }
        public float Distance(Vector3 p) { return (ClosestPoint(p) - p).magnitude; }
        public bool Contains(Vector3 p)
        {
            if (!IsBox) return (OnSegment(A, B, p) - p).sqrMagnitude < Radius * Radius;
            Vector3 l = Quaternion.Inverse(Rotation) * (p - Center);
            return Math.Abs(l.x) < Half.x && Math.Abs(l.y) < Half.y && Math.Abs(l.z) < Half.z;
        }
        public static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        public static bool Overlap(Shape s, Shape t)
        {
            if (s.IsBox && t.IsBox) return BoxesOverlap(s, t);
            if (s.IsBox) { Shape x = s; s = t; t = x; }
            return SegmentDistance(s.A, s.B, t) <= s.Radius + 1e-5f;
        }
        /// <summary>The least distance from the segment ab to the shape: the distance to a convex shape is
        /// convex along the segment, so a ternary search finds it.</summary>
        static float SegmentDistance(Vector3 a, Vector3 b, Shape t)
        {
            if ((b - a).sqrMagnitude < 1e-12f) return t.Distance(a);
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (t.Distance(Vector3.LerpUnclamped(a, b, m1)) > t.Distance(Vector3.LerpUnclamped(a, b, m2))) lo = m1; else hi = m2;
            }
            return t.Distance(Vector3.LerpUnclamped(a, b, (lo + hi) * 0.5f));
        }
        static bool BoxesOverlap(Shape s, Shape t)
        {
            Vector3[] ax = { s.Rotation * Vector3.right, s.Rotation * Vector3.up, s.Rotation * Vector3.forward };
            Vector3[] bx = { t.Rotation * Vector3.right, t.Rotation * Vector3.up, t.Rotation * Vector3.forward };
            Vector3 d = t.Center - s.Center;
            bool Separated(Vector3 axis)
            {
                if (axis.sqrMagnitude < 1e-10f) return false;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++) { ra += Math.Abs(Vector3.Dot(axis, ax[i])) * s.Half[i]; rb += Math.Abs(Vector3.Dot(axis, bx[i])) * t.Half[i]; }
                return Math.Abs(Vector3.Dot(axis, d)) > ra + rb + 1e-5f;
            }
            for (int i = 0; i < 3; i++) if (Separated(ax[i]) || Separated(bx[i])) return false;
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) if (Separated(Vector3.Cross(ax[i], bx[j]))) return false;
            return true;
        }

        /// <summary>Where a ray (unit direction) enters the shape; none when it starts inside, as in Unity.</summary>
        public bool Raycast(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            // The direction is used as given and never normalized, so a ray whose direction is not
            // of unit length gets distances measured in multiples of that direction, unlike Unity,
            // whose Ray scales its direction to unit length.
            distance = 0f; normal = Vector3.zero;
            return IsBox ? RayBox(origin, dir, ref distance, ref normal) : RayCapsule(origin, dir, ref distance, ref normal);
        }
        bool RayBox(Vector3 origin, Vector3 dir, ref float distance, ref Vector3 normal)
        {
            Quaternion inv = Quaternion.Inverse(Rotation);
            Vector3 o = inv * (origin - Center), d = inv * dir;
            if (Math.Abs(o.x) <= Half.x && Math.Abs(o.y) <= Half.y && Math.Abs(o.z) <= Half.z) return false;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -Half[i] || o[i] > Half[i]) return false; continue; }
                float t1 = (-Half[i] - o[i]) / d[i], t2 = (Half[i] - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            Vector3 face = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            distance = tmin; normal = Rotation * (d[axis] > 0 ? face * -1f : face);
            return true;
        }
        bool RayCapsule(Vector3 origin, Vector3 dir, ref float distance, ref Vector3 normal)
        {
            if (Contains(origin)) return false;
            float best = float.PositiveInfinity, radius = Radius;
            Vector3 bestN = Vector3.zero;
            void Sphere(Vector3 c)
            {
                Vector3 m = origin - c;
                float b = Vector3.Dot(m, dir), cc = m.sqrMagnitude - radius * radius, disc = b * b - cc;
                if (disc < 0f) return;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0f && t < best) { best = t; bestN = (origin + dir * t - c).normalized; }
            }
            Sphere(A); Sphere(B);
            Vector3 ab = B - A;
            float len = ab.magnitude;
            if (len > 1e-6f)
            {
                Vector3 u = ab / len, m = origin - A;
                float du = Vector3.Dot(dir, u), mu = Vector3.Dot(m, u);
                float qa = 1f - du * du, qb = 2f * (Vector3.Dot(m, dir) - mu * du), qc = m.sqrMagnitude - mu * mu - Radius * Radius;
                float disc = qb * qb - 4f * qa * qc;
                if (qa > 1e-9f && disc >= 0f)
                {
                    float t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa), s = mu + t * du;
                    if (t >= 0f && s >= 0f && s <= len && t < best) { best = t; Vector3 p = origin + dir * t; bestN = (p - (A + u * s)).normalized; }
                }
            }
            if (float.IsPositiveInfinity(best)) return false;
            distance = best; normal = bestN;
            return true;
        }
    }
}
