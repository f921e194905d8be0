// Stand-in for UnityEngine.UI's grid layout (Unity is not on this machine): after each frame's updates a
// grid layout group places its active RectTransform children in rows and sizes them to its cells.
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

        /// <summary>Cell i sits in row i / perRow and column i % perRow, counted from the upper left corner;
        /// a row holds as many whole cells and gaps as the width has room for, at least one.</summary>
        void LateUpdate()
        {
            Rect area = rectTransform.rect;
            float stepX = cellSize.x + spacing.x, stepY = cellSize.y + spacing.y;
            int perRow = System.Math.Max(1, (int)((area.size.x + spacing.x) / stepX));
            int i = 0;
            foreach (Transform t in transform)
            {
                if (!(t is RectTransform cell) || !t.gameObject.activeInHierarchy) continue;
                float left = area.xMin + stepX * (i % perRow), top = area.yMax - padding.top - stepY * (i / perRow);
                cell.sizeDelta = cellSize;
                cell.localPosition = new Vector3(left + cellSize.x * cell.pivot.x, top - cellSize.y * (1f - cell.pivot.y), cell.localPosition.z);
                i++;
            }
        }
    }
}
