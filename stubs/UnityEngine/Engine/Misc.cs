// Stand-in for Unity's Light, RenderSettings, Gizmos, GUI, Handheld and SystemInfo (Unity is not on this machine): lights and fog keep their settings, the editor's gizmos and the immediate-mode GUI draw nothing (a GUI button is never pressed), a vibration is counted, the device is this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum FogMode { Linear, ExponentialSquared }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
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
        internal static float fogDensity { get; set; }
        internal static Color ambientLight { get; set; }
        internal static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>No immediate-mode GUI in the stand-in: nothing is drawn and no button is pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Handheld
    {
        /// <summary>How many times the device was asked to vibrate.</summary>
        internal static int VibrateCount;
        public static void Vibrate() { VibrateCount++; }
    }
}
