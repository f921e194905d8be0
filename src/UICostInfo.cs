/*
 * Shows the player's coin, diamond and physical counts in a header bar, with buttons that open the
 * shop. OnShow registers with RCUILogic for updates, which OnHide undoes. It then grants the daily
 * physical top-up when the stored recovery date is from an earlier day, and refreshes the texts
 * through UpdatePlayerInfo. Update shows a recovery countdown only while physical is below its
 * cap.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UICostInfo : UIElement,IUpdateInfo {

	private const string FORMAT = "{0}:{1}";
	private UIText mTxtCoin;
	private UIText mTxtDiamond;
	private UIText mTxtPhy;
	private RCPlayerData pd;
	private QQKPUIButton mBtnPlus1;
	private QQKPUIButton mBtnPlus2;
	private QQKPUIButton mBtnPlus3;
	private UIText mTxtRecover;
	int mCurPhy;
	protected override void OnCreate()
	{
		mTxtCoin = GetElement<UIText>("Coin/TxtCoin");
		mTxtDiamond = GetElement<UIText>("Diamond/TxtDiamond");
		mTxtPhy   = GetElement<UIText>("Phy/TxtPhy");
		mBtnPlus1  = GetElement<QQKPUIButton>("Coin/BtnPlus1");
		mBtnPlus1.OnBindEventClick(ButtonClick);
		mBtnPlus2  = GetElement<QQKPUIButton>("Diamond/BtnPlus2");
		mBtnPlus2.OnBindEventClick(ButtonClick);
		mBtnPlus3  = GetElement<QQKPUIButton>("Phy/BtnPlus3");
		mBtnPlus3.OnBindEventClick(ButtonClick);
		mTxtRecover = GetElement<UIText>("Phy/TxtRecover");
	}

	protected override void OnShow ()
	{
		base.OnShow ();
		pd = RCPlayerData.Instance;
		SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
		// A missing date is first stamped with the current time, so a first showing never counts
		// as a new day.
		if(string.IsNullOrEmpty(pd.pPhyRecoverDate))
		{
			pd.pPhyRecoverDate = TimeManager.Instance.pNewDate.ToString();
			pd.Save();
		}
		DateTime oldTime = DateTime.Parse(pd.pPhyRecoverDate);
		DateTime newTime = TimeManager.Instance.pNewDate;
		// A new day is detected by year and day of year, not by elapsed hours, so 23:59 to 00:01
		// already counts as a new day.
		if(oldTime.Year != newTime.Year || oldTime.DayOfYear != newTime.DayOfYear)
		{
			int phyNum = pd.GetPropNum((int)EGlobalPropID.Physical);
            if (phyNum < GlobalInitValue.pPhy)
            {                    
				// The top-up fills to the cap instead of adding a fixed amount: a cap of 30 with
				// 12 in stock adds 18. The stored date only advances when a top-up happens.
				int addnum = GlobalInitValue.pPhy - phyNum;	
				pd.pPhyRecoverDate = TimeManager.Instance.pNewDate.ToString();					
				pd.AddAll((int)EGlobalPropID.Physical,addnum);
			    pd.Save();	
				SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
            }
		}
		mIsPhyTick = false;
		UpdatePlayerInfo(pd);
		HideBtnPlus(false);
	}

	public void HideBtnPlus(bool value = false)
	{
		if(value == false)
		{
			mBtnPlus1.Show();
			mBtnPlus2.Show();
			mBtnPlus3.Show();
		}
		else
		{
			mBtnPlus1.Hide();
			mBtnPlus2.Hide();
			mBtnPlus3.Hide();
		}
	}

	protected override void OnHide ()
	{
		base.OnHide ();
		SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
	}

	public void UpdatePlayerInfo(RCPlayerData pd)
	{

		mTxtCoin.SetText(NumFormat(pd.GetPropNum((int)EGlobalPropID.Coin)));
		mTxtDiamond.SetText(NumFormat(pd.GetPropNum((int)EGlobalPropID.Diamond)));
        
		mCurPhy = pd.GetPropNum((int)EGlobalPropID.Physical);
		mTxtPhy.SetText(NumFormat(mCurPhy));
		// This flag drives the countdown in Update. Once the count reaches the cap, the recovery
		// text is hidden.
		mIsPhyTick = mCurPhy < GlobalInitValue.pPhy;
		
	}
	

	void ButtonClick(GameObject go)
	{
		// The coin and diamond buttons both open shop page 2. The physical button opens page 3.
		if (go == mBtnPlus1.gameObject)
		{
			//商店
			CommonShop(2);
		}
		else if (go == mBtnPlus2.gameObject)
		{
			//商店
			CommonShop(2);
		}
		else if (go == mBtnPlus3.gameObject)
		{
			//商店
			CommonShop(3);
		}
	}
	void CommonShop(int index)
	{
		CMShopPanel shop = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMShopPanel>(null);
		if(shop != null)
		{
			shop.pPageIndex = index;
			shop.Show();
		}
	}

	private string NumFormat(int num)
	{
		return num.ToString();
	}

	private bool mIsPhyTick;

	private void Update()
	{
		if(mTxtRecover != null)
		{
			if(mIsPhyTick == true)
			{
				//刷新剩余恢复时间
				int minutes = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pPhyTime / 60);
				// The remaining seconds become zero-padded minutes and seconds, so 125 becomes
				// 02:05. Minutes are not wrapped into hours, so 3700 becomes 61:40.
				int seconds = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pPhyTime % 60);
				string minStr = minutes < 10 ? "0"+minutes : minutes.ToString();
				string secStr = seconds < 10 ? "0"+seconds : seconds.ToString();
				mTxtRecover.SetText(minStr+":"+secStr);
				mTxtRecover.Show();
			}
			else{
				mTxtRecover.Hide();
			}
		}
	}
}
