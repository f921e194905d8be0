/*
 * Shows fruit collection progress toward a per-run target and a row of heads, one per AI racer.
 * OnShow rolls the target from the activity difficulty, then builds the heads from the character
 * manager's AI list; OnHide destroys them. SetGamePanel must come first, because the fruit count
 * lives on the game panel.
 */
using UGUI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CMUIFruitInfo : UIElement
{
    private const string HEADPATH = "Image/CM/CMGamePanel/{0}";
    private CMGamePanel mGamePanel;
    private UIImage mImgFill;
    private int mTotalFruit;
    private UITweenerBase mUITween;
    private UIText mTxtFruit;
    private RectTransform mRTFillEft;
    private bool mIsFruitDone;

    protected override void OnCreate()
    {
        mImgFill = GetElement<UIImage>("FillContent/Fill");
        mUITween = transform.FindChild("ImgFruit/Image").GetComponent<UITweenerBase>();
        mTxtFruit = GetElement<UIText>("ImgFruit/TxtFruit");

        // Effect marker that Update keeps positioned at the leading edge of the fill bar.
        mRTFillEft = transform.FindChild("FillContent/Fill/EUI_GameP_20").GetComponent<RectTransform>();

        mRectTransRace = transform.FindChild("Heads").GetComponent<RectTransform>();
        // Template head, kept inactive. Each AI player gets a copy.
        mObjOriginHead = transform.FindChild("Heads/1").gameObject;
        mObjOriginHead.SetActive(false);
    }

    private void Update()
    {
        Vector2 anchor = mRTFillEft.anchoredPosition;
        anchor.x = mImgFill.image.fillAmount * mImgFill.rectTransform.sizeDelta.x;
        mRTFillEft.anchoredPosition = anchor;
    }

    public void SetGamePanel(CMGamePanel panel)
    {
        mGamePanel = panel;
    }
    private RCPlayerData pd;
    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        ResetInfoData();

        mDicBottomAI.Clear();
        mPlayer = SEHCharacterManager.Instance.pPlayer;
        mListPlayer = new List<SEHAIPlayer>(SEHCharacterManager.Instance.pLstAIPlayer);

        for (int i = 0, max = mListPlayer.Count; i < max; i++)
        {
            GameObject tmpObj = Instantiate(mObjOriginHead, mObjOriginHead.transform.parent);
            tmpObj.name = mListPlayer[i].m_strPlayerName + "_Head";
            // Each copy gets a CMRaceHeadItem that is given both the human player and this AI.
            tmpObj.AddComponent<CMRaceHeadItem>().Create(mPlayer, mListPlayer[i]);
            Image tmpImg= tmpObj.GetComponent<Image>();
            tmpObj.SetActive(true);
            mDicBottomAI.Add(mListPlayer[i], tmpImg);
        }

        for (int i = 0, max = mListPlayer.Count; i < max; i++)
        {
            // The AI's player name is parsed as an integer role ID to look up its head sprite. A
            // non-numeric name makes int.Parse throw.
            Sprite tmpImg = ObjectLoader.GetSpriteBySpriteHolder(string.Format(HEADPATH, ConfigDataT<CMRoleInfoData>.dataMap[int.Parse( mListPlayer[i].m_strPlayerName)].pRaceImg));
            mDicBottomAI[mListPlayer[i]].overrideSprite = tmpImg;
            Debug.Log(tmpImg.name);
        }
    }

    private float[] mRoadPosId = SingletonNoMono<MainSceneDef>.Instance.pRoadPosID;
    Dictionary<SEHAIPlayer, Image> mDicBottomAI = new Dictionary<SEHAIPlayer, Image>();
    private void ResetInfoData()
    {
        // The target is a base by difficulty plus -10..10 (the integer Range excludes 11).
        // Example: level 2 with a roll of -3 gives 90 - 3 = 87. Levels outside 0..4 use index 0
        // (70).
        int change = Random.Range(-10, 11);
        int[] total = new int[] { 70, 80, 90, 95, 95 };
        int level = MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty;
        int index = level > total.Length - 1 || level < 0 ? 0 : level;
        mTotalFruit = total[index] + change;
        Debug.Log("水果总量=" + mTotalFruit+ "  index="+ index);
        RefreshFruit();

        mIsFruitDone = false;

        if (mUITween != null)
        {
            mUITween.enabled = false;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        mListPlayer.Clear();
        foreach (var item in mDicBottomAI)
        {
            Destroy(item.Value.gameObject);
        }
        mDicBottomAI.Clear();
    }

    public void PlusFruit(int num)
    {
        // The pop tween starts only when it is not already running, and ResumeImgSize resets it
        // when it finishes.
        if (mUITween != null&&!mUITween.enabled)
        {
            mUITween.enabled = true;
            mUITween.ResetToBeginning();
            mUITween.AddOnFinished(ResumeImgSize);
        }
        mGamePanel.pFruit += num;
        if (mGamePanel.pFruit >= mTotalFruit)
        {
            // The pass flag is set on every call at or above the target, but the effect plays only
            // once per run.
            mGamePanel.pIsFruitPass = true;
            if (!mIsFruitDone)
            {
                mIsFruitDone = true;
                mGamePanel.PlayEffect("EUI_GameP_21");
            }
        }
        RefreshFruit();
    }

    private void ResumeImgSize(UITweenerBase ui)
    {
        // Unhooks the callback so later restarts do not add it again, and restores the icon's
        // scale.
        ui.RemoveAllOnFinished();
        mUITween.transform.localScale = Vector3.one;
    }

    private void RefreshFruit()
    {
        mImgFill.image.fillAmount = (float)mGamePanel.pFruit / (float)mTotalFruit;
        mTxtFruit.SetText(mGamePanel.pFruit);
    }

    #region 竞速排名栏
    RectTransform mRectTransRace;
    private List<SEHAIPlayer> mListPlayer = new List<SEHAIPlayer>();
    private SEHPlayer mPlayer;
    private GameObject mObjOriginHead;
    #endregion
}
