/*
 * Drives the in-race HUD panel: it builds its buttons and child info panels once in OnCreate, then
 * OnShow binds the current player character, clears all per-run counters and schedules timed gift
 * drops. Each frame it steers the character while the left or right button is held, shows speed,
 * detects overtakes and corner points, and times the single tip symbol; FixedUpdate integrates
 * travelled distance. Outside callers drive the race phases in order, with DisplayNum for the
 * countdown, DisplayUI when the start window opens, StartRunEvent when the run starts and
 * DisplayPassGame when it ends. Timed effects are started through PlayEffect and hidden later by
 * coroutines that OnHide cancels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏panel
/// </summary>
public class CMGamePanel : UIBoxBase
{
    /// <summary>
    /// Format string for tip symbol sprites; BehaviourSymbolTip fills the placeholder with the
    /// image name.
    /// </summary>
    private const string PATH = "Image/CM/CMGamePanel/{0}";

    private GameObject mObjContent;
    private GameObject mObjCommonBtn;
    private QQKPUIButton mLeftTouch;
    private QQKPUIButton mRightTouch;
    private QQKPUIButton mBtnLeft;
    private QQKPUIButton mBtnRight;
    private QQKPUIButton mBtnJump;
    /// <summary>
    /// Held-button flags, set in OnButtonDown and cleared by ResetLeftRightDownData, which
    /// OnButtonUp calls; Update reads them every frame.
    /// </summary>
    private bool mIsLeft;
    private bool mIsRight;
    /// <summary>
    /// Seconds each direction button has been held, accumulated in Update and zeroed on release.
    /// </summary>
    private float mLeftDown;
    private float mRightDown;
    private QQKPUIButton mBtnPause;
    private SEHPlayer mCharacter;
    /// <summary>
    /// Travelled distance for the current run, zeroed in ResetInfoData and integrated in
    /// FixedUpdate.
    /// </summary>
    private float mDistance;
    private UIText mTxtSpeed;
    private GameObject mObjSpeed;
    private Transform mTransEffect;
    private EGameType mEGameType;
    private CMUIFruitInfo mCMUIFruitInfo;
    private CMUIRaceInfo mCMUIRaceInfo;
    private CMUIEndlessInfo mCMUIEndlessInfo;
    /// <summary>
    /// Fruit count toward the next FruitMaster tip, reset whenever it reaches the threshold.
    /// </summary>
    private int mFruitGet;
    private float mRoadRecord1;
    private int mCoin;
    private int mTaskCoin;
    private int mTaskDiamond;
    private int mFruit;
    private bool mIsFruitPass;
    private int mTaskCount;
    private QQKPUIButton mBtnSpeed;
    private bool mIsCanClickSpeed;
    private bool mIsNumCount;
    private UIImage mImgSymbol;
    private int mLastRank;
    /// <summary>
    /// Ranking values compared frame to frame in Update; a smaller current value than the last one
    /// counts as an overtake.
    /// </summary>
    private int mCurRank;
    /// <summary>
    /// Timer and flag for the tip symbol: while mIsSymbol is true further tips are ignored, and
    /// Update clears it after mSymbolTotalTime seconds.
    /// </summary>
    private float mSymbolTimer;
    private bool mIsSymbol;
    private bool mIsCornerAudio;
    private QQKPUIButton mBtnSkip;
    private RCPlayerData pd;
    /// <summary>
    /// Per-run daily counters, rebuilt with one zero entry per enum value in ResetInfoData so
    /// PlusDayInfo can index any key.
    /// </summary>
    private Dictionary<EGlobalResetDayInfo, int> mDicDayInfo = new Dictionary<EGlobalResetDayInfo, int>();
    /// <summary>
    /// Countdown number objects, one per child of "Nums" in hierarchy order; DisplayNum shows the
    /// one at index num - 1.
    /// </summary>
    private List<GameObject> mListObjNums = new List<GameObject>();
    private float mSymbolTotalTime = 2f;

    public SEHPlayer pCharacter
    {
        get { return mCharacter; }
    }

    public float pDistance
    {
        get { return mDistance; }
    }

    public GameObject pObjSpeed
    {
        get { return mObjSpeed; }
    }

    public EGameType pEGameType
    {
        get { return mEGameType; }
        set { mEGameType = value; }
    }

    public CMUIFruitInfo pCMUIFruitInfo
    {
        get { return mCMUIFruitInfo; }
    }

    public CMUIRaceInfo pCMUIRaceInfo
    {
        get { return mCMUIRaceInfo; }
    }

    public CMUIEndlessInfo pCMUIEndlessInfo
    {
        get { return mCMUIEndlessInfo; }
    }

    public int pCoin
    {
        get { return mCoin; }
    }

    public int pTaskCoin
    {
        get { return mTaskCoin; }
        set { mTaskCoin = value; }
    }

    public int pTaskDiamond
    {
        get { return mTaskDiamond; }
        set { mTaskDiamond = value; }
    }

    public int pFruit
    {
        get { return mFruit; }
        set { mFruit = value; }
    }

    public bool pIsFruitPass
    {
        get { return mIsFruitPass; }
        set { mIsFruitPass = value; }
    }

    public int pTaskCount
    {
        get { return mTaskCount; }
        set { mTaskCount = value; }
    }

    public Dictionary<EGlobalResetDayInfo, int> pDicDayInfo
    {
        get { return mDicDayInfo; }
    }

    public List<GameObject> pListObjNums
    {
        get { return mListObjNums; }
    }

    public QQKPUIButton pBtnSpeed
    {
        get { return mBtnSpeed; }
    }

    public bool pIsCanClickSpeed
    {
        set { mIsCanClickSpeed = value; }
    }

    public bool pIsNumCount
    {
        get { return mIsNumCount; }
        set { mIsNumCount = value; }
    }

    protected override void OnCreate()
    {
        // One-time lookup of all child widgets by hierarchy path; a missing path throws here,
        // because FindChild returns null before .gameObject is read.
        mObjContent = transform.FindChild("Content").gameObject;

        #region operation

        mObjCommonBtn = transform.FindChild(@"Content/CommonBtn").gameObject;

        mBtnLeft = GetElement<QQKPUIButton>(@"Content/CommonBtn/BtnLeft");
        mBtnLeft.NeedAnimate = false;
        // Left and right use down/up events rather than clicks so Update can steer for as long as
        // the button is held.
        mBtnLeft.OnBindEventDown(OnButtonDown);
        mBtnLeft.OnBindEventUp(OnButtonUp);

        mBtnRight = GetElement<QQKPUIButton>(@"Content/CommonBtn/BtnRight");
        mBtnRight.NeedAnimate = false;
        mBtnRight.OnBindEventDown(OnButtonDown);
        mBtnRight.OnBindEventUp(OnButtonUp);

        mBtnPause = GetElement<QQKPUIButton>(@"Content/CommonBtn/BtnPause");
        mBtnPause.OnBindEventClick(OnButtonClick);

        mBtnJump = GetElement<QQKPUIButton>(@"Content/CommonBtn/BtnJump");
        mBtnJump.OnBindEventClick(OnButtonClick);

        #endregion

        #region speed

        mTxtSpeed = GetElement<UIText>(@"Content/SpeedContent/Text");
        mObjSpeed = transform.FindChild(@"Content/SpeedContent").gameObject;

        #endregion

        mTransEffect = transform.FindChild(@"Effect");

        // Stays None until an outside caller sets pEGameType; StartRunEvent and DisplayUI branch
        // on it.
        mEGameType = EGameType.None;

        mCMUIFruitInfo = GetElement<CMUIFruitInfo>("CMUIFruitInfo");
        // Each mode info panel gets a back reference to this panel.
        mCMUIFruitInfo.SetGamePanel(this);

        mCMUIRaceInfo = GetElement<CMUIRaceInfo>("CMUIRaceInfo");
        mCMUIRaceInfo.SetGamePanel(this);

        mCMUIEndlessInfo = GetElement<CMUIEndlessInfo>("CMUIEndlessInfo");
        mCMUIEndlessInfo.SetGamePanel(this);

        Transform transNums = transform.FindChild(@"Nums");
        for (int i = 0, length = transNums.childCount; i < length; i++)
        {
            mListObjNums.Add(transNums.GetChild(i).gameObject);
        }

        mImgSymbol = GetElement<UIImage>(@"Effect/EUI_GameP_13/Symbol");

        mBtnSkip = GetElement<QQKPUIButton>(@"BtnSkip");
        mBtnSkip.OnBindEventClick(OnButtonClick);

        mBtnSpeed = GetElement<QQKPUIButton>(@"BtnSpeed");
        mBtnSpeed.OnBindEventClick(OnButtonClick);
    }

    private void FixedUpdate()
    {
        if (mCharacter == null) return;

        // Distance is speed times fixed step, e.g. 20 units/s over a 0.02 s step adds 0.4.
        mDistance += mCharacter.pController.velocity.magnitude * TimeManager.fixedDeltaTime;
    }

    private void Update()
    {
        // Does nothing until OnShow has bound a character.
        if (mCharacter == null) return;

        // Left takes precedence: if both buttons are held, only left steering runs this frame.
        if (mIsLeft)
        {
            mLeftDown += TimeManager.deltaTime;
            if (mLeftDown > 0.5f)
            {
                mCharacter.CallLMove(1);
            }
            else
            {
                mCharacter.CallLMove(1);
            }
        }
        else if (mIsRight)
        {
            mRightDown += TimeManager.deltaTime;
            if (mRightDown > 0.3f)
            {
                mCharacter.CallRMove(1);
            }
            else
            {
                mCharacter.CallRMove(1);
            }
        }

        // Converts the velocity magnitude by the m/s to km/h factor 3.6 and truncates, e.g. 12.5
        // becomes 45.
        float speed = mCharacter.pController.velocity.magnitude * 3.6f;
        mTxtSpeed.SetText((int)speed);

        mCurRank = mCharacter.pCurRanking;
        // An overtake tip fires only when the ranking value drops; an equal or larger value just
        // updates the stored rank.
        if (mCurRank < mLastRank)
        {
            mLastRank = mCurRank;
            BehaviourSymbolTip(SymbolType.OverTake);
        }
        else
        {
            mLastRank = mCurRank;
        }

        if (mCharacter.pIsRoadPoint)
        {
            // mIsCornerAudio makes the corner sound play once per stay on a road point and rearm
            // only after the character leaves it.
            if (!mIsCornerAudio)
            {
                mIsCornerAudio = true;
                SEHAudioManager.Instance.PlayAudio("Game_Corner", false, true, AudioType.Sound);
            }
        }
        else
        {
            mIsCornerAudio = false;
        }

        if (mIsSymbol)
        {
            mSymbolTimer += TimeManager.deltaTime;
            // The symbol window closes after mSymbolTotalTime (2 s) so the next tip can be shown.
            if (mSymbolTimer >= mSymbolTotalTime)
            {
                mSymbolTimer = 0;
                mIsSymbol = false;
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;

        // The character must be bound before ResetInfoData, which reads its current ranking.
        mCharacter = SEHCharacterManager.Instance.pPlayer;

        SingletonNoMono<MainSceneDef>.Instance.PlayIdleRoleAudio(pd.pInGameModelName, 15f);

        ResetInfoData();

        GiftDrop();
    }

    private void GiftDrop()
    {
        // Gifts drop only after the guide is finished.
        if (!pd.pIsFinishGuide) return;

        StartCoroutine(DealyDropGift());
    }

    private IEnumerator DealyDropGift()
    {
        yield return new WaitForSeconds(20);

        // At level id 3 the first gift comes 60 s after this 20 s wait, i.e. 80 s after show, and
        // repeats every 60 s; other levels get a single gift at 20 s.
        if (pd.pCurUniqueLevelID == 3)
        {
            //无尽，半固定的起来
            Invoke("EndlessGift", 60);
        }
        else
        {
            CommonGift();
        }
    }

    /// <summary>
    /// Builds a one-entry list holding item 215 and hands it to the UI manager's gift routine with
    /// a count of 1.
    /// </summary>
    private void CommonGift()
    {
        List<int> listItem = new List<int>();
        listItem.Add(215);
        QQKPUIManager.Instance.GiftClickList(listItem, null, 1);
    }

    private void EndlessGift()
    {
        CommonGift();
        // Reschedules itself, so gifts repeat until OnHide calls CancelInvoke.
        Invoke("EndlessGift", 60);
    }

    private void ResetInfoData()
    {
        // Content stays hidden until StartRunEvent turns it on.
        mObjContent.SetActive(false);

        mFruitGet = 0;

        // The speed button is disabled and hidden until an outside caller enables it through
        // pIsCanClickSpeed.
        mIsCanClickSpeed = false;
        mBtnSpeed.Hide();
        mIsNumCount = false;

        mDistance = 0;
        mTxtSpeed.SetText("0");
        mObjSpeed.SetActive(true);

        // Turns off every effect child, including any left visible by a previous run.
        for (int i = 0, length = mTransEffect.childCount; i < length; i++)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }
        if (mCMUIFruitInfo != null) mCMUIFruitInfo.Hide();
        if (mCMUIRaceInfo != null) mCMUIRaceInfo.Hide();
        if (mCMUIEndlessInfo != null) mCMUIEndlessInfo.Hide();

        mCoin = 0;
        mTaskCoin = 0;
        mTaskDiamond = 0;
        mFruit = 0;
        mIsFruitPass = false;
        mTaskCount = 0;

        mDicDayInfo.Clear();

        var items = System.Enum.GetValues(typeof(EGlobalResetDayInfo));
        // Adds one zero entry per enum value; Clear above prevents duplicate-key errors on a
        // second show.
        foreach (EGlobalResetDayInfo item in items)
        {
            mDicDayInfo.Add(item, 0);
        }

        for (int i = 0, length = mListObjNums.Count; i < length; i++)
        {
            mListObjNums[i].SetActive(false);
        }

        DisplayLRBtn(pd.pIsFinishGuide);
        ResetLeftRightDownData();

        // Seeds the last rank from the character so the first Update frame does not report a false
        // overtake.
        mLastRank = mCharacter.pCurRanking;

        mSymbolTimer = 0;
        mIsSymbol = false;

        DisplayBtnSkip(false);
    }

    /// <summary>
    /// 左右虚拟按键显示
    /// </summary>
    /// <param name="isActive"></param>
    public void DisplayLRBtn(bool isActive)
    {
        if (isActive)
        {
            mBtnLeft.Show();
            mBtnRight.Show();
            mBtnJump.Show();
        }
        else
        {
            mBtnLeft.Hide();
            mBtnRight.Hide();
            mBtnJump.Hide();
        }
    }

    /// <summary>
    /// 重置左右箭头按下相关数据
    /// </summary>
    private void ResetLeftRightDownData(int type = 0)
    {
        // Type 0 resets both directions, 1 only left, 2 only right; any other value changes
        // nothing.
        switch (type)
        {
            case 0:
                {
                    mIsLeft = false;
                    mIsRight = false;

                    mLeftDown = 0;
                    mRightDown = 0;
                    break;
                }
            case 1:
                {
                    mIsLeft = false;
                    mLeftDown = 0;
                    break;
                }
            case 2:
                {
                    mIsRight = false;
                    mRightDown = 0;
                    break;
                }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Stops the gift coroutine, pending effect hides and the repeating EndlessGift invoke so
        // nothing carries into the next show.
        StopAllCoroutines();
        CancelInvoke();

        SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();

        EGameTypeHide();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnPause.gameObject)
        {
            // Opens the pause page through the current game state; nothing happens if it cannot be
            // created.
            CMPausePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMPausePanel>();
            if (panel != null)
            {
                panel.Show();
            }
        }
        else if (go == mBtnSpeed.gameObject)
        {
            // Clicks are ignored unless pIsCanClickSpeed has enabled the button for this start
            // window.
            if (mIsCanClickSpeed)
            {
                GreatStart();
            }
        }
        else if (go == mBtnJump.gameObject)
        {
            mCharacter.CallJump();
        }
        else if (go == mBtnSkip.gameObject)
        {
            // Skipping moves the start sequence straight to the Count3 status and removes the skip
            // button.
            SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.Count3);
            mBtnSkip.Hide();
        }
    }

    private void GreatStart()
    {
        // Reached from the speed button and from StartRunEvent's activity flag; it applies the
        // start boost, counts a daily great start and shows the perfect-start tip.
        mCharacter.SetCanBeginSpeedUp(1);
        mBtnSpeed.Hide();

        PlusDayInfo(EGlobalResetDayInfo.DayCollectGreatStart);
        BehaviourSymbolTip(SymbolType.PerfactStart);

        SingletonNoMono<MainSceneDef>.Instance.CommonAudio(pd.pInGameModelName);
    }

    protected override void OnButtonDown(GameObject go)
    {
        if (go == mBtnLeft.gameObject)
        {
            mIsLeft = true;
        }
        else if (go == mBtnRight.gameObject)
        {
            mIsRight = true;
        }
    }

    /// <summary>
    /// Places the chosen direction button at the pointer position converted to UI space, shows it,
    /// then hides it after 0.2 s.
    /// </summary>
    private IEnumerator DealyHideLRBtn(bool isLeft = true)
    {
        QQKPUIButton btn = isLeft ? mBtnLeft : mBtnRight;
        Vector3 mousePos = Input.mousePosition;
        Vector2 adjustPos = SingletonNoMono<RCUILogic>.Instance.GetUIAdjustPos(mousePos, Vector2.zero, null);
        btn.transform.localPosition = adjustPos;
        btn.Show();

        yield return new WaitForSeconds(0.2f);

        btn.Hide();
    }

    protected override void OnButtonUp(GameObject go)
    {
        if (go == mBtnLeft.gameObject)
        {
            ResetLeftRightDownData(1);
        }
        else if (go == mBtnRight.gameObject)
        {
            ResetLeftRightDownData(2);
        }
    }

    /// <summary>
    /// 播放特效（之所以单独特殊播放，是因为特效的播放时间都不同，方便设置隐藏，统一处理都调用一个方法）
    /// </summary>
    /// <param name="name"></param>
    public void PlayEffect(string name)
    {
        GameObject go = null;

        // Each effect is restarted; those listed first stay visible until hidden elsewhere, the
        // rest are hidden after their own delay, and unknown names do nothing.
        switch (name)
        {
            case "EUI_001_01":
            case "EUI_GameP_11":
            case "EUI_GameP_14":
            case "EUI_GameP_21":
                CommonEffect(name, out go);
                break;
            case "EUI_GameP_13":
                CommonEffect(name, out go);
                HideEffect(name, 2f);
                break;
            case "EUI_GameP_16":
                CommonEffect(name, out go);
                HideEffect(name, 1.4f);
                break;
            case "EUI_GameP_17":
                CommonEffect(name, out go);
                HideEffect(name, 1.2f);
                break;
            case "EUI_GameP_18":
                CommonEffect(name, out go);
                HideEffect(name, 0.5f);
                break;
            case "EUI_GameP_15":
                CommonEffect(name, out go);
                //无尽任务完成
                if (mCMUIEndlessInfo != null) mCMUIEndlessInfo.DisplayUITaskDone(true);
                HideEffect(name, 2f);
                break;
            case "EUI_GameP_19":
                CommonEffect(name, out go);
                HideEffect(name, 1.1f);
                break;
        }
    }

    private void CommonEffect(string name, out GameObject go, bool isActive = true)
    {
        // Toggling off first restarts an effect that is already active; with isActive false the
        // effect is left hidden. An unknown name throws because FindChild returns null.
        go = mTransEffect.FindChild(name).gameObject;
        go.SetActive(false);
        if (isActive)
        {
            go.SetActive(true);
        }
    }

    public void HideEffect(string name, float hideTime = 0f)
    {
        // Skipped while the panel is not shown, so no hide coroutine is started then.
        if (!pIsShow) return;

        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        // With the default hideTime of 0 the hide still waits on a zero-second WaitForSeconds
        // before running.
        yield return new WaitForSeconds(hideTime);

        GameObject go = null;

        switch (name)
        {
            case "EUI_001_01":
            case "EUI_GameP_11":
            case "EUI_GameP_13":
            case "EUI_GameP_16":
            case "EUI_GameP_17":
            case "EUI_GameP_18":
            case "EUI_GameP_19":
            case "EUI_GameP_14":
            case "EUI_GameP_21":
                CommonEffect(name, out go, false);
                break;
            case "EUI_GameP_15":
                CommonEffect(name, out go, false);
                if (mCMUIEndlessInfo != null) mCMUIEndlessInfo.DisplayUITaskDone(false);
                break;
        }
    }

    /// <summary>
    /// 水果大师(收集指定数量的水果)
    /// </summary>
    /// <param name="num"></param>
    public void FruitMaster(int num)
    {
        mFruitGet += num;
        // Reaching 30 fires the tip and resets to zero, dropping any excess: gains of 12, 12 and
        // 10 make 34, which fires and leaves 0.
        if (mFruitGet >= 30)
        {
            mFruitGet = 0;
            BehaviourSymbolTip(SymbolType.FruitMaster);
        }
    }

    public void PickCoinNum(int num = 1)
    {
        // The absolute value is added, so a call with -5 still adds 5.
        mCoin += Mathf.Abs(num);
    }

    public void PlusDayInfo(EGlobalResetDayInfo item, int num = 1)
    {
        // Relies on ResetInfoData having added every key; before the first show the dictionary is
        // empty and the indexer throws KeyNotFoundException.
        mDicDayInfo[item] += num;
    }

    public void DisplayNum(int num)
    {
        // Shows only the object at index num - 1, e.g. 3 shows the third; 0 or any value above the
        // count hides all.
        for (int i = 0, length = mListObjNums.Count; i < length; i++)
        {
            if (i + 1 == num)
            {
                mListObjNums[i].SetActive(true);
            }
            else
            {
                mListObjNums[i].SetActive(false);
            }
        }
    }

    public void DisplayBtnPause(bool isActive)
    {
        if (isActive)
        {
            // Even when asked to show, pause appears only after the guide is finished.
            if (RCPlayerData.Instance.pIsFinishGuide)
            {
                mBtnPause.Show();
            }
            else
            {
                mBtnPause.Hide();
            }
        }
        else
        {
            mBtnPause.Hide();
        }
    }

    public void StartRunEvent()
    {
        // Shows the info panel for the current mode; None shows none.
        switch (mEGameType)
        {
            case EGameType.Fruit:
                {
                    if (mCMUIFruitInfo != null) mCMUIFruitInfo.Show();
                    break;
                }
            case EGameType.Race:
                {
                    if (mCMUIRaceInfo != null) mCMUIRaceInfo.Show();
                    break;
                }
            case EGameType.Endless:
                {
                    if (mCMUIEndlessInfo != null) mCMUIEndlessInfo.Show();
                    break;
                }
        }

        // Hides all countdown numbers and closes the speed-button window as the run begins.
        DisplayNum(0);
        mBtnSpeed.Hide();
        mIsNumCount = false;

        DisplayBtnPause(true);
        mObjContent.SetActive(true);

        // Each one-shot activity flag is consumed here: its effect is applied once and the flag
        // set false.
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pTempShield)
        {
            mCharacter.pCharacterSkill.OpenShieldPropSkill();
            MonoSingleton<ActivityOnlineCtl>.Instance.pTempShield = false;
        }
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pTempUpMaxSpeed)
        {
            GreatStart();
            MonoSingleton<ActivityOnlineCtl>.Instance.pTempUpMaxSpeed = false;
        }
    }

    public void BehaviourSymbolTip(string imgName)
    {
        // While a symbol is showing, new tips are dropped rather than queued.
        if (mIsSymbol) return;

        mSymbolTimer = 0;
        mIsSymbol = true;

        mImgSymbol.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, imgName)));

        // This effect hides itself after 2 s, the same span as mSymbolTotalTime.
        PlayEffect("EUI_GameP_13");
    }

    public void DisplayUI()
    {
        // Only Fruit and Race open the speed-button window, with its effect after 0.2 s; every
        // mode still sets the action start.
        switch (mEGameType)
        {
            case EGameType.Fruit:
            case EGameType.Race:
                {
                    mBtnSpeed.Show();
                    StartCoroutine(DealyDisplayEft());
                    break;
                }
        }

        SceneSectionManager.Instance.SetActionStart(true);
    }

    private IEnumerator DealyDisplayEft()
    {
        yield return new WaitForSeconds(0.2f);

        PlayEffect("EUI_GameP_19");
    }

    public void DisplayBtnSkip(bool isActive)
    {
        if (isActive)
        {
            mBtnSkip.Show();
        }
        else
        {
            mBtnSkip.Hide();
        }
    }

    public void DisplayPassGame()
    {
        mObjContent.SetActive(false);
        // Hides the effect after a zero-second wait while the pass effect plays, then hides all
        // mode info panels.
        HideEffect("EUI_GameP_14");

        PlayEffect("EUI_GameP_11");

        EGameTypeHide();
    }

    private void EGameTypeHide()
    {
        if (mCMUIFruitInfo != null) mCMUIFruitInfo.Hide();
        if (mCMUIRaceInfo != null) mCMUIRaceInfo.Hide();
        if (mCMUIEndlessInfo != null) mCMUIEndlessInfo.Hide();
    }
}
