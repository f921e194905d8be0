// Stand-in for UnityEngine.EventSystems' EventSystem and its touch input (Unity is not on this machine):
// each frame the device's touches are raycast against the UI and sent as pointer down / up / click /
// drag / exit events to the objects under them.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { EventSystem.Hook(); }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        internal virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        static EventSystem()
        {
            PlayerLoop.BeforeUpdate += PointerInput.Process;
            PlayerLoop.OnReset += PointerInput.Clear;
        }
        /// <summary>Makes sure the touch input runs (the static constructor hooks it into the frame).</summary>
        internal static void Hook() { }

        /// <summary>The one event system, which belongs to no scene.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = new GameObject("EventSystem", true).AddComponent<EventSystem>();
                return s_Current;
            }
        }

        /// <summary>The mouse (id -1) is over UI where it last was; a touch while its finger is down on UI.</summary>
        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        public bool IsPointerOverGameObject(int pointerId)
        {
            if (pointerId < 0) return UIScreen.RaycastAll(Input.mousePosition).Count > 0;
            return PointerInput.Over(pointerId);
        }
    }

    /// <summary>A pointer per finger: raycast each frame, its events sent.</summary>
    internal static class PointerInput
    {
        static readonly Dictionary<int, PointerEventData> s_Pointers = new Dictionary<int, PointerEventData>();

        public static void Clear() { s_Pointers.Clear(); }
        public static bool Over(int pointerId) { return s_Pointers.TryGetValue(pointerId, out PointerEventData d) && d.pointerEnter != null; }

        public static void Process()
        {
            foreach (Touch touch in Input.touches)
            {
                bool pressed = !s_Pointers.TryGetValue(touch.fingerId, out PointerEventData d) || touch.phase == TouchPhase.Began;
                if (d == null) { d = new PointerEventData { position = touch.position }; s_Pointers[touch.fingerId] = d; }
                bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                d.delta = pressed ? Vector2.zero : touch.position - d.position;
                d.position = touch.position;
                List<GameObject> hits = touch.phase == TouchPhase.Canceled ? new List<GameObject>() : UIScreen.RaycastAll(touch.position);
                GameObject over = hits.Count > 0 ? hits[0] : null;
                if (pressed)
                {
                    Move(d, over);
                    d.pointerPress = ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                    d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
                }
                if (released)
                {
                    ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                    if (d.pointerPress != null && d.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(over))
                        ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerClickHandler);
                    Move(d, null);
                    s_Pointers.Remove(touch.fingerId);
                }
                else { Move(d, over); Drag(d); }
            }
        }

        /// <summary>Exit events to the objects the pointer has left: from the one it was over up to the first
        /// parent of the one it is over now.</summary>
        static void Move(PointerEventData d, GameObject target)
        {
            if (d.pointerEnter == target) return;
            for (Transform t = d.pointerEnter != null ? d.pointerEnter.transform : null; t != null; t = t.parent)
            {
                if (target != null && target.transform.IsChildOf(t)) break;
                ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
            }
            d.pointerEnter = target;
        }

        /// <summary>A pointer that moves while down drags what takes the drag; a press it drags away is no click.</summary>
        static void Drag(PointerEventData d)
        {
            if (d.delta == Vector2.zero || d.pointerDrag == null) return;
            if (d.pointerPress != d.pointerDrag)
            {
                ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                d.pointerPress = null;
            }
            ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
        }
    }
}
