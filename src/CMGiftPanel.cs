/*
 * Setdata must come before buying: it stores the gift id and the action, sets the picture from the
 * id, and sets the name from DLGiftData, or leaves it empty when the id is missing. Closing and
 * the billing callback both end in End.
 */
using System;
using UnityEngine;

/// <summary>
/// 礼包: one gift pack (DLGiftData) with buy and close. Buying asks billing (QQKPUIManager.GiftClick);
/// either way the panel closes and the action gets whether the pack was bought.
/// </summary>
public class CMGiftPanel : UIBoxBase
{
    private const string PATH = "Image/CM/CMGiftPanel/{0}";

    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnBuy;
    private UIImage mImgGift;
    private UIText mTxtName;
    private int mGiftId;
    private Action<bool> mAction;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnBuy = GetElement<QQKPUIButton>("Content/BtnBuy");
        mBtnBuy.OnBindEventClick(OnButtonClick);
        mImgGift = GetElement<UIImage>("Content/ImgGift");
        mTxtName = GetElement<UIText>("Content/TxtName");
    }

    public void Setdata(int giftId, Action<bool> action)
    {
        mGiftId = giftId;
        mAction = action;
        mImgGift.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, giftId)));
        mTxtName.SetText(ConfigDataT<DLGiftData>.dataMap.ContainsKey(giftId) ? ConfigDataT<DLGiftData>.dataMap[giftId].name : string.Empty);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            End(false);
        }
        else if (go == mBtnBuy.gameObject)
        {
            // End is passed as the billing callback, so the purchase result becomes isBuy.
            QQKPUIManager.Instance.GiftClick(mGiftId, End);
        }
    }

    private void End(bool isBuy)
    {
        Hide();
        // The action is taken and cleared before it runs, so a second End, such as a close after a
        // billing answer, does not call it again.
        Action<bool> action = mAction;
        mAction = null;
        if (action != null)
        {
            action(isBuy);
        }
    }
}
