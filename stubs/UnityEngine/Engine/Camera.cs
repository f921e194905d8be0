// Stand-in for UnityEngine.Camera (Unity is not on this machine): real perspective and orthographic projection on the screen's size, and each frame the enabled cameras "render" by depth: the target is cleared to the background colour and the camera's scripts get OnPreRender, OnPostRender and OnRenderImage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum CameraClearFlags { SolidColor, Depth }

    public class Camera : Behaviour
    {
        /// <summary>What the last camera drawing to the screen left there.</summary>
        internal static Color ScreenColor = Color.clear;

        static Camera()
        {
            PlayerLoop.AfterLateUpdate += RenderAll;
            PlayerLoop.OnReset += () => { ScreenColor = Color.clear; RenderTexture.active = null; };
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        /// <summary>SolidColor (the default) clears the target to the background colour; Depth keeps what is drawn.</summary>
        public CameraClearFlags clearFlags { get; set; }
        /// <summary>Black until the game sets one.</summary>
        public Color backgroundColor { get; set; } = new Color(0f, 0f, 0f, 1f);
        public RenderTexture targetTexture { get; set; }
        /// <summary>The camera draws to the whole screen (or target texture).</summary>
        internal Rect pixelRect
        {
            get { return targetTexture != null ? new Rect(0f, 0f, targetTexture.width, targetTexture.height) : new Rect(0f, 0f, Screen.width, Screen.height); }
        }
        internal int pixelWidth { get { return (int)pixelRect.width; } }
        internal int pixelHeight { get { return (int)pixelRect.height; } }
        internal float aspect { get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; } }

        internal static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (GameObject go in PlayerLoop.AllSceneObjects())
                    if (go.IsLive) foreach (Component c in go.m_Components) if (c is Camera cam && !cam.m_Destroyed && cam.enabled) list.Add(cam);
                return list.ToArray();
            }
        }

        // ---- projection: view space is the camera's own frame, looking down +z ----
        Vector3 ToView(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromView(Vector3 view) { return transform.position + transform.rotation * view; }
        /// <summary>Half the view's height and width at one unit of depth (perspective) or in all (orthographic).</summary>
        Vector2 HalfExtent()
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
        internal Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = ToView(position);
            Vector2 half = HalfExtent();
            float d = orthographic ? 1f : v.z;
            if (Math.Abs(d) < 1e-6f) d = 1e-6f;
            return new Vector3((v.x / (d * half.x) + 1f) * 0.5f, (v.y / (d * half.y) + 1f) * 0.5f, v.z);
        }
        internal Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent();
            float d = orthographic ? 1f : position.z;
            return FromView(new Vector3((position.x * 2f - 1f) * half.x * d, (position.y * 2f - 1f) * half.y * d, position.z));
        }
        internal Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.xMin + position.x * p.width, p.yMin + position.y * p.height, position.z);
        }
        internal Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.xMin) / p.width : 0f, p.height != 0f ? (position.y - p.yMin) / p.height : 0f, position.z);
        }
        internal Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        internal Ray ViewportPointToRay(Vector3 position)
        {
            // From the camera through the point (orthographic: from the point on the camera's plane, straight ahead).
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        // ---- rendering ----
        /// <summary>Renders the camera now: clears its target and sends its scripts the render messages.</summary>
        public void Render()
        {
            if (clearFlags == CameraClearFlags.SolidColor)
            {
                if (targetTexture != null) targetTexture.m_Color = backgroundColor; else ScreenColor = backgroundColor;
            }
            var scripts = gameObject.m_Components.OfType<MonoBehaviour>().Where(b => b.Runs && b.m_Started).ToArray();
            foreach (MonoBehaviour b in scripts) PlayerLoop.Call(b, "OnPreRender", null);
            foreach (MonoBehaviour b in scripts) PlayerLoop.Call(b, "OnPostRender", null);
            var image = scripts.Select(b => (b, m: RenderImageMethod(b.GetType()))).Where(x => x.m != null).ToArray();
            if (image.Length == 0) return;
            var source = new RenderTexture(pixelWidth, pixelHeight, 24) { m_Color = targetTexture != null ? targetTexture.m_Color : ScreenColor };
            for (int i = 0; i < image.Length; i++)
            {
                RenderTexture dest = i == image.Length - 1 ? targetTexture : new RenderTexture(pixelWidth, pixelHeight, 24);
                try { image[i].m.Invoke(image[i].b, new object[] { source, dest }); }
                catch (TargetInvocationException e) { PlayerLoop.Report(e.InnerException); }
                source = dest;
            }
        }
        static readonly Dictionary<Type, MethodInfo> s_RenderImage = new Dictionary<Type, MethodInfo>();
        static MethodInfo RenderImageMethod(Type type)
        {
            if (s_RenderImage.TryGetValue(type, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(RenderTexture), typeof(RenderTexture) }, null);
            return s_RenderImage[type] = m;
        }
        static void RenderAll()
        {
            foreach (Camera cam in allCameras.OrderBy(c => c.depth)) if (cam.Runs) cam.Render();
        }
    }
}
