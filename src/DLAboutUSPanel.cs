/*
 * The About panel binds its Close button and caches two text elements when created. Each time it
 * is shown it refills both texts from the SystemCaller singleton, so they show whatever that
 * source returns at display time.
 */
using UnityEngine;

#region /// DLAboutUSPanel - 关于界面面板 -
public class DLAboutUSPanel : UIBoxBase
{
    private UIText AboutInfo;
    private UIText StateMents;

    protected override void OnCreate()
    {
        base.OnCreate();
        this.GetElement<QQKPUIButton>("Close").OnBindEventClick(ButtonClick);
        AboutInfo = this.GetElement<UIText>("GameInfoList/AbouInfo");
        StateMents = this.GetElement<UIText>("GameInfoList/StateMents");
    }


    #region //* 关于界面方法 *//
    protected override void OnShow()
    {
        base.OnShow();
        ShowInfo();
    }
    // 显示关于内容

    public void ShowInfo()
    {
        AboutInfo.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
        StateMents.SetText(SingletonNoMono<SystemCaller>.Instance.StateMent_Function());
    }

    // 关闭按钮
    public void ButtonClick(GameObject go)
    {
        // Checks the object's name, so only a click on the element named "Close" hides the panel.
        if (go.name.Equals("Close"))
        {
            Hide();
        }
    }
    #endregion
}

#endregion
