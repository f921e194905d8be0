using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs R1, R2: the racing game's start and its save data.</summary>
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

    /// <summary>R2: a new player's defaults, saved encrypted (the garage's test loads a save back); the award claimed as a run ends is saved then.</summary>
    [Fact]
    public void NewPlayerDefaultsAreSavedEncrypted()
    {
        string[] first = Screens(RunHost("Main", "wait 1", "screen TopLeft", "click BtnAward"));
        Assert.Contains("TxtCoin (0.0, 0.0) \"1000\"", first[1]);
        Assert.Contains("TxtDiamond (0.0, 0.0) \"0\"", first[1]);
        Assert.Contains("TxtPhy (0.0, 0.0) \"30\"", first[1]);

        string file = File.ReadAllText(Path.Combine(DataDir, "Data", "RCPlayerData.json"));
        Assert.DoesNotContain("pListRole", file);
        Assert.NotEmpty(Convert.FromBase64String(file));

        // The award claimed last was saved as the run ended (ActivityOnlineCtl.OnDestroy).
        Assert.Contains("TxtDiamond (0.0, 0.0) \"2\"", Screens(RunHost("Main", "wait 1", "screen Diamond"))[1]);
    }
}
