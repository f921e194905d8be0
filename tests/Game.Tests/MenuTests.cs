using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs R3 to R9: the racing game's menus, from its start (scene Main).</summary>
public class MenuTests : SceneTest
{
    const string MenuStart = "CMMainPanel/FuncBtns/RightGroup/StartContent/BtnStart";
    const string Items = "CMGameBuyPanel/Content/ScrollView/Viewport/Content/";

    static RCPlayerData Pd { get { return RCPlayerData.Instance; } }
    static T Page<T>() where T : UIBoxBase { return QQKPUIManager.Instance.GetUIPage<T>(); }
    static bool Shown<T>() where T : UIBoxBase { return Page<T>() != null && Page<T>().pIsShow; }
    static string Text(string path) { return ScenePlayer.FindActive(path).GetComponent<Text>().text; }
    static string Tip() { return Text("TipPanel/Content/Text"); }
    static void NoErrors() { Assert.True(ScenePlayer.Errors.Count == 0, string.Join("\n", ScenePlayer.Errors)); }

    public MenuTests() { Forget(); }

    /// <summary>
    /// A new process: the earlier run's objects gone (saving as they go), then the save and the UI hub
    /// as a new process has them: the save's folder found anew, nothing loaded until the start, no views
    /// of the earlier run listening.
    /// </summary>
    static void Forget()
    {
        const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
        ScenePlayer.Start("None");
        typeof(LocalDataBase<RCPlayerData>).GetMethod("Init", Static).Invoke(null, null);
        typeof(RCPlayerData).GetField("mInstance", Static).SetValue(null, null);
        typeof(SingletonNoMono<RCUILogic>).GetField("mInstance", Static).SetValue(null, null);
    }
    void Restart() { Forget(); Start("Main"); }

    /// <summary>A player past the guide: the save is written and the game started again on it.</summary>
    void StartPastGuide()
    {
        Start("Main");
        Pd.pIsFinishGuide = true;
        Pd.Save();
        Restart();
        // Today's sign-in pops up first; closing it goes on with the popup chain.
        Assert.True(Shown<CMSignPanel>());
        Do("click CMSignPanel/Content/CloseContent/BtnClose");
    }

    /// <summary>R3: carousel, start button by lock (tip or gift prompt, else level select), touch the role.</summary>
    [Fact]
    public void MainMenuCarouselStartButtonAndTouch()
    {
        Start("Main");
        Assert.True(Shown<CMGuidePanel>());
        Do("click BtnRight");
        Assert.Contains("BtnStart (0.0, 0.0) sprite=12", Do("screen StartContent"));
        Do("click " + MenuStart);
        Assert.Equal("请前往商店购买该角色", Tip());
        Do("click BtnSure");
        Do("click BtnRight");
        Do("click BtnRight");
        Do("log");
        Do("click " + MenuStart);
        Assert.Contains("GiftClick 203: billing is not available, not bought", Do("log"));
        Assert.False(Pd.GetRoleUnlock(4101));
        Assert.False(Shown<CMLevelPanel>());
        // Left wraps 4101 → 3101 → 2101 → 1101, which is unlocked: level select.
        for (int i = 0; i < 3; i++) Do("click BtnLeft");
        Assert.Contains("BtnStart (0.0, 0.0) sprite=ks_04", Do("screen StartContent"));
        Do("click " + MenuStart);
        Assert.True(Shown<CMLevelPanel>());
        Do("click CMLevelPanel/BtnClose");

        Do("press BtnHitRole");
        Do("wait 0.2");
        Assert.Contains("1101 ", Do("screen RenderIdleUnit/Idles"));
        Assert.Contains("state=Touch start", Do("screen RenderIdleUnit/Idles"));
        Do("release BtnHitRole");
        NoErrors();
    }

