using UnityEngine;

/// <summary>
/// A page of the CM UI: one per type, made by QQKPUIManager under its canvas. Showing a page puts
/// it on top of the others; its canvas carries the sorting order its effects follow.
/// </summary>
public class UIBoxBase : UIElement
{
    private Canvas mCanvas;

    /// <summary>
    /// The first parameter the page was last asked for with (CreateAndGetUIPage).
    /// </summary>
    protected object mParam1;

    public Canvas pCanvas
    {
        get
        {
            if (mCanvas == null)
            {
                mCanvas = GetComponent<Canvas>();
                if (mCanvas == null)
                {
                    mCanvas = gameObject.AddComponent<Canvas>();
                }
            }
            return mCanvas;
        }
    }

    public void SetParam(object param1, object param2)
    {
        mParam1 = param1;
    }

    public override void Show()
    {
        transform.SetAsLastSibling();
        pCanvas.overrideSorting = true;
        pCanvas.sortingOrder = transform.GetSiblingIndex();
        base.Show();
        PlayShowAnimation();
    }

    /// <summary>
    /// The opening animation of a page that has one.
    /// </summary>
    public virtual void PlayShowAnimation()
    {
    }
}
