using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The "you got" popup over every page: a title and one row per item (its icon and count). Sure
/// and close both take it away and run their action.
/// </summary>
public class ShowGetPanel
{
    private const string PATH = "Prefabs/UI/ShowGetPanel";
    private const string ICONPATH = "Image/CM/CMGetPanel";

    private GameObject mObjPanel;
    private QQKPUIButton mBtnSure;
    private Action<bool> mSureAction;
    private Action<bool> mCloseAction;

    /// <summary>
    /// items: item id to count. Icons and the title sprite are taken from iconPath (the get-panel
    /// art when empty).
    /// </summary>
    public void Init(Dictionary<int, int> items, string iconPath, string title, Action<bool> sureAction = null, Action<bool> closeAction = null)
    {
        if (string.IsNullOrEmpty(iconPath))
        {
            iconPath = ICONPATH;
        }
        mSureAction = sureAction;
        mCloseAction = closeAction;

        mObjPanel = Object.Instantiate(Resources.Load(PATH)) as GameObject;
        mObjPanel.name = "ShowGetPanel";
        mObjPanel.transform.SetParent(QQKPUIManager.Instance.pCanvase.transform, false);
        Transform trans = mObjPanel.transform;
        trans.Find("Content/Title").GetComponent<UIImage>().SetSprit(ObjectLoader.GetSpriteBySpriteHolder(iconPath + "/" + title));

        GameObject objItem = trans.Find("Content/Items/Item").gameObject;
        objItem.SetActive(false);
        foreach (KeyValuePair<int, int> item in items)
        {
            GameObject obj = Object.Instantiate(objItem, objItem.transform.parent);
            obj.name = item.Key.ToString();
            obj.transform.Find("Icon").GetComponent<UIImage>().SetSprit(ObjectLoader.GetSpriteBySpriteHolder(iconPath + "/" + item.Key));
            obj.transform.Find("Num").GetComponent<UIText>().SetText("x" + item.Value);
            obj.SetActive(true);
        }

        mBtnSure = trans.Find("Content/BtnSure").GetComponent<QQKPUIButton>();
        mBtnSure.OnBindEventClick(ButtonClick);
        trans.Find("Content/BtnClose").GetComponent<QQKPUIButton>().OnBindEventClick(ButtonClick);
        trans.SetAsLastSibling();
        mObjPanel.SetActive(true);
    }

    private void ButtonClick(GameObject go)
    {
        Action<bool> action = go == mBtnSure.gameObject ? mSureAction : mCloseAction;
        Object.Destroy(mObjPanel);
        if (action != null)
        {
            action(true);
        }
    }
}
