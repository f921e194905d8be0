// Stand-in for Unity's Canvas, CanvasScaler, GraphicRaycaster and RectTransformUtility
// (Unity is not on this machine): an overlay root canvas covers the screen (its world units are screen
// pixels, scaled by the scaler), and screen points are raycast against the UI graphics drawn there.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public sealed class Canvas : Behaviour
    {
        RenderMode m_RenderMode;
        Camera m_Camera;
        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; Drive(); } }
        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; Drive(); } }
        public int sortingOrder { get; set; }
        /// <summary>Canvases are not sorted by layer: one layer, unnamed.</summary>
        public string sortingLayerName { get { return ""; } }
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
        /// <summary>How far in front of its camera a camera's canvas lies.</summary>
        const float PlaneDistance = 100f;

        internal static Canvas Of(Transform t)
        {
            for (; t != null; t = t.parent)
                foreach (Component c in t.gameObject.m_Components) if (c is Canvas cv && !cv.m_Destroyed && cv.enabled) return cv;
            return null;
        }
        internal bool isRootCanvas { get { return transform.parent == null || Of(transform.parent) == null; } }
        internal Canvas rootCanvas { get { Canvas c = this; for (Canvas p; c.transform.parent != null && (p = Of(c.transform.parent)) != null;) c = p; return c; } }
        /// <summary>The canvas whose sortingOrder places this one: itself when root or overriding, else its parent's.</summary>
        internal Canvas sortingCanvas { get { Canvas c = this; while (!c.overrideSorting && !c.isRootCanvas) c = Of(c.transform.parent); return c; } }
        /// <summary>Overlay canvases, and camera canvases without a camera, lie on the screen itself.</summary>
        internal bool onScreen { get { return m_RenderMode == RenderMode.ScreenSpaceOverlay || m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera == null; } }

        void Awake() { gameObject.AddComponent<RectTransform>(); }
        void OnEnable() { Drive(); }
        void LateUpdate() { Drive(); }

        /// <summary>As in Unity, a root canvas on the screen is centred on it, sized to it and scaled by scaleFactor;
        /// a camera's canvas lies PlaneDistance in front of the camera, facing it, and fills its view.</summary>
        internal void Drive()
        {
            bool onCamera = m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera != null;
            if (m_Destroyed || gameObject == null || !isRootCanvas) return;
            var rt = gameObject.AddComponent<RectTransform>();
            Transform ct = onCamera ? m_Camera.transform : null;
            // world units per screen pixel: 1 on the screen, the camera's view height at PlaneDistance over the screen's
            float unit = !onCamera ? 1f : (m_Camera.orthographic ? 2f * m_Camera.orthographicSize
                : 2f * PlaneDistance * Mathf.Tan(m_Camera.fieldOfView * 0.5f * Mathf.Deg2Rad)) / Screen.height;
            float sf = scaleFactor > 0f ? scaleFactor : 1f, s = sf * unit;
            rt.position = onCamera ? ct.position + ct.forward * PlaneDistance : new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            rt.rotation = onCamera ? ct.rotation : Quaternion.identity;
            Vector3 ps = rt.parent != null ? rt.parent.lossyScale : Vector3.one;
            rt.localScale = new Vector3(ps.x != 0f ? s / ps.x : s, ps.y != 0f ? s / ps.y : s, ps.z != 0f ? s / ps.z : s);
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width / sf, Screen.height / sf);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

        public ScaleMode uiScaleMode { get; set; }
        /// <summary>The screen's own size until the game sets one.</summary>
        public Vector2 referenceResolution { get; set; } = new Vector2(Screen.width, Screen.height);
        /// <summary>The scale follows the width alone (0).</summary>
        public float matchWidthOrHeight { get { return 0f; } }

        protected override void OnEnable() { Handle(); }
        void Update() { Handle(); }
        protected override void OnDisable() { Apply(1f); }

        /// <summary>Each frame sets its root canvas's scale factor: 1, or with the screen size, the screen's
        /// width over the reference resolution's.</summary>
        void Handle()
        {
            Apply(uiScaleMode == ScaleMode.ScaleWithScreenSize ? Screen.width / referenceResolution.x : 1f);
        }
        void Apply(float sf)
        {
            Canvas canvas = gameObject.GetComponents<Canvas>().FirstOrDefault();
            if (canvas == null || !canvas.isRootCanvas) return;
            canvas.scaleFactor = sf;
            canvas.Drive();
        }
    }

    /// <summary>Marks a canvas whose graphics are hit. Every canvas is hit, as scenes nobody ships lack their raycasters.</summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }

    /// <summary>Screen points and UI rects: the mapping between screen pixels and a canvas, and the raycast.</summary>
    internal static class UIScreen
    {
        public static RectTransform Rect(Component c) { return c.gameObject.AddComponent<RectTransform>(); }

        /// <summary>The screen point of a world point on a root canvas, which fills the screen.</summary>
        public static Vector2 ToScreen(Canvas root, Vector3 world)
        {
            Vector3 local = root.transform.InverseTransformPoint(world);
            float sf = root.scaleFactor > 0f ? root.scaleFactor : 1f;
            return new Vector2(Screen.width * 0.5f + local.x * sf, Screen.height * 0.5f + local.y * sf);
        }

        public static bool Contains(RectTransform rt, Canvas root, Vector2 screen)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector2 min = ToScreen(root, corners[0]), max = min;
            for (int i = 1; i < 4; i++) { Vector2 p = ToScreen(root, corners[i]); min = Vector2.Min(min, p); max = Vector2.Max(max, p); }
            return screen.x >= min.x && screen.x <= max.x && screen.y >= min.y && screen.y <= max.y;
        }

        /// <summary>The objects of the enabled graphics under a screen point, the one drawn on top first: screen
        /// canvases over the others, then by the sorting order of their canvas, then the last drawn.</summary>
        public static List<GameObject> RaycastAll(Vector2 screen)
        {
            var hits = new List<(GameObject go, int overlay, int order, int draw)>();
            int draw = 0;
            void Walk(GameObject go)
            {
                if (!go.m_ActiveSelf) return;
                draw++;
                foreach (Component c in go.m_Components.ToArray())
                    if (c is Graphic g && !g.m_Destroyed) Test(g);
                foreach (Transform child in go.transform.m_Children.ToArray()) Walk(child.gameObject);
            }
            void Test(Graphic g)
            {
                if (!g.enabled) return;
                Canvas canvas = Canvas.Of(g.transform);
                if (canvas == null) return;
                Canvas root = canvas.rootCanvas;
                if (Contains(g.rectTransform, root, screen)) hits.Add((g.gameObject, root.onScreen ? 1 : 0, canvas.sortingCanvas.sortingOrder, draw));
            }
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
                if (go.transform.parent == null) Walk(go);
            return hits.OrderByDescending(h => h.overlay).ThenByDescending(h => h.order).ThenByDescending(h => h.draw).Select(h => h.go).ToList();
        }
    }
}
