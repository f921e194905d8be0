// Stand-in for UnityEngine.UI's layout components (Unity is not on this machine): after each frame's
// updates a grid layout group places its active RectTransform children and sizes them to its cells,
// within its padding by its alignment.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectOffset
    {
        internal int left { get; set; }
        internal int right { get; set; }
        public int top { get; set; }
        internal int bottom { get; set; }
        internal int horizontal { get { return left + right; } }
        public override string ToString() { return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")"; }
    }
}

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        protected RectTransform rectTransform { get { return UIScreen.Rect(this); } }

        /// <summary>The active children that take part: the RectTransforms.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                foreach (Transform t in transform)
                    if (t is RectTransform rt && t.gameObject.activeInHierarchy) list.Add(rt);
                return list;
            }
        }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        protected virtual void LateUpdate() { SetLayout(); }

        protected abstract void SetLayout();

        /// <summary>Places and sizes the child at pos from the left (axis 0) or top (axis 1) edge.</summary>
        protected void SetChildAlongAxis(RectTransform child, int axis, float pos, float size)
        {
            Vector2 sd = child.sizeDelta; sd[axis] = size; child.sizeDelta = sd;
            Rect r = rectTransform.rect;
            Vector3 p = child.localPosition;
            if (axis == 0) p.x = r.xMin + pos + size * child.pivot.x;
            else p.y = r.yMax - pos - size * (1f - child.pivot.y);
            child.localPosition = p;
        }
    }

    /// <summary>Fills rows from the upper left corner, as many cells a row as the width holds.</summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }

        /// <summary>How many cells a row of the width holds, at least one.</summary>
        int FitCount()
        {
            float step = cellSize.x + spacing.x;
            if (step <= 0f) return int.MaxValue;
            float size = rectTransform.rect.size.x - padding.horizontal;
            return System.Math.Max(1, Mathf.FloorToInt((size + spacing.x + 0.001f) / step));
        }
        protected override void SetLayout()
        {
            List<RectTransform> children = rectChildren;
            int n = children.Count;
            if (n == 0) return;
            int perRow = FitCount();
            for (int i = 0; i < n; i++)
            {
                SetChildAlongAxis(children[i], 0, padding.left + (cellSize.x + spacing.x) * (i % perRow), cellSize.x);
                SetChildAlongAxis(children[i], 1, padding.top + (cellSize.y + spacing.y) * (i / perRow), cellSize.y);
            }
        }
    }
}
