using System;
using UnityEngine;

/// <summary>
/// 复活: offered when the endless countdown has run out and the car stopped. A revive (one of the
/// player's free revives) starts the countdown over and drives on; giving up ends the run with its
/// results. The hide action runs once when the panel closes.
/// </summary>
public class CMRebornPanel : UIBoxBase
{
    private QQKPUIButton mBtnReborn;
    private QQKPUIButton mBtnClose;
    private UIText mTxtCount;
    private Action<bool> mHideAction;
    private RCPlayerData pd;

    public Action<bool> pHideAction
    {
        set { mHideAction = value; }
    }

    protected override void OnCreate()
    {
        mBtnReborn = GetElement<QQKPUIButton>("Content/BtnReborn");
        mBtnReborn.OnBindEventClick(OnButtonClick);
        mBtnClose = GetElement<QQKPUIButton>("Content/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mTxtCount = GetElement<UIText>("Content/BtnReborn/TxtCount");
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        mTxtCount.SetText(pd.pFreeRebornCount);
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (mHideAction != null)
        {
            Action<bool> action = mHideAction;
            mHideAction = null;
            action(true);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnReborn.gameObject)
        {
            if (pd.pFreeRebornCount <= 0)
            {
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "复活次数不足");
                return;
            }
            pd.pFreeRebornCount--;
            pd.Save();
            CMGamePanel panel = SingletonNoMono<RCUILogic>.Instance.GetGamePanel();
            panel.pCMUIEndlessInfo.ResetLimitTime(true);
            panel.HideEffect("EUI_GameP_17");
            panel.pCharacter.SetGameOver(false);
            Hide();
        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
            SingletonNoMono<RCUILogic>.Instance.DisplayVictoryPanel();
        }
    }
}
