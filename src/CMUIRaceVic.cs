/*
 * Plays the race-mode result sequence inside the victory panel. OnCreate caches the elements and
 * the per-star tip texts once. On each OnShow, ResetInfoData reads the player's current ranking
 * and hides the stars, awards and tips. If the player placed outside the top three, it shows a
 * random image instead. DealyDisplay then waits half a second, shows the rank image, and reveals
 * one star per place earned, each with its reward text from the level's pass rewards, before
 * calling OnEndAction.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
public class CMUIRaceVic : CMUIElementVic
{
    #region 成员变量
    private QQKPUIButton mBtnClose;
    private GameObject mObjUI;
    private UIImage mImgRace;
    private GameObject mObjStarsParent;
    private List<GameObject> mListObjStars = new List<GameObject>();
    /// <summary>
    /// Tip texts are looked up as Txt1, Txt2 and so on, one per child of TipContent; index i pairs
    /// with star i.
    /// </summary>
    private List<UIText> mListTip = new List<UIText>();
    private UIText mTxtCoin;
    private UIText mTxtDiamond;
    private int mCurRank;
    private UIImage mImgAdi;
    private RCPlayerData pd;
    #endregion

    #region 基本方法
    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("UI/Content/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        mObjUI = transform.FindChild("UI").gameObject;

        mImgRace = GetElement<UIImage>("UI/Content/Race/Image");

        Transform tempTransParent = transform.FindChild("UI/Content/Stars");
        mObjStarsParent = tempTransParent.gameObject;
        for (int i = 0, len = tempTransParent.childCount; i < len; i++)
        {
            GameObject tempObj = tempTransParent.GetChild(i).GetChild(0).gameObject;
            tempObj.SetActive(false);
            mListObjStars.Add(tempObj);
        }

        mTxtCoin = GetElement<UIText>("UI/Content/Award/TxtCoin");
        mTxtDiamond = GetElement<UIText>("UI/Content/Award/TxtDiamond");

        Transform tempTransTip = transform.FindChild("UI/Content/TipContent");
        for (int i = 0, len = tempTransTip.childCount; i < len; i++)
        {
            mListTip.Add(GetElement<UIText>("UI/Content/TipContent/Txt" + (i + 1)));
        }

        mImgAdi = GetElement<UIImage>("UI/Content/ImgAdi");
    }

    protected override void OnShow() {
        base.OnShow();
        pd = RCPlayerData.Instance;
        ResetInfoData();
        StartCoroutine(DealyDisplay());

    }

	protected override void OnHide()
	{
		base.OnHide ();
	}

	#endregion

	#region 成员方法
	private void ButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            if (OnCloseEvent != null) OnCloseEvent();
        }
    }

    private void ResetInfoData()
    {
        // The ranking is captured here, before the delayed display, so the image and stars use the
        // rank the player had when the panel opened.
        mCurRank = SEHCharacterManager.Instance.pPlayer.pCurRanking;
        mObjUI.SetActive(false);

        mImgRace.Hide();
        mImgAdi.Hide();
        
        // Ranks 1 to 3 show the star row; any higher rank hides it and shows a randomly chosen
        // image from sb_1 to sb_6 instead.
        mObjStarsParent.SetActive(mCurRank <= 3);

        if(mCurRank > 3)
        {
            mImgAdi.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH,"sb_" + UnityEngine.Random.Range(1,7))));
            mImgAdi.Show();
        }

        // 设置星星
        for (int i = 0, len = mListObjStars.Count; i < len; i++)
        {
            mListObjStars[i].SetActive(false);
        }
        
        mTxtCoin.SetText("0");
        mTxtCoin.Hide();
        mTxtDiamond.SetText("0");
        mTxtDiamond.Hide();

        // 设置文字
        for (int i = 0, len = mListTip.Count; i < len; i++)
        {
            mListTip[i].Hide();
        }
    }
    
    IEnumerator DealyDisplay()
    {
        yield return new WaitForSeconds(0.5f);

        // 显示标题

        mObjUI.SetActive(true);
        // The rank number is formatted into PATH to pick the rank image sprite.
        mImgRace.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, mCurRank)));
        mImgRace.Show();
        SEHAudioManager.Instance.PlayAudio("Vic_Title");

        // 根据排名获取星星
        int tempStars = 0;
        // First place gets 3 stars, second 2, third 1; any other rank leaves 0, and no star or tip
        // is shown.
        switch (mCurRank)
        {
            case 1:
                tempStars = 3;
                break;
            case 2:
                tempStars = 2;
                break;
            case 3:
                tempStars = 1;
                break;
        }

        // 根据排名奖励文字
        List<int> tempItem = ConfigDataT<CMLevelData>.dataMap[pd.pCurUniqueLevelID].pPassGet;
        float duration = mListObjStars[0].GetComponent<UITweenerFill>().duration;
        for (int i = 0, Max = mListObjStars.Count; i < Max; i++)
        {
            if (i + 1 <= tempStars)
            {
                mListObjStars[i].SetActive(true);
                SEHAudioManager.Instance.PlayAudio("Vic_" + (i + 1));
                yield return new WaitForSeconds(duration);

                // Star i shows pPassGet entry i, matching the rewards CMVictoryPanel sums for the
                // same rank; for example, second place shows entries 0 and 1. The list needs at
                // least as many entries as stars earned.
                mListTip[i].SetText(tempItem[i]);
                mListTip[i].Show();
            }
        }

        OnEndAction();
    }

    protected override void OnEndAction()
    {
        base.OnEndAction();

    }

    #endregion
}
