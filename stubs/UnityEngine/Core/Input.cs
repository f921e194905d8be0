// Stand-in for UnityEngine.Input and its key codes and touches (Unity is not on this machine). The
// device is the player's typed commands: pressed keys, touches and the mouse are queued by the player
// and take effect at the start of the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Delete = 127,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        F13 = 294,
        F14 = 295,
        F15 = 296,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        LeftCommand = 310,
        LeftApple = 310,
        LeftWindows = 311,
        RightCommand = 309,
        RightApple = 309,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get { return position; } }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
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
                var t = new Touch { fingerId = p.id, position = p.pos, tapCount = 1, deltaTime = Time.deltaTime };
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
                s_Touches.Add(moved.TryGetValue(f.Key, out Touch t) ? t : new Touch { fingerId = f.Key, position = f.Value, phase = TouchPhase.Stationary, tapCount = 1 });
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
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "return": case "enter": return KeyCode.Return;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            return (KeyCode)System.Enum.Parse(typeof(KeyCode), name, true);
        }
        internal static KeyCode ParseKey(string name) { return Parse(name); }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; internal set; }
        static Vector2 s_MouseDelta;
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool touchSupported { get { return true; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
                case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
                // The mouse axes are the pointer's move this frame, scaled as Unity's default sensitivity (0.1).
                case "Mouse X": return s_MouseDelta.x * 0.1f;
                case "Mouse Y": return s_MouseDelta.y * 0.1f;
                default: return 0f;
            }
        }
        public static bool GetButton(string buttonName) { return buttonName == "Jump" ? GetKey(KeyCode.Space) : buttonName == "Fire1" && GetMouseButton(0); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" ? GetKeyDown(KeyCode.Space) : buttonName == "Fire1" && GetMouseButtonDown(0); }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Jump" ? GetKeyUp(KeyCode.Space) : buttonName == "Fire1" && GetMouseButtonUp(0); }
        public static void ResetInputAxes() { s_Held.Clear(); }
    }
}
