/*
 * Provides a base panel class, a pointer-event button, and a singleton manager. The manager
 * creates a UI camera with its canvas, loads panels from Resources, caches them by name and
 * reparents them. GetPanel must create a panel before Show is called, since Show asks the manager
 * to reparent the panel by its GameObject name, which GetPanel sets to the cache key. ClearUI
 * destroys every cached panel, so the next GetPanel loads a fresh one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

#region UIBase
public class YZDDUIBase : MonoBehaviour
{
    #region 成员变量
    protected bool m_bIsInit;
    #endregion

    #region 公共方法
    /// <summary>
    /// 与Show同一级别的方法，初始化面板内的控件用
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// Reparents before activating so the panel becomes the canvas's last child and draws above the
    /// others; the dictionary lookup throws if this panel was not created through GetPanel under
    /// its current name.
    /// </summary>
    public virtual void Show()
    {
        YZDDUIManage.Instance.ResetParent(gameObject.name);
         gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
#endregion

#region UIButton
/// <summary>
/// UI按钮脚本
/// </summary>
public class YZDDUIButton : MonoBehaviour,
IPointerDownHandler,
IPointerUpHandler,
IPointerClickHandler,
IPointerExitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    private bool Animateinited = false;
    private bool _needAnimate = true;
    public bool NeedAnimate
    {
        get { return _needAnimate; }
        set { _needAnimate = value; }
    }

    void OnEnable()
    {
        OperationScale(true);
    }

    private void OperationScale(bool _front)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
        if (_needAnimate)
        {
            OperationScale(true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
        if (_needAnimate)
        {
            OperationScale(false);
        }
    }

    /// <summary>
    /// Unity's EventSystem calls OnPointerClick only when press and release land on the same
    /// object, after OnPointerUp, so handlers bound to both up and click each run on one tap.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
        if (_needAnimate)
        {
            OperationScale(false);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Assignment rather than +=, so binding again replaces the previous handler instead of adding
    /// another.
    /// </summary>
    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        this.onClick = vd;
    }
    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        this.onDown = vd;
    }
    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        this.onUp = vd;
    }
}
#endregion

#region UI管理类
/// <summary>
/// Lazily created singleton that loads panels from Resources under "PELLEVIK/UI/" and caches one
/// instance per name.
/// </summary>
public class YZDDUIManage
{
    #region 成员变量
    private Camera m_camera2D;

    private Canvas m_canvas;
    private RectTransform m_canvasRT;

    private Dictionary<string, YZDDUIBase> m_dicUIBase;
    private string m_strPath = "PELLEVIK/UI/";
    #endregion

    #region 构造函数
    public YZDDUIManage()
    {
        // pCameraObj is an instance property that starts null on each new manager, so this block
        // runs every time the constructor runs; the Instance getter limits that to once.
        // m_dicUIBase is created only here.
        if (pCameraObj == null)
        {
            pCameraObj = Object.Instantiate(Resources.Load("PELLEVIK/UI/UICamera")) as GameObject;
            pCameraObj.name = "UICamera";
            pCameraObj.transform.position = new Vector3(0, 100, 0);
            m_camera2D = pCameraObj.GetComponent<Camera>();
            Object.DontDestroyOnLoad(m_camera2D.gameObject);
            m_dicUIBase = new Dictionary<string, YZDDUIBase>();

            // The canvas must be the first child of the UICamera prefab; panels are parented under
            // it.
            m_canvas = m_camera2D.transform.GetChild(0).GetComponent<Canvas>();
            m_canvasRT = m_canvas.GetComponent<RectTransform>();
        }
    }
    #endregion

    #region 公共方法
    public Camera pCamera2D { get { return m_camera2D; } }
    public GameObject pCameraObj { get; set; }

    public Canvas pCanvas { get { return m_canvas; } }
    public RectTransform pCanvasRT { get { return m_canvasRT; } }

    public YZDDUIBase GetPanel(string _uiName)
    {
        if (m_dicUIBase.ContainsKey(_uiName) == false)
        {
            Object obj = Resources.Load(m_strPath + _uiName);
            // A missing prefab returns null without caching, so each later call for that name
            // tries to load again.
            if (obj == null)
            {
                return null;
            }
            if (m_camera2D == null)
            {
                m_camera2D = GameObject.Find("UICamera").GetComponent<Camera>();
            }
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.name = _uiName;
            go.transform.SetParent(m_canvas.transform);
            RectTransform rt = go.GetComponent<RectTransform>();

            //设置父节点后，它的局部坐标会移动成负数
            //这里将它的坐标重新置零
            rt.anchoredPosition3D = Vector3.zero;
            //设置父节点后面板会变大，为了不影响ui的显示，这里加上一行
            rt.sizeDelta = new Vector2(0, 0);


            //设置缩放为（1,1,1）
            go.transform.localScale = Vector3.one;

            // The prefab's root must carry a YZDDUIBase component; otherwise panel is null and the
            // Init call throws.
            YZDDUIBase panel = go.GetComponent<YZDDUIBase>();
            panel.Init();
            m_dicUIBase.Add(_uiName, panel);

            return panel;
        }
        else
        {
            return m_dicUIBase[_uiName];
        }
    }

    public void ResetParent(string _uiName)
    {
        // Detaching and then reattaching moves the panel to the end of the canvas's child list, so
        // it is drawn on top of the other panels.
        m_dicUIBase[_uiName].transform.SetParent(null);
        m_dicUIBase[_uiName].transform.SetParent(m_camera2D.transform.GetChild(0));
        RectTransform rt = m_dicUIBase[_uiName].GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        //设置父节点后面板会变大，为了不影响ui的显示，这里加上一行
        rt.sizeDelta = new Vector2(0, 0);
    }

    public void ClearUI()
    {
        // Destroy takes effect at the end of the frame, while the cache is cleared at once, so
        // GetPanel in the same frame loads a new copy.
        foreach (YZDDUIBase temp in m_dicUIBase.Values)
        {
            Object.Destroy(temp.gameObject);
        }
        m_dicUIBase.Clear();
    }
    #endregion

    #region 单件
    private static YZDDUIManage mInstance = null;
    public static YZDDUIManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new YZDDUIManage();
            }
            return mInstance;
        }
    }
    #endregion
}
#endregion
