using UnityEngine;

/// <summary>
/// The info of a pass (opened with the pass number): start it in GSGame, or go back to the DL menu
/// (either through the loading state).
/// </summary>
public class PassInfoPanel : UIBoxBase
{
    private QQKPUIButton mBtnStart;
    private UIText mTxtPass;
    private int mPass;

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
        mPass = (int)mParam1;
        mTxtPass.SetText(string.Format("第{0}关", mPass));
    }

    protected override void OnButtonClick(GameObject go)
    {
        Hide();
        if (go == mBtnStart.gameObject)
        {
            DataCenter.Instance.PassData.curGamePass = mPass;
            GameStateManager.Instance.LoadGS<GSGame>();
        }
        else
        {
            GameStateManager.Instance.LoadGS<GSSelect>();
        }
    }
}