    /// <summary>R3: the currency bar and the online-time reward: claim, countdown, early claim refused, all claimed.</summary>
    [Fact]
    public void MainMenuCurrencyBarAndOnlineReward()
    {
        Start("Main");
        Assert.Equal("1000", Text("TxtCoin"));
        Assert.Equal("30", Text("TxtPhy"));
        // A new player's first reward is there at once: 2 diamonds, then 5 minutes to the next.
        Assert.Contains("Image", Do("screen BtnAward"));
        Do("click BtnAward");
        Do("wait 1");
        Assert.Equal("2", Text("TxtDiamond"));
        Assert.Equal("04:59", Text("BtnAward/Text"));
        Do("click BtnAward");
        Assert.Equal("尚未到时，请继续等待", Tip());
        Assert.Equal(2, Pd.GetPropNum((int)EGlobalPropID.Diamond));
        // The rest, each when its time is up (the clock is run on): 4, 6 and 8 diamonds, then no more.
        for (int i = 0; i < 3; i++)
        {
            Pd.pOnLineAward = 0.05f;
            Do("wait 0.2");
            Do("click BtnAward");
        }
        Assert.Equal(20, Pd.GetPropNum((int)EGlobalPropID.Diamond));
        Assert.Equal(4, Pd.pOnLineAwardIndex);
        Do("wait 0.2");
        Assert.DoesNotContain("Image", Do("screen BtnAward"));
        Do("click BtnAward");
        Assert.Equal("奖励已领取完，请明天继续", Tip());
        Assert.Equal(20, Pd.GetPropNum((int)EGlobalPropID.Diamond));
        // The plus buttons open the shop on the stamina page.
        Do("click BtnPlus3");
        Assert.True(Shown<CMShopPanel>());
        Assert.Equal(3, Page<CMShopPanel>().pPageIndex);
    }

    /// <summary>R3: the popup chain (sign-in, then the rest) and the daily stamina top-up, over a restart;
    /// the sign-in also on a day-first (en-GB) device.</summary>
    [Fact]
    public void MainMenuPopupChainAndDailyStamina()
    {
        StartPastGuide();
        Assert.Contains("Log: LowPriority", Do("log"));
        Assert.False(Shown<CMGuidePanel>());
        // On a device whose dates are written day first (en-GB), a new player is offered the sign-in
        // after the guide race too.
        Assert.Contains("CMSignPanel (", RunHostIn("en_GB.UTF-8", "Main", "click CMGuidePanel/Main/BtnStart", "wait 1",
            "click CMGameBuyPanel/Content/BtnStart", "click BtnSkip", "wait 45", "click CMUIRaceVic/UI/Content/BtnClose", "wait 2",
            "screen CMSignPanel"));
        // Signed today: the next start shows no sign-in but goes on with the chain; the day after tops
        // stamina up to 30 once.
        Do("click BtnSign");
        Do("click CMSignPanel/Content/BtnSign");
        Assert.Equal(1, Pd.pSignCount);
        Pd.AddAll((int)EGlobalPropID.Physical, -25);
        Pd.pPhyRecoverDate = System.DateTime.Now.AddDays(-1).ToString();
        Pd.Save();
        Restart();
        Assert.False(Shown<CMSignPanel>());
        Assert.Contains("Log: LowPriority", Do("log"));
        Assert.Equal("30", Text("TxtPhy"));
        Pd.AddAll((int)EGlobalPropID.Physical, -5);
        Pd.Save();
        Restart();
        Assert.Equal("25", Text("TxtPhy"));
    }

    /// <summary>R4: browse, upgrade the four stats with coins, buy (refused while short) and select a car; saved.</summary>
    [Fact]
    public void GarageUpgradesBuysAndSelectsCars()
    {
        Start("Main");
        Do("click BtnGarage");
        Assert.True(Shown<CMCarPanel>());
        for (int i = 0; i < 4; i++)
        {
            Do("click CMCarPanel/CMUICarInfo/BG/CarInfo/item" + i + "/BtnUp");
            Do("wait 0.6");
        }
        Assert.Equal("2/15", Text("CarInfo/item3/TxtLvl"));
        Assert.Equal("200", Text("CarInfo/item0/BtnUp/TxtCost"));
        Assert.Equal(600, Pd.GetPropNum((int)EGlobalPropID.Coin));
        // Each level has its cost: the second upgrade takes 200 and shows 300; short of that, refused.
        Do("click CMCarPanel/CMUICarInfo/BG/CarInfo/item0/BtnUp");
        Do("wait 0.6");
        Assert.Equal("3/15", Text("CarInfo/item0/TxtLvl"));
        Assert.Equal("300", Text("CarInfo/item0/BtnUp/TxtCost"));
        Pd.AddAll((int)EGlobalPropID.Coin, -300);
        Do("click CMCarPanel/CMUICarInfo/BG/CarInfo/item0/BtnUp");
        Assert.Equal("金币不足，请前往商店购买", Tip());
        Assert.Equal("3/15", Text("CarInfo/item0/TxtLvl"));
        Assert.Equal(100, Pd.GetPropNum((int)EGlobalPropID.Coin));

        // Car 17101 costs 2000 coins: refused at 100.
        Do("click CMCarPanel/Content/BtnRight");
        Assert.Contains("sprite=car_17101", Do("screen TitleContent"));
        Do("click CMCarPanel/CMUICarInfo/BtnBuy");
        Assert.Equal("金币不足，请前往商店购买", Tip());
        Assert.False(Pd.GetUnLockCar(17101));
        Assert.Equal(100, Pd.GetPropNum((int)EGlobalPropID.Coin));

        Pd.AddAll((int)EGlobalPropID.Coin, 1900);
        Do("click CMCarPanel/CMUICarInfo/BtnBuy");
        Assert.True(Pd.GetUnLockCar(17101));
        Assert.Equal(0, Pd.GetPropNum((int)EGlobalPropID.Coin));
        Assert.Equal(17101, Pd.pInGameCarName);
        Assert.Contains("sprite=car_17101_m", Do("screen CMMainScene/BG/RawImgs/Car"));
        Do("click CMCarPanel/BtnClose");

        // Saved: a new start has the car and the levels.
        Restart();
        Assert.Equal(17101, Pd.pInGameCarName);
        Assert.Equal(2, Pd.GetCMCarBase(16101).pCurDefLvl);
        Assert.Contains("sprite=car_17101_m", Do("screen CMMainScene/BG/RawImgs/Car"));
        NoErrors();
    }

