// Stand-in for UnityEngine's Color (Unity is not on this machine): plain math.
using System;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1F; }

        public static Color blue { get { return new Color(0F, 0F, 1F, 1F); } }
        public static Color white { get { return new Color(1F, 1F, 1F, 1F); } }
        public static Color gray { get { return new Color(.5F, .5F, .5F, 1F); } }
        public static Color clear { get { return new Color(0F, 0F, 0F, 0F); } }

        public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }

        internal static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        // Same colour when each channel matches to Mathf.Near; List<Color>.Contains asks Equals.
        public static bool operator ==(Color a, Color b) { return Mathf.Near(a.r, b.r) && Mathf.Near(a.g, b.g) && Mathf.Near(a.b, b.b) && Mathf.Near(a.a, b.a); }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        /// <summary>
        /// Unity's Color.Equals compares channels exactly, but this stub's Equals uses the
        /// near-match ==.
        /// </summary>
        public bool Equals(Color other) { return this == other; }

        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
    }
}
