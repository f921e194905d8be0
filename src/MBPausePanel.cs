/*
 * The pause panel freezes game time while shown and toggles three persisted settings. On creation
 * it attaches buttons to named children and syncs the open/closed icons for vibrate, music and
 * sound with MBPlayerData. It then binds one click handler to all five buttons. Each toggle flips
 * a 0/1 flag, refreshes its icons and saves the player data; close and restart set timeScale back
 * to 1 before leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBPausePanel : UIBoxBase
{
    QQKPUIButton m_btnClose;
    QQKPUIButton m_btnVibrate;
    QQKPUIButton m_btnMusic;
    QQKPUIButton m_btnSound;
    QQKPUIButton m_btnRestart;

    GameObject m_vibrateOpen;
    GameObject m_vibrateClose;
    GameObject m_musicOpen;
    GameObject m_musicClose;
    GameObject m_soundOpen;
    GameObject m_soundClose;

    protected override void OnCreate()
    {
        base.OnCreate();

        // Buttons are added as components at runtime, so the children must exist under these exact
        // names. If one is missing, Find returns null and reading gameObject throws.
        m_btnClose = transform.Find("BtnClose").gameObject.AddComponent<QQKPUIButton>();
        m_btnRestart = transform.Find("Btn2").gameObject.AddComponent<QQKPUIButton>();
        m_btnVibrate = transform.Find("BtnVibrate").gameObject.AddComponent<QQKPUIButton>();
        m_btnMusic = transform.Find("BtnMusic").gameObject.AddComponent<QQKPUIButton>();
        m_btnSound = transform.Find("BtnSound").gameObject.AddComponent<QQKPUIButton>();

        m_vibrateOpen = m_btnVibrate.transform.Find("ImageOpen").gameObject;
        m_vibrateClose = m_btnVibrate.transform.Find("ImageClose").gameObject;
        m_musicOpen = m_btnMusic.transform.Find("ImageOpen").gameObject;
        m_musicClose = m_btnMusic.transform.Find("ImageClose").gameObject;
        m_soundOpen = m_btnSound.transform.Find("ImageOpen").gameObject;
        m_soundClose = m_btnSound.transform.Find("ImageClose").gameObject;

        // The icons are synced before any click, so the panel opens showing the saved state.
        VibrateSet();
        MusicSet();
        SoundSet();

        m_btnClose.OnBindEventClick(ClickBtn);
        m_btnRestart.OnBindEventClick(ClickBtn);
        m_btnVibrate.OnBindEventClick(ClickBtn);
        m_btnMusic.OnBindEventClick(ClickBtn);
        m_btnSound.OnBindEventClick(ClickBtn);

    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();

        // A timeScale of 0 stops scaled time, which halts deltaTime-driven movement while the
        // panel is up.
        Time.timeScale = 0;
    }

    void ClickBtn(GameObject _obj)
    {
        if (m_btnClose.gameObject == _obj)
        {
            //关闭 返回游戏
            Time.timeScale = 1;

            Hide();
        }
        else if (m_btnRestart.gameObject == _obj)
        {
            //重新开始
            Time.timeScale = 1;

            QQKPUIManager.Instance.CreateAndGetUIPage<MBBlackPanel>().Show();
        }
        else if (m_btnVibrate.gameObject == _obj)
        {
            // Any nonzero value counts as on, so a stored flag other than 0 or 1 becomes 0 on the
            // next click.
            if (MBPlayerData.Instance.pVibrate == 0)
            {
                MBPlayerData.Instance.pVibrate = 1;
            }
            else
            {
                MBPlayerData.Instance.pVibrate = 0;
            }

            VibrateSet();

            MBPlayerData.Instance.Save();
        }
        else if (m_btnMusic.gameObject == _obj)
        {
            if (MBPlayerData.Instance.pMusic == 0)
            {
                MBPlayerData.Instance.pMusic = 1;

                // The music setting takes effect at once: turning it on restarts the looping
                // background track, and turning it off stops the background audio.
                SEHAudioManager.Instance.PlayAudio("background4", true, true, AudioType.BgMusic);
            }
            else
            {
                MBPlayerData.Instance.pMusic = 0;

                SEHAudioManager.Instance.StopBackground();
            }

            MusicSet();


            MBPlayerData.Instance.Save();
        }
        else if (m_btnSound.gameObject == _obj)
        {
            if (MBPlayerData.Instance.pSound == 0)
            {
                MBPlayerData.Instance.pSound = 1;
            }
            else
            {
                MBPlayerData.Instance.pSound = 0;
            }

            SoundSet();


            MBPlayerData.Instance.Save();
        }
    }

    void VibrateSet()
    {
        // Zero means off, which shows the closed icon and hides the open one; any other value
        // shows the opposite pair. MusicSet and SoundSet follow the same rule.
        if (MBPlayerData.Instance.pVibrate == 0)
        {
            m_vibrateOpen.SetActive(false);
            m_vibrateClose.SetActive(true);
        }
        else
        {
            m_vibrateOpen.SetActive(true);
            m_vibrateClose.SetActive(false);
        }
    }

    void MusicSet()
    {
        if (MBPlayerData.Instance.pMusic == 0)
        {
            m_musicOpen.SetActive(false);
            m_musicClose.SetActive(true);
        }
        else
        {
            m_musicOpen.SetActive(true);
            m_musicClose.SetActive(false);
        }
    }

    void SoundSet()
    {
        if (MBPlayerData.Instance.pSound == 0)
        {
            m_soundOpen.SetActive(false);
            m_soundClose.SetActive(true);
        }
        else
        {
            m_soundOpen.SetActive(true);
            m_soundClose.SetActive(false);
        }
    }

	void Update()
    {
	
	}
}
