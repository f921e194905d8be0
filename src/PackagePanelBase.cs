using UnityEngine;

/// <summary>
/// A package offer (opened with its PackagePaymentInfo): buying asks billing through the gift-pack
/// prompt (QQKPUIManager.GiftClick) with the offer's shop id; a bought offer closes, an unbought one
/// stays up with nothing granted.
/// </summary>
public class PackagePanelBase : UIBoxBase
{
    private QQKPUIButton mBtnBuy;
    private UIText mTxtShop;

    private PackagePaymentInfo mPaymentInfo;

    protected override void OnCreate()
    {
        base.OnCreate();
        mTxtShop = GetElement<UIText>("ShopTxt");
        mBtnBuy = GetElement<QQKPUIButton>("BuyBtn");
        mBtnBuy.OnBindEventClick(OnButtonClick);
        GetElement<QQKPUIButton>("CloseBtn").OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        mPaymentInfo = mParam1 as PackagePaymentInfo;
        mTxtShop.SetText(mPaymentInfo.ShopID);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnBuy.gameObject)
        {
            QQKPUIManager.Instance.GiftClick(mPaymentInfo.ShopID, OnPayBack);
        }
        else
        {
            Hide();
        }
    }

    private void OnPayBack(bool isBuy)
    {
        if (isBuy)
        {
            Hide();
        }
    }
}
