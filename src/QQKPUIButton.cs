/*
 * Forwards pointer down, up and click to one bound callback each, passing the button's own
 * GameObject, and shrinks the button to 90% while held. The saved scale comes back on up, click or
 * disable, so a button hidden mid-press does not stay small.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UI按钮脚本: pointer click, down and up go to the bound callbacks with the button's own
/// GameObject, so one handler can serve several buttons. With NeedAnimate the button shrinks a
/// little while it is held.
/// </summary>
public class QQKPUIButton : UIElement, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    private bool _needAnimate = true;
    private bool mIsPress;
    /// <summary>
    /// Scale taken at press time; it is only meaningful while mIsPress is true.
    /// </summary>
    private Vector3 mScale;

    public bool NeedAnimate
    {
        get { return _needAnimate; }
        set { _needAnimate = value; }
    }

    void OnDisable()
    {
        OperationScale(false);
    }

    private void OperationScale(bool isPress)
    {
        // mIsPress stops a second down from shrinking again (1.0 to 0.9 to 0.81). Turning
        // NeedAnimate off mid-press still lets release restore the scale.
        if (isPress && _needAnimate && !mIsPress)
        {
            mIsPress = true;
            mScale = transform.localScale;
            transform.localScale = mScale * 0.9f;
        }
        else if (!isPress && mIsPress)
        {
            mIsPress = false;
            transform.localScale = mScale;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
        OperationScale(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
        OperationScale(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
        OperationScale(false);
    }

    /// <summary>
    /// Replaces any earlier click callback instead of adding to it.
    /// </summary>
    public void OnBindEventClick(VoidDelegate vd)
    {
        onClick = vd;
    }

    public void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    public void OnBindEventUp(VoidDelegate vd)
    {
        onUp = vd;
    }

    public void SetSprit(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }
}
