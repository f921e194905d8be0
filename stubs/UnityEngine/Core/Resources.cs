// Stand-in for UnityEngine.Resources (Unity is not on this machine): a file under the project's
// Resources/ folder with the asked path and any extension is a TextAsset; any other asset nobody ships
// (prefab, sprite, texture, material, clip ...) is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

        public static Object Load(string path) { return Load(path, typeof(Object)); }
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

        /// <summary>A blank placeholder of the asked type (missing art), named after its path.</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return GameObject.CreateBlank(name, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = GameObject.CreateBlank(name, true);
                return go.GetComponent(type);
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
