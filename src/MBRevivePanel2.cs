using UnityEngine;
using UnityEngine.UI;

public class MBRevivePanel2 : UIBoxBase
{
    QQKPUIButton m_btnRevive;
    QQKPUIButton m_btnClose;
    float m_fCDTime = 6;
    float m_fCDCurTime;


    Text m_textRank;
    Text m_textLevelNum;
    Text m_textPlayerCount;
    Text m_textNextTips;

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnRevive = transform.Find("BtnRevive").gameObject.AddComponent<QQKPUIButton>();
        m_btnRevive.OnBindEventClick(ClickBtn);
        m_btnClose = transform.Find("BtnClose").gameObject.AddComponent<QQKPUIButton>();
        m_btnClose.OnBindEventClick(ClickBtn);

    }

    public override void Hide()
    {
        base.Hide();

        SingletonNoMono<SystemCaller>.Instance.HideADNotify("13");
    }

    public override void Show()
    {
        base.Show();

        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("13");
    }

    void ClickBtn(GameObject _obj)
    {
        // Hides first. Close then leads on to MBRevivePanel, and revive calls the player's Revive.
        Hide();

        if (m_btnClose.gameObject == _obj)
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBRevivePanel>().Show();
        }
        else if (m_btnRevive.gameObject == _obj)
        {
            MoveBallManage.Instance.pMoveBallPlayer.Revive();
        }
    }

	void Update () 
    {
	
	}
}
