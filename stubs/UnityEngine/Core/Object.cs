// Stand-in for UnityEngine.Object (Unity is not on this machine): names, instance ids, Destroy at the
// end of the frame, Instantiate as a deep copy, DontDestroyOnLoad and Unity's fake null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    public class Object
    {
        static int s_NextId = 1;
        readonly int m_InstanceID = s_NextId++;
        string m_Name = "";
        internal bool m_Destroyed;

        public string name { get { return this is Component c && !c.m_Destroyed && c.gameObject is GameObject g ? g.name : m_Name; } set { if (this is Component c && c.gameObject is GameObject g) g.name = value; else m_Name = value ?? ""; } }
        internal int GetInstanceID() { return m_InstanceID; }
        public override int GetHashCode() { return m_InstanceID; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive(this); }
        public override string ToString() { return name; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
        public static implicit operator bool(Object o) { return IsAlive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a), bNull = !IsAlive(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            if (t > 0f) PlayerLoop.Schedule(t, () => Destroy(obj, 0f));
            else PlayerLoop.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored here; Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        internal static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (IsAlive(obj)) obj.DestroyNow(); }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root as kept here, whereas Unity applies
            // DontDestroyOnLoad only to root objects (or components on them) and just warns when
            // given a child.
            if (go) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, null); }
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return CloneObject(original, parent, false, t => { t.position = position; t.rotation = rotation; });
        }
        public static Object Instantiate(Object original) { return CloneObject(original, null, false, null); }
        internal static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return CloneObject(original, parent, instantiateInWorldSpace, null); }

        static Object CloneObject(Object original, Transform parent, bool worldStays, Action<Transform> place)
        {
            if (!IsAlive(original)) throw new ArgumentNullException(nameof(original));
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // An object outside a GameObject is copied field by field with MemberwiseClone, so
                // its reference fields are shared with the original and its non-serialized fields
                // keep their values, whereas Unity builds the copy from serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.m_Destroyed = false;
                typeof(Object).GetField("m_InstanceID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(copy, s_NextId++);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = Cloner.CloneHierarchy(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            place?.Invoke(clone.transform);
            Cloner.CopyFields(map);
            clone.transform.root.gameObject.RegisterInScene();
            clone.AwakeTree();
            if (original is Component comp) return map[comp];
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        internal static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        internal static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }
}
