using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>Jobs R11 to R15 and R18: the race, from the racing game's start (scene Main).</summary>
public class RaceTests : SceneTest, IDisposable
{
    const string Buy = "CMGameBuyPanel/Content/BtnStart", Guide = "CMGuidePanel/Main/BtnStart";
    const string Menu = "CMMainPanel/FuncBtns/RightGroup/StartContent/BtnStart";

    static SEHPlayer Player { get { return SEHCharacterManager.Instance.pPlayer; } }
    static List<SEHAIPlayer> Rivals { get { return SEHCharacterManager.Instance.pLstAIPlayer; } }
    static CMGamePanel Hud { get { return SingletonNoMono<RCUILogic>.Instance.GetGamePanel(); } }
    static RCPlayerData Pd { get { return RCPlayerData.Instance; } }
    static string Text(string path) { return ScenePlayer.FindActive(path).GetComponent<Text>().text; }
    static bool Shown(string path) { return ScenePlayer.FindActive(path) != null; }
    static string Symbol() { return ScenePlayer.FindActive("EUI_GameP_13/Symbol").GetComponent<Image>().sprite.name; }
    static void NoErrors() { Assert.True(ScenePlayer.Errors.Count == 0, string.Join("\n", ScenePlayer.Errors)); }
    static float[] Roads() { return GameObject.Find("RoadPool").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.position.z).OrderBy(z => z).ToArray(); }

    public RaceTests() { Forget(); }

    void IDisposable.Dispose()
    {
        // A race still running is left as the game leaves it (the track, cars and effects released).
        if (GameStateManager.Instance.pCurrentGS is GSDCar) GameStateManager.Instance.ChangeGS<GSMain>();
        Forget();
        Dispose();
    }

    /// <summary>A new process: the earlier run's objects gone, the save, the UI hub and the car manager as a start has them.</summary>
    static void Forget()
    {
        const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
        ScenePlayer.Start("None");
        typeof(LocalDataBase<RCPlayerData>).GetMethod("Init", Static).Invoke(null, null);
        typeof(RCPlayerData).GetField("mInstance", Static).SetValue(null, null);
        typeof(SingletonNoMono<RCUILogic>).GetField("mInstance", Static).SetValue(null, null);
        typeof(SEHCharacterManager).GetField("mInstance", Static).SetValue(null, null);
    }

    /// <summary>A player past the guide (modes 2 and 3 open when asked): the save written, the game started again on it.</summary>
    void Returning(bool allModes = false)
    {
        Start("Main");
        Pd.pIsFinishGuide = true;
        Pd.pIsFirstRankEditor = true;
        if (allModes)
        {
            Pd.SetUniqueLevelUnLock(2);
            Pd.SetUniqueLevelUnLock(3);
        }
        Pd.Save();
        Forget();
        Start("Main");
        Do("click CMSignPanel/Content/CloseContent/BtnClose");
    }

    /// <summary>Frames run until the player's car is past z (or 30 s have gone).</summary>
    static void DriveTo(float z)
    {
        for (int i = 0; i < 900 && Player.transform.position.z < z; i++) Do("frames 1");
    }

    /// <summary>The shop's start, the intro camera skipped, the count run to the start (with a great start when asked).</summary>
    static void Go(bool greatStart = false)
    {
        Do("click " + Buy);
        Do("click BtnSkip");
        Do("wait 3.3");
        if (greatStart) Do("click BtnSpeed");
        Do("wait 0.4");
    }

    /// <summary>R11: the guide's race is built (player, camera, four rivals), the shop first, then the intro camera, 3-2-1 and a great start.</summary>
    [Fact]
    public void RaceStartsWithCarsCameraCountdownAndStartBoost()
    {
        Start("Main");
        Random.InitState(1);
        Do("click " + Guide);
        Do("wait 1");
        Assert.IsType<GSDCar>(GameStateManager.Instance.pCurrentGS);
        Assert.True(Shown("CMGameBuyPanel"));
        Assert.Equal(Vector3.zero, Player.transform.position - new Vector3(0, Player.transform.position.y, 0));
        Assert.Same(Player.gameObject, Object.FindObjectOfType<SmoothFollow>().target);
        Assert.Equal(new[] { -9.6f, -4.8f, 4.8f, 9.6f }, Rivals.Select(r => r.transform.position.x).OrderBy(x => x).ToArray());

        // The shop's start lets the intro camera fly (with a skip button); skipped, the count goes 3, 2, 1.
        Do("click " + Buy);
        Assert.Equal("Camera_Get set", SEHCameraManage.Instance.pCameraParent.parent.name);
        Do("click BtnSkip");
        Assert.Equal("Camera_03", SEHCameraManage.Instance.pCameraParent.parent.name);
        Assert.True(Shown("CMGamePanel/Nums/3"));
        Do("wait 1");
        Assert.True(Shown("CMGamePanel/Nums/2") && !Shown("CMGamePanel/Nums/3"));
        Do("wait 1");
        Assert.True(Shown("CMGamePanel/Nums/1") && Shown("CMGamePanel/BtnSpeed"));
        Assert.Equal(0f, Player.GetPlayerCurSpeed());

        // Tapped in the count's last moment, the start is great: the car sets off boosted.
        Do("wait 1.3");
        Do("click BtnSpeed");
        Assert.Equal("wmkc", Symbol());
        Do("wait 0.4");
        Assert.Null(SEHGameBeginManage.Instance);
        Assert.False(Shown("CMGamePanel/Nums/1"));
        Assert.True(Player.IsSpeedUp());
        Assert.True(Player.GetPlayerCurSpeed() > 35f / 30f - 0.01f, "boosted: " + Player.GetPlayerCurSpeed());
        Do("wait 0.5");
        Assert.True(Rivals.All(r => r.transform.position.z > 1f));
        NoErrors();
    }

    /// <summary>R12 with R10: the car runs on the road, changes lanes under A / D, jumps under W and lands, picks up the coins in its lane; the road streams on.</summary>
    [Fact]
    public void CarDrivesChangesLanesJumpsAndPicksUpCoins()
    {
        Start("Main");
        Do("click " + Guide);
        Do("wait 1");
        Go();
        Transform car = Player.transform;
        Assert.InRange(car.position.y, -0.01f, 0.05f); // on the ground, not through it
        Assert.True(Player.GetPlayerCurSpeed() > 0f);

        // The coins at 10 and 20 lie in the middle lane, the car's.
        Do("wait 1.3");
        Assert.InRange(car.position.z, 22f, 35f);
        Assert.Equal(2, Hud.pCoin);
        Assert.Equal(2, Hud.pDicDayInfo[EGlobalResetDayInfo.DayCollectCoin]);

        Do("key A");
        Do("wait 0.5");
        Assert.Equal(-4.8f, car.position.x, 2);
        Do("key D");
        Do("wait 0.5");
        Assert.Equal(0f, car.position.x, 2);
        Assert.Equal(2, Player.pCurRoadPosID);

        Do("key W");
        Do("wait 0.4");
        Assert.True(car.position.y > 1f, "in the air: " + car.position);
        Do("wait 1");
        Assert.Equal(0.02f, car.position.y, 1);
        Assert.InRange(car.position.z, 80f, 100f);
        // The road is laid on as the car reaches each piece's start point, the oldest let go.
        Assert.Equal(new float[] { 30, 70, 110 }, Roads());
        NoErrors();
    }

    /// <summary>
    /// R12, skill pickups (laid in the middle lane of the guide race's seventh piece, before the trash): the magnet (z 235) is on
    /// for 1 s with its sound looping and pulls the coin at 250 to the car in the next lane, double coins (z 245) for 10 s, the
    /// shield (z 255) puts its effect on the car for 30 s and lets it drive through the trash (z 275); the sky's colours run.
    /// </summary>
    [Fact]
    public void SkillPickupsOpenMagnetDoubleCoinsAndShield()
    {
        Start("Main");
        Do("click " + Guide);
        Do("wait 1");
        Go();
        SEHCharacterSkill skill = Player.pCharacterSkill;
        Func<bool> shield = () => Player.transform.Cast<Transform>().Any(t => t.name == "EScene_CM_01_005" && t.gameObject.activeSelf);
        DriveTo(230);
        Assert.Equal(0, skill.GetSkill());
        DriveTo(236);
        Assert.True(skill.IsMagnet());
        Assert.Contains("audio=Magnet playing loop", Do("screen AudioPoolManager"));
        DriveTo(243);
        Assert.True(skill.IsDoubleCoin());
        Assert.Contains("audio=Game_GetProp", Do("screen AudioPoolManager"));
        Assert.False(shield());
        int coins = Hud.pCoin;
        Do("key A");
        DriveTo(250);
        Assert.Equal(-4.8f, Player.transform.position.x, 2);
        Do("key D");
        DriveTo(253);
        Assert.Equal(coins + 1, Hud.pCoin);
        DriveTo(257);
        Assert.True(shield());
        Assert.Contains("audio=Shield", Do("screen AudioPoolManager"));
        Assert.False(skill.IsMagnet());
        Assert.DoesNotContain("audio=Magnet", Do("screen AudioPoolManager"));
        Do("frames 1");
        Assert.Equal(1 << (int)RoleSkills.Invincible | 1 << (int)RoleSkills.Coin_X2, skill.GetSkill());
        DriveTo(280);
        Assert.DoesNotContain("Game_Crash", Do("screen AudioPoolManager"));
        Assert.InRange(SkyBoxLogic.Instance.GetSkyLight().color.b, 0.5f, 0.7f);
        NoErrors();
    }

    /// <summary>R13: the four rivals drive at their own levels (one row entry each), pass one another, and the HUD shows the live place and their heads.</summary>
    [Fact]
    public void RivalsDriveAndTheHudShowsTheLiveRanking()
    {
        Start("Main");
        Random.InitState(2);
        Do("click " + Guide);
        Do("wait 1");
        Assert.Equal(1, Player.pCurRanking);
        Go();
        Do("wait 2");
        List<SEHAIPlayer> byOrder = Rivals.OrderBy(r => r.pAiOrderID).ToList();
        Assert.Equal(new[] { 0, 1, 2, 3 }, byOrder.Select(r => r.pAiOrderID));
        for (int i = 1; i < 4; i++)
            Assert.True(byOrder[i].GetPlayerCurSpeed() > byOrder[i - 1].GetPlayerCurSpeed(), "faster at a higher level");
        // The fastest (the last one made) leads; the places follow the distance driven.
        Assert.Equal(1, byOrder[3].pCurRanking);
        var field = Rivals.Cast<SEHCharacter>().Concat(new[] { Player }).ToList();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, field.Select(c => c.pCurRanking).OrderBy(r => r));
        foreach (SEHCharacter a in field)
            Assert.All(field.Where(b => b.pCurRanking > a.pCurRanking), b => Assert.True(a.pRankingWalkDis >= b.pRankingWalkDis));
        Assert.Equal(Player.pCurRanking + "/5", Text("CMUIRaceInfo/Rank/TxtRank"));
        string heads = Do("screen CMUIRaceInfo/Heads");
        foreach (SEHAIPlayer r in Rivals)
            Assert.Contains(r.m_strPlayerName + "_Head (0.0, 0.0) sprite=head_" + r.m_strPlayerName, heads);
        NoErrors();
    }

    /// <summary>R14: speed and distance on the HUD, the steering and jump buttons (held and clicked), pause and continue.</summary>
    [Fact]
    public void HudShowsSpeedAndDistanceSteersAndPauses()
    {
        Returning();
        Do("click " + Menu);
        Do("click BtnStartNormal");
        Do("wait 1");
        Go();
        Do("wait 1");
        Transform car = Player.transform;
        Assert.Equal(((int)(Player.pController.velocity.magnitude * 3.6f)).ToString(), Text("SpeedContent/Text"));
        Assert.Equal(car.position.z, Hud.pDistance, 0);

        // Held, the left arrow steers lane after lane; a click on the right one moves one lane back.
        Do("press CommonBtn/BtnLeft");
        Do("wait 0.6");
        Do("release CommonBtn/BtnLeft");
        Assert.Equal(-9.6f, car.position.x, 2);
        Do("click CommonBtn/BtnRight");
        Do("wait 0.5");
        Assert.Equal(-4.8f, car.position.x, 2);
        Do("click CommonBtn/BtnJump");
        Do("wait 0.3");
        Assert.True(car.position.y > 1f);

        Do("click CommonBtn/BtnPause");
        Assert.True(Shown("CMPausePanel"));
        float z = car.position.z;
        Do("wait 1");
        Assert.Equal(z, car.position.z);
        Do("click CMPausePanel/Content/BtnContinue");
        Do("wait 0.5");
        Assert.True(car.position.z > z + 5f);
        NoErrors();
    }

    /// <summary>R15: the guide race won at its finish line (z 300): results with three stars, the coins paid and saved over a restart, the guide done, mode 2 open, back to the menu.</summary>
    [Fact]
    public void FinishPaysSavesUnlocksAndGoesBackToTheMenu()
    {
        Start("Main");
        Random.InitState(4);
        Do("click " + Guide);
        Do("wait 1");
        Go(true);
        DriveTo(290);
        Assert.False(Player.pIsPassGame);
        DriveTo(298);
        Assert.True(Player.pIsPassGame);
        Assert.Equal(1, Player.pCurRanking);
        Assert.False(Shown("CMGamePanel"));
        Do("wait 3");
        string results = Do("screen CMUIRaceVic");
        Assert.Contains("Image (0.0, 0.0) sprite=1", results);
        Assert.Equal(3, results.Split('\n').Count(l => l.Trim().StartsWith("On ")));
        Assert.Equal(new[] { "100", "200", "300" }, new[] { 1, 2, 3 }.Select(i => Text("TipContent/Txt" + i)));
        int coins = 1600 + Hud.pCoin;
        Assert.Equal(coins, Pd.GetPropNum((int)EGlobalPropID.Coin));
        Assert.True(Pd.GetUniqueLevelUnLock(2));
        Assert.True(Pd.pIsFinishGuide);

        Do("click CMUIRaceVic/UI/Content/BtnClose");
        Do("wait 1");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        Assert.Null(SEHCharacterManager.Instance.pPlayer);
        Assert.Equal(coins.ToString(), Text("UICostInfo/Coin/TxtCoin"));
        NoErrors();
        string restart = RunHost("Main", "wait 1", "screen TopLeft", "click CMSignPanel/Content/CloseContent/BtnClose", "click " + Menu, "screen Item1");
        Assert.Contains("TxtCoin (0.0, 0.0) \"" + coins + "\"", restart);
        Assert.Contains("ObjUnLock", restart);
    }

    /// <summary>R18: swipes on the screen (away from the HUD) steer left and right, jump and roll.</summary>
    [Fact]
    public void SwipesSteerJumpAndRoll()
    {
        Start("Main");
        Do("click " + Guide);
        Do("wait 1");
        Go();
        Transform car = Player.transform;
        Do("drag 300 200 100 200");
        Do("wait 0.3");
        Assert.Equal(-4.8f, car.position.x, 2);
        Do("drag 300 200 500 200");
        Do("wait 0.3");
        Assert.Equal(0f, car.position.x, 2);
        Do("drag 300 200 300 400");
        Assert.True(car.position.y > 0.5f, "up jumps: " + car.position);
        Do("wait 1.5");
        Do("drag 300 400 300 200");
        Assert.Equal(0f, Player.pController.height);
        Do("wait 0.7");
        Assert.Equal(2f, Player.pController.height);
        NoErrors();
    }

    /// <summary>
    /// Crashes and boost pads (the guide race's last piece, in the middle lane): the trash (z 275) slows a car without the shield to 0.6 of its
    /// speed and is knocked away; the "Acc" belt (z 285) lifts it 10 over its top speed while on it.
    /// </summary>
    [Fact]
    public void ObstacleSlowsTheCarAndBoostPadSpeedsItUp()
    {
        Start("Main");
        Random.InitState(2);
        Do("click " + Guide);
        Do("wait 1");
        Go();
        // Past the shield (z 255) in the next lane, then back before the trash.
        DriveTo(249);
        Do("key A");
        DriveTo(258);
        Do("key D");
        DriveTo(265);
        float before = 0f;
        for (int i = 0; i < 60 && Player.GetPlayerCurSpeed() >= before; i++)
        {
            before = Player.GetPlayerCurSpeed();
            Do("frames 1");
        }
        Assert.Equal(before * 0.6f, Player.GetPlayerCurSpeed(), 3);
        Assert.InRange(Player.transform.position.z, 272f, 274f);
        Assert.Equal("js_B", Symbol());
        Assert.Contains("Game_Crash", Do("screen AudioPoolManager"));
        Assert.False(GameObject.Find("PropPool").transform.Cast<Transform>().Single(t => t.name.StartsWith("40056")).gameObject.activeSelf);

        float top = 0f;
        for (int i = 0; i < 45 && Player.transform.position.z < 292f; i++)
        {
            Do("frames 1");
            top = Math.Max(top, Player.GetPlayerCurSpeed());
        }
        Assert.Equal(1, Hud.pDicDayInfo[EGlobalResetDayInfo.DayCollectAcceBelt]);
        Assert.InRange(top * 30f - 20.5f, 9.5f, 11f);
        NoErrors();
    }

    /// <summary>Fruit mode (one rival): the bananas in the middle lane (every 4) fill the target bar; the target reached, the finish line (z 360) passes, pays all three stars and opens mode 3.</summary>
    [Fact]
    public void FruitTargetPassesPaysAndOpensTheEndlessMode()
    {
        Returning(true);
        Do("click " + Menu);
        Do("click Item1/Content/ObjUnLock/BtnSelect");
        Do("click BtnStartNormal");
        Do("wait 1");
        Assert.Single(Rivals);
        Go();
        DriveTo(22);
        Assert.Equal("6", Text("CMUIFruitInfo/ImgFruit/TxtFruit"));
        Assert.Equal(6, Hud.pDicDayInfo[EGlobalResetDayInfo.DayCollectFruit]);
        float fill = ScenePlayer.FindActive("CMUIFruitInfo/FillContent/Fill").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 6f / 81, 6f / 59);

        DriveTo(340);
        Assert.True(Hud.pIsFruitPass);
        Assert.True(Shown("Effect/EUI_GameP_21"));
        DriveTo(358);
        Do("wait 3");
        Assert.True(Shown("CMUIFruitVic/UI/CulContent/TitleSuccess"));
        Assert.Equal(1600 + Hud.pCoin, Pd.GetPropNum((int)EGlobalPropID.Coin));
        Assert.True(Pd.GetUniqueLevelUnLock(3));
        // Closing the results takes the rival's car away with the race.
        SEHAIPlayer rival = Rivals[0];
        Do("click CMUIFruitVic/UI/CulContent/BtnClose");
        Assert.True(rival == null);
        NoErrors();
    }

    /// <summary>
    /// Endless mode (two random rivals): the countdown runs from 15, the energy prop (z 50) fills it again, the task point (z 35)
    /// starts a distance task that pays its reward; at 0 the car stops on the road and the revive panel offers the free revive,
    /// then refuses; giving up shows the results, paid with the coins picked, distance, task and task-count coins, and the best
    /// distance kept.
    /// </summary>
    [Fact]
    public void EndlessCountdownEnergyTaskReviveAndResults()
    {
        // The new player's random leaderboard and the race's rivals come from these dice.
        Random.InitState(4);
        Returning(true);
        Do("click " + Menu);
        Do("click Item2/Content/ObjUnLock/BtnSelect");
        Do("click BtnStartRank");
        Do("wait 1");
        Assert.Equal(new[] { -4.8f, 4.8f }, Rivals.Select(r => r.transform.position.x).OrderBy(x => x));
        // No intro camera: the shop's start runs the count at once.
        Do("click " + Buy);
        Assert.True(Shown("CMGamePanel/Nums/3"));
        Do("wait 3.6");
        Assert.Equal("14", Text("TimeContent/TxtTime"));
        // The task point (z 35, task 1 of TaskID; the car's prop trigger reaches it 3 before) starts the distance task there.
        for (int i = 0; i < 90 && Text("TaskContent/TxtTask") == ""; i++) Do("frames 1");
        Assert.InRange(Hud.pDistance, 31f, 33f);
        Assert.Equal("行驶 0/500 米", Text("TaskContent/TxtTask"));
        DriveTo(45);
        string before = Text("TimeContent/TxtTime");
        DriveTo(52);
        Assert.Equal("jias", Symbol());
        Assert.True(int.Parse(Text("TimeContent/TxtTime")) > int.Parse(before));

        // Run out, the car brakes to a stop and the revive panel comes; the free revive drives on.
        Do("wait 17");
        Assert.Equal(0f, Player.pController.velocity.magnitude);
        Assert.True(Shown("CMRebornPanel"));
        Assert.Equal(0, Hud.pTaskCount);
        Do("click CMRebornPanel/Content/BtnReborn");
        Assert.Equal(0, Pd.pFreeRebornCount);
        for (int i = 0; i < 300 && Hud.pTaskCount == 0; i++) Do("frames 1");
        Assert.Equal(1, Hud.pTaskCount);
        Assert.Equal(300, Hud.pTaskCoin);
        for (int i = 0; i < 900 && !Shown("CMRebornPanel"); i++) Do("frames 1");
        Do("click CMRebornPanel/Content/BtnReborn");
        Assert.Equal("复活次数不足", Text("TipPanel/Content/Text"));
        Do("click BtnSure");
        int distance = (int)Hud.pDistance;
        Do("click CMRebornPanel/Content/BtnClose");
        Do("wait 3");
        CMVictoryPanel results = QQKPUIManager.Instance.GetUIPage<CMVictoryPanel>();
        Assert.Equal(Hud.pCoin + 300 + distance / 100 + 500, results.pCoin);
        // The distance climbs the leaderboard into the nineties, which pays 1000 more.
        Assert.True(results.pIsRankUp);
        Assert.InRange(results.pNewRank, 91, 100);
        Assert.Equal(1000 + results.pCoin + 1000, Pd.GetPropNum((int)EGlobalPropID.Coin));
        Assert.Equal(distance, Pd.pBestEndlessDis);
        Assert.Equal(distance.ToString("#,#"), Text("CMUIEndlessVic/UI/Content/Award/Dis/TxtDis"));
        Assert.True(Shown("ShowGetPanel"));
        Do("click ShowGetPanel/Content/BtnSure");
        Do("click CMUIEndlessVic/UI/BtnClose");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        // A shorter run keeps the place: no award is shown or paid.
        int coins = Pd.GetPropNum((int)EGlobalPropID.Coin);
        Do("click " + Menu);
        Do("wait 2");
        Do("click Item2/Content/ObjUnLock/BtnSelect");
        Do("click BtnStartRank");
        Do("wait 1");
        Do("click " + Buy);
        for (int i = 0; i < 900 && !Shown("CMRebornPanel"); i++) Do("frames 1");
        Do("click CMRebornPanel/Content/BtnClose");
        Do("wait 3");
        Assert.False(results.pIsRankUp);
        Assert.False(Shown("ShowGetPanel"));
        Assert.Equal(coins + results.pCoin, Pd.GetPropNum((int)EGlobalPropID.Coin));
        NoErrors();
    }

    /// <summary>
    /// R5 with R11: a race left by pause and home (no results), then a second one started from the level select: it is built like
    /// the first (stamina taken again, shop, road, car, rivals) and drives.
    /// </summary>
    [Fact]
    public void SecondRaceAfterPauseAndHomeIsBuiltLikeTheFirst()
    {
        Returning();
        int stamina = Pd.GetPropNum((int)EGlobalPropID.Physical);
        for (int race = 1; race <= 2; race++)
        {
            Do("click " + Menu);
            Do("click BtnStartNormal");
            Do("wait 1");
            Assert.IsType<GSDCar>(GameStateManager.Instance.pCurrentGS);
            Assert.Equal(stamina - race, Pd.GetPropNum((int)EGlobalPropID.Physical));
            Assert.True(Shown("CMGameBuyPanel"));
            Assert.Equal(new float[] { -10, 30 }, Roads());
            Assert.Equal(4, Rivals.Count);
            Assert.Equal(0f, Player.transform.position.z);
            Go();
            Do("wait 1");
            Assert.True(Player.transform.position.z > 10f);
            Do("click CommonBtn/BtnPause");
            Do("click CMPausePanel/Content/BtnHome");
            Do("wait 1");
            Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
            Assert.True(Shown("CMMainPanel"));
            Assert.Equal(1f, Time.timeScale);
        }
        NoErrors();
    }
}
