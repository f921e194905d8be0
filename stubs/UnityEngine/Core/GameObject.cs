// Stand-in for UnityEngine.GameObject (Unity is not on this machine): active state, tag, layer,
// components, Find, SendMessage, and the blank placeholders that stand for objects nobody ships.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    /// <summary>
    /// Only Cube exists in this stub; Unity's PrimitiveType also has Sphere, Capsule, Cylinder,
    /// Plane and Quad.
    /// </summary>
    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        internal bool m_IsAsset;
        internal bool m_InScene;
        /// <summary>A placeholder for an object nobody ships: it makes up what the code looks up in it.</summary>
        internal bool m_Blank;
        Transform m_Transform;

        /// <summary>
        /// A GameObject made without a name is named "GameObject" here, while Unity names it "New
        /// Game Object".
        /// </summary>
        public GameObject() : this("GameObject") { }
        public GameObject(string name) : this(name, false) { RegisterInScene(); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        /// <summary>A blank object: an asset (a prefab nobody ships) or a child of another blank object.</summary>
        internal static GameObject CreateBlank(string name, bool asset)
        {
            return new GameObject(name, asset) { m_Blank = true };
        }

        internal void RegisterInScene()
        {
            if (m_IsAsset || m_InScene) return;
            m_InScene = true;
            PlayerLoop.Register(this);
            foreach (Transform child in m_Transform.m_Children) child.gameObject.RegisterInScene();
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        internal bool IsLive { get { return m_InScene && !m_Destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = LiveStates();
            m_ActiveSelf = value;
            UpdateLive(before);
        }
        internal List<bool> LiveStates() { return SubTree().Select(g => g.IsLive).ToList(); }
        /// <summary>Sends OnEnable / OnDisable to the objects of this tree whose live state changed.</summary>
        internal void UpdateLive(List<bool> before)
        {
            var tree = SubTree();
            for (int i = 0; i < tree.Count && i < before.Count; i++)
            {
                bool now = tree[i].IsLive;
                if (now && !before[i]) tree[i].ActivateComponents();
                else if (!now && before[i]) tree[i].DeactivateComponents();
            }
        }

        internal List<GameObject> SubTree()
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); foreach (Transform c in t.m_Children.ToArray()) Walk(c); }
            Walk(m_Transform);
            return list;
        }

        /// <summary>Awake and OnEnable for every live object of this tree (after Instantiate or activation).</summary>
        internal void AwakeTree()
        {
            foreach (GameObject g in SubTree()) if (g.IsLive) g.ActivateComponents();
        }
        void ActivateComponents()
        {
            foreach (Component c in m_Components.ToArray()) if (c is Behaviour b && !b.m_Destroyed) b.Activate();
        }
        void DeactivateComponents()
        {
            foreach (Component c in m_Components.ToArray()) if (c is Behaviour b && !b.m_Destroyed) b.Deactivate();
        }

        // ---- components ----
        internal Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
            {
                if (componentType == typeof(RectTransform)) UpgradeToRect();
                return m_Transform;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is UI.Graphic) UpgradeToRect(); // a UI graphic requires a RectTransform, active or not
            PlayerLoop.ApplySerializedDefaults(c, m_Blank);
            if (IsLive && c is Behaviour b) b.Activate();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void RemoveComponent(Component c) { m_Components.Remove(c); }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            // On a blank placeholder, a missing component is made up and added on demand, while
            // Unity's GetComponent returns null when the component is absent.
            if (m_Blank && !m_Destroyed)
            {
                if (type == typeof(RectTransform)) { UpgradeToRect(); return m_Transform; }
                Type concrete = PlayerLoop.NamedSubtype(name, type) ?? PlayerLoop.ConcreteTypeFor(type);
                Component made = concrete != null ? AddComponent(concrete) : null;
                // A made-up body does not fall on its own: nobody set up the placeholder's physics.
                if (made is Rigidbody body) body.useGravity = false;
                return made;
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        internal T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length > 0) return all[0];
            // A blank object again makes up a component here, where Unity would give null.
            return m_Blank ? GetComponent<T>() : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.m_ActiveSelf) return;
                foreach (Component c in t.gameObject.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
                foreach (Transform child in t.m_Children) Walk(child);
            }
            Walk(m_Transform);
            return list.ToArray();
        }
        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                foreach (Component c in t.gameObject.m_Components) if (!c.m_Destroyed && c is T r) return r;
            return default(T);
        }

        void UpgradeToRect()
        {
            if (m_Transform is RectTransform) return;
            var rect = new RectTransform();
            m_Transform.CopyInto(rect);
            int i = m_Components.IndexOf(m_Transform);
            m_Components[i] = rect;
            m_Transform = rect;
        }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        internal void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) found |= PlayerLoop.Call(c, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage: no " + methodName + " on " + name);
        }
        internal void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored and each object is sent DontRequireReceiver, so no
            // error is logged when nothing answers, unlike Unity's BroadcastMessage with
            // RequireReceiver.
            foreach (GameObject g in SubTree()) if (g.activeInHierarchy) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (go.m_Transform.m_Parent != null || !go.activeInHierarchy) continue;
                if (go.name == first)
                {
                    if (path == first) return go;
                    Transform t = go.m_Transform.FindStrict(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            if (name.StartsWith("/") || name.Contains("/")) return null;
            foreach (GameObject go in PlayerLoop.AllSceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Unity's cube also gets a MeshFilter with the cube mesh and a default material; here
            // only a MeshRenderer with a shaderless material and a BoxCollider are added.
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = type.ToString() };
            go.AddComponent<BoxCollider>();
            return go;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyNow();
            bool live = IsLive;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Behaviour b) b.Teardown(live);
                c.m_Destroyed = true;
            }
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
            m_Destroyed = true;
            PlayerLoop.Unregister(this);
        }
    }
}
