// Stand-in for UnityEngine.SceneManagement (Unity is not on this machine). Scenes are not written: a
// load drops the objects not kept by DontDestroyOnLoad and raises sceneLoaded, on which the game's own
// start code creates the roots of that scene. Loads take effect at the end of the frame, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        internal bool isLoaded { get { return name != null; } }
    }

    public static class SceneManager
    {
        static readonly List<string> s_Names = new List<string>();
        static Scene s_Active;
        static string s_Pending;
        static AsyncOperation s_PendingOp;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return s_Active; }

        static int IndexOf(string name)
        {
            int i = s_Names.IndexOf(name);
            if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
            return i;
        }
        static string NameOf(int index) { return index >= 0 && index < s_Names.Count ? s_Names[index] : index.ToString(); }

        internal static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        internal static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }
        internal static void LoadScene(string sceneName, LoadSceneMode mode) { s_Pending = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        internal static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            s_Pending = sceneName;
            s_PendingOp = new AsyncOperation { isDone = false };
            return s_PendingOp;
        }

        /// <summary>Carries out a pending load (the player calls it at the end of each frame).</summary>
        internal static void ApplyPending()
        {
            if (s_Pending == null) return;
            string name = s_Pending; s_Pending = null;
            AsyncOperation op = s_PendingOp; s_PendingOp = null;
            LoadNow(name);
            if (op != null) op.isDone = true;
        }
        internal static void LoadNow(string name)
        {
            if (s_Active.isLoaded) PlayerLoop.UnloadScene();
            s_Active = new Scene { name = name, buildIndex = IndexOf(name) };
            try { sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single); }
            catch (Exception e) { PlayerLoop.Report(e); }
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
                if (go.m_KeepOnLoad && go.transform.parent == null)
                    go.BroadcastMessage("OnLevelWasLoaded", s_Active.buildIndex, SendMessageOptions.DontRequireReceiver);
        }
        internal static void Reset() { s_Active = default(Scene); s_Pending = null; s_PendingOp = null; }
    }
}
