using UnityEngine;

/// <summary>
/// 暂停: the race stands still while the panel is up; continue goes back to the race, home leaves
/// it for the main menu.
/// </summary>
public class CMPausePanel : UIBoxBase
{
    private QQKPUIButton mBtnContinue;
    private QQKPUIButton mBtnHome;

    protected override void OnCreate()
    {
        mBtnContinue = GetElement<QQKPUIButton>("Content/BtnContinue");
        mBtnContinue.OnBindEventClick(OnButtonClick);
        mBtnHome = GetElement<QQKPUIButton>("Content/BtnHome");
        mBtnHome.OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Time.timeScale = 0;
    }

    protected override void OnHide()
    {
        base.OnHide();
        Time.timeScale = 1;
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnContinue.gameObject)
        {
            Hide();
        }
        else if (go == mBtnHome.gameObject)
        {
            Hide();
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
    }
}
