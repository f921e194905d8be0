// Stand-in for UnityEngine.EventSystems' EventSystem and touch input module (Unity is not on this
// machine): the selection, and each frame the device's touches raycast against the UI and sent as
// pointer enter / down / up / click / drag events, as Unity's StandaloneInputModule does.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { EventSystem.Hook(); }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        internal virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        static EventSystem s_Default;
        GameObject m_CurrentSelected;
        bool m_SelectionGuard;

        static EventSystem()
        {
            PlayerLoop.BeforeUpdate += PointerInput.Process;
            PlayerLoop.OnReset += PointerInput.Clear;
        }
        /// <summary>Makes sure the input module runs (the static constructor hooks it into the frame).</summary>
        internal static void Hook() { }

        /// <summary>The enabled EventSystem of the scene, or else a default one that belongs to no scene.</summary>
        public static EventSystem current
        {
            get
            {
                s_Systems.RemoveAll(e => e == null);
                if (s_Systems.Count > 0) return s_Systems[0];
                if (s_Default == null) s_Default = new GameObject("EventSystem", true).AddComponent<EventSystem>();
                return s_Default;
            }
            set
            {
                if (value == null || !s_Systems.Remove(value)) return;
                s_Systems.Insert(0, value);
            }
        }

        public GameObject firstSelectedGameObject;
        internal int pixelDragThreshold { get; set; } = 10;
        internal GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        protected override void OnEnable() { s_Systems.Add(this); }
        protected override void OnDisable() { s_Systems.Remove(this); }
        protected override void Start() { if (firstSelectedGameObject != null && m_CurrentSelected == null) SetSelectedGameObject(firstSelectedGameObject); }

        internal void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        internal void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard) { Debug.LogError("Attempting to select " + selected + "while already selecting an object."); return; }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected) return;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally { m_SelectionGuard = false; }
        }

        /// <summary>The mouse (id -1) is over UI where it last was; a touch while its finger is down on UI.</summary>
        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        public bool IsPointerOverGameObject(int pointerId)
        {
            if (pointerId < 0) return UIScreen.RaycastAll(Input.mousePosition).Count > 0;
            return PointerInput.Over(pointerId);
        }
        public override string ToString() { return "<b>Selected:</b>" + currentSelectedGameObject; }
    }

    /// <summary>Unity's touch input module: a pointer per finger, raycast each frame, events sent.</summary>
    internal static class PointerInput
    {
        static readonly Dictionary<int, PointerEventData> s_Pointers = new Dictionary<int, PointerEventData>();

        public static void Clear() { s_Pointers.Clear(); }
        public static bool Over(int pointerId) { return s_Pointers.TryGetValue(pointerId, out PointerEventData d) && d.pointerEnter != null; }

        public static void Process()
        {
            EventSystem es = EventSystem.current;
            if (!es.enabled) return;
            foreach (Touch touch in Input.touches)
            {
                bool created = !s_Pointers.TryGetValue(touch.fingerId, out PointerEventData d);
                if (created) { d = new PointerEventData(es) { pointerId = touch.fingerId, position = touch.position }; s_Pointers[touch.fingerId] = d; }
                d.Reset();
                bool pressed = created || touch.phase == TouchPhase.Began;
                bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                d.delta = pressed ? Vector2.zero : touch.position - d.position;
                d.position = touch.position;
                d.button = PointerEventData.InputButton.Left;
                List<RaycastResult> hits = touch.phase == TouchPhase.Canceled ? new List<RaycastResult>() : UIScreen.RaycastAll(touch.position);
                d.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : new RaycastResult();
                Press(es, d, pressed, released);
                if (!released) { Move(d, d.pointerCurrentRaycast.gameObject); Drag(es, d); }
                else s_Pointers.Remove(touch.fingerId);
            }
        }

        static void Press(EventSystem es, PointerEventData d, bool pressed, bool released)
        {
            GameObject over = d.pointerCurrentRaycast.gameObject;
            if (pressed)
            {
                d.eligibleForClick = true;
                d.delta = Vector2.zero;
                d.dragging = false;
                d.useDragThreshold = true;
                d.pressPosition = d.position;
                d.pointerPressRaycast = d.pointerCurrentRaycast;
                if (ExecuteEvents.GetEventHandler<ISelectHandler>(over) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, d);
                if (d.pointerEnter != over) Move(d, over);
                GameObject newPressed = ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                float time = Time.unscaledTime;
                if (newPressed == d.lastPress) { d.clickCount = time - d.clickTime < 0.3f ? d.clickCount + 1 : 1; }
                else d.clickCount = 1;
                d.pointerPress = newPressed;
                d.rawPointerPress = over;
                d.clickTime = time;
                d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
                if (d.pointerDrag != null) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.initializePotentialDrag);
            }
            if (released)
            {
                ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                if (d.pointerPress == clickHandler && d.eligibleForClick) ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerClickHandler);
                else if (d.pointerDrag != null && d.dragging) ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.dropHandler);
                d.eligibleForClick = false;
                d.pointerPress = null;
                d.rawPointerPress = null;
                if (d.pointerDrag != null && d.dragging) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
                d.dragging = false;
                d.pointerDrag = null;
                ExecuteEvents.ExecuteHierarchy(d.pointerEnter, d, ExecuteEvents.pointerExitHandler);
                d.pointerEnter = null;
            }
        }

        /// <summary>Exit events up to the common parent of the old and new objects under the pointer, then enter events.</summary>
        static void Move(PointerEventData d, GameObject target)
        {
            if (target == null || d.pointerEnter == null)
            {
                foreach (GameObject h in d.hovered.ToArray()) ExecuteEvents.Execute(h, d, ExecuteEvents.pointerExitHandler);
                d.hovered.Clear();
                if (target == null) { d.pointerEnter = null; return; }
            }
            if (d.pointerEnter == target) return;
            GameObject common = CommonRoot(d.pointerEnter, target);
            if (d.pointerEnter != null)
                for (Transform t = d.pointerEnter.transform; t != null; t = t.parent)
                {
                    if (common != null && common.transform == t) break;
                    ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
                    d.hovered.Remove(t.gameObject);
                }
            d.pointerEnter = target;
            for (Transform t = target.transform; t != null && t.gameObject != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
                d.hovered.Add(t.gameObject);
            }
        }
        static GameObject CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null) return null;
            for (Transform t1 = a.transform; t1 != null; t1 = t1.parent)
                for (Transform t2 = b.transform; t2 != null; t2 = t2.parent)
                    if (t1 == t2) return t1.gameObject;
            return null;
        }

        static void Drag(EventSystem es, PointerEventData d)
        {
            if (!d.IsPointerMoving() || d.pointerDrag == null) return;
            if (!d.dragging && (!d.useDragThreshold || (d.pressPosition - d.position).sqrMagnitude >= es.pixelDragThreshold * es.pixelDragThreshold))
            {
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
                d.dragging = true;
            }
            if (!d.dragging) return;
            if (d.pointerPress != d.pointerDrag)
            {
                ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                d.eligibleForClick = false;
                d.pointerPress = null;
                d.rawPointerPress = null;
            }
            ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
        }
    }
}
