// Stand-in for Unity's Instantiate copy (Unity is not on this machine): the hierarchy is copied with
// its components; serialized fields are copied, references into the copied hierarchy pointing at the
// copies, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf, m_Blank = src.m_Blank };
            if (src.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            Transform st = src.transform, ct = go.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            if (st is RectTransform sr && ct is RectTransform cr)
            {
                cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot; cr.sizeDelta = sr.sizeDelta;
            }
            map[src] = go; map[st] = ct;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneHierarchy(child.gameObject, map);
                cc.transform.m_Parent = ct;
                ct.m_Children.Add(cc.transform);
            }
            return go;
        }

        public static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map)
            {
                if (!(pair.Key is Component src) || src is Transform) continue;
                var dst = (Component)pair.Value;
                for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (f.IsStatic || f.IsLiteral || f.IsInitOnly && !engine) continue;
                        if (!engine && !(f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField), true))) continue;
                        object v = f.GetValue(src);
                        if (engine && v != null && !(v is Object) && !f.FieldType.IsValueType && !(v is string) && !(v is Array)) continue;
                        f.SetValue(dst, Copy(v, map, 0));
                    }
                }
                if (src is Behaviour sb) ((Behaviour)dst).SetEnabledSilently(sb.enabled);
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, while Unity's serializer gives a null field of
            // a serializable custom class a fresh default instance.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(Copy(e, map, depth + 1));
                return list;
            }
            if (depth < 7 && (t.IsSerializable || t.IsValueType) && t.Namespace != "System" && t.GetConstructor(Type.EmptyTypes) != null | t.IsValueType)
            {
                object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
                if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, Copy(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
