// Stand-in for UnityEngine.UI.ScrollRect (Unity is not on this machine): a drag moves the content inside
// the viewport (clamped or elastic), inertia carries it on after the drag, normalized positions are
// measured from the content and viewport rects, and onValueChanged tells when it moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        internal enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] internal class ScrollRectEvent : UnityEvent<Vector2> { }

        internal RectTransform content { get; set; }
        internal RectTransform viewport { get; set; }
        internal bool horizontal { get; set; } = true;
        internal bool vertical { get; set; } = true;
        internal MovementType movementType { get; set; } = MovementType.Elastic;
        internal float elasticity { get; set; } = 0.1f;
        internal bool inertia { get; set; } = true;
        internal float decelerationRate { get; set; } = 0.135f;
        internal ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        Vector2 m_Velocity, m_PointerStartLocalCursor, m_ContentStartPosition, m_PrevPosition;
        Vector2 m_ViewMin, m_ViewMax, m_ContentMin, m_ContentMax, m_PrevViewMin, m_PrevViewMax, m_PrevContentMin, m_PrevContentMax;
        bool m_Dragging, m_HasPrevData;
        internal RectTransform rectTransform { get { return UIScreen.Rect(this); } }
        RectTransform viewRect { get { return viewport != null ? viewport : rectTransform; } }

        /// <summary>A scroll view nobody ships has the editor's layout: Viewport/Content.</summary>
        protected override void Awake()
        {
            base.Awake();
            UIScreen.Rect(this);
            if (gameObject.m_Blank && content == null)
            {
                viewport = transform.Find("Viewport") as RectTransform;
                content = transform.Find("Viewport/Content") as RectTransform;
            }
        }
        protected override void OnDisable() { m_Dragging = false; m_Velocity = Vector2.zero; m_HasPrevData = false; base.OnDisable(); }

        /// <summary>The viewport's rect and the content's corners, both in the viewport's space.</summary>
        void UpdateBounds()
        {
            Rect r = viewRect.rect;
            m_ViewMin = r.min; m_ViewMax = r.max;
            if (content == null) { m_ContentMin = m_ContentMax = Vector2.zero; return; }
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            m_ContentMin = m_ContentMax = viewRect.InverseTransformPoint(corners[0]);
            for (int i = 1; i < 4; i++)
            {
                Vector2 p = viewRect.InverseTransformPoint(corners[i]);
                m_ContentMin = Vector2.Min(m_ContentMin, p); m_ContentMax = Vector2.Max(m_ContentMax, p);
            }
        }
        void UpdatePrevData()
        {
            m_PrevPosition = content != null ? content.anchoredPosition : Vector2.zero;
            m_PrevViewMin = m_ViewMin; m_PrevViewMax = m_ViewMax; m_PrevContentMin = m_ContentMin; m_PrevContentMax = m_ContentMax;
            m_HasPrevData = true;
        }

        float NormalizedPosition(int axis)
        {
            UpdateBounds();
            float contentSize = m_ContentMax[axis] - m_ContentMin[axis], viewSize = m_ViewMax[axis] - m_ViewMin[axis];
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize)) return m_ViewMin[axis] > m_ContentMin[axis] ? 1f : 0f;
            return (m_ViewMin[axis] - m_ContentMin[axis]) / (contentSize - viewSize);
        }
        /// <summary>Moves the content so the part shown is at value (0 = left / bottom, 1 = right / top).</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            UpdateBounds();
            float hidden = (m_ContentMax[axis] - m_ContentMin[axis]) - (m_ViewMax[axis] - m_ViewMin[axis]);
            float contentMin = m_ViewMin[axis] - value * hidden;
            Vector3 local = content.localPosition;
            float target = local[axis] + contentMin - m_ContentMin[axis];
            if (Mathf.Abs(local[axis] - target) > 0.01f)
            {
                local[axis] = target;
                content.localPosition = local;
                m_Velocity[axis] = 0f;
                UpdateBounds();
            }
        }
        internal float horizontalNormalizedPosition { get { return NormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }
        internal float verticalNormalizedPosition { get { return NormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }
        internal Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        bool LocalCursor(Vector2 screen, out Vector2 local)
        {
            local = Vector2.zero;
            if (!UIScreen.ToWorld(viewRect, screen, out Vector3 world)) return false;
            local = viewRect.InverseTransformPoint(world);
            return true;
        }
        /// <summary>How far the content must move back to stay inside the viewport after moving by delta.</summary>
        Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (movementType == MovementType.Unrestricted) return offset;
            Vector2 min = m_ContentMin + delta, max = m_ContentMax + delta;
            if (horizontal)
            {
                float maxOffset = m_ViewMax.x - max.x, minOffset = m_ViewMin.x - min.x;
                if (minOffset < -0.001f) offset.x = minOffset; else if (maxOffset > 0.001f) offset.x = maxOffset;
            }
            if (vertical)
            {
                float maxOffset = m_ViewMax.y - max.y, minOffset = m_ViewMin.y - min.y;
                if (maxOffset > 0.001f) offset.y = maxOffset; else if (minOffset < -0.001f) offset.y = minOffset;
            }
            return offset;
        }
        static float RubberDelta(float overStretching, float viewSize)
        {
            return (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Mathf.Sign(overStretching);
        }
        void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            if (position != content.anchoredPosition) { content.anchoredPosition = position; UpdateBounds(); }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) m_Velocity = Vector2.zero;
        }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            UpdateBounds();
            LocalCursor(eventData.position, out m_PointerStartLocalCursor);
            m_ContentStartPosition = content.anchoredPosition;
            m_Dragging = true;
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            if (!LocalCursor(eventData.position, out Vector2 cursor)) return;
            UpdateBounds();
            Vector2 position = m_ContentStartPosition + (cursor - m_PointerStartLocalCursor);
            Vector2 offset = CalculateOffset(position - content.anchoredPosition);
            position += offset;
            if (movementType == MovementType.Elastic)
            {
                if (offset.x != 0f) position.x -= RubberDelta(offset.x, m_ViewMax.x - m_ViewMin.x);
                if (offset.y != 0f) position.y -= RubberDelta(offset.y, m_ViewMax.y - m_ViewMin.y);
            }
            SetContentAnchoredPosition(position);
        }

        /// <summary>After the frame's moves: elastic spring back or inertia, then onValueChanged if it moved.</summary>
        protected virtual void LateUpdate()
        {
            if (content == null) return;
            UpdateBounds();
            if (!m_HasPrevData) UpdatePrevData();
            float dt = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                Vector2 position = content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (movementType == MovementType.Elastic && offset[axis] != 0f)
                    {
                        float speed = m_Velocity[axis];
                        position[axis] = Mathf.SmoothDamp(content.anchoredPosition[axis], content.anchoredPosition[axis] + offset[axis], ref speed, elasticity, Mathf.Infinity, dt);
                        if (Mathf.Abs(speed) < 1f) speed = 0f;
                        m_Velocity[axis] = speed;
                    }
                    else if (inertia)
                    {
                        m_Velocity[axis] *= Mathf.Pow(decelerationRate, dt);
                        if (Mathf.Abs(m_Velocity[axis]) < 1f) m_Velocity[axis] = 0f;
                        position[axis] += m_Velocity[axis] * dt;
                    }
                    else m_Velocity[axis] = 0f;
                }
                if (movementType == MovementType.Clamped) position += CalculateOffset(position - content.anchoredPosition);
                SetContentAnchoredPosition(position);
            }
            if (m_Dragging && inertia && dt > 0f)
                m_Velocity = Vector2.Lerp(m_Velocity, (content.anchoredPosition - m_PrevPosition) / dt, dt * 10f);
            if (m_ViewMin != m_PrevViewMin || m_ViewMax != m_PrevViewMax || m_ContentMin != m_PrevContentMin || m_ContentMax != m_PrevContentMax || content.anchoredPosition != m_PrevPosition)
            {
                onValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }
        }
    }
}
