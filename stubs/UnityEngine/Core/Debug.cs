// Stand-in for UnityEngine.Debug, UnityException and the attributes Unity scripts carry (Unity is not on
// this machine). Logs go to standard error and are kept for the player's `log` command.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public static class Debug
    {
        internal static readonly List<string> Messages = new List<string>();

        static void Write(string kind, object message)
        {
            string line = kind + ": " + message;
            lock (Messages) { Messages.Add(line); if (Messages.Count > 2000) Messages.RemoveAt(0); }
            Console.Error.WriteLine(line);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        internal static void LogException(Exception exception) { Write("Exception", exception); }
    }

    public class UnityException : Exception { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    public enum RuntimeInitializeLoadType { BeforeSceneLoad }
    /// <summary>Marks a static method the player runs once before the first scene loads.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
}
