// Stand-in for Unity's renderers (Unity is not on this machine): they keep their materials (reading `material` makes the renderer's own copy once), sorting and sprite; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool[] m_Owned = new bool[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public int lightmapIndex { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }

        /// <summary>The material a renderer of this kind starts with, or null; one nobody ships holds a blank.</summary>
        internal virtual string DefaultMaterial { get { return gameObject != null && gameObject.m_Blank ? gameObject.name : null; } }
        void EnsureDefault()
        {
            if (m_Materials.Length > 0) return;
            string n = DefaultMaterial;
            if (n != null) { m_Materials = new[] { new Material() { name = n } }; m_Owned = new bool[1]; }
        }
        Material Owned(int i)
        {
            Material src = m_Materials[i];
            if (!m_Owned[i] && src != null)
            {
                var copy = new Material(src);
                copy.CopyPropertiesFrom(src);
                copy.name = src.name + " copy";
                m_Materials[i] = copy;
                m_Owned[i] = true;
            }
            return m_Materials[i];
        }
        void SetFirst(Material value, bool owned)
        {
            EnsureDefault();
            if (m_Materials.Length == 0) { m_Materials = new Material[1]; m_Owned = new bool[1]; }
            m_Materials[0] = value;
            m_Owned[0] = owned;
        }

        public Material sharedMaterial { get { EnsureDefault(); return m_Materials.Length > 0 ? m_Materials[0] : null; } set { SetFirst(value, false); } }
        /// <summary>The renderer's own copy of its first material, made on first read.</summary>
        public Material material { get { EnsureDefault(); return m_Materials.Length > 0 ? Owned(0) : null; } set { SetFirst(value, true); } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        internal override string DefaultMaterial { get { return "sprite"; } }
        public Sprite sprite { get; set; }
        internal override string Describe()
        {
            if (sprite == null) return null;
            return "sprite=" + sprite.name + (enabled ? "" : " hidden");
        }
    }
}
