using UnityEngine;

/// <summary>
/// Rush mode: the pass to play, with the shared overlay. Start plays it (the first time through the
/// guide's first step); back returns to the DL menu.
/// </summary>
public class DLRushModPanel : UIBoxBase
{
    private QQKPUIButton mBtnStart;
    private UIText mTxtPass;

    protected override void OnCreate()
    {
        base.OnCreate();
        mTxtPass = GetElement<UIText>("PassTxt");
        mBtnStart = GetElement<QQKPUIButton>("StartBtn");
        mBtnStart.OnBindEventClick(OnButtonClick);
        GetElement<QQKPUIButton>("BackBtn").OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        mTxtPass.SetText(string.Format("第{0}关", DataCenter.Instance.PassData.curGamePass));
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>().Show();
    }

    protected override void OnButtonClick(GameObject go)
    {
        Hide();
        if (go == mBtnStart.gameObject)
        {
            GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>().Hide();
            if (!GuideManager.Instance.StartGuide(1))
            {
                GameStateManager.Instance.LoadGS<GSGame>();
            }
        }
        else
        {
            GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MELRATECMainPanel>().Show();
        }
    }
}
