/*
 * Draws one stat row from the car's CMCarBase, picking level, maximum and value by mType, and
 * raises OnItemBuy with the car and type when the upgrade button is pressed. The owner does the
 * buying, passes new levels in with RefreshInfoBase, and then calls RefreshUI or PlayUpEffect.
 * InitItem and Release stop a running effect, so its action does not run for a row that was reset.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One upgrade row of the garage (type 0 speed, 1 acceleration, 2 boost, 3 defence): the stat's
/// level out of its maximum, its value, and the upgrade button with the next level's cost, offered
/// for an owned car below the maximum.
/// </summary>
public class CMCarItem : UIElement
{
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";

    public delegate void VoidDelegate(CMCarBase infoBase, int type);
    public VoidDelegate OnItemBuy;

    private static readonly string[] NAMES = { "速度", "加速度", "加速器", "防御" };

    private UIText mTxtName;
    private UIText mTxtLvl;
    private UIText mTxtVal;
    private UIImage mImgFill;
    private QQKPUIButton mBtnUp;
    private UIText mTxtCost;
    private UIImage mImgProp;
    private UIImage mImgMax;
    private GameObject mObjEffect;

    private CMCarBase mInfoBase;
    private int mType;
    private bool mIsUnLock;

    protected override void OnCreate()
    {
        mTxtName = GetElement<UIText>("TxtName");
        mTxtLvl = GetElement<UIText>("TxtLvl");
        mTxtVal = GetElement<UIText>("TxtVal");
        mImgFill = GetElement<UIImage>("Fill");
        mBtnUp = GetElement<QQKPUIButton>("BtnUp");
        mBtnUp.OnBindEventClick(ButtonClick);
        mTxtCost = GetElement<UIText>("BtnUp/TxtCost");
        mImgProp = GetElement<UIImage>("BtnUp/TxtCost/ImgProp");
        mImgMax = GetElement<UIImage>("ImgMax");
        mObjEffect = transform.FindChild("Effect").gameObject;
        mObjEffect.SetActive(false);
    }

    public void InitItem(int carId, int type, bool isUnLock)
    {
        // Stops an effect left from the previous car, so its delayed fill cannot overwrite this
        // car's bar.
        StopAllCoroutines();
        mObjEffect.SetActive(false);
        mInfoBase = RCPlayerData.Instance.GetCMCarBase(carId);
        mType = type;
        mIsUnLock = isUnLock;
        mTxtName.SetText(NAMES[type]);
        RefreshUI();
    }

    /// <summary>
    /// The car's levels changed by another row's upgrade.
    /// </summary>
    public void RefreshInfoBase(CMCarBase infoBase)
    {
        // Only the data is swapped here; the row redraws on the next RefreshUI.
        mInfoBase = infoBase;
    }

    public void RefreshUI()
    {
        int lvl = GetLvl();
        int max = GetMaxLvl();
        mTxtLvl.SetText(lvl + "/" + max);
        mTxtVal.SetText(GetVal().ToString());
        // A stat with no levels shows a full bar instead of dividing by zero; level 2 of 5, for
        // example, fills 0.4.
        mImgFill.image.fillAmount = max > 0 ? (float)lvl / max : 1f;

        // Both are hidden first, so exactly one of the max marker, the upgrade button or nothing
        // is left showing.
        mBtnUp.Hide();
        mImgMax.Hide();
        if (lvl >= max)
        {
            mImgMax.Show();
            return;
        }
        // pUpCost is indexed by the current level, so entry 2 is the price of going from level 2
        // to level 3. The lvl >= max return above keeps the index below the maximum.
        string cost = ConfigDataT<CMCarData>.dataMap[mInfoBase.pId].pUpCost[lvl];
        // A locked car, or a level with no price, keeps the button hidden.
        if (!mIsUnLock || string.IsNullOrEmpty(cost))
        {
            return;
        }
        // The cost reads "itemId*amount".
        string[] costs = cost.Split('*');
        mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, costs[0])));
        mTxtCost.SetText(costs[1]);
        mBtnUp.Show();
    }

    /// <summary>
    /// The upgrade effect, the bar filled to the new level; action runs when it is over.
    /// </summary>
    public void PlayUpEffect(int newLvl, Action<bool> action)
    {
        StartCoroutine(UpEffect(newLvl, action));
    }

    private IEnumerator UpEffect(int newLvl, Action<bool> action)
    {
        mObjEffect.SetActive(false);
        // Turning the effect off before turning it on restarts it when it is already playing.
        mObjEffect.SetActive(true);
        int max = GetMaxLvl();
        mImgFill.image.fillAmount = max > 0 ? (float)newLvl / max : 1f;
        // The action gets true only after the half-second wait; the bar keeps the new level until
        // RefreshUI redraws it.
        yield return new WaitForSeconds(0.5f);
        mObjEffect.SetActive(false);
        if (action != null)
        {
            action(true);
        }
    }

    public void Release()
    {
        StopAllCoroutines();
        OnItemBuy = null;
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnUp.gameObject && OnItemBuy != null)
        {
            OnItemBuy(mInfoBase, mType);
        }
    }

    private int GetLvl()
    {
        // Types 0 to 2 are handled explicitly, and any other value falls to defence, here and in
        // the two methods below.
        switch (mType)
        {
            case 0: return mInfoBase.pCurSpeedLvl;
            case 1: return mInfoBase.pCurAcceLvl;
            case 2: return mInfoBase.pCurNO2Lvl;
            default: return mInfoBase.pCurDefLvl;
        }
    }

    private int GetMaxLvl()
    {
        switch (mType)
        {
            case 0: return mInfoBase.GetMaxSpeedLvl();
            case 1: return mInfoBase.GetMaxAcceLvl();
            case 2: return mInfoBase.GetMaxNO2Lvl();
            default: return mInfoBase.GetMaxDefLvl();
        }
    }

    private float GetVal()
    {
        switch (mType)
        {
            case 0: return mInfoBase.GetSpeedVal();
            case 1: return mInfoBase.GetAcceVal();
            case 2: return mInfoBase.GetNO2Val();
            default: return mInfoBase.GetDefVal();
        }
    }
}
