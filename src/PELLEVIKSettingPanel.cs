/*
 * Settings panel with return, music and sound buttons whose on/off children mirror the player's
 * pMusic and pSound flags. Init wires each button to Click and shows the stored state. Click flips
 * a flag and swaps the visible child. For the music button it also starts or stops background
 * music, and each change is saved to the player data.
 */
using UnityEngine;

#region 设置面板
public class PELLEVIKSettingPanel : YZDDUIBase
{
    #region 成员变量
    private QQKPUIButton m_returnBtn;
    private QQKPUIButton m_musicBtn;
    private QQKPUIButton m_soundBtn;
    private GameObject m_musicOn;
    private GameObject m_musicOff;
    private GameObject m_soundOn;
    private GameObject m_soundOff;
    #endregion

    #region 公共方法
    public override void Init()
    {
        base.Init();

        // Init adds a new QQKPUIButton on each call, so it must run once per panel; GetPanel calls
        // it only when the panel is first cached.
        m_returnBtn = transform.Find("ReturnBtn").gameObject.AddComponent<QQKPUIButton>();
        m_musicBtn = transform.Find("MusicBtn").gameObject.AddComponent<QQKPUIButton>();
        m_soundBtn = transform.Find("SoundBtn").gameObject.AddComponent<QQKPUIButton>();

        m_returnBtn.OnBindEventDown(Click);
        m_musicBtn.OnBindEventDown(Click);
        m_soundBtn.OnBindEventDown(Click);

        // Child "k" is shown when the setting is on and "g" when it is off; a stored value of 0
        // means off and any other value means on.
        m_musicOn = m_musicBtn.transform.Find("k").gameObject;
        m_musicOff = m_musicBtn.transform.Find("g").gameObject;
        m_soundOn = m_soundBtn.transform.Find("k").gameObject;
        m_soundOff = m_soundBtn.transform.Find("g").gameObject;
        if (PELLEVIKPlayerData.Instance.pMusic == 0)
        {
            m_musicOn.SetActive(false);
            m_musicOff.SetActive(true);
        }
        else
        {
            m_musicOn.SetActive(true);
            m_musicOff.SetActive(false);
        }

        if (PELLEVIKPlayerData.Instance.pSound == 0)
        {
            m_soundOn.SetActive(false);
            m_soundOff.SetActive(true);
        }
        else
        {
            m_soundOn.SetActive(true);
            m_soundOff.SetActive(false);
        }

    }
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
    #endregion

    #region 私有方法
    private void Click(GameObject _obj)
    {
        // Click is shared by all three buttons and tells them apart by comparing the sender with
        // each button's GameObject; any other sender does nothing.
        if (m_returnBtn.gameObject == _obj)
        {
            // Hide only deactivates the panel; it stays cached in YZDDUIManage, so a later Show
            // reuses it without running Init again.
            Hide();
        }
        else if (m_musicBtn.gameObject == _obj)
        {
            if (PELLEVIKPlayerData.Instance.pMusic == 0)
            {
                m_musicOn.SetActive(true);
                m_musicOff.SetActive(false);
                PELLEVIKPlayerData.Instance.pMusic = 1;

                string strMusicName = string.Empty;
                // Random.Range with int bounds excludes the upper bound, so iRand is 0 or 1 and
                // strMusicName is always "1" or "2", never the empty default.
                int iRand = Random.Range(0, 2);
                switch ( iRand )
                {
                    case 0:
                        {
                            strMusicName = "1";
                            break;
                        }
                    case 1:
                        {
                            strMusicName = "2";
                            break;
                        }
                }
                SEHAudioManager.Instance.PlayAudio(strMusicName, true, true, AudioType.BgMusic);
            }
            else
            {
                m_musicOn.SetActive(false);
                m_musicOff.SetActive(true);
                // Turning music off stops the background track at once, while the sound branch
                // only changes its flag and calls no audio method.
                SEHAudioManager.Instance.StopBackground();
                PELLEVIKPlayerData.Instance.pMusic = 0;
            }
            // Saving after each change rather than on Hide means leaving through the return button
            // needs no extra save.
            PELLEVIKPlayerData.Instance.Save();
        }
        else if (m_soundBtn.gameObject == _obj)
        {
            if (PELLEVIKPlayerData.Instance.pSound == 0)
            {
                m_soundOn.SetActive(true);
                m_soundOff.SetActive(false);
                PELLEVIKPlayerData.Instance.pSound = 1;
            }
            else
            {
                m_soundOn.SetActive(false);
                m_soundOff.SetActive(true);
                PELLEVIKPlayerData.Instance.pSound = 0;
            }
            PELLEVIKPlayerData.Instance.Save();
        }
    }
    #endregion

    #region Mono方法
    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
#endregion
