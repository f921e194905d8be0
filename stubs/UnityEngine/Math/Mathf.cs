// Stand-in for UnityEngine's Mathf (Unity is not on this machine): plain math.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Mathf
    {
        internal const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        internal static float Max(float a, float b) { return a > b ? a : b; }

        // Round takes half to even (Math.Round).
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }

        public static float Clamp01(float value)
        {
            if (value < 0F) return 0F;
            if (value > 1F) return 1F;
            return value;
        }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float LerpAngle(float a, float b, float t)
        {
            return a + DeltaAngle(a, b) * Clamp01(t);
        }

        // The shortest signed turn from current to target, in (-180, 180] degrees.
        public static float DeltaAngle(float current, float target)
        {
            float turn = (target - current) % 360F;
            if (turn > 180F) return turn - 360F;
            if (turn <= -180F) return turn + 360F;
            return turn;
        }

        // Two floats this close are one value where the stand-in compares points and colours, so that
        // float rounding does not part them.
        internal static bool Near(float a, float b) { return Math.Abs(a - b) < 1e-5F; }

        // The host's screen prints a number with one decimal, and one that rounds to zero as "0.0",
        // without a sign.
        internal static string Format(float f)
        {
            string s = f.ToString("F1", CultureInfo.InvariantCulture);
            if (s.Length > 1 && s[0] == '-' && s.IndexOfAny(new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'I', 'N' }) < 0) s = s.Substring(1);
            return s;
        }
    }
}
