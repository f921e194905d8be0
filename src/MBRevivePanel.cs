/*
 * The failure result panel reports the failed level and fills the rank, level number and player
 * counts from the current level ID without changing it. Its restart button hides the panel and
 * opens the transition panel that reloads the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBRevivePanel : UIBoxBase
{
    QQKPUIButton m_btnRestart;

    Text m_textRank;
    Text m_textLevelNum;
    Text m_textPlayerCount;
    Text m_textNextTips;


    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnRestart = transform.Find("Btn2").gameObject.AddComponent<QQKPUIButton>();
        m_btnRestart.OnBindEventClick(ClickBtn);

        m_textRank = transform.Find("TextRank").GetComponent<Text>();
        m_textLevelNum = transform.Find("TextLevelNum").GetComponent<Text>();
        m_textPlayerCount = transform.Find("TextPlayerCount").GetComponent<Text>();
        m_textNextTips = transform.Find("TextNextTips").GetComponent<Text>();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();


        // This uses the same key as the completion report: the level ID plus 10.
        SingletonNoMono<SystemCaller>.Instance.FailLevel((10 + MBPlayerData.Instance.pLevelID).ToString());

        m_textRank.text = MoveBallManage.Instance.pMoveBallPlayer.pRankNum.ToString() + "名";
        m_textLevelNum.text = "当期关卡：" + (MBPlayerData.Instance.pLevelID + 1).ToString();
        m_textPlayerCount.text = "玩家：" + ((MBPlayerData.Instance.pLevelID + 1) * 20).ToString();
        // For example, ID 3 gives level 4, 80 players and a next-level tip of 100. From ID 4
        // onward the tip is hidden.
        if (MBPlayerData.Instance.pLevelID >= 4)
        {
            m_textNextTips.gameObject.SetActive(false);
        }
        else
        {
            m_textNextTips.text = "下一关玩家：" + ((MBPlayerData.Instance.pLevelID + 2) * 20).ToString();
        }
    }

    void ClickBtn(GameObject _obj)
    {
        // The panel hides on any bound click, before checking which button fired.
        Hide();

        if (m_btnRestart.gameObject == _obj)
        {
            //重新开始
            QQKPUIManager.Instance.CreateAndGetUIPage<MBBlackPanel>().Show();
        }
    }

    void Update()
    {

    }
}
