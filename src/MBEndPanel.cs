/*
 * The level-complete panel reports the finished level and fills the rank, level and player-count
 * texts from the current level ID. It then advances and saves that ID so the next run starts on
 * the following level. Its buttons open the pause panel or the transition panel that reloads the
 * game.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBEndPanel : UIBoxBase
{
    QQKPUIButton m_btnPause;
    QQKPUIButton m_btnNext;
    Text m_textRank;
    Text m_textLevelNum;
    Text m_textPlayerCount;
    Text m_textNextTips;


    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnPause = GetElement<QQKPUIButton>("BtnPause");
        m_btnPause.OnBindEventClick(ClickBtn);
        m_btnNext = GetElement<QQKPUIButton>("BtnNext");
        m_btnNext.OnBindEventClick(ClickBtn);

        m_textRank = transform.Find("TextRank").GetComponent<Text>();
        m_textLevelNum = transform.Find("TextLevelNum").GetComponent<Text>();
        m_textPlayerCount = transform.Find("TextPlayerCount").GetComponent<Text>();
        m_textNextTips = transform.Find("TextNextTips").GetComponent<Text>();
    }

    public override void Hide()
    {
        base.Hide();

        SingletonNoMono<SystemCaller>.Instance.HideADNotify("14");
    }

    public override void Show()
    {
        base.Show();

        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("14");

        int levelId = MBPlayerData.Instance.pLevelID;

        // The reported level key is the zero-based level ID plus 10; for example, ID 2 is sent as
        // "12".
        SingletonNoMono<SystemCaller>.Instance.FinishLevel((10+levelId).ToString());

        m_textRank.text = MoveBallManage.Instance.pMoveBallPlayer.pRankNum.ToString() + "名";
        m_textLevelNum.text = "当期关卡：" + (levelId + 1).ToString();
        // The displayed values are one-based, with 20 players per level. For example, ID 2 shows
        // level 3 and 60 players, and the next-level tip shows 80.
        m_textPlayerCount.text = "玩家：" + ((levelId + 1) * 20).ToString();
        if (levelId >= 5)
        {
            m_textNextTips.gameObject.SetActive(false);
        }
        else
        {
            m_textNextTips.text = "下一关玩家：" + ((levelId + 2) * 20).ToString();
        }

        // The ID is incremented only after the texts are filled, so the labels describe the level
        // just finished. The stored ID is capped at 5.
        MBPlayerData.Instance.pLevelID++;
        if (MBPlayerData.Instance.pLevelID >= 5)
        {
            MBPlayerData.Instance.pLevelID = 5;
        }

        MBPlayerData.Instance.Save();
    }

    void ClickBtn(GameObject _obj)
    {
        if (m_btnPause.gameObject == _obj)
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBPausePanel>().Show();
        }
        else if (m_btnNext.gameObject == _obj)
        {
            //进入下一关
            QQKPUIManager.Instance.CreateAndGetUIPage<MBBlackPanel>().Show();
        }
    }


}
