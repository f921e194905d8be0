/*
 * Shows two on/off switches and an About button, all handled by one click method that compares the
 * clicked object with each button. A toggle flips its flag on RCPlayerData, saves, and redraws
 * both switches from the flags. Each switch shows its state by keeping exactly one of two child
 * images active.
 */
using UnityEngine;

/// <summary>
/// DL settings: the music and sound switches (the ones the audio manager follows, saved with the
/// player), and the About page.
/// </summary>
public class DLSettingPanel : UIBoxBase
{
    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnMusic;
    private QQKPUIButton mBtnSound;
    private QQKPUIButton mBtnAbout;

    protected override void OnCreate()
    {
        base.OnCreate();
        mBtnClose = GetElement<QQKPUIButton>("CloseBtn");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnMusic = GetElement<QQKPUIButton>("MusicBtn");
        mBtnMusic.OnBindEventClick(OnButtonClick);
        mBtnSound = GetElement<QQKPUIButton>("SoundBtn");
        mBtnSound.OnBindEventClick(OnButtonClick);
        mBtnAbout = GetElement<QQKPUIButton>("AboutBtn");
        mBtnAbout.OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
    }

    private void RefreshUI()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        SetSwitch(mBtnMusic, pd.pIsMusic);
        SetSwitch(mBtnSound, pd.pIsSound);
    }

    private void SetSwitch(QQKPUIButton btn, bool isOn)
    {
        // ImageOpen and ImageClose are set to opposite states, so only one is visible at a time.
        btn.transform.Find("ImageOpen").gameObject.SetActive(isOn);
        btn.transform.Find("ImageClose").gameObject.SetActive(!isOn);
    }

    protected override void OnButtonClick(GameObject go)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnMusic.gameObject)
        {
            pd.pIsMusic = !pd.pIsMusic;
            pd.Save();
            // The music flag goes to the audio manager right after saving, so the background music
            // follows the switch at once, while the sound toggle only saves.
            SEHAudioManager.Instance.ResumeBGM(pd.pIsMusic);
            RefreshUI();
        }
        else if (go == mBtnSound.gameObject)
        {
            pd.pIsSound = !pd.pIsSound;
            pd.Save();
            RefreshUI();
        }
        else if (go == mBtnAbout.gameObject)
        {
            // About opens as a separate page on top, and this panel stays open.
            GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLAboutUSPanel>().Show();
        }
    }
}
