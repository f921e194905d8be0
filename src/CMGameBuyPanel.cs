/*
 * Builds a purchase panel of four consumable shop entries, ids 51 to 54, that the player can buy,
 * use or inspect. Each CMGameBuyItem reads its shop config and the player's count of the granted
 * prop, shows one of three states (used, use button or buy button), and passes its clicks to the
 * panel through three delegates. The panel buys either with currency or through gift calls, and it
 * sets a temporary flag on ActivityOnlineCtl when an entry is used. While shown it is registered
 * for player-data notifications so the last bought entry is redrawn. Used states are reset on each
 * show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XGame.UI;

	/// <summary>
	/// One shop entry card; it keeps the shop id, the granted prop id and count, and a used flag
	/// that the panel resets on show.
	/// </summary>
	public class CMGameBuyItem : UIElement
	{
		private const string PATH = "Image/CM/CMGameBuyPanel/{0}";
		private const string GETPATH = "Image/CM/CMGetPanel/{0}";

		public delegate void VoidDelegate(int id);
		public delegate void VoidDelegate2(int id);
		public delegate void VoidDelegate3(int id);

		private UIImage mImgBG;
		private UIText mTxtNum;
		private QQKPUIButton mBtnBuy;
		private UIText mTxtCost;
		private UIImage mImgProp;
		private UIImage mImgBuy;
		private QQKPUIButton mBtnUse;
		private UIImage mImgHad;
		private QQKPUIButton mBtnDetail;
		private UIImage mImgDetail;
		public VoidDelegate OnItemBuy;
		public VoidDelegate2 OnItemUse;
		public VoidDelegate3 OnItemShow;

		private int mId;
		private RCPlayerData pd;
		private int mPropNum;
		private int mPropId;
		private bool mIsUse;

		public int pId
		{
			get { return mId; }
		}

		/// <summary>
		/// Write-only; the new value takes effect on the next RefreshUI.
		/// </summary>
		public bool pIsUse
		{
			set { mIsUse = value; }
		}

		protected override void OnCreate()
		{
			mImgBG = GetElement<UIImage>(string.Empty);
			mTxtNum = GetElement<UIText>("Num/Text");
			mBtnBuy = GetElement<QQKPUIButton>("BtnBuy");
			mBtnBuy.OnBindEventClick(ButtonClick);
			mTxtCost = GetElement<UIText>("BtnBuy/TxtCost");
			mImgProp = GetElement<UIImage>("BtnBuy/TxtCost/ImgProp");
			mImgBuy = GetElement<UIImage>("BtnBuy/ImgBuy");
			mBtnUse = GetElement<QQKPUIButton>("BtnUse");
			mBtnUse.OnBindEventClick(ButtonClick);
			mImgHad = GetElement<UIImage>("ImgHad");
			mBtnDetail = GetElement<QQKPUIButton>("BtnDetail");
			mBtnDetail.OnBindEventClick(ButtonClick);
			mImgDetail = GetElement<UIImage>("Detail/Image");
		}

		public void SetItem(int id, bool isNeedDetail = false)
		{
			mId = id;
			RefreshUI();

			DisplayDetail(isNeedDetail);
		}

		public void DisplayDetail(bool isActive)
		{
			mImgDetail.transform.parent.gameObject.SetActive(isActive);
		}

		private void DisplayNum()
		{
			mPropNum = pd.GetPropNum(mPropId);
			mTxtNum.SetText(mPropNum);
		}

		public void RefreshUI()
		{
			pd = RCPlayerData.Instance;
			mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMShopData>.dataMap[mId].pImgGameBuy)));

			// The shown prop is the first key of the entry's getItem dictionary, and the count
			// shown is the player's count of that prop.
			List<int> keyList = new List<int>(ConfigDataT<CMShopData>.dataMap[mId].getItem.Keys);
			mPropId = keyList[0];
			DisplayNum();

			mImgHad.Hide();
			mTxtCost.Hide();
			mImgBuy.Hide();
			mBtnUse.Hide();
			mBtnBuy.Hide();

			// A used entry shows only the ImgHad mark and returns before the detail sprite is set.
			if (mIsUse)
			{
				mImgHad.Show();
				return;
			}

			if (mPropNum > 0)
			{
				mBtnUse.Show();
			}
			else
			{
				mBtnBuy.Show();
				// For spill 1 the buy button shows a label sprite chosen by Buy_Function (0 gives
				// lq, 1 gives gm, anything else qg); otherwise it shows the cost item's icon and
				// cost value.
				if (ConfigDataT<CMShopData>.dataMap[mId].spill == 1)
				{
					if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 0)
					{
						mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "lq")));
					}
					else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
					{
						mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "gm")));
					}
					else
					{
						mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "qg")));
					}
					mImgBuy.Show();
				}
				else
				{
					mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, ConfigDataT<CMShopData>.dataMap[mId].costItem)));
					mTxtCost.SetText(ConfigDataT<CMShopData>.dataMap[mId].costValue);
					mTxtCost.Show();
				}
			}

			mImgDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMShopData>.dataMap[mId].pImgGameBuy + "_A")));
		}

		private void ButtonClick(GameObject go)
		{
			if (go == mBtnBuy.gameObject)
			{
				if (OnItemBuy != null)
				{
					OnItemBuy(mId);
				}
			}
			else if(go == mBtnUse.gameObject)
			{
				if (OnItemUse != null)
				{
					// UseEvent runs only when a listener is bound, and the listener is told the id
					// afterwards.
					UseEvent();
					OnItemUse(mId);
				}
			}
			else if(go == mBtnDetail.gameObject)
			{
				if (OnItemShow != null)
				{
					OnItemShow(mId);
				}
			}
		}

		/// <summary>
		/// Marks the entry used and hides both buttons; the IsPropEnough result is not checked, and
		/// the count is read again after the call.
		/// </summary>
		private void UseEvent()
		{
			mIsUse = true;
			mBtnBuy.Hide();
			mBtnUse.Hide();
			mImgHad.Show();

			pd.IsPropEnough(mPropId, 1);
			DisplayNum();
		}
	}

	/// <summary>
	/// Panel hosting the entries; as IUpdateInfo it receives UpdatePlayerInfo while registered
	/// between OnShow and OnHide.
	/// </summary>
	public class CMGameBuyPanel : UIBoxBase, IUpdateInfo
	{
        private QQKPUIButton mBtnStart;
		private GameObject mObjOrigin;

		private List<CMGameBuyItem> mListGameBuyItem = new List<CMGameBuyItem>();
		private RCPlayerData pd;
        private Action<bool> mHideAction;
        private bool mIsPay;
        private int mBuyId;

		/// <summary>
		/// One-shot callback: OnHide invokes it with true and then clears it.
		/// </summary>
		public Action<bool> pHideAction
        {
			set { mHideAction = value; }
        }

		protected override void OnCreate()
		{
			mBtnStart = GetElement<QQKPUIButton>("Content/BtnStart");
			mBtnStart.OnBindEventClick(OnButtonClick);

			mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
			mObjOrigin.SetActive(false);

			// Fixed shop ids; only the first entry starts with its detail shown.
			int[] idArr = { 51, 52, 53, 54 };
			CMGameBuyItem item = null;
			for (int i = 0, max = idArr.Length; i < max; i++)
			{
				item = AddElement<CMGameBuyItem>(mObjOrigin, "Item" + i);
				if (item != null)
				{
					item.SetItem(idArr[i], i == 0);
					item.OnItemBuy = OnItemBuy;
					item.OnItemShow = OnItemShow;
					item.OnItemUse = OnItemUse;
					item.Show();
					mListGameBuyItem.Add(item);
				}
			}
		}

		protected override void OnShow()
		{
			base.OnShow();
			SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
			pd = RCPlayerData.Instance;

			SEHAudioManager.Instance.PlayAudio("VO_5101_Sell2", false, true);
			mIsPay = false;
			mBuyId = 0;

			for (int index = 0, max = mListGameBuyItem.Count; index < max; index++)
			{
				// Used flags reset on every show, so each entry can be used once per showing.
				mListGameBuyItem[index].pIsUse = false;
				mListGameBuyItem[index].RefreshUI();
				mListGameBuyItem[index].DisplayDetail(index == 0);
			}
		}

		protected override void OnHide()
		{
			base.OnHide();
			SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
			if(mHideAction != null)
            {
				// Cleared after the call so the callback fires only once.
				mHideAction(true);
				mHideAction = null;
            }

			SEHAudioManager.Instance.StopAudio("VO_5101_Sell2");

			// Plays the second audio clip configured for the player's in-game role.
			SEHAudioManager.Instance.PlayAudio(ConfigDataT<CMRoleInfoData>.dataMap[pd.pInGameModelName].pAudio[1],false,true);
		}

		/// <summary>
		/// mBuyId is recorded first so UpdatePlayerInfo later redraws this entry. Spill 0 means a
		/// currency purchase; for other spill values only id 51 does anything, opening gift 201.
		/// </summary>
		private void OnItemBuy(int id)
		{
			mBuyId = id;
			if (ConfigDataT<CMShopData>.dataMap[id].spill == 0)
			{
				if (pd.IsPropEnough(ConfigDataT<CMShopData>.dataMap[id].costItem, ConfigDataT<CMShopData>.dataMap[id].costValue))
				{
					CommonBuy(mBuyId);
				}
				else
				{
					// The tip names coins when costItem is EGlobalPropID.Coin, otherwise the other
					// currency.
					string tips = ConfigDataT<CMShopData>.dataMap[id].costItem == (int)EGlobalPropID.Coin ? "金币" : "钻石";
					QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, string.Format("{0}不足，请前往商店购买", tips));
				}
			}
			else if (id == 51)
			{
				QQKPUIManager.Instance.GiftClick(201);
			}
		}

		/// <summary>
		/// Grants every item and amount pair of the entry's getItem, saves once after all of them,
		/// then hands the data to RCUILogic.
		/// </summary>
		private void CommonBuy(int id)
		{
			Dictionary<int, int> itemDic = ConfigDataT<CMShopData>.dataMap[id].getItem;
			foreach (var itemData in itemDic)
			{
				pd.AddAll(itemData.Key, itemData.Value);
			}

			pd.Save();
			SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
		}

		private void OnItemUse(int id)
		{
			Debug.Log("后续 id=" + id);
			// Each id sets its own temporary flag on ActivityOnlineCtl; other ids do nothing.
			switch (id)
			{
				case 51:
					MonoSingleton<ActivityOnlineCtl>.Instance.pTempUpMaxSpeed = true;
					break;
				case 52:
					MonoSingleton<ActivityOnlineCtl>.Instance.pTempDoubleCoin = true;
					break;
				case 53:
					MonoSingleton<ActivityOnlineCtl>.Instance.pTempShield = true;
					break;
				case 54:
					MonoSingleton<ActivityOnlineCtl>.Instance.pTempPlusTime = true;
					break;
			}
		}

		private void OnItemShow(int id)
		{
			for (int index = 0, max = mListGameBuyItem.Count; index < max; index++)
			{
				mListGameBuyItem[index].DisplayDetail(mListGameBuyItem[index].pId == id);
			}
		}

		protected override void OnButtonClick(GameObject go)
		{
			if (go == mBtnStart.gameObject)
			{
				List<int> idList = new List<int>();
				idList.Add(211);
				// The start button requests gift 211, and the panel hides in the callback whatever
				// flag it receives.
				QQKPUIManager.Instance.GiftClickList(idList, (flag)=> {  Hide();});
				
			}
		}

        public void onPurchaseFailed()
        {
            mIsPay = false;
        }

        /// <summary>
        /// Redraws only the entry matching mBuyId and shows its detail, hiding the others. Until a
        /// buy sets mBuyId after a show it is 0, so no entry matches and all details are hidden.
        /// </summary>
        public void UpdatePlayerInfo(RCPlayerData pd)
        {
            for (int index = 0, max = mListGameBuyItem.Count; index < max; index++)
            {
				if (mListGameBuyItem[index].pId == mBuyId)
				{
					mListGameBuyItem[index].RefreshUI();
				}
				mListGameBuyItem[index].DisplayDetail(mListGameBuyItem[index].pId == mBuyId);
            }
        }
    }

	/// <summary>
	/// 特效的枚举类型
	/// </summary>
	public sealed class SymbolType
	{
		public static string PerfactStart = "wmkc";
		public static string Acce = "js_A";
		public static string SlowDown = "js_B";
		public static string FlyUp = "fx";
		public static string PlusTime = "jias";
		public static string OverTake = "cc";
		public static string FruitMaster = "sgds";
	}
