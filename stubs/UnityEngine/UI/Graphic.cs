// Stand-in for UnityEngine.UI's graphics (Unity is not on this machine): Graphic, Text, Image and RawImage
// keep what the code sets (text, sprite, texture, fill, colour) and the printed screen shows it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Material m_Material;
        Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>The graphic's own material, made when it is first asked for.</summary>
        public Material material { get { if (m_Material == null) m_Material = new Material(); return m_Material; } }
        /// <summary>The object's transform, made a RectTransform (as Unity's UI components require).</summary>
        public RectTransform rectTransform { get { return UIScreen.Rect(this); } }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        protected override void OnEnable() { base.OnEnable(); UIScreen.Rect(this); }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; }

        internal override string Describe()
        {
            return enabled ? "\"" + m_Text.Replace("\r", "").Replace("\n", "\\n") + "\"" : null;
        }
    }

    public class Image : Graphic
    {
        Sprite m_Sprite, m_OverrideSprite;
        float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>Shown instead of sprite while set; reading it gives the sprite shown.</summary>
        public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
        Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        /// <summary>Sizes the rect to the sprite's pixels.</summary>
        public void SetNativeSize()
        {
            Sprite s = activeSprite;
            if (s == null) return;
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = s.rect.size;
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

    public class RawImage : Graphic
    {
        Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

        /// <summary>Sizes the rect to the texture's pixels.</summary>
        public void SetNativeSize()
        {
            if (m_Texture == null) return;
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
        }

        internal override string Describe()
        {
            if (!enabled) return null;
            if (m_Texture == null) return "texture=none";
            return "texture=" + (m_Texture.name.Length > 0 ? m_Texture.name : m_Texture.width + "x" + m_Texture.height);
        }
    }
}
