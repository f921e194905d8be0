// Stand-in for Unity's player loop (Unity is not on this machine): one fixed frame step (1/30 s) at a
// time it sends Start, FixedUpdate, Update, LateUpdate, resumes coroutines, fires Invoke timers and
// destroys what was destroyed during the frame. Message methods are found by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by exactly this step and sends FixedUpdate once, unlike Unity,
        /// whose frame time varies and which runs FixedUpdate zero or more times a frame at its own
        /// fixed timestep.
        /// </summary>
        public const float FrameStep = 1f / 30f;
        static readonly List<GameObject> s_Scene = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        /// <summary>Stand-in subsystems (physics, animation, tweens) hook into the frame here.</summary>
        public static event Action AfterFixedUpdate, BeforeUpdate, AfterUpdate, AfterLateUpdate, OnReset;
        public static readonly List<Exception> Errors = new List<Exception>();

        class Timer { public MonoBehaviour Owner; public string Method; public Action Action; public float Due, Repeat; }

        public static void Register(GameObject go) { s_Scene.Add(go); }
        public static void Unregister(GameObject go) { s_Scene.Remove(go); }
        public static List<GameObject> AllSceneObjects() { return s_Scene.Where(g => !g.m_Destroyed).ToList(); }

        /// <summary>Drops every scene object and pending work: a fresh start (tests, scene loads use Unload).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Scene.ToArray()) if (!go.m_Destroyed) go.DestroyNow();
            s_Scene.Clear(); s_Coroutines.Clear(); s_Timers.Clear(); s_DestroyQueue.Clear(); Errors.Clear();
            Time.Reset();
            OnReset?.Invoke();
        }

        /// <summary>Destroys the scene objects not kept by DontDestroyOnLoad.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in s_Scene.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_KeepOnLoad) go.DestroyNow();
        }

        // ---- messages ----
        static MethodInfo[] Methods(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            found = list.ToArray();
            s_Methods[(type, name)] = found;
            return found;
        }
        public static bool Call(Component c, string name, object arg)
        {
            MethodInfo[] ms = Methods(c.GetType(), name);
            if (ms.Length == 0) return false;
            Invoke(c, ms, arg);
            return true;
        }
        static object Invoke(Component c, MethodInfo[] ms, object arg)
        {
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms[0];
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }
        public static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
        static void Safe(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        // ---- serialized fields ----
        static int s_BlankDepth;
        static readonly Dictionary<string, Type> s_Named = new Dictionary<string, Type>();
        /// <summary>A blank object named after a game component class holds that class when asked for a
        /// base of it (a panel prefab loaded by its name and asked for its panel base class).</summary>
        public static Type NamedSubtype(string name, Type type)
        {
            name = name.Replace("(Clone)", "").Trim();
            if (!s_Named.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != typeof(Object).Assembly)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .FirstOrDefault(x => x.Name == name && !x.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(x));
                s_Named[name] = t;
            }
            return t != null && t != type && type.IsAssignableFrom(t) ? t : null;
        }
        public static Type ConcreteTypeFor(Type type)
        {
            if (type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            if (!type.IsAbstract && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)) return type;
            string n = type.Name == "Collider" ? "BoxCollider" : type.Name == "Renderer" ? "MeshRenderer" : type.Name == "Collider2D" ? "BoxCollider2D"
                : type.Name == "Graphic" ? "Image" : null;
            return n == null ? null : typeof(Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == n && type.IsAssignableFrom(t));
        }
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }
        /// <summary>What Unity's serializer gives a new component: empty strings, arrays and lists, new
        /// serializable objects; on a blank object, blank children for its object fields.</summary>
        public static void ApplySerializedDefaults(Component c, bool blank)
        {
            if (s_BlankDepth > 3) blank = false;
            s_BlankDepth++;
            try
            {
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                        object v = DefaultFor(f.FieldType, 0);
                        if (v == null && blank && typeof(Object).IsAssignableFrom(f.FieldType))
                        {
                            Transform child = c.transform.Find(f.Name);
                            if (f.FieldType == typeof(GameObject)) v = child.gameObject;
                            else if (f.FieldType == typeof(Transform)) v = child;
                            else if (typeof(Component).IsAssignableFrom(f.FieldType)) v = child.gameObject.GetComponent(f.FieldType);
                            else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(Material) || f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip))
                                v = Resources.Blank(f.FieldType, f.Name);
                        }
                        if (v != null) f.SetValue(c, v);
                    }
            }
            finally { s_BlankDepth--; }
        }
        static object DefaultFor(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            // Nested serializable classes get default instances only seven levels deep here, while
            // Unity's serializer goes down to ten.
            if (depth < 7 && type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
                && type.Namespace != "System" && !(type.Namespace ?? "").StartsWith("System.") && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f) && f.GetValue(o) == null) { object v = DefaultFor(f.FieldType, depth + 1); if (v != null) f.SetValue(o, v); }
                return o;
            }
            return null;
        }

        // ---- coroutines ----
        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("StartCoroutine: " + owner.name + " is not active");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine, Started = Time.frameCount };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        public static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.Owner == (object)owner && which(c)) Finish(c);
        }
        static void Finish(Coroutine c)
        {
            c.Done = true;
            s_Coroutines.Remove(c);
            if (c.Child != null && !c.Child.Done) Finish(c.Child);
        }
        static void Step(Coroutine co)
        {
            co.Wait = null;
            bool more;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || co.Done) { Finish(co); return; }
            object y = co.Routine.Current;
            if (y is WaitForSeconds w) co.Due = Time.time + w.m_Seconds;
            else if (y is IEnumerator nested)
            {
                var child = new Coroutine { Owner = co.Owner, Routine = nested, Started = Time.frameCount };
                s_Coroutines.Add(child);
                co.Child = child;
                Step(child);
                co.Wait = child;
                return;
            }
            co.Wait = y;
        }
        /// <summary>Resumes the coroutines that wait for this point of the frame.</summary>
        static void RunCoroutines(Func<Coroutine, bool> phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Done || co.Child != null && co.Wait == co.Child && !co.Child.Done) continue;
                if (!Object.IsAlive(co.Owner) || !co.Owner.gameObject.IsLive) { Finish(co); continue; }
                if (co.Started == Time.frameCount && !(co.Wait is WaitForEndOfFrame)) continue;
                if (phase(co)) { co.Child = null; co.Started = Time.frameCount; Step(co); }
            }
        }
        static bool ReadyInUpdate(object w)
        {
            if (w is WaitForEndOfFrame || w is WaitForSeconds) return false;
            if (w is Coroutine c) return c.Done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        // ---- Invoke ----
        public static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Timers.Add(new Timer { Owner = owner, Method = method, Due = Time.time + Math.Max(0f, time), Repeat = repeat });
        }
        public static void Schedule(float time, Action action) { s_Timers.Add(new Timer { Action = action, Due = Time.time + time, Repeat = -1f }); }
        public static void CancelInvoke(MonoBehaviour owner, string method) { s_Timers.RemoveAll(t => t.Owner == (object)owner && (method == null || t.Method == method)); }
        static void RunTimers()
        {
            foreach (Timer t in s_Timers.OrderBy(x => x.Due).ToArray())
            {
                if (t.Due > Time.time + 1e-5f || !s_Timers.Contains(t)) continue;
                if (t.Owner != null && !Object.IsAlive(t.Owner)) { s_Timers.Remove(t); continue; }
                if (t.Repeat > 0f) t.Due += t.Repeat; else s_Timers.Remove(t);
                if (t.Action != null) Safe(t.Action);
                else Call(t.Owner, t.Method, null);
            }
        }

        public static void QueueDestroy(Object o) { if (!s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o); }

        // ---- the frame ----
        static List<Behaviour> Runners()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in s_Scene.ToArray())
                if (go.IsLive) foreach (Component c in go.m_Components) if (c is Behaviour b && b.Runs) list.Add(b);
            return list;
        }
        static void Send(string message)
        {
            // As in Unity, no fixed step runs while time stands still (timeScale 0).
            if (message == "FixedUpdate" && Time.timeScale <= 0f) return;
            foreach (Behaviour b in Runners()) if (b.Runs && b.m_Started) Call(b, message, null);
        }

        /// <summary>Runs one frame of the fixed step.</summary>
        public static void Frame()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();
            // Unity starts the new scripts before the frame's physics, so no trigger message comes first.
            foreach (Behaviour b in Runners())
                if (b.Runs && !b.m_Started) { b.m_Started = true; Call(b, "Start", null) ; }
            Send("FixedUpdate");
            Safe(() => AfterFixedUpdate?.Invoke());
            Safe(() => BeforeUpdate?.Invoke());
            Send("Update");
            RunTimers();
            RunCoroutines(c => c.Wait is WaitForSeconds ? Time.time + 1e-5f >= c.Due : ReadyInUpdate(c.Wait));
            Safe(() => AfterUpdate?.Invoke());
            Send("LateUpdate");
            Safe(() => AfterLateUpdate?.Invoke());
            RunCoroutines(c => c.Wait is WaitForEndOfFrame);
            DestroyQueued();
        }

        /// <summary>Destroys what was destroyed during the frame (or during a typed pointer event, which ends its frame).</summary>
        internal static void DestroyQueued()
        {
            foreach (Object o in s_DestroyQueue.ToArray()) if (Object.IsAlive(o)) o.DestroyNow();
            s_DestroyQueue.Clear();
        }
    }
}
