using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LitJson;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs D1 to D4 and D6: the DL menu, the lottery stage, the guide, online activities, editor tables.</summary>
public class DLTests : SceneTest
{
    static GameState State { get { return GameStateManager.Instance.pCurrentGS; } }
    static DLPlayerData Player { get { return DataCenter.Instance.PlayerData; } }
    static ActivityOnlineCtl Ctl { get { return ActivityOnlineCtl.Instance; } }

    // Frames run until the activity server's answer is in (the HTTP request takes real time).
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++) { Do("frames 1"); Thread.Sleep(2); }
        Assert.True(done(), "the activity server answered");
    }

    static string Tip() { return ScenePlayer.FindActive("TipPanel") != null ? Do("screen TipPanel/Content/Text") : ""; }

    static void Input(string path, string text) { Assert.Equal("", Do("type " + path + " " + text)); }

    // The menu hides its activity button (TestShow_Flag stays off); a test shows it as that switch
    // would, and the click goes through the menu's own handler.
    static void OpenActivities()
    {
        QQKPUIManager.Instance.GetUIPage<MELRATECMainPanel>().transform.Find("ActivityGameBtn").gameObject.SetActive(true);
        Do("click ActivityGameBtn");
    }

    /// <summary>D1: the menu's buttons open their pages; package offers ask billing and stay unbought.</summary>
    [Fact]
    public void MenuOpensItsPagesAndOffersStayUnbought()
    {
        Start("DL");
        Do("click SystemBtn");
        Do("click AboutBtn");
        Assert.NotNull(ScenePlayer.FindActive("DLAboutUSPanel/GameInfoList/AbouInfo"));
        Do("click Close");
        Assert.Null(ScenePlayer.FindActive("DLAboutUSPanel"));
        Do("click DLSettingPanel/CloseBtn");

        Do("click TouShuBtn");
        Assert.NotNull(ScenePlayer.FindActive("DLTouSuPanel/ContentInput"));
        Do("click DLTouSuPanel/CloseBtn");

        // Rush mode takes the menu's place with the shared overlay; back brings the menu again.
        Do("click RushModeBtn");
        Assert.Null(ScenePlayer.FindActive("MELRATECMainPanel"));
        Assert.Contains("\"第1关\"", Do("screen DLRushModPanel"));
        Assert.Contains("GoldTxt (0.0, 0.0) \"0\"", Do("screen CommonPanel"));
        Do("click DLRushModPanel/BackBtn");
        Assert.NotNull(ScenePlayer.FindActive("MELRATECMainPanel"));
        Assert.Null(ScenePlayer.FindActive("CommonPanel"));

        Do("log");
        // Button MoreGameBtn81 offers package 86.
        foreach (string[] offer in new[] { new[] { "52", "RolePackagePanel", "52" }, new[] { "71", "GameFinishPackagePanel", "71" },
            new[] { "81", "FirePackagePanel", "86" }, new[] { "91", "FreePackagePanel", "91" }, new[] { "104", "FreeTwoPackagePanel", "104" } })
        {
            Do("click MoreGameBtn" + offer[0]);
            Assert.Contains("ShopTxt (0.0, 0.0) \"" + offer[2] + "\"", Do("screen " + offer[1]));
            Do("click " + offer[1] + "/BuyBtn");
            Assert.Contains("GiftClick " + offer[2] + ": billing is not available, not bought", Do("log"));
            Assert.NotNull(ScenePlayer.FindActive(offer[1]));
            Do("click " + offer[1] + "/CloseBtn");
        }
        Assert.All(Player.DLPropDataInfo.Values, n => Assert.Equal(0, n));

        // The activities page with the activities switched off: only the always-on tabs; help explains.
        OpenActivities();
        Do("frames 5");
        Assert.Null(ScenePlayer.FindActive("ActivityGamePanel/ASecondTab"));
        Assert.Null(ScenePlayer.FindActive("ActivityGamePanel/AExchangeTab"));
        Do("click AOnlineTimeTab");
        Do("click HelpBtn");
        Assert.Contains("\"在线时间达到要求即可领取在线奖励。\"", Do("screen DLActiviyExplicationPanel/ContextTxt"));
        Do("click SureBtn");
        Assert.Null(ScenePlayer.FindActive("DLActiviyExplicationPanel"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>D1: the sign-in and the music switch are saved and read back by the next start.</summary>
    [Fact]
    public void SignInAndMusicSurviveARestart()
    {
        RunHost("DL", "click SignUpBtn", "click SignBtn", "click SystemBtn", "click MusicBtn");
        string screen = RunHost("DL", "click SignUpBtn", "screen DailyPanel", "click SystemBtn", "screen MusicBtn");
        Assert.Contains("\"已累计签到1天\"", screen);
        Assert.DoesNotContain("SignBtn", screen);
        Assert.Contains("ImageClose", screen);
    }

    /// <summary>D2: a pass ends in the lottery stage; its prize is won and kept, GSL2G leads back, the pass is won.</summary>
    [Fact]
    public void PassEndsInTheLotteryStageAndGSL2GLeadsBack()
    {
        Start("DL");
        Do("click RushModeBtn");
        Do("click StartBtn");
        Assert.IsType<GSGame>(State);
        Do("wait 9");
        Assert.IsType<GSLottery>(State);
        Transform robot = GameObject.Find("Robot").transform;
        Assert.NotNull(GameObject.Find("LotterySpace(Clone)"));
        Assert.Equal(3f, robot.position.y);
        string stage = Do("screen");
        Assert.Contains("audio=background5 playing", stage);
        int id = int.Parse(System.Text.RegularExpressions.Regex.Match(stage, @"Prize_(\d+)").Groups[1].Value);
        Do("wait 3");
        Assert.IsType<GSL2G>(State);
        Assert.Null(GameObject.Find("Prize_" + id));
        Assert.True(Player.DLPropDataInfo[id] > 0, "the prize went into the props");
        Assert.NotNull(GameObject.Find("GameOpenning"));
        Do("wait 1");
        Assert.IsType<GSGame>(State);
        Assert.Null(GameObject.Find("Robot"));
        Assert.Null(GameObject.Find("LotterySpace(Clone)"));
        Assert.Equal(2, DataCenter.Instance.PassData.curGamePass);
        Assert.Contains("\"第2关\"", Do("screen PassInfoPanel"));

        // Back to the menu through the loading state.
        Do("click Mask");
        Do("click PassInfoPanel/BackBtn");
        Assert.IsType<GSLoading>(State);
        Do("frames 3");
        Assert.IsType<GSSelect>(State);
        Assert.NotNull(ScenePlayer.FindActive("MELRATECMainPanel/RushModeBtn"));
        Assert.Empty(ScenePlayer.Errors);

        // The next start (its menu saves the props as it shows) keeps the prize.
        int won = Player.DLPropDataInfo[id];
        Start("DL");
        Assert.Equal(won, Player.DLPropDataInfo[id]);
    }

    /// <summary>D2: the lottery of an endless run leaves through GSB2E; GSB2G leaves a battle; both pop back.</summary>
    [Fact]
    public void EndlessLotteryLeavesThroughGSB2EAndBattleThroughGSB2G()
    {
        Start("DL");
        Do("click RushModeBtn");
        Do("click StartBtn");
        GameState game = State;
        GameStateManager.Instance.SwitchGS(new GSLottery(EGameMode.EndlessGame));
        Do("wait 3");
        Assert.IsType<GSB2E>(State);
        Assert.NotNull(GameObject.Find("G2B"));
        Do("wait 1.5");
        Assert.Same(game, State);
        Assert.Equal(0f, GameData.Instance.BattleDistance);

        Do("click Mask");
        Do("click PassInfoPanel/StartBtn");
        Do("frames 3");
        game = State;
        Assert.IsType<GSGame>(game);
        GameData.Instance.BattleDistance = 50f;
        GameStateManager.Instance.SwitchGS(new GSB2G());
        Do("wait 1");
        Assert.NotNull(GameObject.Find("Role"));
        Do("wait 0.5");
        Assert.Same(game, State);
        Assert.Equal(0f, GameData.Instance.BattleDistance);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>D3: the guide steps 1, 7 and 15 run in order through GuideManager, each once.</summary>
    [Fact]
    public void GuideStepsRunInOrder()
    {
        Start("DL");
        Do("click RushModeBtn");
        Do("click StartBtn");
        Assert.Equal(1, Player.pGuideID);
        Assert.Null(GuideManager.Instance.pCurGuide);
        Do("wait 13");
        Assert.Equal(7, GuideManager.Instance.pCurGuide.GuideID);
        Assert.Contains("\"第2关\"", Do("screen PassInfoPanel"));
        Assert.Contains("\"查看关卡信息，点击开始进入下一关\"", Do("screen GuidePanel"));
        Do("click Mask");
        Assert.Equal(7, Player.pGuideID);
        Assert.Null(ScenePlayer.FindActive("GuidePanel"));
        Do("click StartBtn");
        Do("wait 13");
        Assert.Contains("\"第3关\"", Do("screen PassInfoPanel"));
        Assert.Null(ScenePlayer.FindActive("GuidePanel"));
        Do("click StartBtn");
        Do("wait 13");
        Assert.Equal(15, GuideManager.Instance.pCurGuide.GuideID);
        Assert.Contains("\"第4关\"", Do("screen PassInfoPanel"));
        Do("click Mask");
        Assert.Equal(15, Player.pGuideID);

        // Done steps are not run again: a new rush start goes straight to the pass.
        Do("click PassInfoPanel/BackBtn");
        Do("frames 3");
        Do("click RushModeBtn");
        Do("click StartBtn");
        Do("frames 3");
        Assert.IsType<GSGame>(State);
        Assert.Null(GuideManager.Instance.pCurGuide);
        Assert.Empty(ScenePlayer.Errors);
    }

    // The activity server stand-in on this machine, switched on for the game by its settings, as a user
    // sets them (the in-game activities' channel switch named in CHANNEL_SWITCHES).
    static T WithServer<T>(Func<ActivityServer.StandInServer, T> run)
    {
        using (ActivityServer.StandInServer server = ActivityServer.StandInServer.Start())
        {
            string switches = Environment.GetEnvironmentVariable("CHANNEL_SWITCHES");
            Environment.SetEnvironmentVariable("ACTIVITY_SERVER", server.BaseAddress);
            Environment.SetEnvironmentVariable("CHANNEL_SWITCHES", "GameInSideAct_Function");
            try { return run(server); }
            finally
            {
                Environment.SetEnvironmentVariable("CHANNEL_SWITCHES", switches);
                Environment.SetEnvironmentVariable("ACTIVITY_SERVER", null);
            }
        }
    }

    /// <summary>D4: activity status, wheel / egg / summer draws, prize claim, gift code and complaint.</summary>
    [Fact]
    public void OnlineActivitiesAskTheActivityServer()
    {
        WithServer(server =>
        {
            Start("DL");
            OpenActivities();
            Until(() => Player.ActivityIndexControl(4));
            Do("frames 10");
            Assert.Equal(new[] { 2, 4, 6, 7 }, Player.pListActivityIndex.OrderBy(i => i));

            // The wheel: odds from the server, a prize drawn by them and reported.
            Do("click ASecondTab");
            Do("click DrawBtn");
            Until(() => server.Awards.Count == 1);
            Until(() => Tip().Contains("恭喜获得"));
            ActivityServer.StandInServer.Award wheel = server.Awards[0];
            Assert.Equal("ZhuanPan", wheel.Activity);
            Assert.Contains("\"恭喜获得" + (wheel.AwardID + 1) + "号奖品\"", Tip());
            Do("click BtnSure");

            // The drawn prize claimed with the player's address.
            bool claimed = false;
            Ctl.ServerContextInfo("13800000000", "张三", "北京市");
            Ctl.ServerAction("ZhuanPan", flag => claimed = flag);
            Until(() => claimed);
            Assert.True(Ctl.b_Successful);
            Assert.Equal(server.Prizes["ZhuanPan"][wheel.AwardID].Name, Ctl.s_AwardPrize);
            Assert.True(wheel.Claimed);

            // Eggs and the summer draw.
            bool done = false;
            Ctl.EggProbabilityPowerState(flag => done = flag);
            Until(() => done);
            Assert.Equal(new List<int> { 50, 30, 20 }, Ctl.l_Probability);
            done = false;
            Ctl.EggAwardID(2, flag => done = flag);
            Until(() => done);
            Assert.True(Ctl.b_SaveSuccessful);
            done = false;
            Ctl.SummerAwardID(1, flag => done = flag);
            Until(() => done);
            Assert.Equal(new[] { "eggs 2", "SummerActivity 1" }, server.Awards.Skip(1).Select(a => a.Activity + " " + a.AwardID));

            // A gift code is good once.
            server.GiftCodes["DL0001"] = "ACT-DL0001";
            Do("click AExchangeTab");
            Input("CodeInput", "DL0001");
            Do("click ExchangeBtn");
            Until(() => Tip().Contains("兑换成功，激活码：ACT-DL0001"));
            Do("click BtnSure");
            Do("click ExchangeBtn");
            Until(() => Tip().Contains("兑换码无效"));
            Do("click BtnSure");
            Do("click ActivityGamePanel/CloseBtn");

            // A complaint: refused while empty, then sent.
            Do("click TouShuBtn");
            Do("click SureBtn");
            Assert.Contains("请输入投诉内容", Tip());
            Do("click BtnSure");
            Input("PhoneInput", "13800000000");
            Input("ContentInput", "太难了");
            Do("click DLTouSuPanel/SureBtn");
            Until(() => server.Complaints.Count == 1);
            Until(() => Tip().Contains("提交成功"));
            Assert.Equal("太难了", JsonMapper.ToObject(server.Complaints[0])["content"].ToString());
            Assert.Null(ScenePlayer.FindActive("DLTouSuPanel"));
            Assert.Empty(ScenePlayer.Errors);
            return 0;
        });
    }

    /// <summary>D4: refusals: a closed wheel, a claim without phone.</summary>
    [Fact]
    public void ActivityServerRefusalsAreShown()
    {
        WithServer(server =>
        {
            server.OpenActivities.Remove("ZhuanPan");
            Start("DL");
            OpenActivities();
            Until(() => Player.ActivityIndexControl(4));
            Do("frames 10");
            Assert.Null(ScenePlayer.FindActive("ActivityGamePanel/ASecondTab"));
            // Open again while the server lets nobody draw: the draw is refused, nothing is reported.
            server.OpenActivities.Add("ZhuanPan");
            server.UserEnabled = 0;
            Do("click ActivityGamePanel/CloseBtn");
            Do("click ActivityGameBtn");
            Until(() => Player.ActivityIndexControl(4));
            Do("frames 10");
            Do("click ASecondTab");
            Do("click DrawBtn");
            Until(() => Tip().Contains("活动暂未开放"));
            Assert.Empty(server.Awards);
            Do("click BtnSure");

            bool claimed = false;
            Ctl.ServerContextInfo("", "张三", "北京市");
            Ctl.ServerAction("ZhuanPan", flag => claimed = flag);
            Until(() => claimed);
            Assert.False(Ctl.b_Successful);
            return 0;
        });
    }

    /// <summary>D4: stamina comes back one every 30 minutes up to the cap; the online award counts down.</summary>
    [Fact]
    public void StaminaRegeneratesAndTheOnlineAwardCountsDown()
    {
        Start("DL");
        RCPlayerData pd = RCPlayerData.Instance;
        int index = pd.pOnLineAwardIndex;
        float award = pd.pOnLineAward;
        pd.AddAll((int)EGlobalPropID.Physical, GlobalInitValue.pPhy - 1 - pd.GetPropNum((int)EGlobalPropID.Physical));
        pd.pOnLineAwardIndex = 0;
        pd.pOnLineAward = 300;
        Assert.False(Ctl.pIsGetOnLineAward);
        Do("wait 299");
        Assert.False(Ctl.pIsGetOnLineAward);
        Do("wait 2");
        Assert.True(Ctl.pIsGetOnLineAward);
        Do("wait 1498");
        Assert.Equal(GlobalInitValue.pPhy - 1, pd.GetPropNum((int)EGlobalPropID.Physical));
        Do("wait 2");
        Assert.Equal(GlobalInitValue.pPhy, pd.GetPropNum((int)EGlobalPropID.Physical));
        Do("wait 1800");
        Assert.Equal(GlobalInitValue.pPhy, pd.GetPropNum((int)EGlobalPropID.Physical));
        // All four awards claimed: the countdown is over.
        pd.pOnLineAwardIndex = 4;
        Do("frames 1");
        Assert.False(Ctl.pIsGetOnLineAward);
        pd.pOnLineAwardIndex = index;
        pd.pOnLineAward = award;
    }

    // A table as the editor reads it again from the data path: its row of that id.
    static JsonData Written(string table, string id)
    {
        JsonData rows = GameEditorData.LoadJsonFileStream("/Resources/Data/Json/" + table + ".txt")[0];
        return Enumerable.Range(0, rows.Count).Select(i => rows[i]).Single(r => r["ID"].ToString() == id);
    }

    static GameObject Child(Transform parent, string name, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;
        return go;
    }

    /// <summary>D6: the editor adds rows, records a unit from its scene, and the tables written under the data path read back.</summary>
    [Fact]
    public void EditorToolsWriteTablesThatReadBack()
    {
        Start("DL");
        // The editor's project holds the tables' folder.
        System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources/Data/Json");
        Dictionary<string, LevelIDData> levels = GameEditorData.LoadJson_LevelID();
        GameEditorData.AddJson(ref levels);
        GameEditorData.SaveJson(levels);
        Assert.Equal(levels["10601"].RoadLength, Written("LevelID", "10602")["Data"]["RoadLength"].ToString());
        Assert.Equal(levels["1"].Des, Written("LevelID", "1")["Data"]["Des"].ToString());

        Dictionary<string, RoadIDData> roads = GameEditorData.LoadJson_RoadID(GameEditorData.RoadID_MobilePath);
        int last = roads.Keys.Max(int.Parse);
        GameEditorData.AddJson(ref roads);
        GameEditorData.SaveJson(roads, GameEditorData.RoadID_Path);
        Assert.Equal(roads[last.ToString()].DList, Written("RoadID", (last + 1).ToString())["Data"]["DList"].ToString());

        Dictionary<string, UnitPathData> des = GameEditorData.LoadJson_UnitPathDes();
        GameEditorData.AddJsonDes(ref des, 30004);
        GameEditorData.SaveJsonDes(des);
        Assert.Equal("Road01", Written("UnitPathDes", "30004")["Data"]["Des"].ToString());

        // A unit recorded from the editor's scene: the road at world values, props and groups local.
        Dictionary<string, UnitInfoDetail> units = GameEditorData.LoadJson_UnitRoad(GameEditorData.UnitRoad_MobilePath);
        int shipped = units.Count;
        GameEditorData.AddJson(ref units, 0);
        Transform parent = new GameObject(GameEditorData.UnitRoadParent).transform;
        parent.position = new Vector3(0, 0, 100);
        Child(Child(parent, GameEditorData.PrefabRoadItem, Vector3.zero).transform, "30002_Road", Vector3.zero).AddComponent<BaseBase>();
        Transform props = Child(parent, GameEditorData.PrefabPropItem, Vector3.zero).transform;
        Child(props, "40006_Coin", new Vector3(1, 0.5f, 10)).AddComponent<BaseBase>().BaseData = "7";
        Child(Child(props, "Group_1", new Vector3(0, 0, 20)).transform, "40050 (1)", Vector3.up).AddComponent<BaseBase>();
        GameEditorData.SaveJson_Node("10004", ref units);
        GameEditorData.SaveJson(units, GameEditorData.UnitRoad_Path);
        JsonData unit = Written("UnitRoad", "10004");
        Assert.Equal("30002 0*0*100^0*0*0^1*1*1|40006 1*0.5*10^0*0*0^1*1*1",
            string.Join("|", Enumerable.Range(0, 2).Select(i => unit["Detail"]["Data"][i]["CID"] + " " + unit["Detail"]["Data"][i]["DMatrix"])));
        Assert.Equal("7", unit["Detail"]["Data"][1]["BaseData"].ToString());
        JsonData group = unit["Detail"]["DataGroup"][0];
        Assert.Equal("Group_1 0*0*20^0*0*0^1*1*1 40050 0*1*0^0*0*0^1*1*1",
            group["GroupName"] + " " + group["GroupMatrix"] + " " + group["Data"][0]["CID"] + " " + group["Data"][0]["DMatrix"]);
        Assert.Equal(4, Written("UnitRoad", "10003")["Detail"]["Data"].Count);

        // The editor's auto-create tool reads the path, description and road tables.
        AutoCreateLoad auto = new GameObject("AutoCreateLoad").AddComponent<AutoCreateLoad>();
        auto.EnableInit();
        var road = (Dictionary<string, UnitInfoDetail>)typeof(AutoCreateLoad).GetField("UnitRoadEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(auto);
        Assert.Equal(shipped, road.Count);
        Assert.Empty(ScenePlayer.Errors);
    }
}
