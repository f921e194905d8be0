// The stand-in's player (Unity is not on this machine): it starts a scene, runs the player loop one
// fixed frame at a time, acts the typed commands as the user would (keys, taps, drags, clicks on UI
// objects) and prints the screen: the active objects with their positions, texts and sprites.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class ScenePlayer
    {
        static bool s_Initialised;
        public const string Help =
            "wait S | frames N | key K | hold K S | down K | up K | click PATH | press PATH | release PATH | " +
            "type PATH TEXT | tap X Y | drag X1 Y1 X2 Y2 [S] | pinch X Y D1 D2 [S] | screen [PATH] | log | quit";

        /// <summary>Exceptions the game's code threw inside the loop since the start.</summary>
        public static IReadOnlyList<Exception> Errors { get { return PlayerLoop.Errors; } }

        /// <summary>Starts the named scene afresh: the game's start code builds its roots.</summary>
        public static void Start(string scene)
        {
            PlayerLoop.Reset();
            SceneManager.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            if (!s_Initialised)
            {
                s_Initialised = true;
                RunInitMethods();
                SceneManager.LoadNow(scene);
            }
            else SceneManager.LoadNow(scene);
        }

        /// <summary>Ends the running program: every object goes (with its OnDisable / OnDestroy).</summary>
        public static void Stop() { PlayerLoop.Reset(); }

        static IEnumerable<Assembly> GameAssemblies()
        {
            var seen = new Dictionary<string, Assembly>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) seen[a.GetName().Name] = a;
            // The game's assembly lies beside the program, which need not name any of its types.
            string engine = typeof(ScenePlayer).Assembly.GetName().Name;
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (seen.ContainsKey(name) || name.StartsWith("System") || name.StartsWith("Microsoft")) continue;
                try
                {
                    AssemblyName an = AssemblyName.GetAssemblyName(file);
                    Assembly a = Assembly.Load(an);
                    if (a.GetReferencedAssemblies().Any(r => r.Name == engine)) seen[name] = a;
                }
                catch (Exception) { }
            }
            return seen.Values;
        }
        static void RunInitMethods()
        {
            foreach (Assembly a in GameAssemblies())
            {
                if (a.IsDynamic || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null && m.GetParameters().Length == 0) m.Invoke(null, null);
                    }
            }
        }

        /// <summary>Runs whole frames; a scene load asked for during a frame takes effect at its end. While a
        /// web request is out, a frame takes its real time, as in Unity, so the answer comes in time.</summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (WWW.s_InFlight > 0) System.Threading.Thread.Sleep((int)(PlayerLoop.FrameStep * 1000));
                PlayerLoop.Frame();
                SceneManager.ApplyPending();
            }
        }
        static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / PlayerLoop.FrameStep - 1e-4))); }

        /// <summary>Starts the scene and acts each line of the input; what the commands print goes to output.</summary>
        public static void Run(string scene, TextReader input, TextWriter output)
        {
            Start(scene);
            Frames(1);
            output.WriteLine("scene " + scene + " started; commands: " + Help);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit" || line == "exit") break;
                string result = Execute(line);
                if (result.Length > 0) output.Write(result);
                output.Flush();
            }
            Quit();
        }

        /// <summary>Ends the run as Unity does: OnApplicationQuit to the running scripts, then every
        /// object destroyed (OnDisable, OnDestroy).</summary>
        static void Quit()
        {
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
                foreach (Component c in go.m_Components.ToArray())
                    if (c is Behaviour b && b.Runs) PlayerLoop.Call(b, "OnApplicationQuit", null);
            Stop();
        }

        /// <summary>Acts one typed command and gives back what it prints.</summary>
        public static string Execute(string line)
        {
            var sb = new StringBuilder();
            string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return "";
            string rest = line.Substring(line.IndexOf(a[0], StringComparison.Ordinal) + a[0].Length).Trim();
            try
            {
                switch (a[0].ToLowerInvariant())
                {
                    case "wait": Wait(F(a[1])); break;
                    case "frames": Frames(int.Parse(a[1])); break;
                    case "key": Input.QueueKey(Input.ParseKey(a[1]), true); Frames(1); Input.QueueKey(Input.ParseKey(a[1]), false); Frames(1); break;
                    case "down": Input.QueueKey(Input.ParseKey(a[1]), true); Frames(1); break;
                    case "up": Input.QueueKey(Input.ParseKey(a[1]), false); Frames(1); break;
                    case "hold":
                        Input.QueueKey(Input.ParseKey(a[1]), true);
                        Wait(a.Length > 2 ? F(a[2]) : 1f);
                        Input.QueueKey(Input.ParseKey(a[1]), false); Frames(1);
                        break;
                    case "tap":
                        Input.QueueTouch(0, new Vector2(F(a[1]), F(a[2])), true); Frames(1);
                        Input.QueueTouch(0, new Vector2(F(a[1]), F(a[2])), false); Frames(1);
                        break;
                    case "drag":
                    {
                        Vector2 from = new Vector2(F(a[1]), F(a[2])), to = new Vector2(F(a[3]), F(a[4]));
                        int steps = Math.Max(2, (int)Math.Round((a.Length > 5 ? F(a[5]) : 0.3f) / PlayerLoop.FrameStep));
                        Input.QueueTouch(0, from, true); Frames(1);
                        for (int i = 1; i <= steps; i++) { Input.QueueTouch(0, Vector2.Lerp(from, to, i / (float)steps), null); Frames(1); }
                        Input.QueueTouch(0, to, false); Frames(1);
                        break;
                    }
                    case "pinch":
                    {
                        // Two touches at X Y, D1 apart, spread (or closed) to D2 apart over S seconds.
                        Vector2 c = new Vector2(F(a[1]), F(a[2])), side = new Vector2(0.5f, 0f);
                        float d1 = F(a[3]), d2 = F(a[4]);
                        int steps = Math.Max(2, (int)Math.Round((a.Length > 5 ? F(a[5]) : 0.3f) / PlayerLoop.FrameStep));
                        for (int i = 0; i <= steps + 1; i++)
                        {
                            float d = Mathf.Lerp(d1, d2, Math.Min(i, steps) / (float)steps);
                            bool? state = i == 0 ? true : i > steps ? false : (bool?)null;
                            Input.QueueTouch(0, c - side * d, state); Input.QueueTouch(1, c + side * d, state); Frames(1);
                        }
                        break;
                    }
                    case "click": Pointer(rest, sb, true, true); break;
                    case "press": Pointer(rest, sb, true, false); break;
                    case "release": Pointer(rest, sb, false, true); break;
                    case "type": TypeText(a[1], rest.Substring(a[1].Length).Trim(), sb); break;
                    case "screen": sb.Append(Screenshot(rest.Length > 0 ? rest : null)); break;
                    case "log":
                        lock (Debug.Messages) { foreach (string m in Debug.Messages) sb.AppendLine(m); Debug.Messages.Clear(); }
                        break;
                    case "help": sb.AppendLine(Help); break;
                    default: sb.AppendLine("unknown command: " + a[0] + " (" + Help + ")"); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                sb.AppendLine("bad command: " + line + " (" + e.Message + ")");
            }
            return sb.ToString();
        }
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>An active object by path (from a root, or the end of its path) or by name.</summary>
        public static GameObject FindActive(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go != null) return go;
            string tail = "/" + path.Trim('/');
            foreach (GameObject g in PlayerLoop.AllSceneObjects())
                if (g.activeInHierarchy && ("/" + PathOf(g.transform)).EndsWith(tail, StringComparison.Ordinal)) return g;
            return null;
        }
        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        static void Pointer(string path, StringBuilder sb, bool down, bool up)
        {
            GameObject go = FindActive(path);
            if (go == null) { sb.AppendLine("no active object " + path); return; }
            var data = new PointerEventData();
            if (down)
            {
                data.pointerPress = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? go;
                s_Pressed[path] = data.pointerPress;
                PlayerLoop.DestroyQueued();
                Frames(1);
            }
            if (up)
            {
                GameObject pressed = s_Pressed.TryGetValue(path, out GameObject p) ? p : go;
                s_Pressed.Remove(path);
                ExecuteEvents.ExecuteHierarchy(pressed, data, ExecuteEvents.pointerUpHandler);
                if (down) ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
                // As in Unity, what the event destroyed is gone before the next frame's physics.
                PlayerLoop.DestroyQueued();
                Frames(1);
            }
        }
        static readonly Dictionary<string, GameObject> s_Pressed = new Dictionary<string, GameObject>();

        /// <summary>Types into the enabled input field at the path: the typed text takes the place of its text.</summary>
        static void TypeText(string path, string text, StringBuilder sb)
        {
            GameObject go = FindActive(path);
            UI.InputField field = go == null ? null : go.m_Components.OfType<UI.InputField>().FirstOrDefault(f => !f.m_Destroyed && f.IsActive());
            if (field == null) { sb.AppendLine("no input field taking text at " + path); return; }
            field.text = text;
            Frames(1);
        }

        /// <summary>The active objects, indented by depth, with positions, texts and sprites.</summary>
        public static string Screenshot(string under)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "== screen: scene {0}, frame {1}, time {2:0.00} s", SceneManager.GetActiveScene().name, Time.frameCount, Time.time));
            IEnumerable<GameObject> roots;
            if (under != null)
            {
                GameObject go = FindActive(under);
                if (go == null) { sb.AppendLine("no active object " + under); return sb.ToString(); }
                roots = new[] { go };
            }
            else roots = PlayerLoop.AllSceneObjects().Where(g => g.transform.parent == null && g.activeSelf);
            foreach (GameObject root in roots) Print(root.transform, 0, sb);
            return sb.ToString();
        }
        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            if (t is RectTransform r) sb.Append(" ").Append(r.anchoredPosition.ToString());
            else if (t.parent is RectTransform) sb.Append(" ").Append(((Vector2)t.localPosition).ToString());
            else sb.Append(" ").Append(t.position.ToString());
            foreach (Component c in t.gameObject.m_Components)
            {
                string d = c.m_Destroyed ? null : c.Describe();
                if (d != null) sb.Append(" ").Append(d);
            }
            sb.AppendLine();
            foreach (Transform c in t.m_Children.ToArray()) Print(c, depth + 1, sb);
        }
    }
}
