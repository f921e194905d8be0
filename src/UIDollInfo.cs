/*
 * A panel whose three buttons all go through one click handler: the click and doll buttons hide
 * the panel and then call DollGameAct on the SystemCaller singleton, while the close button only
 * hides it. When hidden, the panel shows the complaint image only if TouShu_Ctl returns 1, and it
 * runs any callback set through pHideAction with true.
 */
using DG.Tweening;
using System;

public class UIDollInfo : UIElement
{
    UIImage mImgComplaint;
    QQKPUIButton mBtnDoll;
    QQKPUIButton mBtnClick;
    QQKPUIButton mBtnClose;
    private Action<bool> mHideAction;

    /// <summary>
    /// Write-only, and OnHide clears it after one call, so each assignment fires at most once.
    /// </summary>
    public Action<bool> pHideAction
    {
        set
        {
            this.mHideAction = value;
        }
    }

    protected override void OnCreate()
    {

        this.mBtnDoll = base.GetElement<QQKPUIButton>("TopRight/Layout/BtnDoll");
        this.mBtnDoll.NeedAnimate = false;
        this.mBtnDoll.OnBindEventClick(new QQKPUIButton.VoidDelegate(this.ButtonClick));

        this.mImgComplaint = base.GetElement<UIImage>("TopRight/Layout/BtnComplaint");


        this.mBtnClose = base.GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        this.mBtnClose.OnBindEventClick(new QQKPUIButton.VoidDelegate(this.ButtonClick));
        this.mBtnClick = base.GetElement<QQKPUIButton>("Content/BtnClick");
        this.mBtnClick.OnBindEventClick(new QQKPUIButton.VoidDelegate(this.ButtonClick));
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Hiding first keeps the image hidden for any result other than 1.
        mImgComplaint.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.TouShu_Ctl() == 1)
        {
            mImgComplaint.Show();
        }
        if (this.mHideAction != null)
        {
            this.mHideAction(true);
            // Cleared so a later hide does not repeat the callback.
            this.mHideAction = null;
        }
    }


    private void ButtonClick(UnityEngine.GameObject go)
    {
        if (go == this.mBtnClick.gameObject || go == this.mBtnDoll.gameObject)
        {
            this.Hide();
            SingletonNoMono<SystemCaller>.Instance.DollGameAct();
        }
        else if (go == this.mBtnClose.gameObject)
        {
            this.Hide();
        }
    }
}
