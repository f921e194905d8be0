/*
 * Plays the endless-mode victory summary as a timed sequence. OnCreate caches the child widgets
 * once. Each OnShow resets every widget from the victory panel's data and then starts
 * DealyDisplay, which reveals the rank, coin and diamond counters in stages, fades in the task tip
 * through Update, and finally shows the close button and calls the end action. The close button
 * only raises OnCloseEvent, so closing is left to its subscriber.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using UnityEngine.UI;

public class CMUIEndlessVic : CMUIElementVic {
    
    QQKPUIButton mBtnClose;

    GameObject mObjUI;
    GameObject mObjRank;
    UIText mTxtRank;
    UIText mTxtDis;
    UIText mTxtCoin;
    UIText mTxtDiamond;

    GameObject mObjTip;
    UIText mTxtTipCoin;
    UIText mTxtTipDiamond;

    RCPlayerData pd;
    

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("UI/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        mObjUI = transform.FindChild("UI").gameObject;
        mObjRank = transform.FindChild("UI/Content/Rank").gameObject;
        mTxtRank = GetElement<UIText>("UI/Content/Rank/Text");
        mTxtDis = GetElement<UIText>("UI/Content/Award/Dis/TxtDis");
        mTxtCoin = GetElement<UIText>("UI/Content/Award/Info/TxtCoin");
        mTxtDiamond = GetElement<UIText>("UI/Content/Award/Info/TxtDiamond");
        mObjTip = transform.FindChild("UI/Content/Award/Tip").gameObject;
        mTxtTipCoin = GetElement<UIText>("UI/Content/Award/Tip/Info/TxtCoin");
        mTxtTipDiamond = GetElement<UIText>("UI/Content/Award/Tip/Info/TxtDiamond");

        // These are the graphics that Update fades and that ResetTipAlpha restores to opaque
        // white.
        mTipGraphic = mObjTip.transform.FindChild("Info").GetComponentsInChildren<Graphic>();
        
        // The fade length comes from the tip's position tween duration, so the fade and the slide
        // last equally long. Update divides by this value.
        mAlphaTime = mObjTip.GetComponent<global::UGUI.UITweenPosition>().duration;
    }

    protected override void OnShow()
    {
        base.OnShow();
        ResetInfoData();
        StartCoroutine(DealyDisplay());
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    void ButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            if (OnCloseEvent != null)
                OnCloseEvent();
        }
    }

    void ResetInfoData()
    {
        // The close button stays hidden until DealyDisplay finishes, so the panel cannot be
        // dismissed partway through the sequence.
        mBtnClose.Hide();
        mObjUI.SetActive(false);
        mObjRank.SetActive(mVicPanel.pIsRankUp);
        // Ranks above 100 display as 100: a last rank of 250 shows 100, while 37 shows 37.
        mTxtRank.SetText(mVicPanel.pLastRank > 100 ? "100" : mVicPanel.pLastRank.ToString());
        // The "#,#" format groups thousands, so 12345 shows as 12,345. A distance of 0 produces an
        // empty string rather than 0.
        mTxtDis.SetText(mVicPanel.pDistance.ToString("#,#"));
        mTxtCoin.SetText("0");
        mTxtCoin.Hide();
        mTxtDiamond.SetText("0");
        mTxtDiamond.Hide();
        mIsAlpha = false;
        mCurTime = 0;
        mObjTip.SetActive(false);
        mTxtTipCoin.SetText("0");
        mTxtTipCoin.Hide();
        mTxtTipDiamond.SetText("0");
        mTxtTipDiamond.Hide();
        ResetTipAlpha();
    }

    void ResetTipAlpha()
    {
        foreach (Graphic gp in mTipGraphic)
        {
            gp.color = UnityEngine.Color.white;
        }
    }

    /// <summary>
    /// The waits are 1, 0.7 and 1 seconds, so the close button appears about 2.7 seconds after the
    /// UI is activated.
    /// </summary>
    IEnumerator DealyDisplay()
    {
        mObjUI.SetActive(true);
        yield return new WaitForSeconds(1);
        if (mVicPanel.pIsRankUp)
        {
            UITweenNumberCounter tempRankUp = UITweenNumberCounter.Begin(mTxtRank.gameObject, 1, (uint)mVicPanel.pNewRank);
            tempRankUp.AddOnFinished(RankUpEffect);

            SEHAudioManager.Instance.PlayAudio("Vic_Rank", false, true, AudioType.Sound);
        }
        yield return new WaitForSeconds(0.7f);
        mTxtCoin.Show();
        // The coin text is shown even with no coins, so it reads 0. The diamond text appears only
        // when diamonds were earned.
        if (mVicPanel.pCoin > 0)
        {
            UITweenNumberCounter tempUI = UITweenNumberCounter.Begin(mTxtCoin.gameObject, 1, (uint)mVicPanel.pCoin);
        }
        if (mVicPanel.pDiamond > 0)
        {
            mTxtDiamond.Show();
            UITweenNumberCounter tempUI = UITweenNumberCounter.Begin(mTxtDiamond.gameObject, 1, (uint)mVicPanel.pDiamond);
        }
        if (mVicPanel.pCoin > 0 || mVicPanel.pDiamond > 0)
        {
            SEHAudioManager.Instance.PlayAudio("Vic_Roll",true,true,AudioType.Sound);
        }
        // The tip appears when task coins or diamonds are positive. Each tip line is filled and
        // shown only for its own positive amount.
        if (mVicPanel.pTaskCoin > 0 || mVicPanel.pDiamond > 0)
        {
            if (mVicPanel.pTaskCoin > 0)
            {
                mTxtTipCoin.SetText(mVicPanel.pTaskCoin);
                mTxtTipCoin.Show();
            }
            if (mVicPanel.pDiamond > 0)
            {
                mTxtTipDiamond.SetText(mVicPanel.pDiamond);
                mTxtTipDiamond.Show();
            }
            mObjTip.SetActive(true);
            // Setting this flag starts the fade in Update. The fade begins near zero alpha because
            // ResetInfoData set mCurTime to 0.
            mIsAlpha = true;
        }

        yield return new WaitForSeconds(1);
        SEHAudioManager.Instance.StopAudio("Vic_Roll");
        if(mVicPanel.pIsRankUp && mVicPanel.GetRankUpAward().Count > 0)
        { 
            ShowGetPanel getPanel = new ShowGetPanel();
            getPanel.Init(mVicPanel.GetRankUpAward(), "Image/CM/CMGetPanel", "Rank");
        }
        mBtnClose.Show();
        OnEndAction();
    }

    void RankUpEffect(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        mVicPanel.PlayEffect("EUI_VicP_05");
    }

    protected override void OnEndAction()
    {
        base.OnEndAction();
    }

    bool mIsAlpha;
    Graphic[] mTipGraphic;
    float mAlphaTime;
    float mCurTime;

    void Update()
    {
        if (mIsAlpha)
        {
            // Alpha is elapsed time divided by mAlphaTime. With a 0.5 second tween, 0.25 seconds
            // in gives alpha 0.5, and 0.5 seconds gives 1.
            mCurTime += TimeManager.deltaTime;
            foreach (Graphic gp in mTipGraphic)
            {
                float alpha = mCurTime / mAlphaTime;
                Color color = gp.color;
                color.a = alpha;
                gp.color = color;
            }
        }
    }
}
