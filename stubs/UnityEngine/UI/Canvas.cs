// Stand-in for Unity's Canvas, CanvasGroup, CanvasScaler, GraphicRaycaster and RectTransformUtility
// (Unity is not on this machine): an overlay root canvas covers the screen (its world units are screen
// pixels, scaled by the scaler), and screen points are raycast against the UI graphics drawn there.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        RenderMode m_RenderMode;
        Camera m_Camera;
        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; Drive(); } }
        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; Drive(); } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        internal float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        internal float referencePixelsPerUnit { get; set; } = 100f;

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
        /// a camera's canvas lies planeDistance in front of the camera, facing it, and fills its view.</summary>
        internal void Drive()
        {
            bool onCamera = m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera != null;
            if (m_Destroyed || gameObject == null || !(onScreen || onCamera) || !isRootCanvas) return;
            var rt = gameObject.AddComponent<RectTransform>();
            Transform ct = onCamera ? m_Camera.transform : null;
            // world units per screen pixel: 1 on the screen, the camera's view height at planeDistance over the screen's
            float unit = !onCamera ? 1f : (m_Camera.orthographic ? 2f * m_Camera.orthographicSize
                : 2f * planeDistance * Mathf.Tan(m_Camera.fieldOfView * 0.5f * Mathf.Deg2Rad)) / Screen.height;
            float sf = scaleFactor > 0f ? scaleFactor : 1f, s = sf * unit;
            rt.position = onCamera ? ct.position + ct.forward * planeDistance : new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            rt.rotation = onCamera ? ct.rotation : Quaternion.identity;
            Vector3 ps = rt.parent != null ? rt.parent.lossyScale : Vector3.one;
            rt.localScale = new Vector3(ps.x != 0f ? s / ps.x : s, ps.y != 0f ? s / ps.y : s, ps.z != 0f ? s / ps.z : s);
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width / sf, Screen.height / sf);
        }
    }

    internal sealed class CanvasGroup : Behaviour
    {
        internal bool interactable { get; set; } = true;
        internal bool blocksRaycasts { get; set; } = true;
        internal bool ignoreParentGroups { get; set; }

        /// <summary>Whether every enabled group from t up (until one ignores its parents) allows it.</summary>
        internal static bool Allow(Transform t, Func<CanvasGroup, bool> allows)
        {
            for (; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (Component c in t.gameObject.m_Components)
                    if (c is CanvasGroup g && !g.m_Destroyed && g.enabled)
                    {
                        if (!allows(g)) return false;
                        stop |= g.ignoreParentGroups;
                    }
                if (stop) return true;
            }
            return true;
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
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        internal enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        internal enum Unit { Centimeters, Millimeters, Inches, Points }

        public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
        internal float referencePixelsPerUnit { get; set; } = 100f;
        internal float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        internal ScreenMatchMode screenMatchMode { get; set; } = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight { get; set; }
        internal Unit physicalUnit { get; set; } = Unit.Points;
        internal float fallbackScreenDPI { get; set; } = 96f;
        internal float defaultSpriteDPI { get; set; } = 96f;

        protected override void OnEnable() { Handle(); }
        protected virtual void Update() { Handle(); }
        protected override void OnDisable() { Apply(1f, 100f); }

        /// <summary>Sets the root canvas's scale factor from the screen size, as Unity's scaler does each frame.</summary>
        protected virtual void Handle()
        {
            float ppu = referencePixelsPerUnit;
            float sf;
            if (uiScaleMode == ScaleMode.ScaleWithScreenSize)
            {
                float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
                if (screenMatchMode == ScreenMatchMode.Expand) sf = Mathf.Min(w, h);
                else if (screenMatchMode == ScreenMatchMode.Shrink) sf = Mathf.Max(w, h);
                else sf = Mathf.Pow(2f, Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), matchWidthOrHeight));
            }
            else if (uiScaleMode == ScaleMode.ConstantPhysicalSize)
            {
                float dpi = Screen.dpi == 0f ? fallbackScreenDPI : Screen.dpi;
                float target = physicalUnit == Unit.Centimeters ? 2.54f : physicalUnit == Unit.Millimeters ? 25.4f : physicalUnit == Unit.Inches ? 1f : physicalUnit == Unit.Points ? 72f : 6f;
                sf = dpi / target;
                ppu = referencePixelsPerUnit * target / defaultSpriteDPI;
            }
            else sf = scaleFactor;
            Apply(sf, ppu);
        }
        void Apply(float sf, float ppu)
        {
            Canvas canvas = gameObject.GetComponents<Canvas>().FirstOrDefault();
            if (canvas == null || !canvas.isRootCanvas) return;
            canvas.scaleFactor = sf;
            canvas.referencePixelsPerUnit = ppu;
            canvas.Drive();
        }
    }

    /// <summary>Hits the graphics of its canvas. A canvas with no raycaster is hit too (scenes nobody ships
    /// lack theirs); one whose raycasters are all disabled is not.</summary>
    public class GraphicRaycaster : BaseRaycaster
    {
    }

    /// <summary>Screen points and UI rects: the mapping between screen pixels and a canvas, and the raycast.</summary>
    internal static class UIScreen
    {
        public static RectTransform Rect(Component c) { return c.gameObject.AddComponent<RectTransform>(); }

        public static Vector2 ToScreen(Canvas root, Vector3 world)
        {
            if (!root.onScreen && root.renderMode == RenderMode.WorldSpace)
                return root.worldCamera != null ? (Vector2)root.worldCamera.WorldToScreenPoint(world) : new Vector2(world.x, world.y);
            Vector3 local = root.transform.InverseTransformPoint(world);
            float sf = root.scaleFactor > 0f ? root.scaleFactor : 1f;
            return new Vector2(Screen.width * 0.5f + local.x * sf, Screen.height * 0.5f + local.y * sf);
        }

        /// <summary>The world point on the plane of rt under a screen point; false when it is not on it.</summary>
        public static bool ToWorld(RectTransform rt, Vector2 screen, out Vector3 world)
        {
            world = Vector3.zero;
            Canvas canvas = Canvas.Of(rt);
            if (canvas == null) return false;
            Canvas root = canvas.rootCanvas;
            if (root.renderMode != RenderMode.WorldSpace || root.onScreen || root.worldCamera == null)
            {
                float sf = root.scaleFactor > 0f ? root.scaleFactor : 1f;
                world = root.transform.TransformPoint(new Vector3((screen.x - Screen.width * 0.5f) / sf, (screen.y - Screen.height * 0.5f) / sf, 0f));
                return true;
            }
            Ray ray = root.worldCamera.ScreenPointToRay(screen);
            Vector3 normal = rt.rotation * Vector3.back;
            float den = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(den) < 1e-6f) return false;
            float dist = Vector3.Dot(rt.position - ray.origin, normal) / den;
            if (dist < 0f) return false;
            world = ray.GetPoint(dist);
            return true;
        }

        public static bool Contains(RectTransform rt, Canvas root, Vector2 screen)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector2 min = ToScreen(root, corners[0]), max = min;
            for (int i = 1; i < 4; i++) { Vector2 p = ToScreen(root, corners[i]); min = Vector2.Min(min, p); max = Vector2.Max(max, p); }
            return screen.x >= min.x && screen.x <= max.x && screen.y >= min.y && screen.y <= max.y;
        }

        /// <summary>The raycast-target graphics under a screen point, the one drawn on top first.</summary>
        public static List<RaycastResult> RaycastAll(Vector2 screen)
        {
            var hits = new List<(RaycastResult r, int overlay)>();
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
                if (!g.enabled || !g.raycastTarget) return;
                Canvas canvas = Canvas.Of(g.transform);
                if (canvas == null) return;
                Canvas root = canvas.rootCanvas;
                GraphicRaycaster[] raycasters = root.gameObject.GetComponents<GraphicRaycaster>();
                if (raycasters.Length > 0 && !raycasters.Any(r => r.enabled)) return;
                if (!Contains(g.rectTransform, root, screen)) return;
                for (Transform p = g.transform; p != null; p = p.parent)
                    foreach (Component c in p.gameObject.m_Components.ToArray())
                        if ((c is Mask m && m.MaskEnabled() || c is RectMask2D m2 && m2.IsActive()) && !Contains(Rect(c), root, screen)) return;
                if (!CanvasGroup.Allow(g.transform, cg => cg.blocksRaycasts)) return;
                var r = new RaycastResult
                {
                    gameObject = g.gameObject, module = raycasters.FirstOrDefault(x => x.enabled), depth = draw,
                    sortingOrder = canvas.sortingCanvas.sortingOrder, screenPosition = screen, worldPosition = g.transform.position,
                };
                hits.Add((r, root.onScreen ? 1 : 0));
            }
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
                if (go.transform.parent == null) Walk(go);
            var sorted = hits.OrderByDescending(h => h.overlay).ThenByDescending(h => h.r.sortingOrder).ThenByDescending(h => h.r.depth).Select(h => h.r).ToList();
            for (int i = 0; i < sorted.Count; i++) { RaycastResult r = sorted[i]; r.index = i; sorted[i] = r; }
            return sorted;
        }
    }
}
