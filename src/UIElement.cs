using UnityEngine;

/// <summary>
/// Base of every piece of the CM UI: created once (OnCreate), then shown and hidden with OnShow /
/// OnHide. Child pieces are looked up by their path under this one, rows are cloned from a template.
/// </summary>
public class UIElement : MonoBehaviour
{
    private bool mIsCreate;
    private bool mIsShow;

    /// <summary>
    /// Whether the piece is on (its own active flag).
    /// </summary>
    public bool pIsShow
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// Runs OnCreate the first time only.
    /// </summary>
    public void Create()
    {
        if (mIsCreate)
        {
            return;
        }
        mIsCreate = true;
        OnCreate();
    }

    public virtual void Show()
    {
        Create();
        gameObject.SetActive(true);
        mIsShow = true;
        OnShow();
    }

    /// <summary>
    /// OnHide runs only for a piece that was shown, so hiding a fresh piece has no side effects.
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
        if (!mIsShow)
        {
            return;
        }
        mIsShow = false;
        OnHide();
    }

    protected virtual void OnCreate() { }
    protected virtual void OnShow() { }
    protected virtual void OnHide() { }
    protected virtual void OnButtonClick(GameObject go) { }
    protected virtual void OnButtonDown(GameObject go) { }
    protected virtual void OnButtonUp(GameObject go) { }

    /// <summary>
    /// The piece at path under this one ("" is this one), created and ready for use.
    /// </summary>
    public T GetElement<T>(string path) where T : UIElement
    {
        Transform trans = string.IsNullOrEmpty(path) ? transform : transform.Find(path);
        if (trans == null)
        {
            Debug.LogError(name + " has no element " + path);
            return null;
        }
        return Element<T>(trans.gameObject);
    }

    /// <summary>
    /// A copy of template beside it, named name, created but not yet shown.
    /// </summary>
    protected T AddElement<T>(GameObject template, string name) where T : UIElement
    {
        GameObject go = Instantiate(template, template.transform.parent);
        go.name = name;
        return Element<T>(go);
    }

    private static T Element<T>(GameObject go) where T : UIElement
    {
        T element = go.GetComponent<T>();
        if (element == null)
        {
            element = go.AddComponent<T>();
        }
        element.Create();
        return element;
    }
}
