/*
 * Shows one selectable stage within a level type, locked or unlocked by that type's rank. InitItem
 * stores the type and id, loads the sprites from the config and stops any animation. RefrehsUI
 * shows the tip when selected and masks stages above the rank. DisplayDegreeEft plays a timed
 * unlock sequence, then clears ActivityOnlineCtl's pIsDifDegreeEft flag and fires a one-shot
 * callback set by SetActionOpen. DisplayAppear plays an Animator state.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UGUI;
using UnityEngine.UI;

/// <summary>
/// 选择关卡项
/// </summary>
public class CMSelectItem : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";
    private QQKPUIButton mBtnSelect;
    private UIImage mImgBg;
    private UIImage mImgTip;
    private UIImage mImgInfo;
    private UIImage mImgMask;
    private UIImage mImgMaskInfo;
    private int mType;
    private int mId;
    private bool mIsSelect;
    public delegate void VoidDelegate(int id);
    public VoidDelegate OnItemSelect;

    private RCPlayerData pd;
    private UITweenerBase mUITween;
    private Animator mUIAppear;
    private GameObject mObjEffect;
    private GameObject mObjAppearEffect;
    public int pId
    {
        get { return mId; }
    }

    public bool pIsSelect
    {
        get { return mIsSelect; }
        set { mIsSelect = value; }
    }

    public GameObject pObjAppearEffect
    {
        get { return mObjAppearEffect; }
    }

    protected override void OnCreate()
    {
        mBtnSelect = GetElement<QQKPUIButton>("BtnSelect");
        mBtnSelect.OnBindEventClick(ButtonClick);
        mImgBg = GetElement<UIImage>(string.Empty);
        mImgTip = GetElement<UIImage>("ImgTip");
        mImgInfo = GetElement<UIImage>("ImgInfo");
        mImgMask = GetElement<UIImage>("Mask");
        mImgMaskInfo = GetElement<UIImage>("Mask/MaskInfo");
        // Optional. When it is missing, DisplayDegreeEft skips the animation and finishes at once.
        mUITween = transform.GetComponent<UITweenerBase>();
        mObjEffect = transform.FindChild("EUI_LvlP_01").gameObject;

        mObjAppearEffect = transform.FindChild("EUI_LvlP_03 1").gameObject;
        mUIAppear = GetComponent<Animator>();
    }

    /// <summary>
    /// 初始化Item
    /// </summary>
    public void InitItem(int type, int id)
    {
        // Stops coroutines started on this item, such as DealyDisplay. EffectCtl runs on
        // GameInterface.Instance and is not stopped here.
        StopAllCoroutines();
        mType = type;
        mId = id;
        mIsSelect = false;
        mObjEffect.SetActive(false);
        mObjAppearEffect.SetActive(false);

        pd = RCPlayerData.Instance;
        // Sprite names are the config's pImgSelect plus id + 1, so id 0 uses suffix 1. The masked
        // version adds "_x".
        mImgInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgSelect + (id + 1))));
        mImgMaskInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgSelect + (id + 1) + "_x")));

        string bgName = string.Empty;
        // Type 1 uses one background and every other type uses the second. The tip sprite adds
        // "_y" and is sized to its native size.
        if(type == 1)
        {
            bgName = "xg_an_02";
        }
        else
        {
            bgName = "xg_an_03";
        }
        mImgBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, bgName)));
        mImgTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, bgName + "_y")));
        mImgTip.image.SetNativeSize();

        // Both are turned off so a reused item does not keep animating.
        if (mUITween != null)
        {
            mUITween.enabled = false;
        }

        if (mUIAppear != null)
        {
            mUIAppear.enabled = false;
            mUIAppear.Stop();
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefrehsUI()
    {
        if (mIsSelect)
        {
            mImgTip.Show();
        }
        else
        {
            mImgTip.Hide();
        }

        mImgInfo.Show();
        int rank = pd.GetUniqueLevelRank(mType);
        // A stage is unlocked when rank - 1 >= id. With rank 2, ids 0 and 1 show their info, and
        // id 2 and above are masked.
        if (rank - 1 >= mId)
        {
            mImgMask.Hide();
        }
        else
        {
            mImgMask.Show();
            mImgInfo.Hide();
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                OnItemSelect(mId);
            }
        }
    }

    #region 特效播放

    public void DisplayDegreeEft()
    {
        if (mUITween != null)
        {
            // Masks the stage first so it looks locked until RefrehsUI inside EffectCtl reveals
            // it.
            mImgMask.Show();
            mImgInfo.Hide();
            GameInterface.Instance.StartCoroutine(EffectCtl());
        }
        else
        {
            // Without a tween, the flag is cleared and the callback fires right away.
            ActivityOnlineCtl.Instance.pIsDifDegreeEft = false;
            if(mActionOpen != null)
            {
                mActionOpen(true);
                mActionOpen = null;
            }
        }
    }

    private IEnumerator EffectCtl()
    {
        // Waits 0.9 s, restarts the tween and lets it run 1.5 s. It then resets the transform and
        // shows the effect; 0.2 s later the mask is lifted. After another 0.5 s the effect hides,
        // the flag clears and the callback fires once, about 3.1 s in all.
        yield return new WaitForSeconds(0.9f);
        mUITween.enabled = true;
        mUITween.ResetToBeginning();

        yield return new WaitForSeconds(1.5f);
        if (mUITween != null)
        {
            mUITween.enabled = false;
        }
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        mObjEffect.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        RefrehsUI();
        yield return new WaitForSeconds(0.5f);
        mObjEffect.SetActive(false);
        ActivityOnlineCtl.Instance.pIsDifDegreeEft = false;
        if (mActionOpen != null)
        {
            mActionOpen(true);
            mActionOpen = null;
        }
    }

    /// <summary>
    /// One-shot callback: it is set to null after being called with true.
    /// </summary>
    private System.Action<bool> mActionOpen;
    public void SetActionOpen(System.Action<bool> action)
    {
        mActionOpen = action;
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// 解锁关卡特效
    /// </summary>
    public void DisplayAppear()
    {
        StartCoroutine(DealyDisplay());
    }

    private IEnumerator DealyDisplay()
    {
        // After 0.3 s it switches to the "LevelSelect" state with zero fade. After 0.5 s more it
        // disables the animator and puts the item back at its local origin.
        yield return new WaitForSeconds(0.3f);
        if (mUIAppear != null)
        {
            mUIAppear.enabled = true;
            mUIAppear.CrossFadeInFixedTime("LevelSelect", 0);
        }

        yield return new WaitForSeconds(0.5f);
        if (mUIAppear != null)
        {
            mUIAppear.enabled = false;
            mUIAppear.Stop();
        }
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        mObjAppearEffect.SetActive(false);
    }
    #endregion
}
