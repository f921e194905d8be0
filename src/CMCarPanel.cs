/*
 * Runs a car-selection panel where the player steps left or right through the configured car ids,
 * sees a rotating 3D preview drawn into a raw image, and can buy, select or upgrade the shown car.
 * CMCarPanel owns the current index, the page points and the preview. CMUICarInfo shows the chosen
 * car's title, its buy/use button and four upgrade items, and reports button presses back through
 * its OnItemSelect delegate. The panel reads RCPlayerData before resetting its state on show, and
 * it ignores navigation while CMUICarInfo reports an upgrade effect playing. Selections and
 * upgrades are written to player data and saved at once, and a newly selected car is pushed to the
 * main scene's role manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XGame.UI;

public class CMCarPanel : UIBoxBase
{
	private int mCurCarIndex;
	/// <summary>
	/// Car ids in display order; mCurCarIndex indexes this array, and mListPoints gets one entry
	/// per id.
	/// </summary>
	private int[] mCarName = SingletonNoMono<MainSceneDef>.Instance.pCarName;
	private GameObject mObjPoint;
	private QQKPUIButton mBtnRight;
	private QQKPUIButton mBtnLeft;
	private QQKPUIButton mBtnClose;
	private UIRawImage mRawImg;
	private RenderIdleUnit mIdleUnit;
	private CMUICarInfo mCMUICarInfo;
	private QQKPUIButton mBtnTurn;
	private bool mIsAutoTurn;
	private bool mIsDrag;
	private RCPlayerData pd;
	private UICostInfo mUICostInfo;

	/// <summary>
	/// Preview spawn position passed to AddIdle, picked by mCurCarIndex and not by car id.
	/// </summary>
	private Vector3[] mCarPos =
	{
		new Vector3(-1.35f, -0.39f, 0.36f),
		new Vector3(-1.25f, -0.39f, 0.22f),
		new Vector3(-0.99f, -0.39f, 0.17f),
		new Vector3(-0.73f, -0.39f, 0.13f),
		new Vector3(0.08f, -0.39f, -0.01f),
		new Vector3(-2.04f, -0.39f, 0.36f),
	};

	private List<GameObject> mListPoints = new List<GameObject>();
	/// <summary>
	/// Degrees of turn per unit of mouse X movement while dragging; an axis value of 0.5 turns the
	/// model by -3 degrees that frame.
	/// </summary>
	private float mTurnSpeed = 6;
	private float mAxisX = 1.0f;

	protected override void OnCreate()
	{
		mBtnRight = GetElement<QQKPUIButton>("Content/BtnRight");
		mBtnRight.OnBindEventClick(OnButtonClick);
		mBtnLeft = GetElement<QQKPUIButton>("Content/BtnLeft");
		mBtnLeft.OnBindEventClick(OnButtonClick);
		mBtnClose = GetElement<QQKPUIButton>("BtnClose");
		mBtnClose.OnBindEventClick(OnButtonClick);
		mRawImg = GetElement<UIRawImage>("Content/RawImage");
		mCMUICarInfo = GetElement<CMUICarInfo>("CMUICarInfo");
		mCMUICarInfo.OnItemSelect = OnItemSelect;
		mUICostInfo = GetElement<UICostInfo>("UICostInfo");

		// The first child of Points is a hidden template. One clone is made per car id and the
		// clone's first child is kept, so DisplayPoints can light exactly one point per car.
		Transform points = transform.FindChild("Content/Points");
		mObjPoint = points.GetChild(0).gameObject;
		mObjPoint.SetActive(false);
		for (int i = 0, max = mCarName.Length; i < max; i++)
		{
			GameObject inst = Instantiate(mObjPoint, mObjPoint.transform.parent);
			inst.SetActive(true);
			mListPoints.Add(inst.transform.GetChild(0).gameObject);
		}

		// Pressing the turn button starts a manual drag; Update also ends the drag when it sees
		// the left mouse button go up.
		mBtnTurn = GetElement<QQKPUIButton>("Content/BtnTurn");
		mBtnTurn.OnBindEventDown(OnButtonDown);
		mBtnTurn.OnBindEventUp(OnButtonUp);
	}

	protected override void OnShow()
	{
		base.OnShow();

        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "CMCarPanel", "1");

        // pd must be set before ResetInfoData, which reads the player's in-game car to choose the
        // starting index.
        pd = RCPlayerData.Instance;
		ResetInfoData();

		if (mCMUICarInfo != null)
		{
			mCMUICarInfo.RefreshUI(mCarName[mCurCarIndex]);
			mCMUICarInfo.Show();
		}

		if (mUICostInfo != null)
		{
			mUICostInfo.Show();
		}

		SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
	}

	/// <summary>
	/// Starts the panel on the player's current car: finds its index, highlights its point, builds
	/// its preview and restores auto-rotation.
	/// </summary>
	private void ResetInfoData()
	{
		SetCurCar(pd.pInGameCarName);
		DisplayPoints(mCurCarIndex);
		DisPlayRenderIdle(mCarName[mCurCarIndex]);

		mIsAutoTurn = true;
		mIsDrag = false;
	}

	protected override void OnHide()
	{
		base.OnHide();

		if (mCMUICarInfo != null)
		{
			mCMUICarInfo.Hide();
		}

		if (mUICostInfo != null)
		{
			mUICostInfo.Hide();
		}

		// Releasing and nulling the preview unit makes the next DisPlayRenderIdle build a fresh
		// one on the next show.
		if (mIdleUnit != null)
		{
			mIdleUnit.ReleaseSourse();
			mIdleUnit = null;
		}

		// Any exception here, such as a current model name that isn't an integer, is swallowed so
		// hiding finishes either way.
		try
		{
			SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName()));
		}
		catch (Exception)
		{
		}
	}

	protected override void OnButtonClick(GameObject go)
	{
		// Navigation and close are ignored while an upgrade effect plays, so the shown car can't
		// change before the effect callback runs.
		if (mCMUICarInfo != null && mCMUICarInfo.pIsPlayEft)
		{
			return;
		}

		if (go == mBtnLeft.gameObject)
		{
			SwitchAndRefresh();
		}
		else if (go == mBtnRight.gameObject)
		{
			SwitchAndRefresh(false);
		}
		else if (go == mBtnClose.gameObject)
		{
			Hide();
		}
	}

	protected override void OnButtonDown(GameObject go)
	{
		if (go == mBtnTurn.gameObject)
		{
			mIsAutoTurn = false;
			mIsDrag = true;
			mAxisX = 0;
		}
	}

	/// <summary>
	/// Auto-turn rotates the preview one degree per frame about Y. On the frame the mouse is
	/// released, the drag rotation still applies once and auto-turn resumes from the next frame.
	/// </summary>
	private void Update()
	{
		if (mIsAutoTurn && mIdleUnit != null)
		{
			mIdleUnit.pIdleTrans.Rotate(Vector3.up);
		}

		if (mIsDrag)
		{
			if (Input.GetMouseButtonUp(0))
			{
				mIsDrag = false;
				mIsAutoTurn = true;
			}
			mAxisX = -Input.GetAxis("Mouse X");
			if (mIdleUnit != null)
			{
				mIdleUnit.pIdleTrans.Rotate(new Vector3(0, mAxisX, 0) * mTurnSpeed);
			}
		}
	}

	private void DisplayPoints(int index)
	{
		for (int i = 0, max = mListPoints.Count; i < max; i++)
		{
			if (i == index)
			{
				mListPoints[i].SetActive(true);
			}
			else
			{
				mListPoints[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Linear search for the car id; if it isn't in mCarName, mCurCarIndex keeps its previous
	/// value, which is 0 on first show.
	/// </summary>
	private void SetCurCar(int carName)
	{
		for (int i = 0, max = mCarName.Length; i < max; i++)
		{
			if (mCarName[i] == carName)
			{
				mCurCarIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// Wraps around: with six cars, moving left from index 0 goes to 5.
	/// </summary>
	private void MoveLeft()
	{
		if (mCurCarIndex == 0)
		{
			mCurCarIndex = mCarName.Length - 1;
		}
		else
		{
			mCurCarIndex--;
		}
	}

	/// <summary>
	/// Wraps around: with six cars, moving right from index 5 goes to 0.
	/// </summary>
	private void MoveRight()
	{
		if (mCurCarIndex == mCarName.Length - 1)
		{
			mCurCarIndex = 0;
		}
		else
		{
			mCurCarIndex++;
		}
	}

	/// <summary>
	/// True 为left
	/// False 为right
	/// </summary>
	private void SwitchAndRefresh(bool isLeft = true)
	{
		if (isLeft)
		{
			MoveLeft();
		}
		else
		{
			MoveRight();
		}

		// After the index moves, the point, preview and info area are all refreshed for the new
		// car.
		DisplayPoints(mCurCarIndex);
		DisPlayRenderIdle(mCarName[mCurCarIndex]);

		if (mCMUICarInfo != null)
		{
			mCMUICarInfo.RefreshUI(mCarName[mCurCarIndex]);
		}
	}

	private void DisPlayRenderIdle(int id)
	{
		// The preview unit is created on first use, either after creation or after OnHide released
		// it; later calls reuse it and clear its previous model first.
		if (mIdleUnit == null)
		{
			mIdleUnit = new RenderIdleUnit(mRawImg);
		}
		mIdleUnit.ClearIdles(-1.15f);

        // Camera size, local position and angles come from the car's config entry; the position
        // and angle lists must hold at least three values each.
        mIdleUnit.pRenderTexObj.pCameraOrthographicSize = ConfigDataT<CMCarData>.dataMap[id].pCamSizeCarPanel;

        Animator animator = mIdleUnit.AddIdle(id, mCarPos[mCurCarIndex], "Prefabs/UICar/{0}");
		// Car 14101 alone is switched at once to its ShowIdle animation state.
		if (id == 14101)
		{
			animator.CrossFadeInFixedTime("ShowIdle", 0);
		}

		List<float> pos = ConfigDataT<CMCarData>.dataMap[id].pPosCarPanel;
		mIdleUnit.pIdleTrans.localPosition = new Vector3(pos[0], pos[1], pos[2]);
		pos = ConfigDataT<CMCarData>.dataMap[id].pAngCarPanel;
		mIdleUnit.pIdleTrans.localEulerAngles = new Vector3(pos[0], pos[1], pos[2]);
	}

	/// <summary>
	/// Handles the info area's buy/use button. Nothing happens if the car is already in use, and
	/// selection is refused with a tip while the current role's model name parses to 4101.
	/// </summary>
	private void OnItemSelect(int id, bool isUnLock)
	{
		if (pd.pInGameCarName == id)
		{
			return;
		}

		if (int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName()) == 4101)
		{
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "当前角色不能使用座驾，请切换另一个角色");
            return;
		}

		if (!isUnLock)
		{
			// A locked car's buy cost is "0" when it can only be bought in the shop; otherwise it
			// has the form itemId:amount, so "X:300" asks IsPropEnough for 300 of item X.
			string costStr = ConfigDataT<CMCarData>.dataMap[id].pBuyCost;
			if (costStr.Equals("0"))
			{
				QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请前往商店购买");
				return;
			}

			string[] costs = costStr.Split(':');
			if (pd.IsPropEnough(int.Parse(costs[0]), int.Parse(costs[1])))
			{
				// On success the car is made the in-game car and unlocked before saving, so
				// RefreshUI then draws it as unlocked and in use.
				pd.pInGameCarName = id;
				pd.SetUnLockCar(id);
				pd.Save();
				mCMUICarInfo.RefreshUI(id);

				MainCarRefreshUI(id);
			}
			else
			{
				// The cost item id picks which currency name the tip shows: 20004 gives the first,
				// any other id the second.
				string tips = costs[0].Equals("20004") ? "金币" : "钻石";
				QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, tips + "不足，请前往商店购买");
			}
		}
		else
		{
			pd.pInGameCarName = id;
			// An owned car only needs its button state redrawn; its unlock state and upgrade items
			// don't change.
			mCMUICarInfo.RefreshBtn();
			pd.Save();

			MainCarRefreshUI(id);
		}
	}

	/// <summary>
	/// Pushes the selection to the main scene: the car is activated, car 14101 also activates its
	/// configured role and stores that model as in-game, and the main panel re-renders role and
	/// car.
	/// </summary>
	private void MainCarRefreshUI(int carId)
	{
		CJRoleManage roleManage = SingletonNoMono<RCUILogic>.Instance.GetRoleManager();
		roleManage.pCarManager.ActiveCar(carId);
		if (carId == 14101)
		{
			roleManage.ActiveModel(ConfigDataT<CMCarData>.dataMap[carId].pRoleId.ToString());
			pd.pInGameModelName = int.Parse(roleManage.GetCurModelName());
		}
		SingletonNoMono<RCUILogic>.Instance.GetMainPanel().Render3DRoleAndCar();
		Debug.Log(pd.pInGameCarName + "   " + pd.pInGameModelName);
	}

	/// <summary>
	/// Releases the info area's upgrade items before the panel goes away.
	/// </summary>
	private void OnDestroy()
	{
		if (mCMUICarInfo != null)
		{
			mCMUICarInfo.Release();
		}

		SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
	}
}

/// <summary>
/// Info area for one car. It keeps the shown car id and its unlock state so the button can report
/// both to OnItemSelect, and sets pIsPlayEft while an upgrade effect plays.
/// </summary>
public class CMUICarInfo : UIElement
{
	private const string PATH = "Image/CM/CMCarPanel/{0}";
	private const string GETPATH = "Image/CM/CMGetPanel/{0}";

	public delegate void VoidDelegate(int id, bool isUnLock);

	private UIImage mImgTitle;
	private GameObject mOriginCarItem;
	private QQKPUIButton mBtnBuy;

	private List<CMCarItem> mListCarItem = new List<CMCarItem>();
	public VoidDelegate OnItemSelect;

	private bool mIsUnLock;
	private int mId;
	private UIText mTxtUse;
	private UIImage mImgHad;
	private UIText mTxtCost;
	private UIImage mImgProp;
	private bool mIsPlayEft;
	private RCPlayerData pd;

	public bool pIsPlayEft
	{
		get { return mIsPlayEft; }
	}

	protected override void OnCreate()
	{
		mImgTitle = GetElement<UIImage>("BG/TitleContent/Title");

		mOriginCarItem = transform.FindChild("BG/CarItem").gameObject;
		mOriginCarItem.SetActive(false);

		Transform carInfoes = transform.FindChild("BG/CarInfo");
		CMCarItem carItem = null;
		// Exactly four items are built. Item i is initialised with upgrade type i, which OnItemBuy
		// uses both to pick the stat level and to index back into this list.
		for (int i = 0; i < 4; i++)
		{
			carItem = AddElement<CMCarItem>(mOriginCarItem, "item" + i);
			carItem.transform.SetParent(carInfoes);
			carItem.OnItemBuy = OnItemBuy;
			mListCarItem.Add(carItem);
		}

		mBtnBuy = GetElement<QQKPUIButton>("BtnBuy");
		mBtnBuy.OnBindEventClick(ButtonClick);
		mTxtUse = GetElement<UIText>("BtnBuy/Text");
		mTxtCost = GetElement<UIText>("BtnBuy/Cost");
		mImgProp = GetElement<UIImage>("BtnBuy/Cost/Image");
		mImgHad = GetElement<UIImage>("BtnBuy/ImgHad");
	}

	public void RefreshUI(int id)
	{
		mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMCarData>.dataMap[id].pImgName)));
		// pd and mId must be set before RefreshBtn, which reads both.
		pd = RCPlayerData.Instance;
		mIsUnLock = pd.GetUnLockCar(id);
		mId = id;
		RefreshBtn();

		for (int i = 0, max = mListCarItem.Count; i < max; i++)
		{
			mListCarItem[i].InitItem(mId, i, mIsUnLock);
			mListCarItem[i].Show();
		}

		// Redrawing a car clears any pending effect state.
		mIsPlayEft = false;
	}

	/// <summary>
	/// Four button states: unlocked and in use shows yxz on anniu_A; unlocked but not in use shows
	/// xz_A on anniu; locked with cost "0" shows the buy text; locked with a price shows the cost
	/// item's icon and amount.
	/// </summary>
	public void RefreshBtn()
	{
		mTxtUse.Hide();
		mTxtCost.Hide();
		mImgHad.Hide();

		mBtnBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "anniu_A")));
		if (mIsUnLock)
		{
			string sprite = "yxz";
			if (pd.pInGameCarName != mId)
			{
				sprite = "xz_A";
				mBtnBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "anniu")));
			}
			mImgHad.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, sprite)));
			mImgHad.image.SetNativeSize();
			mImgHad.Show();
		}
		else
		{
			if (ConfigDataT<CMCarData>.dataMap[mId].pBuyCost.Equals("0"))
			{
				mTxtUse.SetText("购买");
				mTxtUse.Show();
			}
			else
			{
				string[] buys = ConfigDataT<CMCarData>.dataMap[mId].pBuyCost.Split(':');
				mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, buys[0])));
				mTxtCost.SetText(buys[1]);
				mTxtCost.Show();
			}
		}
	}

	/// <summary>
	/// The upgrade cost list is indexed by the chosen stat's current level, so at level 2 entry 2
	/// is charged; an empty entry makes the press do nothing. Upgrade costs split on '*', unlike
	/// the ':' of buy costs.
	/// </summary>
	private void OnItemBuy(CMCarBase infoBase, int type)
	{
		string upCostStr = string.Empty;
		switch (type)
		{
			case 0:
				upCostStr = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurSpeedLvl];
				break;
			case 1:
				upCostStr = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurAcceLvl];
				break;
			case 2:
				upCostStr = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurNO2Lvl];
				break;
			case 3:
				upCostStr = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurDefLvl];
				break;
		}

		if (string.IsNullOrEmpty(upCostStr))
		{
			return;
		}

		string[] upCosts = upCostStr.Split('*');
		if (pd.IsPropEnough(int.Parse(upCosts[0]), int.Parse(upCosts[1])))
		{
            SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "CMCarPanel", "2");

			// Set before the effect starts so the panel blocks navigation until the effect
			// callback clears it.
			mIsPlayEft = true;
            pd.SetResetInfo(EGlobalResetDayInfo.DayCollectUpCar, 1);

			SEHAudioManager.Instance.PlayAudio("Car_Update", false, true);

			switch (type)
			{
				case 0:
					infoBase.pCurSpeedLvl++;
					pd.SetCMCarBase(infoBase);
					pd.Save();
					// The callback clears the flag and redraws only the upgraded item.
					mListCarItem[type].PlayUpEffect(infoBase.pCurSpeedLvl, (flag)=> {
						mIsPlayEft = false;
						mListCarItem[type].RefreshUI(); 
					});
					break;
				case 1:
					infoBase.pCurAcceLvl++;
					pd.SetCMCarBase(infoBase);
					pd.Save();
					mListCarItem[type].PlayUpEffect(infoBase.pCurAcceLvl, (flag) => { 
						mIsPlayEft = false;
						mListCarItem[type].RefreshUI(); 
					});
					break;
				case 2:
					infoBase.pCurNO2Lvl ++;
					pd.SetCMCarBase(infoBase);
					pd.Save();
					mListCarItem[type].PlayUpEffect(infoBase.pCurNO2Lvl, (flag) => {
						mIsPlayEft = false;
						mListCarItem[type].RefreshUI();
					});
					break;
				case 3:
					infoBase.pCurDefLvl++;
					pd.SetCMCarBase(infoBase);
					pd.Save();
					mListCarItem[type].PlayUpEffect(infoBase.pCurDefLvl, (flag) => { 
						mIsPlayEft = false;
						mListCarItem[type].RefreshUI(); 
					});
					break;
				default:
					mIsPlayEft = false;
					break;
			}

			// Every item gets the updated record, since all four show levels of the same car.
			for (int i = 0, max = mListCarItem.Count; i < max; i++)
			{
				mListCarItem[i].RefreshInfoBase(infoBase);
			}

			Debug.Log(infoBase.pCurSpeedLvl + "   " + infoBase.pCurAcceLvl + "  " + infoBase.pCurNO2Lvl + "   " + infoBase.pCurDefLvl);
		}
		else
		{
			string tips = upCosts[0].Equals("20004") ? "金币" : "钻石";
			QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, tips + "不足，请前往商店购买");    				
		}
	}

	private void ButtonClick(GameObject go)
	{
		if (go == mBtnBuy.gameObject && OnItemSelect != null)
		{
			// Reports the shown car and whether it is unlocked to the panel's OnItemSelect.
			OnItemSelect(mId, mIsUnLock);
		}
	}

	/// <summary>
	/// Each item is released and its GameObject destroyed; the list is then emptied, so a second
	/// call does nothing.
	/// </summary>
	public void Release()
	{
		for (int i = 0, max = mListCarItem.Count; i < max; i++)
		{
			mListCarItem[i].Release();
			Destroy(mListCarItem[i].gameObject);
		}
		mListCarItem.Clear();
	}
}
