/*
 * The in-game HUD's Show re-enables the start button and caches the level length. Clicking start
 * begins the run and the looping background music, then hides the button. Each frame, Update turns
 * the player's travelled distance into a progress fill and slides a marker along the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBGamePanel : UIBoxBase
{
    QQKPUIButton m_btnPause;
    Image m_imageJourney;
    float m_fLevelLength;
    RectTransform m_imagePointRT;
    QQKPUIButton m_btnStart;

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnPause = this.GetElement<QQKPUIButton>("BtnPause");
        m_btnPause.OnBindEventClick(ClickBtn);
        m_btnStart = this.GetElement<QQKPUIButton>("BtnStart");
        m_btnStart.OnBindEventClick(ClickBtn);

        m_imageJourney = transform.Find("JourneyBG/JourneyImage").GetComponent<Image>();
        m_imageJourney.fillAmount = 0;

        m_imagePointRT = m_imageJourney.transform.GetChild(0).GetComponent<RectTransform>();

        m_imagePointRT.anchoredPosition3D = new Vector3(0, -28, 0);
    }

    public override void Hide()
    {
        base.Hide();

        SingletonNoMono<SystemCaller>.Instance.HideADNotify("12");
    }

    public override void Show()
    {
        base.Show();

        m_btnStart.gameObject.SetActive(true);


        // Update divides by this cached value, and the progress bar stays untouched until it is
        // positive.
        m_fLevelLength = SceneSectionManager.Instance.GetLevelLength();

        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("12");
    }

    void ClickBtn(GameObject _obj)
    {
        if(m_btnPause.gameObject == _obj)
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBPausePanel>().Show();
        }
        else if(m_btnStart.gameObject == _obj)
        {
            MoveBallManage.Instance.StartRun();

            SEHAudioManager.Instance.PlayAudio("background4", true, true, AudioType.BgMusic);

            m_btnStart.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        // Pressing the U key opens the end panel directly.
        if(Input.GetKeyDown(KeyCode.U))
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBEndPanel>().Show();
        }
        if (MoveBallManage.Instance.pMoveBallPlayer != null && m_fLevelLength > 0)
        {
            // Progress is distance divided by level length. For example, 250 of 1000 gives 0.25,
            // which fills a quarter of the image and places the marker at x = 118 on its 472-unit
            // track.
            float f = MoveBallManage.Instance.pMoveBallPlayer.pCurDis / m_fLevelLength;

            m_imageJourney.fillAmount = f;

            // Negative ratios are clamped to zero only for the marker position; the fill amount is
            // assigned before the clamp.
            if (f <= 0)
            {
                f = 0;
            }

            m_imagePointRT.anchoredPosition3D = new Vector3(f * 472, -28, 0);
        }
    }
}
