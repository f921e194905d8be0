// Stand-in for UnityEngine.UI's grid layout (Unity is not on this machine): after each frame's updates a
// grid layout group places its active RectTransform children in rows and sizes them to its cells.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectOffset
    {
        public int top { get; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Fills rows from the upper left corner, below its top padding, as many cells a row as the width holds.</summary>
    public class GridLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; } = new RectOffset();
        public Vector2 cellSize { get; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; }
        RectTransform rectTransform { get { return UIScreen.Rect(this); } }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }

        /// <summary>How many cells a row of the width holds, at least one.</summary>
        int FitCount()
        {
            float step = cellSize.x + spacing.x;
            if (step <= 0f) return int.MaxValue;
            return System.Math.Max(1, Mathf.FloorToInt((rectTransform.rect.size.x + spacing.x + 0.001f) / step));
        }
        void LateUpdate()
        {
            var children = new List<RectTransform>();
            foreach (Transform t in transform)
                if (t is RectTransform rt && t.gameObject.activeInHierarchy) children.Add(rt);
            int perRow = FitCount();
            for (int i = 0; i < children.Count; i++)
            {
                SetChildAlongAxis(children[i], 0, (cellSize.x + spacing.x) * (i % perRow), cellSize.x);
                SetChildAlongAxis(children[i], 1, padding.top + (cellSize.y + spacing.y) * (i / perRow), cellSize.y);
            }
        }

        /// <summary>Places and sizes the child at pos from the left (axis 0) or top (axis 1) edge.</summary>
        void SetChildAlongAxis(RectTransform child, int axis, float pos, float size)
        {
            Vector2 sd = child.sizeDelta;
            if (axis == 0) sd.x = size; else sd.y = size;
            child.sizeDelta = sd;
            Rect r = rectTransform.rect;
            Vector3 p = child.localPosition;
            if (axis == 0) p.x = r.xMin + pos + size * child.pivot.x;
            else p.y = r.yMax - pos - size * (1f - child.pivot.y);
            child.localPosition = p;
        }
    }
}
