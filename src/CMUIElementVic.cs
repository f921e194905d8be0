/*
 * Base for victory-screen elements: it stores the CMVictoryPanel that supplies the results, a
 * close callback for subclasses to raise, and an end callback that OnEndAction invokes with true
 * when one was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMUIElementVic : UIElement {

    protected const string PATH = "Image/CM/CMVictoryPanel/{0}";
    public delegate void VoidDelegate();
    protected CMVictoryPanel mVicPanel;
    public VoidDelegate OnCloseEvent;
    protected System.Action<bool> mEndAction;

    public void SetVicPanel(CMVictoryPanel panel)
    {
        mVicPanel = panel;
    }

    public void SetEndAction(System.Action<bool> action)
    {
        mEndAction = action;
    }

    protected virtual void OnEndAction()
    {
        if(mEndAction != null)
        {
            mEndAction(true);
        }
    }
}
