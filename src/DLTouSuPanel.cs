/*
 * Collects a complaint from three input fields and submits it, and any button other than Sure
 * closes the panel. Sure refuses empty content; otherwise it hands the three texts to
 * ActivityOnlineCtl, then starts the request with OnTouShuBack as its callback. On success the
 * callback clears the content and closes the panel; on failure it shows a tip and keeps the text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Complaints and suggestions (投诉): phone, name and text go to the activity server through
/// ActivityOnlineCtl; the answer is shown as a tip.
/// </summary>
public class DLTouSuPanel : UIBoxBase
{
    private QQKPUIButton mBtnSure;
    private InputField mInputPhone;
    private InputField mInputName;
    private InputField mInputContent;

    protected override void OnCreate()
    {
        base.OnCreate();
        mBtnSure = GetElement<QQKPUIButton>("SureBtn");
        mBtnSure.OnBindEventClick(OnButtonClick);
        GetElement<QQKPUIButton>("CloseBtn").OnBindEventClick(OnButtonClick);
        mInputPhone = transform.Find("PhoneInput").GetComponent<InputField>();
        mInputName = transform.Find("NameInput").GetComponent<InputField>();
        mInputContent = transform.Find("ContentInput").GetComponent<InputField>();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go != mBtnSure.gameObject)
        {
            Hide();
            return;
        }
        // Only the content is required, so phone and name may be sent empty.
        if (string.IsNullOrEmpty(mInputContent.text))
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请输入投诉内容");
            return;
        }
        // The texts are stored first and the request started second, so the action sends what was
        // just set.
        ActivityOnlineCtl.Instance.TouShuContextInfo(mInputPhone.text, mInputName.text, mInputContent.text);
        ActivityOnlineCtl.Instance.TouShuAction(OnTouShuBack);
    }

    private void OnTouShuBack(bool isSuccess)
    {
        if (isSuccess)
        {
            // Only the content is cleared, so phone and name stay filled for the next complaint.
            mInputContent.text = string.Empty;
            Hide();
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "提交成功，感谢您的反馈");
        }
        else
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "提交失败，请检查网络");
        }
    }
}
