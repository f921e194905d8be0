using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The CM UI root: a UI camera with the canvas every page sits under, kept across scenes; one page
/// per type (prefab "Prefabs/UI/" + type name), the tip popup, and the gift-pack prompts. Gift packs
/// go to billing through the platform stand-in (SystemCaller), which answers not bought unless a
/// test has set it paid; the callers' callbacks get its answer.
/// </summary>
public class QQKPUIManager
{
    private const string PATH = "Prefabs/UI/{0}";

    private Camera mUICamera;
    private Canvas mCanvas;
    private Dictionary<Type, UIBoxBase> mDicPage = new Dictionary<Type, UIBoxBase>();

    private GameObject mObjTip;
    private UIText mTxtTip;
    private QQKPUIButton mBtnTipSure;
    private QQKPUIButton mBtnTipCancel;
    private Action mTipSure;
    private Action mTipCancel;

    private static QQKPUIManager mInstance;
    public static QQKPUIManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new QQKPUIManager();
            }
            return mInstance;
        }
    }

    public Camera pUICamera
    {
        get
        {
            CreateRoot();
            return mUICamera;
        }
    }

    public Canvas pCanvase
    {
        get
        {
            CreateRoot();
            return mCanvas;
        }
    }

    /// <summary>
    /// Builds the UI camera and canvas again whenever they are gone (first use, or destroyed).
    /// </summary>
    private void CreateRoot()
    {
        if (mCanvas != null)
        {
            return;
        }
        GameObject camObj = new GameObject("UICamera");
        camObj.transform.position = new Vector3(0, 100, 0);
        Object.DontDestroyOnLoad(camObj);
        mUICamera = camObj.AddComponent<Camera>();
        mUICamera.clearFlags = CameraClearFlags.Depth;
        mUICamera.depth = 10;

        GameObject canvasObj = new GameObject("Canvas");
        canvasObj.transform.SetParent(camObj.transform, false);
        mCanvas = canvasObj.AddComponent<Canvas>();
        CanvasScaler scaler = canvasObj.AddComponent<CanvasScaler>();
        scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        scaler.referenceResolution = new Vector2(GameParam.DEFAULT_SCREEN_WIDTH_F, GameParam.DEFAULT_SCREEN_HEIGHT_F);
        canvasObj.AddComponent<GraphicRaycaster>();
    }

    /// <summary>
    /// The page of type T, made (hidden, OnCreate run) the first time it is asked for.
    /// </summary>
    public T CreateAndGetUIPage<T>(object param1 = null, object param2 = null) where T : UIBoxBase
    {
        T page = GetUIPage<T>();
        if (page == null)
        {
            string name = typeof(T).Name;
            GameObject go = Object.Instantiate(Resources.Load(string.Format(PATH, name))) as GameObject;
            go.name = name;
            go.SetActive(false);
            go.transform.SetParent(pCanvase.transform, false);
            page = go.GetComponent<T>();
            if (page == null)
            {
                page = go.AddComponent<T>();
            }
            mDicPage[typeof(T)] = page;
            page.SetParam(param1, param2);
            page.Create();
        }
        else
        {
            page.SetParam(param1, param2);
        }
        return page;
    }

    /// <summary>
    /// The page of type T, or null when it has not been made.
    /// </summary>
    public T GetUIPage<T>() where T : UIBoxBase
    {
        UIBoxBase page;
        if (mDicPage.TryGetValue(typeof(T), out page) && page != null)
        {
            return (T)page;
        }
        return null;
    }

    /// <summary>
    /// The UI camera draws orthographic (true) or in perspective (false).
    /// </summary>
    public void SwitchOrtPerCam(bool isOrt)
    {
        pUICamera.orthographic = isOrt;
    }

    /// <summary>
    /// The tip popup on top of every page: the text, a confirm button and, for ConfirmCancle, a
    /// cancel button; each closes the tip and runs its action.
    /// </summary>
    public void ShowTip(Action sureAction, Action cancelAction, EnumDataDef.TipType type, string content)
    {
        Debug.Log("Tip: " + content);
        if (mObjTip == null)
        {
            mObjTip = Object.Instantiate(Resources.Load(string.Format(PATH, "TipPanel"))) as GameObject;
            mObjTip.name = "TipPanel";
            mObjTip.transform.SetParent(pCanvase.transform, false);
            mTxtTip = mObjTip.transform.Find("Content/Text").GetComponent<UIText>();
            mBtnTipSure = mObjTip.transform.Find("Content/BtnSure").GetComponent<QQKPUIButton>();
            mBtnTipSure.OnBindEventClick(TipClick);
            mBtnTipCancel = mObjTip.transform.Find("Content/BtnCancel").GetComponent<QQKPUIButton>();
            mBtnTipCancel.OnBindEventClick(TipClick);
        }
        mTipSure = sureAction;
        mTipCancel = cancelAction;
        mTxtTip.SetText(content);
        mBtnTipCancel.gameObject.SetActive(type == EnumDataDef.TipType.ConfirmCancle);
        mObjTip.transform.SetAsLastSibling();
        mObjTip.SetActive(true);
    }

    private void TipClick(GameObject go)
    {
        mObjTip.SetActive(false);
        Action action = go == mBtnTipSure.gameObject ? mTipSure : mTipCancel;
        mTipSure = null;
        mTipCancel = null;
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Asks billing (the platform stand-in, SystemCaller) for gift pack id; the callback gets its
    /// answer, whether the pack was bought.
    /// </summary>
    public void GiftClick(int id, Action<bool> callback = null, int mode = 0)
    {
        bool isBuy = SingletonNoMono<SystemCaller>.Instance.Gift_Function(id);
        Debug.Log("GiftClick " + id + (isBuy ? ": bought" : ": billing is not available, not bought"));
        if (callback != null)
        {
            callback(isBuy);
        }
    }

    /// <summary>
    /// The packs in turn; the callback gets whether any was bought.
    /// </summary>
    public void GiftClickList(List<int> ids, Action<bool> callback = null, int mode = 0)
    {
        bool isBuy = false;
        foreach (int id in ids)
        {
            GiftClick(id, flag => { isBuy |= flag; }, mode);
        }
        if (callback != null)
        {
            callback(isBuy);
        }
    }

    public void GiftClickSingle(int id)
    {
        GiftClick(id);
    }
}
