/*
 * Plays the fruit-mode result sequence inside the victory panel. OnCreate caches the elements
 * once. Each OnShow fetches the player data, and ResetInfoData hides everything and zeroes the
 * texts. Display then starts a coroutine that waits one second and shows the success or fail
 * title. On a pass it also fills three stars in turn, counts the coin text up to the panel's
 * total, and finally calls OnEndAction. The pass flag and coin amount are read from mVicPanel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
public class CMUIFruitVic : CMUIElementVic
{
    #region 成员变量
    private QQKPUIButton mBtnClose;
    private GameObject mObjUI;
    private UIImage mImgTitleSuccess;
    private UIImage mImgTitleFail;
    private GameObject mObjStarsParent;
    /// <summary>
    /// Filled in OnCreate with the first child of each child of Stars; the reveal loop turns these
    /// on in that order.
    /// </summary>
    private List<GameObject> mListObjStars = new List<GameObject>();
    private UIText mTxtCoin;
    private UIText mTxtDiamond;
    private UIImage mImgAdi;

    private RCPlayerData pd;
    #endregion

    #region 基本方法
    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("UI/CulContent/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        mObjUI = transform.FindChild("UI").gameObject;

        mImgTitleSuccess = GetElement<UIImage>("UI/CulContent/TitleSuccess");
        mImgTitleFail = GetElement<UIImage>("UI/CulContent/TitleFail");

        Transform tempTransParent = transform.FindChild("UI/CulContent/Stars");
        mObjStarsParent = tempTransParent.gameObject;
        for (int i = 0, len = tempTransParent.childCount; i < len; i++)
        {
            mListObjStars.Add(tempTransParent.GetChild(i).GetChild(0).gameObject);
        }

        mTxtCoin = GetElement<UIText>("UI/CulContent/Award/TxtCoin");
        mTxtDiamond = GetElement<UIText>("UI/CulContent/Award/TxtDiamond");

        mImgAdi = GetElement<UIImage>("UI/CulContent/TitleFail/ImgAdi");
    }

    protected override void OnShow() {
        base.OnShow();


        pd = RCPlayerData.Instance;
        // Resetting before the coroutine starts means a repeated show begins from hidden, zeroed
        // elements rather than the last run's state.
        ResetInfoData();
        Display();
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
        mObjUI.SetActive(false);

        mTxtCoin.SetText("0");
        mTxtCoin.Hide();
        mTxtDiamond.SetText("0");
        mTxtDiamond.Hide();

        mImgTitleFail.Hide();
        mImgTitleSuccess.Hide();

        // 设置星星
        for (int i = 0, len = mListObjStars.Count; i < len; i++)
        {
            mListObjStars[i].SetActive(false);
        }

    }
    void Display()
    {
        StartCoroutine(DealyDisplayUI());

    }

    IEnumerator DealyDisplayUI()
    {
        yield return new WaitForSeconds(1f);
        // 显示标题
        mObjUI.SetActive(true);

        // 根据排名获取星星
        int tempStars = 0;
        // A pass earns all three stars; a fail leaves tempStars at 0, so the star loop below shows
        // nothing.
        if(mVicPanel.pIsFruitPass)
        {
            tempStars = 3;

            mImgTitleSuccess.Show();
            SEHAudioManager.Instance.PlayAudio("Vic_Title");
			mObjStarsParent.SetActive (true);
		}
		else
        {
            mImgTitleFail.Show();
			mObjStarsParent.SetActive(false);
            // Random.Range with int arguments excludes the upper bound, so the sprite name ends in
            // a number from 1 to 6.
            mImgAdi.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "sb_" + UnityEngine.Random.Range(1, 7))));
        }

        // 根据星星奖励
        List<int> tempItem = ConfigDataT<CMLevelData>.dataMap[pd.pCurUniqueLevelID].pPassGet;
        // Each star waits as long as the first star's fill tween, so the stars play one after
        // another; this needs at least one star under Stars.
        float duration = mListObjStars[0].GetComponent<UITweenerFill>().duration;
        for (int i = 0, Max = mListObjStars.Count; i < Max; i++)
        {
			
            if (i + 1 <= tempStars)
            {
                mListObjStars[i].SetActive(true);
                SEHAudioManager.Instance.PlayAudio("Vic_" + (i + 1));
                yield return new WaitForSeconds(duration);
            }
			
        }

        if(mVicPanel.pIsFruitPass)
        {
            mTxtCoin.Show();

            // Counts the coin text from 0 up to the panel's pCoin over 0.7 seconds; the matching
            // wait below stops the looping roll sound when the count ends.
            UITweenNumberCounter tempNumCount = UITweenNumberCounter.Begin(mTxtCoin.gameObject, 0.7f, (uint)mVicPanel.pCoin);
            SEHAudioManager.Instance.PlayAudio("Vic_Roll", true);
            yield return new WaitForSeconds(0.7f);
            SEHAudioManager.Instance.StopAudio("Vic_Roll");
        }

        // Reached only after every wait above, so the end hook runs once the whole sequence has
        // played.
        OnEndAction();
	}

    protected override void OnEndAction()
    {
        base.OnEndAction();
        
    }

    #endregion
}
