// Stand-in for UnityEngine.Resources (Unity is not on this machine): a file under the project's
// Resources/ folder with the asked path and any extension is a TextAsset; any other asset nobody ships
// (prefab, sprite, texture, material, clip ...) is a blank placeholder of the asked type (untyped: of
// the type the caller casts it to).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        /// <summary>The Resources folder: RESOURCES_DIR, else Resources/ beside the program.</summary>
        internal static string Root
        {
            get { return Environment.GetEnvironmentVariable("RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, CallerCast() ?? typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        internal static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object result;
            string file = FindFile(path);
            if (file != null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
                result = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(path) };
            else if (systemTypeInstance == typeof(TextAsset))
                result = null;
            else
                result = Blank(systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance, Path.GetFileName(path));
            if (result != null) s_Cache[key] = result;
            // A prefab is one asset however it is asked for: Load(path) and Load<GameObject>(path) share it.
            if (result is GameObject && file == null) s_Cache[typeof(Object).FullName + ":" + path] = s_Cache[typeof(GameObject).FullName + ":" + path] = result;
            return result;
        }

        /// <summary>The asset type the caller of an untyped Load casts its result to right after the call
        /// (`as AudioClip`, `(GameObject)`), read from the caller's IL; null when it casts to none.</summary>
        static Type CallerCast()
        {
            StackFrame frame = new StackTrace(false).GetFrames().Skip(1).FirstOrDefault(f => f.GetMethod()?.DeclaringType != typeof(Resources));
            MethodBase caller = frame?.GetMethod();
            byte[] il = caller?.GetMethodBody()?.GetILAsByteArray();
            if (il == null) return null;
            for (int i = Math.Max(0, frame.GetILOffset() - 5); i + 10 <= il.Length; i++)
            {
                if (il[i] != 0x28) continue;
                MethodBase called;
                try { called = caller.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), caller.DeclaringType?.GetGenericArguments(), caller.IsGenericMethod ? caller.GetGenericArguments() : null); }
                catch (ArgumentException) { continue; }
                if (called.DeclaringType != typeof(Resources) || called.Name != "Load") continue;
                if (il[i + 5] != 0x75 && il[i + 5] != 0x74) return null;
                Type t = caller.Module.ResolveType(BitConverter.ToInt32(il, i + 6));
                return typeof(Object).IsAssignableFrom(t) ? t : null;
            }
            return null;
        }

        /// <summary>A blank placeholder of the asked type (missing art), named after its path.</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return GameObject.CreateBlank(name, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                return GameObject.CreateBlank(name, true).GetComponent(type);
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
