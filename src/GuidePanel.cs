using UnityEngine;

/// <summary>
/// The guide's overlay: it tells the player what the running guide step wants; a tap on it ends the
/// step.
/// </summary>
public class GuidePanel : UIBoxBase
{
    private UIText mTxtTip;

    protected override void OnCreate()
    {
        base.OnCreate();
        mTxtTip = GetElement<UIText>("TipTxt");
        GetElement<QQKPUIButton>("Mask").OnBindEventClick(OnButtonClick);
    }

    /// <summary>
    /// The pass-info steps: the next pass's info is shown, its start button leads on.
    /// </summary>
    public void StartStep7()
    {
        mTxtTip.SetText("查看关卡信息，点击开始进入下一关");
    }

    protected override void OnButtonClick(GameObject go)
    {
        Hide();
        GuideBase guide = GuideManager.Instance.pCurGuide;
        if (guide != null)
        {
            GuideManager.Instance.FinishGuide(guide.GuideID);
        }
    }
}
