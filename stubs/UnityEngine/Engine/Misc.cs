// Stand-in for Unity's Light, RenderSettings, Gizmos, GUI and Handheld (Unity is not on this machine): lights and fog keep what the game sets, the editor's gizmos and the immediate-mode GUI draw nothing (a GUI button is never pressed), a vibration does nothing.
namespace UnityEngine
{
    public enum FogMode { Linear }

    public class Light : Behaviour
    {
        public Color color { get; set; }
        internal override string Describe() { return string.Format("color={0:0.00} {1:0.00} {2:0.00}", color.r, color.g, color.b); }
    }

    /// <summary>The scene's fog settings as the game sets them.</summary>
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>No immediate-mode GUI in the stand-in: nothing is drawn and no button is pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
