// Stand-in for UnityEngine.EventSystems' pointer event data, handler interfaces and ExecuteEvents (Unity is
// not on this machine): events go to the enabled components of an object that implement the handler.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    /// <summary>A pointer: where it is, how far it moved this frame, and the objects it is over, presses and drags.</summary>
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
        internal Vector2 position { get; set; }
        internal GameObject pointerEnter { get; set; }
        internal GameObject pointerPress { get; set; }
        internal GameObject pointerDrag { get; set; }
    }

    internal static class ExecuteEvents
    {
        internal static readonly Action<IPointerExitHandler, PointerEventData> pointerExitHandler = (h, d) => h.OnPointerExit(d);
        internal static readonly Action<IPointerDownHandler, PointerEventData> pointerDownHandler = (h, d) => h.OnPointerDown(d);
        internal static readonly Action<IPointerUpHandler, PointerEventData> pointerUpHandler = (h, d) => h.OnPointerUp(d);
        internal static readonly Action<IPointerClickHandler, PointerEventData> pointerClickHandler = (h, d) => h.OnPointerClick(d);
        internal static readonly Action<IDragHandler, PointerEventData> dragHandler = (h, d) => h.OnDrag(d);

        /// <summary>The components of the object that take the event: enabled behaviours (or other components) implementing T.</summary>
        static List<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
            return list;
        }

        /// <summary>Calls the event on every handler of the target; true when there was one.</summary>
        internal static bool Execute<T>(GameObject target, PointerEventData eventData, Action<T, PointerEventData> call)
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try { call(h, eventData); }
                catch (Exception e) { PlayerLoop.Report(e); }
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on the object and then its parents until one handles it; gives that object or null.</summary>
        internal static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData eventData, Action<T, PointerEventData> call)
        {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, call)) return t.gameObject;
            return null;
        }

        /// <summary>The object or its nearest parent that can handle the event, or null.</summary>
        internal static GameObject GetEventHandler<T>(GameObject root)
        {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }
    }
}
