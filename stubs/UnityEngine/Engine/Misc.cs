// Stand-in for Unity's Light, RenderSettings, Gizmos, GUI, Handheld and SystemInfo (Unity is not on this machine): lights and fog keep their settings, the editor's gizmos and the immediate-mode GUI draw nothing (a GUI button is never pressed), a vibration is counted, the device is this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    /// <summary>The scene's fog and ambient settings; a fresh start puts back Unity's defaults.</summary>
    public static class RenderSettings
    {
        static RenderSettings() { Defaults(); PlayerLoop.OnReset += Defaults; }
        static void Defaults()
        {
            fog = false; fogMode = FogMode.ExponentialSquared; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogStartDistance = 0f; fogEndDistance = 300f; fogDensity = 0.01f; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null;
        }
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static float fogDensity { get; set; }
        public static Color ambientLight { get; set; }
        public static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>No immediate-mode GUI in the stand-in: nothing is drawn and no button is pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
    }

    public static class Handheld
    {
        /// <summary>How many times the device was asked to vibrate.</summary>
        internal static int VibrateCount;
        public static void Vibrate() { VibrateCount++; }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id for this machine: a hash of its name and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
    }
}
