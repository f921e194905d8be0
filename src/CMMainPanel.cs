/*
 * Runs the main menu panel: it shows the selected role and car, the function buttons and the
 * online-award countdown, and decides which popups appear when the panel opens. OnCreate binds
 * every button once, and each OnShow runs CommonPart. CommonPart resets the effects, refreshes the
 * daily free-toy state, toggles button visibility, picks the displayed role and then starts the
 * guide or popup chain. The popup chain goes from guide to sign-in (MiddlePriority), then to the
 * doll intro (LowPriority), then to the free-toy popup (FreeToyAD), each step running as the
 * previous panel's hide action. Role switching, the start button and RCUILogic's player-data
 * notifications all feed RefreshUI, which redraws the start sprite, the index points and the 3D
 * role and car. OnHide stops the timers and coroutines and releases the render units, so the next
 * show starts fresh.
 */
using Role.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements IUpdateInfo so that, between RegisterNotify in OnShow and UnregisterNotify in OnHide,
/// RCUILogic can call UpdatePlayerInfo to redraw the panel.
/// </summary>
public class CMMainPanel : UIBoxBase, IUpdateInfo
{
    /// <summary>
    /// 资源精灵的相对路径
    /// </summary>
    const string PATH = "Image/CM/CMMainPanel/{0}";
    /// <summary>
    /// Player data, assigned on each OnShow; until the first show it is null and Update skips the
    /// award countdown.
    /// </summary>
    RCPlayerData pd;

    #region 组建声明
    // 功能按钮组
    GameObject mObjFuncBtns;
    // 3D形象
    RenderIdleUnit mIdleRole;
    RenderIdleUnit mIdleCar;

    // 切换角色
    QQKPUIButton mBtnLeft;
    QQKPUIButton mBtnRight;
    // 点击角色
    QQKPUIButton mBtnHitRole;

    // 角色索引点
    List<GameObject> mListPoints = new List<GameObject>();
    /// <summary>
    /// mObjPoint is the hidden template for one index point. mListPoints holds the first child of
    /// each clone, the part DisplayPoints toggles to mark the current role.
    /// </summary>
    GameObject mObjPoint;

    // 汽车库
    QQKPUIButton mBtnGarage;
    // 开始图片
    UIImage mImgStartContent;
    // 开始按钮
    QQKPUIButton mBtnStart;
    // 开始图片 亮
    List<Sprite> mListLightStart;
    // 开始图片 暗
    List<Sprite> mListDarkStart;
    // 汽车库
    QQKPUIButton mBtnGarage2;

    // WO按钮
    QQKPUIButton mBtnWOGift;
    // EG按钮
    QQKPUIButton mBtnEGGift;
    // MM按钮
    QQKPUIButton mBtnMMGift;
    // 任务
    QQKPUIButton mBtnTask;
    // 商店
    QQKPUIButton mBtnShop;
    // 签到
    QQKPUIButton mBtnSign;
    // 奖励
    QQKPUIButton mBtnAward;
    // 未领取奖励提示
    UIImage mImgAwardTip;
    // 在线奖励时间
    UIText mTxtAward;
    /// <summary>
    /// Number of online-award slots, read once in OnCreate. A player award index equal to this
    /// value means every slot has been claimed.
    /// </summary>
    int mAwardTimeSplitLength;
    // 更多游戏
    QQKPUIButton mBtnMore;
    // 游戏活动
    QQKPUIButton mBtnActivity;
    // 节日活动
    QQKPUIButton mBtnHoliday;
    // 公仔游戏按钮
    QQKPUIButton mBtnDoll;
    // 公仔玩具数据
    UIDollInfo mUIDollInfo;
    // 设置
    QQKPUIButton mBtnSetting;
    // 投诉
    QQKPUIButton mBtnComplaint;
    // 金币钻石信息
    UICostInfo mUICostInfo;

    // 角色管理类
    CJRoleManage mRoleManager;
    // 汽车管理类
    UICarManager mCarManager;

    // 3D形象 特效
    Transform mTransEffect;
    // 常态特效光照挂件
    GameObject mObjUniqueLightEft;

    public GameObject pObjFuncBtns { get { return mObjFuncBtns; } }
    public UIText pTxtAward { get { return mTxtAward; } }
    #endregion

