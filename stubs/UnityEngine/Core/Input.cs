// Stand-in for UnityEngine.Input and its key codes and touches (Unity is not on this machine). The
// device is the player's typed commands: pressed keys, touches and the mouse are queued by the player
// and take effect at the start of the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The keys the game names, the arrows of the typed device's axes, and the mouse buttons last:
    // button (or touch) n is Mouse0 + n.
    public enum KeyCode { A, C, D, E, F, I, J, K, L, O, P, R, S, U, W, X, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> s_PendingKeys = new List<KeyValuePair<KeyCode, bool>>();
        static readonly Dictionary<int, Vector2> s_Fingers = new Dictionary<int, Vector2>();
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly List<(int id, Vector2 pos, bool? state)> s_PendingTouches = new List<(int, Vector2, bool?)>();

        internal static void QueueKey(KeyCode key, bool down) { s_PendingKeys.Add(new KeyValuePair<KeyCode, bool>(key, down)); }
        /// <summary>state: true = finger down, false = finger up, null = finger moves.</summary>
        internal static void QueueTouch(int finger, Vector2 position, bool? state) { s_PendingTouches.Add((finger, position, state)); }
        internal static void Reset() { s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_PendingKeys.Clear(); s_Fingers.Clear(); s_Touches.Clear(); s_PendingTouches.Clear(); }

        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            foreach (var k in s_PendingKeys)
            {
                if (k.Value) { if (s_Held.Add(k.Key)) s_Down.Add(k.Key); }
                else if (s_Held.Remove(k.Key)) s_Up.Add(k.Key);
            }
            s_PendingKeys.Clear();
            var ended = s_Touches.Where(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled).Select(t => t.fingerId).ToList();
            foreach (int id in ended) s_Fingers.Remove(id);
            s_Touches.Clear();
            var moved = new Dictionary<int, Touch>();
            foreach (var p in s_PendingTouches)
            {
                var t = new Touch { fingerId = p.id, position = p.pos };
                if (p.state == true) { t.phase = TouchPhase.Began; s_Fingers[p.id] = p.pos; QueueKey(KeyCode.Mouse0 + p.id, true); }
                else
                {
                    Vector2 last = s_Fingers.TryGetValue(p.id, out Vector2 l) ? l : p.pos;
                    t.deltaPosition = p.pos - last;
                    t.phase = p.state == false ? TouchPhase.Ended : TouchPhase.Moved;
                    s_Fingers[p.id] = p.pos;
                    if (p.state == false) QueueKey(KeyCode.Mouse0 + p.id, false);
                }
                moved[p.id] = t;
            }
            s_PendingTouches.Clear();
            foreach (var f in s_Fingers.OrderBy(f => f.Key))
                s_Touches.Add(moved.TryGetValue(f.Key, out Touch t) ? t : new Touch { fingerId = f.Key, position = f.Value, phase = TouchPhase.Stationary });
            foreach (var k in s_PendingKeys) { if (k.Value) { if (s_Held.Add(k.Key)) s_Down.Add(k.Key); } else if (s_Held.Remove(k.Key)) s_Up.Add(k.Key); }
            s_PendingKeys.Clear();
            s_MouseDelta = Vector2.zero;
            if (s_Touches.Count > 0) { s_MouseDelta = s_Touches[0].deltaPosition; mousePosition = s_Touches[0].position; }
        }

        static KeyCode Parse(string name)
        {
            name = name.Trim();
            switch (name.ToLowerInvariant())
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            return (KeyCode)System.Enum.Parse(typeof(KeyCode), name, true);
        }
        internal static KeyCode ParseKey(string name) { return Parse(name); }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; internal set; }
        static Vector2 s_MouseDelta;
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        /// <summary>
        /// Returns the raw value with no smoothing, unlike Unity, where GetAxis on keyboard axes
        /// ramps toward its target at the Input Manager's sensitivity and gravity; here a freshly
        /// pressed key reads 1 at once.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        /// <summary>
        /// Internal here, while Unity exposes GetAxisRaw publicly.
        /// </summary>
        internal static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
                case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
                // The pointer's sideways move this frame, a tenth of a unit a pixel, so that a drag
                // across the screen turns what it turns by a few dozen units.
                case "Mouse X": return s_MouseDelta.x * 0.1f;
                // Any other axis name, "Mouse Y" among them, reads 0 here, whereas Unity defines
                // Mouse Y by default and throws an ArgumentException for an axis that is not set
                // up in the Input Manager.
                default: return 0f;
            }
        }
    }
}