    /// <summary>R5: mode and difficulty, stamina taken, the boost shop, the race started; refused without stamina.</summary>
    [Fact]
    public void LevelSelectTakesStaminaAndStartsTheRace()
    {
        StartPastGuide();
        Do("click " + MenuStart);
        Assert.True(Shown<CMLevelPanel>());
        Do("click CMLevelPanel/LevelInfo/ScrollView/Viewport/Content/Item1/BtnTip");
        Assert.Equal("赢得冠军争夺赛前三名一次解锁水果争夺赛", Tip());
        Do("click BtnStartNormal");
        Assert.Equal(29, Pd.GetPropNum((int)EGlobalPropID.Physical));
        Do("wait 1");
        Assert.Equal("GameScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.IsType<GSDCar>(GameStateManager.Instance.pCurrentGS);
        Assert.False(Shown<CMLevelPanel>() || Shown<CMMainPanel>());
        Assert.True(Shown<CMGameBuyPanel>());
        Assert.Equal(1, Pd.pCurUniqueLevelID);
        Assert.Equal(0, ActivityOnlineCtl.Instance.pLevelDiffculty);

        StartPastGuide();
        Pd.AddAll((int)EGlobalPropID.Physical, -Pd.GetPropNum((int)EGlobalPropID.Physical));
        Do("click " + MenuStart);
        Do("click BtnStartNormal");
        Assert.Equal("体力不足，请前往商店购买", Tip());
        Do("wait 1");
        Assert.True(Shown<CMLevelPanel>());
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        NoErrors();
    }

    /// <summary>R5: a win's exp (kept by the results) plays on the next level select: rank up, a harder difficulty opened.</summary>
    [Fact]
    public void LevelSelectPlaysTheRankUpOfAWin()
    {
        StartPastGuide();
        Pd.SetUniqueLevelExpByExp(1, 100);
        ActivityOnlineCtl.Instance.pLevelDiffculty = 0;
        Pd.SetDiffcultyDegree(1, 0);
        Pd.Save();
        Restart();
        Do("click CMSignPanel/Content/CloseContent/BtnClose");
        Do("click " + MenuStart);
        Assert.Equal(2, Pd.GetUniqueLevelRank(1));
        Assert.Equal(125, Pd.GetUniqueLevelExp(1));
        Assert.Equal(string.Empty, Pd.pRecordUniqueDegree);
        Assert.Contains("ImgUpFill", Do("screen LevelInfo/ScrollView/Viewport/Content/Item0"));
        // The bar fills, then the next difficulty's reveal (CMSelectItem's tween) opens it and picks it.
        Assert.Contains("Mask", Do("screen CMUISelectInfo/ScrollView/Viewport/Content/Child1"));
        Do("wait 3.5");
        string opened = Do("screen CMUISelectInfo/ScrollView/Viewport/Content/Child1");
        Assert.Contains("ImgTip", opened);
        Assert.DoesNotContain("Mask", opened);
        Assert.Contains("TxtLvl (0.0, 0.0) \"2\"", Do("screen LevelInfo/ScrollView/Viewport/Content/Item0"));
        Do("click BtnStartNormal");
        Assert.Equal(1, ActivityOnlineCtl.Instance.pLevelDiffculty);
        NoErrors();
    }

    /// <summary>R5: the leaderboard of mode 3 and the rank profile editor; a sensitive name is refused.</summary>
    [Fact]
    public void LeaderboardAndRankEditorCheckTheName()
    {
        StartPastGuide();
        Pd.SetUniqueLevelUnLock(3);
        Do("click " + MenuStart);
        Do("click CMLevelPanel/LevelInfo/ScrollView/Viewport/Content/Item2/Content/ObjUnLock/BtnSelect");
        Assert.Contains("item0", Do("screen CMUIRank/Rank/Board/ScrollView"));
        // The first visit opens the editor, which can only be left by confirming.
        Assert.True(Shown<CMRankEditorPanel>());
        Assert.Null(ScenePlayer.FindActive("CMRankEditorPanel/Content/CloseContent"));
        Do("type CMRankEditorPanel/InputName fuck you");
        Do("click CMRankEditorPanel/BtnSure");
        Assert.Equal("包含敏感词汇，请重新输入", Tip());
        Assert.True(Shown<CMRankEditorPanel>());
        Assert.NotEqual("fuck you", Pd.pRankName);
        Do("type CMRankEditorPanel/InputName Racer");
        Do("click CMRankEditorPanel/BtnSure");
        Assert.False(Shown<CMRankEditorPanel>());
        Assert.Equal("Racer", Pd.pRankName);
        // Later visits open it from the editor button, with a close button.
        Do("click CMUILevelInfo/BtnEditor");
        Assert.NotNull(ScenePlayer.FindActive("CMRankEditorPanel/Content/CloseContent/BtnClose"));
        NoErrors();
    }

    /// <summary>R6: music and sound switches saved and heard by the audio; About shows the platform's text.</summary>
    [Fact]
    public void SettingsSwitchAudioAndShowAbout()
    {
        Start("Main");
        AudioSource music = SEHAudioManager.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Do("click BtnSetting");
        Do("click BtnMusic");
        Assert.False(music.isPlaying);
        Do("click BtnSound");
        Do("click CMSettingPanel/Content/CloseContent/BtnClose");
        Do("click BtnRight");
        Assert.DoesNotContain("audio=VO_", Do("screen AudioPoolManager"));

        Restart();
        Assert.False(Pd.pIsMusic);
        Assert.False(Pd.pIsSound);
        Assert.False(SEHAudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Do("click BtnSetting");
        Assert.DoesNotContain("Child0", Do("screen BtnMusic"));
        Do("click BtnMusic");
        Do("click BtnSound");
        Assert.True(SEHAudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Do("click CMSettingPanel/Content/CloseContent/BtnClose");
        Do("click BtnRight");
        Assert.Contains("audio=VO_2101", Do("screen AudioPoolManager"));

        Do("click BtnSetting");
        Do("click BtnAbout");
        Assert.Contains(Application.productName, Text("CMUIAbout/Content/Paper/Text"));
    }

    /// <summary>R19: the menu's music, by its name, loops on SEHAudioManager's music channel; in the Ladder
    /// game SoundManager plays the start button's clip.</summary>
    [Fact]
    public void NamedClipsPlayOnTheirChannels()
    {
        Start("Main");
        AudioSource music = SEHAudioManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("Background", music.clip.name);
        Assert.True(music.isPlaying && music.loop);

        Start("Ladder");
        Do("click StartButton");
        Assert.Contains("audio=Button playing", Do("screen"));
        NoErrors();
    }

    /// <summary>R7: boosts bought with coins (refused when short) and used; their flags last one run.</summary>
    [Fact]
    public void BoostShopSetsOneRunFlags()
    {
        StartPastGuide();
        Do("click " + MenuStart);
        Do("click BtnStartNormal");
        Do("wait 1");
        Do("click " + Items + "Item1/BtnBuy");
        Do("click " + Items + "Item2/BtnBuy");
        Assert.Equal(200, Pd.GetPropNum((int)EGlobalPropID.Coin));
        Assert.Equal("1", Text(Items + "Item2/Num/Text"));
        // Plus-time costs 10 diamonds: none.
        Do("click " + Items + "Item3/BtnBuy");
        Assert.Equal("钻石不足，请前往商店购买", Tip());
        Assert.Equal(0, Pd.GetPropNum(20024));
        Do("click " + Items + "Item1/BtnUse");
        Do("click " + Items + "Item2/BtnUse");
        Assert.NotNull(ScenePlayer.FindActive(Items + "Item2/ImgHad"));
        Assert.Equal(0, Pd.GetPropNum((int)EGlobalPropID.Shield));
        ActivityOnlineCtl ctl = ActivityOnlineCtl.Instance;
        Assert.True(ctl.pTempDoubleCoin && ctl.pTempShield);
        Assert.False(ctl.pTempPlusTime || ctl.pTempUpMaxSpeed);

        // The run takes the shield at its start and keeps double coins; leaving it clears every flag.
        Do("click CMGameBuyPanel/Content/BtnStart");
        Do("click BtnSkip");
        Do("wait 5");
        Assert.False(ctl.pTempShield);
        Assert.True(ctl.pTempDoubleCoin);
        NoErrors();
        Do("click CMGamePanel/Content/CommonBtn/BtnPause");
        Do("click CMPausePanel/Content/BtnHome");
        Do("wait 1");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        Assert.False(ctl.pTempDoubleCoin || ctl.pTempShield);
        Assert.True(Shown<CMMainPanel>());
    }

    /// <summary>R8: paid offers go to billing, which answers unpaid: nothing granted, the chains go on.</summary>
    [Fact]
    public void GiftPacksAreUnpaidAndTheChainGoesOn()
    {
        StartPastGuide();
        Do("click " + MenuStart);
        Do("click BtnStartNormal");
        Do("wait 1");
        Do("click " + Items + "Item0/BtnBuy");
        Assert.Contains("GiftClick 201", Do("log"));
        Assert.Equal("0", Text(Items + "Item0/Num/Text"));
        Assert.Equal(0, Pd.GetPropNum(20003));
        Do("click CMGameBuyPanel/Content/BtnStart");
        Assert.Contains("GiftClick 211", Do("log"));
        Assert.False(Shown<CMGameBuyPanel>());
        Do("click BtnSkip");
        Do("wait 5");
        Assert.True(Shown<CMGamePanel>());
        NoErrors();
    }

    /// <summary>R8: the shop's pages sell for coins or diamonds (refused when short); its pack grants only when paid.</summary>
    [Fact]
    public void ShopSellsForCurrencyAndItsPackOnlyWhenPaid()
    {
        Start("Main");
        Do("click BtnPlus1");
        Do("click Item22/BtnBuy");
        Assert.Equal(new[] { 500, 10 }, new[] { Pd.GetPropNum((int)EGlobalPropID.Coin), Pd.GetPropNum((int)EGlobalPropID.Diamond) });
        Do("click Item21/BtnBuy");
        Do("click Item21/BtnBuy");
        Assert.Equal("钻石不足", Tip());
        Assert.Equal(new[] { 1500, 0 }, new[] { Pd.GetPropNum((int)EGlobalPropID.Coin), Pd.GetPropNum((int)EGlobalPropID.Diamond) });
        Do("click BtnSure");
        Do("click Tab1");
        Do("click Item15/BtnBuy");
        Assert.False(Pd.GetRoleUnlock(5101));
        SystemCaller.TestPaid = true;
        try { Do("click Item15/BtnBuy"); }
        finally { SystemCaller.TestPaid = false; }
        Assert.True(Pd.GetRoleUnlock(5101));
        Assert.NotNull(ScenePlayer.FindActive("Item15/Had"));
    }

    /// <summary>R9: the showroom shows the chosen role and car, switched with the carousel.</summary>
    [Fact]
    public void ShowroomShowsAndSwitchesRoleAndCar()
    {
        Start("Main");
        Assert.Contains("Car (0.0, 0.0) sprite=car_16101_m", Do("screen CMMainScene"));
        Assert.Contains("1101 ", Do("screen RenderIdleUnit/Idles"));
        Do("click BtnRight");
        Assert.Contains("2101 ", Do("screen RenderIdleUnit/Idles"));
        Assert.DoesNotContain("1101 ", Do("screen RenderIdleUnit/Idles"));
        Assert.Contains("sprite=car_16101_m", Do("screen CMMainScene"));
        // Role 4101 rides car 14101, which has no car picture; leaving it brings the player's car back.
        Do("click BtnRight");
        Do("click BtnRight");
        Assert.Contains("4101 ", Do("screen RenderIdleUnit/Idles"));
        Assert.DoesNotContain("Car (", Do("screen CMMainScene"));
        Do("click BtnRight");
        Assert.Contains("5101 ", Do("screen RenderIdleUnit/Idles"));
        Assert.Contains("sprite=car_16101_m", Do("screen CMMainScene"));
        Assert.Equal(16101, Pd.pInGameCarName);
        NoErrors();
    }
}
