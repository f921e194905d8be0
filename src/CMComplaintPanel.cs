/*
 * Clears the three inputs each time the panel opens and sends them only when all are filled. The
 * text is handed to ActivityOnlineCtl with TouShuContextInfo before TouShuAction sends it. The
 * callback's flag picks the tip, and only success closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 投诉: phone, name and the complaint are sent to the activity server (ActivityOnlineCtl); the
/// answer is shown as a tip, and a sent complaint closes the panel.
/// </summary>
public class CMComplaintPanel : UIBoxBase
{
    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnSure;
    private InputField mInputPhone;
    private InputField mInputName;
    private InputField mInputContent;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnSure = GetElement<QQKPUIButton>("Content/BtnSure");
        mBtnSure.OnBindEventClick(OnButtonClick);
        mInputPhone = transform.FindChild("Content/InputPhone").GetComponent<InputField>();
        mInputName = transform.FindChild("Content/InputName").GetComponent<InputField>();
        mInputContent = transform.FindChild("Content/InputContent").GetComponent<InputField>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        mInputPhone.text = string.Empty;
        mInputName.text = string.Empty;
        mInputContent.text = string.Empty;
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnSure.gameObject)
        {
            // Only the lengths are checked, so whitespace counts as filled.
            if (mInputPhone.text.Length == 0 || mInputName.text.Length == 0 || mInputContent.text.Length == 0)
            {
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请填写完整信息");
                return;
            }
            ActivityOnlineCtl ctl = MonoSingleton<ActivityOnlineCtl>.Instance;
            ctl.TouShuContextInfo(mInputPhone.text, mInputName.text, mInputContent.text);
            ctl.TouShuAction((bool flag) =>
            {
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, flag ? "投诉已提交" : "提交失败，请检查网络");
                // On failure the panel stays open with the typed text, so the player can send
                // again.
                if (flag)
                {
                    Hide();
                }
            });
        }
    }
}
