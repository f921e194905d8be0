/*
 * Shows one level-type entry in the level list and animates its experience bar. OnCreate caches
 * the child objects, and InitItem stores the id and loads the bar sprites. RefreshUI reads the
 * unlock state, rank and experience from RCPlayerData.Instance and sets the fill. DisplaySelectUI
 * swaps the background for the selected, unselected or locked look. DisplayUpEft starts a gain
 * animation that Update drives frame by frame. When it finishes, Update either clears
 * ActivityOnlineCtl's pIsDifDegreeEft flag or, on a rank rise, plays an effect and then calls
 * RefreshUI.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CM级别项
/// </summary>
public class CMLevelItem : UIElement
{
    /// <summary>
    /// Format pattern for every sprite path in this class; the sprite name goes into the
    /// placeholder.
    /// </summary>
    private const string PATH = "Image/CM/CMLevelPanel/{0}";
    private UIImage mImgBg;

    private GameObject mObjUnLock;
    private GameObject mObjUnSelect;
    private UIImage mImgFillUnSelect;
    private UIText mTxtLvlUnSelect;

    private GameObject mObjSelect;
    private UIImage mImgFillSelect;
    private UIText mTxtLvlSelect;

    private QQKPUIButton mBtnSelect;
    public delegate void VoidDelegate(int id);
    public VoidDelegate OnItemSelect;
    private int mId;
    private bool mIsSelect;
    private bool mIsOpen;
    private RCPlayerData pd;
    private Transform mTransEffect;

    //向上特效
    private UIImage mImgUpFill;
    /// <summary>
    /// State of the experience-gain animation. mIsPlus lets Update run it, mIsUp marks a rank rise
    /// so the finish plays an effect, and mTargetVal holds the current experience used as the end
    /// point. ResetUpInfoData clears all three.
    /// </summary>
    private bool mIsUp;
    private bool mIsPlus;
    private int mTargetVal;

    /// <summary>
    /// Background sprites for the selected, unselected and locked looks. DisplaySelectUI loads each
    /// on first use and then reuses it.
    /// </summary>
    private Sprite mSpLvlSelect;
    private Sprite mSpLvlUnSelect;
    private Sprite mSpLvlUnLock;

    private QQKPUIButton mBtnTip;
    public delegate void VoidLockDelegate(int id);
    public VoidLockDelegate OnItemLockTip;

    public int pId
    {
        get { return mId; }
    }

    protected override void OnCreate()
    {
        mImgBg = GetElement<UIImage>(string.Empty);

        mObjUnLock = base.transform.FindChild("Content/ObjUnLock").gameObject;

        mObjUnSelect = base.transform.FindChild("Content/ObjUnLock/ObjUnSelect").gameObject;
        mImgFillUnSelect = GetElement<UIImage>("Content/ObjUnLock/ObjUnSelect/ImgFill");
        mTxtLvlUnSelect = GetElement<UIText>("Content/ObjUnLock/ObjUnSelect/TxtLvl");

        mObjSelect = base.transform.FindChild("Content/ObjUnLock/ObjSelect").gameObject;
        mImgFillSelect = GetElement<UIImage>("Content/ObjUnLock/ObjSelect/ImgFill");
        mTxtLvlSelect = GetElement<UIText>("Content/ObjUnLock/ObjSelect/TxtLvl");

        mBtnSelect = GetElement<QQKPUIButton>("Content/ObjUnLock/BtnSelect");
        mBtnSelect.OnBindEventClick(ButtonClick);

        mTransEffect = base.transform.FindChild("Content/Effect");

        mImgUpFill = GetElement<UIImage>("Content/ObjUnLock/ObjSelect/ImgUpFill");
        mImgUpFill.Hide();

        mBtnTip = GetElement<QQKPUIButton>("BtnTip");
        mBtnTip.OnBindEventClick(ButtonClick);
    }

    /// <summary>
    /// 初始化Item信息
    /// </summary>
    /// <param name="id"></param>
    public void InitItem(int id)
    {
        mId = id;
        ResetInfoData();
    }

    /// <summary>
    /// Hides every child of the effect container and picks the bar sprites. Id 1 uses one sprite
    /// name and every other id uses the second; the up-fill uses the same name with "_02" appended.
    /// It clears the selected flag but leaves visibility alone.
    /// </summary>
    private void ResetInfoData()
    {
        for (int i = 0, count = mTransEffect.childCount; i < count; i++)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }

        mIsSelect = false;
        string path = string.Empty;
        if(mId == 1)
        {
            path = "xg_gj_t";
        }
        else
        {
            path = "xg_sg_t";
        }
        mImgFillSelect.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
        mImgFillUnSelect.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
        mImgUpFill.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path + "_02")));
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshUI()
    {
        // Must run before DisplayUpEft, which reads the player data from this field.
        pd = RCPlayerData.Instance;
        mObjUnLock.SetActive(false);
        mIsOpen = pd.GetUniqueLevelUnLock(mId);
        if(mIsOpen)
        {
            mObjUnLock.SetActive(true);
            // The fill is current experience over the requirement of the current rank. For
            // example, rank 2 with 30 exp and pLevelRankNeedExp[1] = 100 gives 0.3. A rank below 1
            // would index out of range.
            int rank = pd.GetUniqueLevelRank(mId);
            int curExp = pd.GetUniqueLevelExp(mId);
            int targetVal = GlobalInitValue.pLevelRankNeedExp[rank - 1];
            float value = (float)curExp / targetVal;
            mImgFillSelect.image.fillAmount = value;
            mImgFillUnSelect.image.fillAmount = value;
            mTxtLvlSelect.SetText(rank);
            mTxtLvlUnSelect.SetText(rank);
        }

        // Drops any pending gain animation and hides the up-fill, so a refresh stops an animation
        // that is running.
        ResetUpInfoData();
    }

    /// <summary>
    /// Id 3 shows neither bar group in either state. Other ids show exactly one of the selected and
    /// unselected groups.
    /// </summary>
    private void CommonObjActive(bool isSelect = false)
    {
        if(mId == 3)
        {
            mObjUnSelect.SetActive(false);
            mObjSelect.SetActive(false);
        }
        else
        {
            mObjUnSelect.SetActive(!isSelect);
            mObjSelect.SetActive(isSelect);
        }
    }

    /// <summary>
    /// 显示选择UI状态
    /// </summary>
    public void DisplaySelectUI(bool isSelect)
    {
        // Uses mIsOpen from the last RefreshUI, so that call has to come first. Locked items get
        // the "_x" background and the tip button. Unlocked items get the "_y" or plain background,
        // depending on selection. The tip button is hidden first so that only locked items show
        // it.
        mIsSelect = isSelect;
        mBtnTip.Hide();
        if (mIsOpen)
        {
            if (isSelect)
            {
                if (mSpLvlSelect == null)
                {
                    mSpLvlSelect = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel + "_y"));
                }
                mImgBg.SetSprit(mSpLvlSelect);
            }
            else
            {
                if (mSpLvlUnSelect == null)
                {
                    mSpLvlUnSelect = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel));
                }
                mImgBg.SetSprit(mSpLvlUnSelect);
            }
        }
        else
        {
            if (mSpLvlUnLock == null)
            {
                mSpLvlUnLock = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel + "_x"));
            }
            mImgBg.SetSprit(mSpLvlUnLock);
            mBtnTip.Show();
        }

        CommonObjActive(isSelect);
    }
    
    /// <summary>
    /// Shared click handler for both buttons. The select button and the lock-tip button each raise
    /// their own callback with this item's id, and a null callback is skipped.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                OnItemSelect(mId);
            }
        }
        else if (go == mBtnTip.gameObject)
        {
            if (OnItemLockTip != null)
            {
                OnItemLockTip(mId);
            }
        }
    }

    private void ResetUpInfoData()
    {
        mImgUpFill.Hide();
        mIsUp = false;
        mIsPlus = false;
        mTargetVal = 0;
    }

    /// <summary>
    /// 显示向上特效
    /// </summary>
    public void DisplayUpEft(int exp , int lastRank , int newRank)
    {
        // Both ratios use the old rank's requirement. Example: the old rank needs 100, experience
        // after the gain is 80 and the gain is 30. The main fill starts at 50/100 = 0.5, the
        // up-fill shows 80/100 = 0.8, and Update grows the main fill toward 0.8.
        int targetVal = GlobalInitValue.pLevelRankNeedExp[lastRank - 1];
        mIsPlus = true;
        mTargetVal = pd.GetUniqueLevelExp(mId);

        mImgFillSelect.image.fillAmount = (float)(mTargetVal - exp)/ (float)targetVal;
        mImgUpFill.Show();
        mImgUpFill.image.fillAmount = (float)mTargetVal / (float)targetVal;
        if (newRank > lastRank)
        {
            mIsUp = true;
        }
    }

    private void Update()
    {
        if(mIsPlus)
        {
            // Lerp with t = deltaTime*3 closes a share of the remaining gap each frame, so the
            // fill eases in. Once it is within 0.02 it snaps to the target and stops. Without a
            // rank rise the shared flag is cleared here, which lets the panel accept clicks again.
            // With a rank rise the flag stays set and the delayed effect runs.
            mImgFillSelect.image.fillAmount = Mathf.Lerp(mImgFillSelect.image.fillAmount, mImgUpFill.image.fillAmount, Time.deltaTime * 3);
            if (Mathf.Abs(mImgFillSelect.image.fillAmount - mImgUpFill.image.fillAmount) <= 0.02f)
            {
                mIsPlus = false;
                mImgFillSelect.image.fillAmount = mImgUpFill.image.fillAmount;
                if(!mIsUp)
                {
                    ActivityOnlineCtl.Instance.pIsDifDegreeEft = false;
                }
                else
                {
                    // Started on GameInterface.Instance, so the coroutine's lifetime follows that
                    // object rather than this item.
                    GameInterface.Instance.StartCoroutine(DealyDisplayEft());
                }
                ResetUpInfoData();
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s, shows the "EUI_LvlP_02" child for 0.35 s, then refreshes to show the new rank
    /// and fill.
    /// </summary>
    private IEnumerator DealyDisplayEft()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject go = mTransEffect.FindChild("EUI_LvlP_02").gameObject;
        go.SetActive(true);
        yield return new WaitForSeconds(0.35f);
        go.SetActive(false);
        RefreshUI();
    }
}