    #region 更新组建信息
    /// <summary>
    /// Looks up every child element by its hierarchy path and binds its handler. A renamed or moved
    /// child makes the lookup here fail, so the paths must match the prefab.
    /// </summary>
    protected override void OnCreate()
    {
        // 组件框定义
        mObjFuncBtns = transform.FindChild("FuncBtns").gameObject;

        #region 集合文件
        // 切换角色
        mBtnLeft = GetElement<QQKPUIButton>("FuncBtns/CommonBtn/BtnLeft");
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnRight = GetElement<QQKPUIButton>("FuncBtns/CommonBtn/BtnRight");
        mBtnRight.OnBindEventClick(OnButtonClick);
        mBtnHitRole = GetElement<QQKPUIButton>("FuncBtns/CommonBtn/BtnHitRole");
        mBtnHitRole.OnBindEventDown(OnButtonDown);
        mBtnHitRole.OnBindEventUp(OnButtonUp);
        // 角色索引
        Transform transPoints = transform.FindChild("FuncBtns/CommonBtn/Points");
        // The first child of Points acts only as a template and is hidden, so only the clones made
        // below are visible.
        mObjPoint = transPoints.GetChild(0).gameObject;
        mObjPoint.SetActive(false);
        // One point is cloned per entry in MainSceneDef.pRoleName. With 4 names, for example,
        // there are 4 clones and highlights at indices 0 to 3, which DisplayPoints matches against
        // pModelId.
        for (int i = 0, count = SingletonNoMono<MainSceneDef>.Instance.pRoleName.Length; i < count; i++)
        {
            GameObject objPoint = Instantiate(mObjPoint, mObjPoint.transform.parent);
            objPoint.SetActive(true);
            mListPoints.Add(objPoint.transform.GetChild(0).gameObject);
        }
        // 汽车库
        mBtnGarage = GetElement<QQKPUIButton>("FuncBtns/RightGroup/RankContent/BtnGarage");
        mBtnGarage.OnBindEventClick(OnButtonClick);
        // 开始按钮
        mImgStartContent = GetElement<UIImage>("FuncBtns/RightGroup/StartContent");
        mBtnStart = GetElement<QQKPUIButton>("FuncBtns/RightGroup/StartContent/BtnStart");
        mBtnStart.NeedAnimate = false;
        // Start uses down and up events instead of click so that the background can switch to its
        // pressed sprite while held and back on release.
        mBtnStart.OnBindEventDown(OnButtonDown);
        mBtnStart.OnBindEventUp(OnButtonUp);
        // Index 0 of each list is the released and pressed background of mImgStartContent.
        // mListLightStart[1] is the start button sprite RefreshUI uses for an unlocked role.
        mListLightStart = new List<Sprite>();
        mListLightStart.Add(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ks_02")));
        mListLightStart.Add(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ks_04")));
        mListDarkStart = new List<Sprite>();
        mListDarkStart.Add(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ks_01")));
        mListDarkStart.Add(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ks_03")));
        // 汽车库
        mBtnGarage2 = GetElement<QQKPUIButton>("FuncBtns/LeftGroup/BtnGarage2");
        mBtnGarage2.OnBindEventClick(OnButtonClick);
        // WO礼包
        mBtnWOGift = GetElement<QQKPUIButton>("FuncBtns/LeftGroup/Layout/BtnWOGift");
        mBtnWOGift.OnBindEventClick(OnButtonClick);
        // EG礼包
        mBtnEGGift = GetElement<QQKPUIButton>("FuncBtns/LeftGroup/Layout/BtnEGGift");
        mBtnEGGift.OnBindEventClick(OnButtonClick);
        // MM礼包
        mBtnMMGift = GetElement<QQKPUIButton>("FuncBtns/LeftGroup/Layout/BtnMMGift");
        mBtnMMGift.OnBindEventClick(OnButtonClick);
        // 任务
        mBtnTask = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnTask");
        mBtnTask.OnBindEventClick(OnButtonClick);
        // 商店
        mBtnShop = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnShop");
        mBtnShop.OnBindEventClick(OnButtonClick);
        // 签到
        mBtnSign = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnSign");
        mBtnSign.OnBindEventClick(OnButtonClick);
        // 奖励
        mBtnAward = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnAward");
        mBtnAward.OnBindEventClick(OnButtonClick);
        // 奖励提示
        mImgAwardTip = GetElement<UIImage>("FuncBtns/BottomLeft/Layout/BtnAward/Image");
        mTxtAward = GetElement<UIText>("FuncBtns/BottomLeft/Layout/BtnAward/Text");
        // The slot count is cached here, so Update and OnLineAward compare against the length of
        // pOnLineTimeSplit as it was at creation.
        mAwardTimeSplitLength = MonoSingleton<ActivityOnlineCtl>.Instance.pOnLineTimeSplit.Length;
        // 更多
        mBtnMore = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnMore");
        mBtnMore.OnBindEventClick(OnButtonClick);
        // 游戏活动
        mBtnActivity = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnActivity");
        mBtnActivity.OnBindEventClick(OnButtonClick);
        // 节日活动
        mBtnHoliday = GetElement<QQKPUIButton>("FuncBtns/BottomLeft/Layout/BtnHoliday");
        mBtnHoliday.OnBindEventClick(OnButtonClick);
        // 公仔游戏
        mBtnDoll = GetElement<QQKPUIButton>("FuncBtns/TopRight/Layout/BtnDoll");
        mBtnDoll.OnBindEventClick(OnButtonClick);
        mUIDollInfo = GetElement<UIDollInfo>("UIDollInfo");
        // The doll intro stays hidden until LowPriority shows it once for a player who has not
        // finished the doll guide.
        mUIDollInfo.Hide();
        // 设置
        mBtnSetting = GetElement<QQKPUIButton>("FuncBtns/TopRight/Layout/BtnSetting");
        mBtnSetting.OnBindEventClick(OnButtonClick);
        // 投诉
        mBtnComplaint = GetElement<QQKPUIButton>("FuncBtns/TopRight/Layout/BtnComplaint");
        mBtnComplaint.OnBindEventClick(OnButtonClick);
        // 金币钻石信息
        mUICostInfo = GetElement<UICostInfo>("FuncBtns/TopLeft/UICostInfo");
        #endregion

        // 图标动画
        mTransEffect = transform.FindChild("Effect");
        // The light effect is found by its exact child name under Effect, and UniqueEffectCtl
        // toggles it later.
        mObjUniqueLightEft = mTransEffect.FindChild("EUI_MainP_02 1").gameObject;
    }

    /// <summary>
    /// Runs every frame and drives two things: the online-award label and tip, and the held-role
    /// animation while the role button is down.
    /// </summary>
    void Update()
    {
        if (pd != null)
        {
            // When the index has reached the slot count, every award has been claimed, so the tip
            // and the countdown are both hidden.
            if (pd.pOnLineAwardIndex >= mAwardTimeSplitLength)
            {
                mImgAwardTip.Hide();
                mTxtAward.Hide();
            }
            else if (pd.pOnLineAward > 0)
            {
                // pOnLineAward is treated as remaining seconds. For example 125 gives m = 2 and s
                // = 5, shown as "02:05". A value of 0 or less leaves the label unchanged.
                int m = (int)(pd.pOnLineAward / 60);
                int s = (int)(pd.pOnLineAward % 60);
                string strM = m < 10 ? "0" + m : m.ToString();
                string strS = s < 10 ? "0" + s : s.ToString();
                mTxtAward.SetText(strM + ":" + strS);
                mTxtAward.Show();
                mImgAwardTip.Hide();
            }
            // This check runs after the countdown branch, so a claimable award overrides it: the
            // tip shows and the countdown text hides.
            if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsGetOnLineAward)
            {
                mImgAwardTip.Show();
                mTxtAward.Hide();
            }
        }
        // Set on press of the role button and cleared on release or on show, so HitRole runs each
        // frame only while the role is held.
        if (mIsHitRole)
        {
            HitRole();
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Registering here and unregistering in OnHide limits UpdatePlayerInfo callbacks to while
        // the panel is visible.
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
        // pd must be set before CommonPart, since almost every step in it reads or saves player
        // data.
        pd = RCPlayerData.Instance;

        CommonPart();

        if (mUICostInfo != null)
            mUICostInfo.Show();
    }

    /// <summary>
    /// The order matters. Effects are reset and deactivated before UniqueEffect starts toggling the
    /// light. Free-toy tips are cleared for a new day before DisplayGuide can reach FreeToyAD.
    /// DisplayRole sets mRoleManager, which RefreshUI and the handlers need.
    /// </summary>
    void CommonPart()
    {
        ResetEffectTrans();
        UniqueEffect();
        RefreshToyDate();

        DisplayIconCtl();
        DisplayRole();
        DisplayGuide();
        DisplayEndless();

        ResetInfoData();
    }

    /// <summary>
    /// Each optional button is hidden first and shown only when its SystemCaller switch returns the
    /// value checked. The panel therefore reflects the switches on every show, not only the first.
    /// </summary>
    void DisplayIconCtl()
    {
        mObjFuncBtns.SetActive(true);
        // 公仔游戏
        mBtnDoll.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.DollGameCtl() == 1)
        {
            mBtnDoll.Show();
        }
        // WO
        mBtnWOGift.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.OSneeds_Function() == 3)
        {
            mBtnWOGift.Show();
        }
        // EG
        mBtnEGGift.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.EGneeds_Function() == 4)
        {
            mBtnEGGift.Show();
        }
        // MM
        mBtnMMGift.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.Customneeds_Function() == 1)
        {
            mBtnMMGift.Show();
        }
        // 更多
        mBtnMore.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.MoreGame_Function() == 1)
        {
            mBtnMore.Show();
        }
        // 游戏内更多游戏
        mBtnActivity.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.GameAct_Function() == 1)
        {
            mBtnActivity.Show();
        }
        // 节日活动
        if (SingletonNoMono<SystemCaller>.Instance.HolidayCtl() == 0)
        {
            // With HolidayCtl 0 the award and sign buttons show and the holiday button hides. Any
            // other value swaps them.
            mBtnAward.Show();
            mBtnSign.Show();
            mBtnHoliday.Hide();
        }
        else
        {
            mBtnHoliday.Show();
            mBtnAward.Hide();
            mBtnSign.Hide();
        }
        // 投诉
        mBtnComplaint.Hide();
        if (SingletonNoMono<SystemCaller>.Instance.TouShu_Ctl() == 1)
        {
            mBtnComplaint.Show();
        }
    }

    /// <summary>
    /// 展示角色
    /// </summary>
    void DisplayRole()
    {
        // The role manager is fetched again on each show. StartFunc, SwitchRole, SimpleStart and
        // the render methods all read the current role and car through it.
        mRoleManager = SingletonNoMono<RCUILogic>.Instance.GetRoleManager();

        // 游戏后台
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack)
        {
            // After returning from the background, gift 215 is requested through the UI manager
            // before the role is chosen.
            List<int> giftIds = new List<int>();
            giftIds.Add(215);
            QQKPUIManager.Instance.GiftClickList(giftIds, null, 0);

            // 展示随机角色
            if (SingletonNoMono<SystemCaller>.Instance.DropA_Function() == 1)
            {
                int randomRole = pd.GetRandomRoleUnLock();
                // GetRandomRoleUnLock returns 0 when no role is picked. The code then falls
                // through to the default role 1101, the same path taken when not returning from
                // the background.
                if (randomRole != 0)
                {
                    SingletonNoMono<RCUILogic>.Instance.ActiveRoleAndCar(false, randomRole);
                    SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
                    RefreshUI();
                    return;
                }
            }
        }
        // The model name is parsed as an int, so role model names must be numeric strings, as in
        // StartFunc and RefreshUI.
        SingletonNoMono<RCUILogic>.Instance.ActiveRoleAndCar(true, 1101);
        SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        RefreshUI();
    }

    void ResetInfoData()
    {
        mIsHitRole = false;
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        // Stops any DealyHideEffect coroutines still waiting.
        StopAllCoroutines();
        // Cancels the repeating UniqueEffectCtl started in OnShow. Without this, each new show
        // would add one more repeating call.
        CancelInvoke();
        if (mUICostInfo != null)
            mUICostInfo.Hide();
        // The render units are released and nulled, so Render3DRole builds a new one on the next
        // show.
        if (mIdleRole != null)
        {
            mIdleRole.ReleaseSourse();
            mIdleRole = null;
        }
        if (mIdleCar != null)
        {
            mIdleCar.ReleaseSourse();
            mIdleCar = null;
        }
    }
    #endregion

    #region 事件
    /// <summary>
    /// 组件点击事件
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        #region UIBaseEvent
        // 切换角色 +
        if (go == mBtnLeft.gameObject)
        {
            SwitchRole();
        }
        // 切换角色 -
        else if (go == mBtnRight.gameObject)
        {
            SwitchRole(false);
        }
        // 跳转汽车库
        else if (go == mBtnGarage.gameObject || go == mBtnGarage2.gameObject)
        {
            // Each page is created or fetched from the current game state and shown only if one is
            // returned. A null result leaves the click without effect.
            CMCarPanel cmCPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMCarPanel>(null, null);
            if (cmCPanel != null)
            {
                cmCPanel.Show();
            }
        }
        // 跳转任务
        else if (go == mBtnTask.gameObject)
        {
            CMTaskPanel cmTaskPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMTaskPanel>(null, null);
            if (cmTaskPanel != null)
            {
                cmTaskPanel.Show();
            }
        }
        // 跳转商店
        else if (go == mBtnShop.gameObject)
        {
            CMShopPanel cmShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMShopPanel>(null, null);
            if (cmShopPanel != null)
            {
                cmShopPanel.Show();
            }
        }
        // 跳转签到
        else if (go == mBtnSign.gameObject)
        {
            CMSignPanel cmSignPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMSignPanel>(null, null);
            if (cmSignPanel != null)
            {
                cmSignPanel.Show();
            }
        }
        // 公仔游戏
        else if (go == mBtnDoll.gameObject)
        {
            // The doll, more-games and activity buttons hand control to SystemCaller rather than
            // opening a panel here.
            SingletonNoMono<SystemCaller>.Instance.DollGameAct();
        }
        // WO
        else if (go == mBtnWOGift.gameObject)
        {
            WOFunc();
        }
        // EG
        else if (go == mBtnEGGift.gameObject)
        {
            EGFunc();
        }
        // MM
        else if (go == mBtnMMGift.gameObject)
        {
            MMFunc();
        }
        // 跳转设置界面
        else if (go == mBtnSetting.gameObject)
        {
            CMSettingPanel cmSettingPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMSettingPanel>(null, null);
            if (cmSettingPanel != null)
                cmSettingPanel.Show();
        }
        // 奖励
        else if (go == mBtnAward.gameObject)
        {
            OnLineAward();
        }
        // 更多游戏
        else if (go == mBtnMore.gameObject)
        {
            SingletonNoMono<SystemCaller>.Instance.MoreGameStart_Function();
        }
        // 游戏活动
        else if (go == mBtnActivity.gameObject)
        {
            SingletonNoMono<SystemCaller>.Instance.GameActStart_Function();
        }
        // 节日活动
        else if (go == mBtnHoliday.gameObject)
        {
            HolidayPanel holidayPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<HolidayPanel>(null, null);
            if (holidayPanel != null)
                holidayPanel.Show();
        }
        // 投诉
        else if (go == mBtnComplaint.gameObject)
        {
            CMComplaintPanel cmComplaintPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMComplaintPanel>(null, null);
            if (cmComplaintPanel != null)
                cmComplaintPanel.Show();
        }
        #endregion
    }

    /// <summary>
    /// 按钮松开事件
    /// </summary>
    protected override void OnButtonUp(GameObject go)
    {
        // 关卡开始
        if (go == mBtnStart.gameObject)
        {
            // Restores the released background, then runs the start logic.
            mImgStartContent.SetSprit(mListLightStart[0]);
            StartFunc();
        }
        // 松开角色
        else if (go == mBtnHitRole.gameObject)
        {
            mIsHitRole = false;
            if (mIdleRole != null)
            {
                // Releasing the role fires the touch-over trigger on its animator, ending the held
                // animation that HitRole started.
                mIdleRole.pAnimator.SetTrigger("TouchOverTrigger");
            }
        }
    }

    /// <summary>
    /// 按钮按下事件
    /// </summary>
    protected override void OnButtonDown(GameObject go)
    {
        // 关卡开始
        if (go == mBtnStart.gameObject)
        {
            // Only the background sprite changes on press. The start action waits for release.
            mImgStartContent.SetSprit(mListDarkStart[0]);
        }
        // 按下角色
        else if (go == mBtnHitRole.gameObject)
        {
            mIsHitRole = true;
        }
    }

    /// <summary>
    /// 开始按钮执行函数
    /// </summary>
    void StartFunc()
    {
        // A locked role blocks the level panel. If the role's pCostHint is nonzero, its configured
        // gift is offered. Otherwise a confirm tip tells the player to buy the role in the shop.
        int roleModel = int.Parse(mRoleManager.GetCurModelName());
        if (!pd.GetRoleUnlock(roleModel))
        {
            if (ConfigDataT<CMRoleInfoData>.dataMap[roleModel].pCostHint != 0)
            {
                QQKPUIManager.Instance.GiftClick(
                    ConfigDataT<CMRoleInfoData>.dataMap[roleModel].pGiftId, null, 0);
            }
            else
            {
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请前往商店购买该角色");
            }
            return;
        }
        // Only an unlocked role reaches the level panel.
        CMLevelPanel cmLPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMLevelPanel>(null, null);
        if (cmLPanel != null)
        {
            cmLPanel.Show();
        }
    }

    /// <summary>
    /// 快捷进入游戏场景
    /// </summary>
    public void SimpleStart()
    {
        // Audio is stopped and the chosen role and car ids are saved before the panel hides and
        // the game state changes to GSDCar. Hide also releases the render units through OnHide.
        SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
        mObjFuncBtns.SetActive(false);
        pd.pInGameModelName = int.Parse(mRoleManager.GetCurModelName());
        pd.pInGameCarName = mRoleManager.pCarManager.GetCurCarId();
        pd.Save();
        Hide();
        GameStateManager.Instance.ChangeGS<GSDCar>();
    }

    /// <summary>
    /// 左右切换角色
    /// </summary>
    void SwitchRole(bool isLeft = true)
    {
        // Left calls MoveLeft and right calls MoveRight. Both play the new role's switch audio and
        // then redraw through RefreshUI.
        if (isLeft)
        {
            mRoleManager.MoveLeft();
            SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        }
        else
        {
            mRoleManager.MoveRight();
            SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        }
        RefreshUI();
    }
    #endregion

    #region 引导和优先级
    /// <summary>
    /// 引导游戏
    /// </summary>
    void DisplayGuide()
    {
        // A player who has not finished the guide gets only the guide panel on this show, and the
        // sign-in and free-toy chain does not run.
        if (!pd.pIsFinishGuide)
        {
            // 播放引导，然后开始游戏
            CMGuidePanel cmGuidePanel = SingletonNoMono<CMGuideMamager>.Instance.GetGuidePanel();
            cmGuidePanel.Show();
            cmGuidePanel.Main();
        }
        else
        {
            // The continuation ignores its flag and moves on to LowPriority once sign-in is
            // handled.
            MiddlePriority((bool flag) =>
            {
                LowPriority();
            });
        }
    }

    void MiddlePriority(Action<bool> action)
    {
        // A holiday value of 1 skips sign-in and runs the continuation at once. Otherwise the
        // continuation is handed to the sign panel as its hide action. When the player cannot sign
        // it runs at once. When the panel is null, it is never invoked, and LowPriority does not
        // run on this show.
        if (SingletonNoMono<SystemCaller>.Instance.HolidayCtl() == 1)
        {
            if (action != null)
            {
                action(true);
                action = null;
            }
            return;
        }


        // 签到
        if (pd.IsCanSign())
        {
            // When sign-in is possible, the continuation is handed to the sign panel and runs only
            // after that panel hides.
            CMSignPanel cmSignPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMSignPanel>(null, null);
            if (cmSignPanel != null)
            {
                cmSignPanel.SetHideAction(action);
                cmSignPanel.Show();
            }
        }
        else if (action != null)
        {
            action(true);
        }
    }

    void LowPriority()
    {
        Debug.Log("LowPriority");
        // 免费玩具
        if (SingletonNoMono<SystemCaller>.Instance.DollGameCtl() == 1)
        {
            // The flag is set before the doll info is shown, so the intro appears once. FreeToyAD
            // then runs only when that panel hides. When DollGameCtl returns 1 and the intro is
            // already done, no free-toy popup follows.
            if (!pd.pIsFinishDollGuide)
            {
                // pIsFinishDollGuide is set here but not saved in this method.
                pd.pIsFinishDollGuide = true;
                if (mUIDollInfo != null)
                {
                    // FreeToyAD becomes the doll panel's hide action, so the free-toy popup waits
                    // until the intro closes.
                    mUIDollInfo.pHideAction = (bool flag) =>
                    {
                        FreeToyAD();
                    };
                    mUIDollInfo.Show();
                }
            }
        }
        else
        {
            FreeToyAD();
        }
    }

    /// <summary>
    /// Shows at most one free-toy popup per call. On the day stored in pFreeToyDate, the popup is
    /// counted and shows for counts 1 to 5. On any other day it shows once per time slot, keyed by
    /// the slot's start hour.
    /// </summary>
    void FreeToyAD()
    {
        if (SingletonNoMono<SystemCaller>.Instance.HolidayCtl() == 1)
            return;

        if (SingletonNoMono<SystemCaller>.Instance.FreeToyADCtl() == 1)
        {
            // A zero count stamps today as the free-toy date, so the first call of a fresh count
            // always takes the same-day branch.
            if (pd.pFreeToyADCount == 0)
            {
                pd.pFreeToyDate = TimeManager.Instance.pNewDate.ToString();
            }
            if (string.IsNullOrEmpty(pd.pFreeToyDate))
            {
                return;
            }
            // DateTime.Parse throws if the stored text is not a valid date, so pFreeToyDate must
            // hold a value written by DateTime.ToString.
            DateTime curDate = DateTime.Parse(pd.pFreeToyDate);
            DateTime newDate = TimeManager.Instance.pNewDate;
            // The date counts as the same day only when both day of year and year match. The same
            // day of year in a different year goes to the time-slot branch.
            if (curDate.DayOfYear == newDate.DayOfYear && curDate.Year == newDate.Year)
            {
                pd.pFreeToyADCount++;
                pd.Save();
                // The count is saved before the limit check. For example, the 5th call on a day
                // shows item 5, and the 6th call raises the count to 6 and shows nothing.
                if (pd.pFreeToyADCount <= 5)
                {
                    CMFreeToyPanel freeToyPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMFreeToyPanel>(null, null);
                    if (freeToyPanel != null)
                    {
                        freeToyPanel.SetItem(pd.pFreeToyADCount, EToyType.ADType, true);
                        freeToyPanel.Show();
                    }
                }
            }
            else
            {
                // 时间点触发
                CMFreeToyPanel freeToyPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMFreeToyPanel>(null, null);
                // Slots are checked in order: hours 0 to 9, 10 to 12, 13 to 15, 16 to 18 and 19 to
                // 21. Each uses its start hour as the tip key, so a slot's popup appears once
                // until RefreshToyDate clears the tips on a new day.
                if (newDate.Hour >= 0 && newDate.Hour <= 9)
                {
                    if (pd.GetFreeToyTip(9))
                    {
                        return;
                    }
                    pd.SetFreeToyTip(9);
                    pd.Save();
                    // The first slot shows item 6 as an ad-type entry, and the later slots show
                    // items 11 to 15 as award entries.
                    freeToyPanel.SetItem(6, EToyType.ADType, false);
                    freeToyPanel.Show();
                }
                else if (newDate.Hour >= 10 && newDate.Hour < 13)
                {
                    if (pd.GetFreeToyTip(10))
                    {
                        return;
                    }
                    freeToyPanel.SetItem(11, EToyType.AwardType, false);
                    pd.SetFreeToyTip(10);
                    pd.Save();
                    freeToyPanel.Show();
                }
                else if (newDate.Hour >= 13 && newDate.Hour < 16)
                {
                    if (pd.GetFreeToyTip(13))
                    {
                        return;
                    }
                    freeToyPanel.SetItem(12, EToyType.AwardType, false);
                    pd.SetFreeToyTip(13);
                    pd.Save();
                    freeToyPanel.Show();
                }
                else if (newDate.Hour >= 16 && newDate.Hour < 19)
                {
                    if (pd.GetFreeToyTip(16))
                    {
                        return;
                    }
                    freeToyPanel.SetItem(13, EToyType.AwardType, false);
                    pd.SetFreeToyTip(16);
                    pd.Save();
                    freeToyPanel.Show();
                }
                else if (newDate.Hour >= 19 && newDate.Hour < 22)
                {
                    if (pd.GetFreeToyTip(19))
                    {
                        return;
                    }
                    freeToyPanel.SetItem(14, EToyType.AwardType, false);
                    pd.SetFreeToyTip(19);
                    pd.Save();
                    freeToyPanel.Show();
                }
                else if (newDate.Hour >= 20 && newDate.Hour <= 23)
                {
                    // The previous branch already takes hours 19 to 21, so this branch is reached
                    // only at hours 22 and 23.
                    if (pd.GetFreeToyTip(20))
                    {
                        return;
                    }
                    freeToyPanel.SetItem(15, EToyType.AwardType, false);
                    pd.SetFreeToyTip(20);
                    pd.Save();
                    freeToyPanel.Show();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 刷新界面
    /// </summary>
    void RefreshUI()
    {
        // For a locked role, the start button sprite comes from the role config. With pCostHint
        // nonzero, its value names the sprite, so 3 gives path "Image/CM/CMMainPanel/3". Otherwise
        // pCostValue names it.
        int roleModel = int.Parse(mRoleManager.GetCurModelName());
        if (!pd.GetRoleUnlock(roleModel))
        {
            if (ConfigDataT<CMRoleInfoData>.dataMap[roleModel].pCostHint != 0)
            {
                mBtnStart.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRoleInfoData>.dataMap[roleModel].pCostHint)));
            }
            else
            {
                mBtnStart.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRoleInfoData>.dataMap[roleModel].pCostValue)));
            }
        }
        else
        {
            mBtnStart.SetSprit(mListLightStart[1]);
        }

        // Highlights the point whose index equals the manager's pModelId and turns every other
        // point off.
        DisplayPoints(mRoleManager.pModelId);

        // Called from DisplayRole, SwitchRole and UpdatePlayerInfo, so every role change redraws
        // the 3D role and car.
        Render3DRoleAndCar();
    }

    /// <summary>
    /// 渲染3D
    /// </summary>
    public void Render3DRoleAndCar()
    {
        Render3DRole();
        Render3DCar();
    }

    /// <summary>
    /// 3D角色渲染
    /// </summary>
    void Render3DRole()
    {
        if (mIdleRole == null)
        {
            // Created lazily on the main scene's role raw image, and recreated after OnHide has
            // released it.
            mIdleRole = new RenderIdleUnit(SingletonNoMono<RCUILogic>.Instance.GetMainScene().pRawImgRole);
        }
        mIdleRole.ClearIdles(-1.15f);
        // GetCurID indexes the per-role camera size, position and rotation arrays in MainSceneDef,
        // so those arrays need an entry for every role id the manager returns.
        int modelIndex = mRoleManager.GetCurID();
        mIdleRole.pRenderTexObj.pCameraOrthographicSize = SingletonNoMono<MainSceneDef>.Instance.pRoleCamSize[modelIndex];
        Animator anim = mIdleRole.AddIdle(int.Parse(mRoleManager.GetCurModelName()), SingletonNoMono<MainSceneDef>.Instance.pRolePos[modelIndex], "Prefabs/Characters/{0}_UI");
        mIdleRole.pIdleTrans.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pRoleRota[modelIndex];
        // The shadow raw image shows the same render texture as the role.
        SingletonNoMono<RCUILogic>.Instance.GetMainScene().pRawImgShadow.SetTexture(mIdleRole.pRenderTexObj.pRenderTexture);
    }

    /// <summary>
    /// 3D汽车渲染
    /// </summary>
    void Render3DCar()
    {
        UIImage imgCar = SingletonNoMono<RCUILogic>.Instance.GetMainScene().pImgCar;
        // 指定车辆则隐藏
        if (mRoleManager.pCarManager.pCarId == 14101)
        {
            // Car 14101 hides the car image. Every other car id needs a CMCarData entry whose
            // pImgMain names a sprite under PATH.
            imgCar.Hide();
        }
        else
        {
            imgCar.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMCarData>.dataMap[mRoleManager.pCarManager.pCarId].pImgMain)));
            imgCar.Show();
            // Resizes the image to the sprite's native pixel size, since sprites can differ
            // between cars.
            imgCar.image.SetNativeSize();
        }

        // The car effect is set from config for every car, including the one whose image is
        // hidden, so CMCarData must contain that car id too.
        SingletonNoMono<RCUILogic>.Instance.GetMainScene().DisplayCarEffect(ConfigDataT<CMCarData>.dataMap[mRoleManager.pCarManager.pCarId].pCarEffect);
    }

    /// <summary>
    /// WO功能
    /// </summary>
    void WOFunc()
    {
        // The pack can be claimed when the current month or year is later than the stored claim
        // time. For example, a claim in December followed by January of the next year gives a
        // month difference of -11 but a year difference of 1, so it passes. A stored time in the
        // current month is refused.
        DateTime curDate = DateTime.Parse(pd.WOPackTime);
        DateTime newDate = TimeManager.Instance.pNewDate;
        int dateSplitYear = newDate.Year - curDate.Year;
        int dateSplitMonth = newDate.Month - curDate.Month;
        if (dateSplitMonth > 0 || dateSplitYear > 0)
        {
            if (pd.pSpecialPacks17 == 1)
            {
                CMGiftPanel cmGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMGiftPanel>(null, null);
                if (cmGiftPanel != null)
                {
                    // When gift 231 completes, pSpecialPacks17 is set to 4 and the claim and
                    // silent times are stamped with the current date. The stamp makes the month
                    // check refuse a second claim this month.
                    cmGiftPanel.Setdata(231, (bool flag) =>
                    {
                        pd.pSpecialPacks17 = 4;
                        pd.WOPackTime = newDate.ToString();
                        pd.WOSilentTime = newDate.ToString();
                        pd.Save();
                    });
                    cmGiftPanel.Show();
                }
            }
            else
            {
                // Any other pSpecialPacks17 value goes to gift 230 through the UI manager instead
                // of the gift panel.
                QQKPUIManager.Instance.GiftClick(230, null, 0);
            }
        }
        else 
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "这个月已领取过了,下个月再来吧!");
        }
    }

    /// <summary>
    /// EG功能
    /// </summary>
    void EGFunc()
    {
        // Uses the same month and year rule as WOFunc, applied to EGPackTime and gift 250.
        DateTime curDate = DateTime.Parse(pd.EGPackTime);
        DateTime newDate = TimeManager.Instance.pNewDate;
        int dateSplitYear = newDate.Year - curDate.Year;
        int dateSplitMonth = newDate.Month - curDate.Month;
        if (dateSplitMonth > 0 || dateSplitYear > 0)
        {
            QQKPUIManager.Instance.GiftClickSingle(250);
        }
        else
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "这个月已领取过了,下个月再来吧!");
        }
    }

    /// <summary>
    /// MM功能
    /// </summary>
    void MMFunc()
    {
        // Uses the same month and year rule as WOFunc, applied to MMPackTime and gift 240.
        DateTime curDate = DateTime.Parse(pd.MMPackTime);
        DateTime newDate = TimeManager.Instance.pNewDate;
        int dateSplitYear = newDate.Year - curDate.Year;
        int dateSplitMonth = newDate.Month - curDate.Month;
        if (dateSplitMonth > 0 || dateSplitYear > 0)
        {
            QQKPUIManager.Instance.GiftClickSingle(240);
        }
        else
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "这个月已领取过了,下个月再来吧!");
        }
    }

    public void UpdatePlayerInfo(RCPlayerData pd)
    {
        // The pd argument is not read. RefreshUI uses the pd field taken at show time.
        RefreshUI();
    }

    /// <summary>
    /// 刷新每日FreeToy的提示时间
    /// </summary>
    void RefreshToyDate()
    {
        // On a new day or year, the free-toy tips are reset and the clean date and first-ad-award
        // flag are updated and saved. FreeToyAD on this show then finds every time slot unclaimed.
        DateTime curDate = DateTime.Parse(pd.pCleanFreeToyDate);
        DateTime newDate = TimeManager.Instance.pNewDate;
        if (newDate.DayOfYear != curDate.DayOfYear || newDate.Year != curDate.Year)
        {
            pd.InitListFreeToyTip();
            pd.pCleanFreeToyDate = newDate.ToString();
            pd.pIsEachFirstFreeToyADAward = 0;
            pd.Save();
        }
    }

    /// <summary>
    /// 展示无尽模式
    /// </summary>
    void DisplayEndless()
    {
        // Runs the endless-mode reveal once: the flag is set as soon as GetEndlessOpen first
        // reports true, and the "Mode" sound plays.
        if (!pd.pIsEndlessOpen && pd.GetEndlessOpen())
        {
            pd.pIsEndlessOpen = true;
            PlayEffect("");

            SEHAudioManager.Instance.PlayAudio("Mode", false, true, AudioType.Sound);
        }
    }

    /// <summary>
    /// 重置3D组件层级
    /// </summary>
    void ResetEffectTrans()
    {
        // Every renderer under every effect child moves to the "Effect" sorting layer at this
        // panel's canvas sorting order, so the effects draw in step with the panel. Each child is
        // then deactivated until something turns it on.
        int curSort = pCanvas.sortingOrder;
        for (int i = 0, count = mTransEffect.childCount; i < count; i++)
        {
            Renderer[] listR = mTransEffect.GetChild(i).GetComponentsInChildren<Renderer>();
            foreach (var renderer in listR)
            {
                renderer.sortingLayerName = "Effect";
                renderer.sortingOrder = curSort;
            }
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }
    }

    void PlayEffect(string name)
    {
        GameObject go = null;
        switch (name)
        {
            default:
                break;
        }
    }

    /// <summary>
    /// 公共特效执行
    /// </summary>
    void CommonEffect(string name, out GameObject go, bool isActive)
    {
        // FindChild returns null for an unknown name, and reading gameObject from it then throws,
        // so the name must match a child of Effect.
        go = mTransEffect.FindChild(name).gameObject;
        // Deactivating first means an effect that is already active goes through disable and
        // enable again when isActive is true.
        go.SetActive(false);
        if (isActive)
        {
            go.SetActive(true);
        }
    }

    void HideEffect(string name, float hideTime)
    {
        // The coroutine belongs to this panel, so StopAllCoroutines in OnHide cancels any pending
        // hide.
        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
        GameObject go = null;
        switch (name)
        {
        }
    }

    /// <summary>
    /// 常态的特效，左上角光照
    /// 超过第二个界面就不需要展示
    /// </summary>
    void UniqueEffect()
    {
        // Polls every 0.1 seconds after a 0.1 second delay until OnHide cancels it.
        InvokeRepeating("UniqueEffectCtl", 0.1f, 0.1f);
    }

    /// <summary>
    /// Counts the active top-level children of the UI manager's canvas. With 2 or fewer active, for
    /// example this panel and one other, the light is on. A third active child turns it off.
    /// SetActive is called only when the state actually changes.
    /// </summary>
    void UniqueEffectCtl()
    {
        int num = 0;
        int childCount = QQKPUIManager.Instance.pCanvase.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (QQKPUIManager.Instance.pCanvase.transform.GetChild(i).gameObject.activeSelf)
            {
                num++;
            }
        }
        if (num <= 2)
        {
            if (!mObjUniqueLightEft.activeSelf)
            {
                mObjUniqueLightEft.SetActive(true);
            }
        }
        else
        {
            if (mObjUniqueLightEft.activeSelf)
            {
                mObjUniqueLightEft.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An index outside the list, such as -1, turns every point off.
    /// </summary>
    void DisplayPoints(int index)
    {
        for (int i = 0, count = mListPoints.Count; i < count; i++)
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

    public void OnLineAward()
    {
        // An award is granted only while the claim tip is visible, which Update shows when
        // ActivityOnlineCtl reports it is claimable.
        if (mImgAwardTip.pIsShow)
        {
            Debug.Log("下发奖励");
            // 下发奖励
            if (pd.pOnLineAwardIndex < mAwardTimeSplitLength)
            {
                // Grants diamonds in the amount listed for the current slot. The next countdown
                // is taken from the split entry at that same slot, before the index moves on.
                Dictionary<int, int> dict = new Dictionary<int, int>();
                int propId = (int)EGlobalPropID.Diamond;
                int propNum = MonoSingleton<ActivityOnlineCtl>.Instance.pAwardItemNum[pd.pOnLineAwardIndex];
                dict.Add(propId, propNum);
                ShowGetPanel showGetPanel = new ShowGetPanel();
                showGetPanel.Init(dict, string.Empty, "Title", null, null);

                // The diamonds are added to the player data after the reward panel is initialised,
                // and the countdown restarts from the split entry at the same slot.
                pd.AddAll(propId, propNum);
                pd.pOnLineAward = MonoSingleton<ActivityOnlineCtl>.Instance.pOnLineTimeSplit[pd.pOnLineAwardIndex];
            }
            // 变更时段
            pd.pOnLineAwardIndex++;
            // Once the last slot is passed, the index stays at the split length: all claimed.
            if (pd.pOnLineAwardIndex >= mAwardTimeSplitLength)
            {
                // 所有奖励领取完后
                pd.pOnLineAwardIndex = mAwardTimeSplitLength;
            }
            // Hands the updated player data back to RCUILogic after the index has been moved and
            // clamped.
            SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
        }
        else
        {
            // Without a visible tip, the player gets a confirm tip. While slots remain, it says
            // the time is not yet up. Once all are claimed, it says the rewards are done until
            // tomorrow.
            if (pd.pOnLineAwardIndex < mAwardTimeSplitLength)
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "尚未到时，请继续等待");
            else
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "奖励已领取完，请明天继续");
        }
    }

    /// <summary>
    /// 角色点击事件
    /// </summary>
    bool mIsHitRole;
    /// <summary>
    /// Called every frame while the role is held. It starts "Touch start" with an instant crossfade
    /// on base layer 0, but only if that state is not already playing, so the clip is not restarted
    /// every frame.
    /// </summary>
    void HitRole()
    {
        if (mIdleRole == null)
        {
            return;
        }
        if (!mIdleRole.pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Touch start"))
        {
            mIdleRole.pAnimator.CrossFadeInFixedTime("Touch start", 0);
        }
    }
}
