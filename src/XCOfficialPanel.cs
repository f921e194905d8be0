using UnityEngine;

/// <summary>
/// 公众号: the prompt to follow the official WeChat account (for its gift); the times it was shown
/// are kept.
/// </summary>
public class XCOfficialPanel : UIBoxBase
{
    private QQKPUIButton mBtnClose;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RCPlayerData pd = RCPlayerData.Instance;
        pd.OfficialPanelOut++;
        pd.Save();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
}
