using UnityEngine;

/// <summary>
/// Payment prompt for the locked pictures: the platform's answer comes back to PaymentManager.PaySuccess.
/// </summary>
public class PayPanel : YZDDUIBase
{
    private GameObject m_buyBtnObj;

    public override void Init()
    {
        base.Init();
        m_buyBtnObj = transform.Find("BuyBtn").gameObject;
        m_buyBtnObj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
        transform.Find("CloseBtn").gameObject.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
    }

    private void Click(GameObject _obj)
    {
        if (_obj == m_buyBtnObj)
        {
            SingletonNoMono<SystemCaller>.Instance.Pay_Function();
        }
        else
        {
            Hide();
        }
    }
}
