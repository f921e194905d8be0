// Stand-in for UnityEngine.UI's layout components (Unity is not on this machine): after each frame's
// updates a layout group places its active RectTransform children (a grid also sizes them to its
// cells) within its padding by its alignment, and a ContentSizeFitter sizes its rect to the content.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
        public override string ToString() { return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")"; }
    }
}

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public float flexibleWidth { get; set; } = -1f;
        public float flexibleHeight { get; set; } = -1f;
        public int layoutPriority { get; set; } = 1;
    }

    /// <summary>The sizes the layout works with, as Unity's LayoutUtility gives them.</summary>
    internal static class LayoutSizes
    {
        static T Enabled<T>(GameObject go) where T : Behaviour { return go.GetComponents<T>().FirstOrDefault(b => b.enabled); }

        public static float Preferred(RectTransform rt, int axis, bool min)
        {
            LayoutElement le = Enabled<LayoutElement>(rt.gameObject);
            float set = le == null ? -1f : min ? (axis == 0 ? le.minWidth : le.minHeight) : (axis == 0 ? le.preferredWidth : le.preferredHeight);
            if (set >= 0f) return set;
            LayoutGroup group = Enabled<LayoutGroup>(rt.gameObject);
            if (group != null) return group.ContentSize()[axis];
            if (min) return 0f;
            Text text = Enabled<Text>(rt.gameObject);
            if (text != null) return axis == 0 ? text.preferredWidth : text.preferredHeight;
            Image image = Enabled<Image>(rt.gameObject);
            if (image != null && image.overrideSprite != null && (image.type == Image.Type.Simple || image.type == Image.Type.Filled))
                return image.overrideSprite.rect.size[axis] / image.pixelsPerUnit;
            return 0f;
        }
        public static bool Ignored(RectTransform rt)
        {
            LayoutElement le = Enabled<LayoutElement>(rt.gameObject);
            return le != null && le.ignoreLayout;
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; } = TextAnchor.UpperLeft;
        protected RectTransform rectTransform { get { return UIScreen.Rect(this); } }

        /// <summary>The active children that take part: RectTransforms not marked ignoreLayout.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                foreach (Transform t in transform)
                    if (t is RectTransform rt && t.gameObject.activeInHierarchy && !LayoutSizes.Ignored(rt)) list.Add(rt);
                return list;
            }
        }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        protected virtual void LateUpdate()
        {
            foreach (ContentSizeFitter f in gameObject.GetComponents<ContentSizeFitter>()) if (f.enabled) f.Fit();
            SetLayout();
        }

        /// <summary>The size the children need with the padding.</summary>
        internal abstract Vector2 ContentSize();
        protected abstract void SetLayout();

        protected float GetAlignmentOnAxis(int axis) { return axis == 0 ? (int)childAlignment % 3 * 0.5f : (int)childAlignment / 3 * 0.5f; }
        /// <summary>Where the children start on the axis, from the left / top edge.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float surplus = rectTransform.rect.size[axis] - required;
            return (axis == 0 ? padding.left : padding.top) + surplus * GetAlignmentOnAxis(axis);
        }
        /// <summary>Places the child at pos from the left (axis 0) or top (axis 1) edge; size &gt;= 0 also sizes it.</summary>
        protected void SetChildAlongAxis(RectTransform child, int axis, float pos, float size = -1f)
        {
            if (size >= 0f) { Vector2 sd = child.sizeDelta; sd[axis] = size; child.sizeDelta = sd; }
            else size = child.sizeDelta[axis];
            Rect r = rectTransform.rect;
            Vector3 p = child.localPosition;
            if (axis == 0) p.x = r.xMin + pos + size * child.pivot.x;
            else p.y = r.yMax - pos - size * (1f - child.pivot.y);
            child.localPosition = p;
        }
    }

    /// <summary>Lines the children up one after another with their own sizes (it does not resize them).</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        internal abstract int MainAxis { get; }

        internal override Vector2 ContentSize()
        {
            List<RectTransform> children = rectChildren;
            int main = MainAxis, cross = 1 - main;
            Vector2 size = Vector2.zero;
            size[main] = children.Sum(c => c.sizeDelta[main]) + spacing * System.Math.Max(0, children.Count - 1);
            size[cross] = children.Select(c => c.sizeDelta[cross]).DefaultIfEmpty(0f).Max();
            size.x += padding.horizontal; size.y += padding.vertical;
            return size;
        }
        protected override void SetLayout()
        {
            List<RectTransform> children = rectChildren;
            int main = MainAxis, cross = 1 - main;
            float required = children.Sum(c => c.sizeDelta[main]) + spacing * System.Math.Max(0, children.Count - 1);
            float pos = GetStartOffset(main, required);
            foreach (RectTransform child in children)
            {
                SetChildAlongAxis(child, main, pos);
                SetChildAlongAxis(child, cross, GetStartOffset(cross, child.sizeDelta[cross]));
                pos += child.sizeDelta[main] + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override int MainAxis { get { return 0; } } }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override int MainAxis { get { return 1; } } }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        int m_ConstraintCount = 2;
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = System.Math.Max(1, value); } }

        int FitCount(int axis)
        {
            float step = cellSize[axis] + spacing[axis];
            if (step <= 0f) return int.MaxValue;
            float size = rectTransform.rect.size[axis] - (axis == 0 ? padding.horizontal : padding.vertical);
            return System.Math.Max(1, Mathf.FloorToInt((size + spacing[axis] + 0.001f) / step));
        }
        internal override Vector2 ContentSize()
        {
            int n = rectChildren.Count, columns, rows;
            if (constraint == Constraint.FixedColumnCount) { columns = m_ConstraintCount; rows = Mathf.CeilToInt(n / (float)columns); }
            else if (constraint == Constraint.FixedRowCount) { rows = m_ConstraintCount; columns = Mathf.CeilToInt(n / (float)rows); }
            else { columns = Mathf.CeilToInt(Mathf.Sqrt(n)); rows = Mathf.CeilToInt(n / (float)System.Math.Max(1, System.Math.Min(FitCount(0), n))); }
            return new Vector2(padding.horizontal + (cellSize.x + spacing.x) * columns - spacing.x, padding.vertical + (cellSize.y + spacing.y) * rows - spacing.y);
        }
        protected override void SetLayout()
        {
            List<RectTransform> children = rectChildren;
            int n = children.Count;
            if (n == 0) return;
            int countX, countY;
            if (constraint == Constraint.FixedColumnCount) { countX = m_ConstraintCount; countY = Mathf.CeilToInt(n / (float)countX); }
            else if (constraint == Constraint.FixedRowCount) { countY = m_ConstraintCount; countX = Mathf.CeilToInt(n / (float)countY); }
            else { countX = FitCount(0); countY = FitCount(1); }
            int perMain, actualX, actualY;
            if (startAxis == Axis.Horizontal)
            {
                perMain = countX;
                actualX = Mathf.Clamp(countX, 1, n);
                actualY = Mathf.Clamp(countY, 1, Mathf.CeilToInt(n / (float)perMain));
            }
            else
            {
                perMain = countY;
                actualY = Mathf.Clamp(countY, 1, n);
                actualX = Mathf.Clamp(countX, 1, Mathf.CeilToInt(n / (float)perMain));
            }
            float startX = GetStartOffset(0, actualX * cellSize.x + (actualX - 1) * spacing.x);
            float startY = GetStartOffset(1, actualY * cellSize.y + (actualY - 1) * spacing.y);
            for (int i = 0; i < n; i++)
            {
                int x = startAxis == Axis.Horizontal ? i % perMain : i / perMain;
                int y = startAxis == Axis.Horizontal ? i / perMain : i % perMain;
                if ((int)startCorner % 2 == 1) x = actualX - 1 - x;
                if ((int)startCorner / 2 == 1) y = actualY - 1 - y;
                SetChildAlongAxis(children[i], 0, startX + (cellSize.x + spacing.x) * x, cellSize.x);
                SetChildAlongAxis(children[i], 1, startY + (cellSize.y + spacing.y) * y, cellSize.y);
            }
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        protected virtual void LateUpdate() { if (gameObject.GetComponents<LayoutGroup>().All(g => !g.enabled)) Fit(); }

        /// <summary>Sizes the rect on each fitted axis to the content's min or preferred size.</summary>
        internal void Fit()
        {
            RectTransform rt = UIScreen.Rect(this);
            if (horizontalFit != FitMode.Unconstrained)
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, LayoutSizes.Preferred(rt, 0, horizontalFit == FitMode.MinSize));
            if (verticalFit != FitMode.Unconstrained)
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, LayoutSizes.Preferred(rt, 1, verticalFit == FitMode.MinSize));
        }
    }
}
