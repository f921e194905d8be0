using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs R1, R2, R19: the racing game's start, its save data and its audio.</summary>
public class FrameworkTests : SceneTest
{
    // The printed screens of a run, in order.
    static string[] Screens(string output)
    {
        return output.Split("== screen:", StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>R1: the start brings the root up, loads the tables and enters the main menu.</summary>
    [Fact]
    public void StartEntersTheMainMenuWithTheTablesLoaded()
    {
        Start("Main");
        Do("wait 0.5");
        string screen = Do("screen");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        Assert.Contains("CMMainPanel", screen);
        Assert.Contains("BtnStart", screen);
        // The menu's car comes from the garage table, the roads of the levels from the editor tables.
        Assert.Contains("Car (0.0, 0.0) sprite=" + ConfigDataT<CMCarData>.dataMap[RCPlayerData.Instance.pInGameCarName].pImgMain, screen);
        Assert.NotEmpty(CfgCollectorManager.Instance.pLevelEditor);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>R2: a new player's defaults, an upgrade saved encrypted, loaded back by the next start; the end of a run saves too.</summary>
    [Fact]
    public void SavedCoinsAndLevelsSurviveARestart()
    {
        string[] first = Screens(RunHost("Main", "wait 1", "screen TopLeft", "click BtnGarage", "wait 1",
            "click item0/BtnUp", "wait 0.5", "screen CMCarPanel", "click BtnAward"));
        Assert.Contains("TxtCoin (0.0, 0.0) \"1000\"", first[1]);
        Assert.Contains("TxtDiamond (0.0, 0.0) \"0\"", first[1]);
        Assert.Contains("TxtPhy (0.0, 0.0) \"30\"", first[1]);
        Assert.Contains("TxtCoin (0.0, 0.0) \"900\"", first[2]);
        Assert.Contains("TxtLvl (0.0, 0.0) \"2/15\"", first[2]);

        string file = File.ReadAllText(Path.Combine(DataDir, "Data", "RCPlayerData.json"));
        Assert.DoesNotContain("pListRole", file);
        Assert.NotEmpty(Convert.FromBase64String(file));

        string[] second = Screens(RunHost("Main", "wait 1", "click BtnGarage", "wait 1", "screen CMCarPanel", "screen Diamond"));
        Assert.Contains("TxtCoin (0.0, 0.0) \"900\"", second[1]);
        Assert.Contains("TxtLvl (0.0, 0.0) \"2/15\"", second[1]);
        // The award claimed last was saved as the run ended (ActivityOnlineCtl.OnDestroy).
        Assert.Contains("TxtDiamond (0.0, 0.0) \"2\"", second[2]);
    }

    /// <summary>R19: menu music and role voices play; the settings' switches stop them and hold after a restart.</summary>
    [Fact]
    public void ClipsPlayAndFollowTheSavedSwitches()
    {
        string[] run = Screens(RunHost("Main", "wait 1", "screen Singleton of SEHAudioManager", "click BtnRight", "wait 0.2",
            "screen AudioPoolManager", "click BtnSetting", "wait 0.5", "click BtnMusic", "click BtnSound", "click BtnClose",
            "click BtnLeft", "wait 0.2", "screen AudioPoolManager", "screen Singleton of SEHAudioManager"));
        Assert.Contains("audio=Background playing loop", run[1]);
        Assert.Contains("audio=VO_2101_", run[2]);
        Assert.Contains("playing", run[2]);
        // Sound off: the next role's voice is not played; music off: the menu music rests.
        Assert.DoesNotContain("VO_1101_", run[3]);
        Assert.DoesNotContain("playing", run[3]);
        Assert.Contains("audio=Background stopped", run[4]);
    }

    class Probe : GameState
    {
        public readonly List<string> Calls = new List<string>();
        public Action OnUpdate;
        protected override void OnActivity() { Calls.Add("on"); }
        protected override void OnDeactivity() { Calls.Add("off"); }
        protected override void OnGameStateGoingUnload() { Calls.Add("unload"); }
        protected override void OnGameStateDestroy() { Calls.Add("destroy"); }
        protected override void OnSystemUpdate(float deltaTime) { Action a = OnUpdate; OnUpdate = null; a?.Invoke(); }
    }

    /// <summary>A state switched by a switched state replaces it; the pop goes back to the state entered by change.</summary>
    [Fact]
    public void SwitchFromASwitchedStatePopsBackToTheEnteredState()
    {
        Start("Main");
        Do("wait 0.5");
        GameStateManager gsm = GameStateManager.Instance;
        GameState main = gsm.pCurrentGS;
        Probe lottery = new Probe(), exit = new Probe();
        gsm.SwitchGS(lottery);
        lottery.OnUpdate = () => gsm.SwitchGS(exit);
        Do("frames 2");
        Assert.Same(exit, gsm.pCurrentGS);
        QQKPUIManager.Instance.GetUIPage<CMMainPanel>().Hide();

        gsm.PopSwitchGS();
        Assert.Same(main, gsm.pCurrentGS);
        Assert.Equal(new[] { "on", "off", "unload", "destroy" }, exit.Calls);
        Assert.Equal(new[] { "on", "off", "unload", "destroy" }, lottery.Calls);
        // The menu is active again: its panel shows.
        Assert.True(QQKPUIManager.Instance.GetUIPage<CMMainPanel>().pIsShow);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>The arena's music follows its own switch, not the racing game's.</summary>
    [Fact]
    public void ArenaMusicFollowsItsOwnSwitch()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        bool music = pd.pIsMusic;
        int arenaMusic = PELLEVIKPlayerData.Instance.pMusic;
        try
        {
            pd.pIsMusic = false;
            PELLEVIKPlayerData.Instance.pMusic = 1;
            Start("Arena");
            Assert.Contains("playing loop", Do("screen Singleton of SEHAudioManager"));
        }
        finally
        {
            pd.pIsMusic = music;
            PELLEVIKPlayerData.Instance.pMusic = arenaMusic;
        }
    }

    /// <summary>Table rows: lists and dictionaries parsed from the XML tables.</summary>
    [Fact]
    public void TablesParseTheirListsAndDictionaries()
    {
        Start("Main");
        Do("log");
        CMCarData car = ConfigDataT<CMCarData>.dataMap[17101];
        Assert.Equal("20004:2000", car.pBuyCost);
        Assert.Equal(16, car.pGetSpeedVal.Count);
        Assert.Equal(7.5f, car.pGetSpeedVal[15]);
        Assert.Equal(new[] { "VO_1101_1", "VO_1101_2", "VO_1101_3" }, ConfigDataT<CMRoleInfoData>.dataMap[1101].pAudio);
        Assert.Equal("20004*400", ConfigDataT<CMEndlessTaskData>.dataMap[1].pTargetNum[200]);
    }
}
