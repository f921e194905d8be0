/*
 * Adds QQKPUIButtons to four child objects and sends their press-down events to one handler. Left
 * and right step the chosen car through CCCharacterManage's models and wrap around at the ends.
 * Start hides this panel, starts the characters and shows the game panel, and Setting opens the
 * settings panel on top.
 */
using UnityEngine;

/// <summary>
/// 碰碰车主界面: pick the car (left / right, saved at once), open the settings, start the match. The
/// background music starts with it when music is on.
/// </summary>
public class PELLEVIKMainPanel : YZDDUIBase
{
    private QQKPUIButton m_leftBtn;
    private QQKPUIButton m_rightBtn;
    private QQKPUIButton m_startBtn;
    private QQKPUIButton m_settingBtn;

    public override void Init()
    {
        base.Init();
        m_leftBtn = transform.Find("LeftBtn").gameObject.AddComponent<QQKPUIButton>();
        m_rightBtn = transform.Find("RightBtn").gameObject.AddComponent<QQKPUIButton>();
        m_startBtn = transform.Find("StartBtn").gameObject.AddComponent<QQKPUIButton>();
        m_settingBtn = transform.Find("SettingBtn").gameObject.AddComponent<QQKPUIButton>();
        m_leftBtn.OnBindEventDown(Click);
        m_rightBtn.OnBindEventDown(Click);
        m_startBtn.OnBindEventDown(Click);
        m_settingBtn.OnBindEventDown(Click);

        if (PELLEVIKPlayerData.Instance.pMusic == 1)
        {
            // Integer Random.Range excludes 3, so the track is "1" or "2".
            SEHAudioManager.Instance.PlayAudio(Random.Range(1, 3).ToString(), true, true, AudioType.BgMusic);
        }
    }

    private void Click(GameObject _obj)
    {
        // Player IDs run from 1 to count, which is the number of loaded models.
        int count = CCCharacterManage.Instance.pLstModelObj.Count;
        if (m_leftBtn.gameObject == _obj)
        {
            // With count 4, ID 1 gives (1+4-2)%4+1 = 4 and ID 3 gives 2, and adding count keeps
            // the left side of % non-negative.
            CCCharacterManage.Instance.SelectPlayer((PELLEVIKPlayerData.Instance.pPlayerID + count - 2) % count + 1);
        }
        else if (m_rightBtn.gameObject == _obj)
        {
            // With count 4, ID 4 gives 4%4+1 = 1.
            CCCharacterManage.Instance.SelectPlayer(PELLEVIKPlayerData.Instance.pPlayerID % count + 1);
        }
        else if (m_startBtn.gameObject == _obj)
        {
            Hide();
            CCCharacterManage.Instance.Start();
            CCCharacterManage.Instance.RunPlayer();
            YZDDUIManage.Instance.GetPanel("PELLEVIKGamePanel").Show();
        }
        else if (m_settingBtn.gameObject == _obj)
        {
            YZDDUIManage.Instance.GetPanel("PELLEVIKSettingPanel").Show();
        }
    }
}
