// Stand-in for UnityEngine.UI's graphics (Unity is not on this machine): Graphic, Text, Image, RawImage,
// Mask, Shadow keep what the code sets (text, sprite, texture, fill, colour) and the printed screen
// shows it.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        internal static Material defaultGraphicMaterial
        {
            get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; return s_DefaultUI; }
        }

        protected Material m_Material;
        Color m_Color = Color.white;
        bool m_RaycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        internal virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        internal virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
        public virtual Texture mainTexture { get { return null; } }
        /// <summary>The object's transform, made a RectTransform (as Unity's UI components require).</summary>
        public RectTransform rectTransform { get { return UIScreen.Rect(this); } }
        internal Canvas canvas { get { return Canvas.Of(transform); } }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        protected override void OnEnable() { base.OnEnable(); UIScreen.Rect(this); }
        public virtual void SetNativeSize() { }
        /// <summary>Canvas pixels per sprite pixel, as Unity's Image.pixelsPerUnit.</summary>
        internal float ReferencePixelsPerUnit { get { Canvas c = canvas; return c != null ? c.referencePixelsPerUnit : 100f; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;

        internal override string Describe()
        {
            return enabled ? "\"" + m_Text.Replace("\r", "").Replace("\n", "\\n") + "\"" : null;
        }
    }

    public class Image : MaskableGraphic
    {

        Sprite m_Sprite, m_OverrideSprite;
        float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>Shown instead of sprite while set; reading it gives the sprite shown.</summary>
        public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
        Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        internal float pixelsPerUnit { get { Sprite s = activeSprite; return (s != null ? s.pixelsPerUnit : 100f) / ReferencePixelsPerUnit; } }

        /// <summary>Sizes the rect to the sprite's pixels.</summary>
        public override void SetNativeSize()
        {
            Sprite s = activeSprite;
            if (s == null) return;
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
        }

        internal override string Describe()
        {
            if (!enabled) return null;
            Sprite s = activeSprite;
            string d = "sprite=" + (s == null ? "none" : s.name.Length > 0 ? s.name : s.texture != null && s.texture.name.Length > 0 ? s.texture.name : "unnamed");
            if (m_FillAmount < 1f) d += " fill=" + m_FillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            return d;
        }
    }

    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        internal Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return m_Texture; } }

        /// <summary>Sizes the rect to the texture's pixels in uvRect.</summary>
        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex == null) return;
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(Mathf.RoundToInt(tex.width * uvRect.width), Mathf.RoundToInt(tex.height * uvRect.height));
        }

        internal override string Describe()
        {
            if (!enabled) return null;
            if (m_Texture == null) return "texture=none";
            return "texture=" + (m_Texture.name.Length > 0 ? m_Texture.name : m_Texture.width + "x" + m_Texture.height);
        }
    }

    /// <summary>Clips its children (and their raycasts) to its rect while it has a graphic.</summary>
    internal class Mask : UIBehaviour
    {
        internal Graphic graphic { get { return gameObject.GetComponents<Graphic>().FirstOrDefault(); } }
        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        internal virtual bool MaskEnabled() { return IsActive() && graphic != null; }
    }

    /// <summary>Clips its children (and their raycasts) to its rect.</summary>
    internal class RectMask2D : UIBehaviour
    {
        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
    }
}
