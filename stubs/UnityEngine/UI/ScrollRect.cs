// Stand-in for UnityEngine.UI.ScrollRect (Unity is not on this machine): the game only finds its scroll
// views and switches them on and off, so it is a plain UI component.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
    }
}
