using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs R10, R16, R17, D5, B1 to B3: the track and the ball run (scene "Crazy").</summary>
public class TrackTests : SceneTest
{
    /// <summary>
    /// A new player (the save of the process is kept in memory between tests), then the ball run
    /// from its start scene, loaded through GSCrazy.
    /// </summary>
    string StartRun(int level = 0)
    {
        MBPlayerData save = MBPlayerData.Instance;
        save.pLevelID = level;
        save.pVibrate = save.pMusic = save.pSound = 1;
        save.Save();
        Start("Crazy");
        Do("wait 1");
        return Do("screen");
    }

    static Transform Pool(string name) { return GameObject.Find("Singleton of PoolsManager").transform.Find(name + "Pool"); }
    static string[] Live(string pool)
    {
        return Pool(pool).Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name + "@" + t.position.z).ToArray();
    }
    static MoveBallPlayer Ball { get { return MoveBallManage.Instance.pMoveBallPlayer; } }

    /// <summary>B1: the start loads the track, the sky and the panels; start runs the ball and the bar follows it.</summary>
    [Fact]
    public void StartBuildsTheRunAndTheBarFollowsTheBall()
    {
        string screen = StartRun();
        Assert.Contains("MBStartPanel", screen);
        Assert.Contains("SkyBoxDesert(Clone)", screen);
        Assert.Equal(10101, SceneSectionManager.Instance.GetSelectLevelID());
        Assert.Equal(2, Live("Road").Length);
        Do("click Btn");
        Do("wait 1");
        Assert.Equal(0f, Ball.transform.position.z);
        Do("click BtnStart");
        Do("wait 2");
        string hud = Do("screen MBGamePanel");
        Assert.DoesNotContain("BtnStart", hud);
        Assert.DoesNotContain("MBStartPanel", Do("screen"));
        // 2 s at 15 a second of the level's 300: a tenth of the bar (472 wide).
        Assert.InRange(Ball.pCurDis, 29f, 31f);
        Assert.Contains("fill=0.10", hud);
        Assert.Contains("Child0 (47.", hud);
        Assert.Contains("audio=background4 playing loop", Do("screen"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>D5: the config readers are registered with the system, have loaded their tables and look rows up.</summary>
    [Fact]
    public void ConfigReadersAreRegisteredLoadedAndLookedUp()
    {
        StartRun();
        CfgCollectorManager cfg = CfgCollectorManager.Instance;
        Assert.Equal("Prefabs/GameScene/Prop/xcm_jb", cfg.pItemCfgReader.GetData(1).pResPath);
        Assert.Equal("Coin", cfg.pItemCfgReader.GetData(1).pName);
        Assert.Equal("Materials/GameScene/Road", cfg.pMaterialCfgReader.GetData(1).pResPath);
        Assert.Equal("Desert", cfg.pSceneryCfgReader.GetData(1).pName);
        Assert.Equal(1, cfg.pBossLogicStandCfgReader.GetData(1).id);
        Assert.NotNull(cfg.pBossLogicTauntCfgReader.GetData(1));
        Assert.Equal(3, cfg.pLoadingTipsCfgReader.pList.tipsList.Count);
        Assert.Equal("1", cfg.pOnlineCtlCfgReader.mList.versionCode);
        // An id nobody wrote answers nothing.
        Assert.Null(cfg.pItemCfgReader.GetData(99));
        Assert.Null(cfg.pBossLogicStandCfgReader.GetData(99));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>R17: the level picks its sky, the sky and fog colours run through their table, the camera and sky follow the ball.</summary>
    [Fact]
    public void SkyIsChosenPerLevelColoursRunAndCameraFollows()
    {
        string screen = StartRun(2);
        Assert.Equal(10301, SceneSectionManager.Instance.GetSelectLevelID());
        Assert.Contains("SkyBoxIce(Clone)", screen);
        Assert.Equal(2, SkyBoxLogic.Instance.GetCurIdSkyMap());
        Light light = SkyBoxLogic.Instance.GetSkyLight();
        Do("click Btn");
        Do("click BtnStart");
        Do("wait 3");
        // The first step of sky table 1 eases the light and the fog towards 0.494, 0.945, 1.
        Assert.InRange(light.color.g, 0.94f, 0.95f);
        Assert.Equal(light.color, RenderSettings.fogColor);
        Do("wait 10");
        // Its second step (after 10 s) turns them to 1, 0.78, 0.55.
        Assert.InRange(light.color.b, 0.5f, 0.7f);
        Vector3 ball = Ball.transform.position, cam = MoveBallCamera.Instance.transform.position;
        Assert.Equal(ball.z - 8f, cam.z, 2);
        Assert.Equal(4f, cam.y, 2);
        // The sky keeps to the camera's z (a frame late at most: 15 a second).
        Assert.InRange(SkyBoxLogic.Instance.transform.position.z, cam.z - 0.6f, cam.z);
        Assert.Empty(ScenePlayer.Errors);
    }

    static float[] Zs(string pool) { return Pool(pool).Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.position.z).OrderBy(z => z).ToArray(); }

    /// <summary>R10: the level's pieces are laid end to end from its tables, the next one added at each road point, the oldest let go, all released at the end.</summary>
    [Fact]
    public void TrackIsLaidExtendedAtRoadPointsAndReleased()
    {
        StartRun();
        // Laid on a device whose decimal point is a comma (de-DE), the coins lie 0.5 over the road, as
        // the tables write it.
        Assert.Contains("40006 (0.0, 0.5, 20.0)", RunHostIn("de_DE.UTF-8", "Crazy", "wait 1", "screen PropPool"));
        // Entry 1 of level 10101 (units 10001 and 10002): two pieces from the start offset with
        // their coins, the second unit's group of three 40 into its piece.
        Assert.Equal(new[] { "30001@-10", "30002@30" }, Live("Road"));
        Assert.Equal(new float[] { 10, 20, 40, 50, 60, 70, 70, 70 }, Zs("Prop"));
        Do("click Btn");
        Do("click BtnStart");
        Do("wait 2.2");
        // Past the second piece's start point (z 30) the third is joined at its end.
        Assert.Equal(new float[] { -10, 30, 70 }, Zs("Road"));
        Assert.True(Zs("Prop").Length > 8);
        Do("wait 2.7");
        // Past the third one's (z 70): a fourth, and the oldest of the four goes back to the pool.
        Assert.Equal(new float[] { 30, 70, 110 }, Zs("Road"));
        // The end (restart from the pause panel): everything of the run is released, the level laid anew.
        Do("click BtnPause");
        Do("click Btn2");
        Do("wait 1");
        Assert.Equal(new float[] { -10, 30 }, Zs("Road"));
        Assert.Equal(8, Zs("Prop").Length);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>R16: level 6 opens with track objects (unit 10004), each behaving on the track with the parts the start gives it.</summary>
    [Fact]
    public void TrackObjectsBehaveOnTheTrack()
    {
        StartRun(5);
        Transform Obj(string id) { return Pool("Prop").Cast<Transform>().First(t => t.name.StartsWith(id)); }
        Transform pole = Obj("40106").GetChild(0), monster = Obj("40102"), aircraft = Obj("40104"), mover = Obj("40103");
        Animator animator = monster.GetChild(0).GetChild(0).GetComponent<Animator>();
        float monsterZ = monster.position.z;
        // The traffic car within reach shows its effect; the scripted mover (VarSpeedData 1)
        // waits while the ball is farther than 30.
        Assert.True(Obj("40101").GetChild(0).Find("EffectAnimation").gameObject.activeSelf);
        Assert.Equal(40f, mover.position.z);
        Do("click Btn");
        Do("click BtnStart");
        bool taunt = false, reversePole = false, horn = false;
        for (int i = 0; i < 150; i++)
        {
            Do("frames 1");
            taunt |= animator.GetCurrentAnimatorStateInfo(0).IsName("Taunt");
            reversePole |= pole.Find("ReversePole").gameObject.activeSelf && !pole.Find("Pole").gameObject.activeSelf;
            horn |= Do("screen AudioPoolManager").Contains("audio=trumpet playing");
        }
        // The monster's idle steps (stand, taunt, move 5 ahead) run; the pole switches; the car
        // honks once the ball is within 15 of it.
        Assert.True(taunt && reversePole && horn);
        Assert.InRange(monster.position.z - monsterZ, 5f, 10f);
        // The mover has run its script: a second still, then 20 ahead.
        Assert.True(mover.position.z > 55f, "mover " + mover.position);
        // The aircraft keeps ahead of the ball, swaying, and drops a shot (40073) every 0.5 s.
        Assert.True(aircraft.position.z > Ball.transform.position.z + 20f && aircraft.position.x != 0f);
        Assert.True(Live("Prop").Count(n => n.StartsWith("40073")) >= 10);
        // The tornado (z 70) met the ball: it left a coin and its effect and went.
        Assert.False(Obj("40105").gameObject.activeSelf);
        Assert.Contains(Live("Prop"), n => n.StartsWith("40006") && n.EndsWith("@70"));
        Assert.Equal(new[] { "EScene_CM_02_007@70" }, Live("Effect"));
        Do("wait 1");
        Assert.Empty(Live("Effect"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>B2: pause freezes the run; vibrate, music and sound are switched and saved; restart lays the level anew.</summary>
    [Fact]
    public void PauseSwitchesAreSavedAndRestartReloads()
    {
        StartRun();
        Do("click Btn");
        Do("click BtnStart");
        Do("wait 1");
        Do("click BtnPause");
        float z = Ball.transform.position.z;
        Do("wait 1");
        Assert.Equal(z, Ball.transform.position.z);
        Do("click BtnVibrate");
        Do("click BtnMusic");
        Do("click BtnSound");
        MBPlayerData save = MBPlayerData.Instance;
        Assert.Equal(new[] { 0, 0, 0 }, new[] { save.pVibrate, save.pMusic, save.pSound });
        Assert.Equal(3, Regex.Matches(Do("screen MBPausePanel"), "ImageClose").Count);
        Assert.DoesNotMatch("audio=\\S+ playing", Do("screen"));
        Do("click BtnClose");
        Do("wait 1");
        Assert.True(Ball.transform.position.z > z + 10f);
        Do("click BtnPause");
        Do("click Btn2");
        Do("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Ball.transform.position.z);
        Assert.Contains("BtnStart", Do("screen MBGamePanel"));
        Assert.DoesNotContain("MBPausePanel", Do("screen"));
        Do("click BtnStart");
        Assert.DoesNotMatch("audio=\\S+ playing", Do("screen"));
        Assert.Empty(ScenePlayer.Errors);

        // A real restart: the switches come back from the save, and switching one on is saved too.
        string again = RunHost("Crazy", "wait 1", "click Btn", "click BtnStart", "screen Singleton of SEHAudioManager", "click BtnPause", "screen MBPausePanel", "click BtnMusic");
        Assert.Equal(3, Regex.Matches(again, "ImageClose").Count);
        Assert.Contains("audio=background4 stopped", again);
        again = RunHost("Crazy", "wait 1", "click Btn", "click BtnPause", "screen MBPausePanel");
        Assert.Matches("BtnVibrate[^\\n]*\\n *ImageClose", again);
        Assert.Matches("BtnMusic[^\\n]*\\n *ImageOpen", again);
        Assert.Matches("BtnSound[^\\n]*\\n *ImageClose", again);
    }

    /// <summary>B3: a fall offers a revive, the next ends the run; a reload replays it; the finish advances and saves the level; back leaves for the menu.</summary>
    [Fact]
    public void FallReviveFinishReloadAndBack()
    {
        StartRun();
        Do("click Btn");
        Do("click BtnStart");
        Do("hold right 1.2");
        Assert.True(Ball.transform.position.x > 10f);
        Assert.Contains("BtnRevive", Do("screen MBRevivePanel2"));
        Do("click BtnRevive");
        Do("wait 0.5");
        Assert.Equal(0f, Ball.transform.position.x);
        Do("hold left 1.2");
        string lost = Do("screen MBRevivePanel");
        Assert.Contains("\"当期关卡：1\"", lost);
        Assert.Contains("\"下一关玩家：40\"", lost);
        Assert.Contains("SystemCaller fail level 10", Do("log"));
        Do("click Btn2");
        Do("wait 1");
        Assert.Equal(0f, Ball.transform.position.z);
        Assert.Equal(0, MBPlayerData.Instance.pLevelID);

        Do("click BtnStart");
        Do("wait 20.1");
        string end = Do("screen MBEndPanel");
        Assert.Contains("\"玩家：20\"", end);
        Assert.Contains("\"下一关玩家：40\"", end);
        Assert.Equal(1, MBPlayerData.Instance.pLevelID);
        Do("click BtnNext");
        Do("wait 1");
        Assert.Equal(10201, SceneSectionManager.Instance.GetSelectLevelID());
        Assert.Contains("BtnStart", Do("screen MBGamePanel"));

        // Back from the start screen: the run is torn down and scene "1", the racing game's menu, starts.
        StartRun();
        Do("click BtnBack");
        Do("wait 1");
        string menu = Do("screen");
        Assert.Contains("scene 1,", menu);
        Assert.Contains("CMMainPanel", menu);
        Assert.DoesNotContain("SkyBoxPlane", menu);
        Assert.Single(Regex.Matches(menu, "^GameInterface ", RegexOptions.Multiline));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>The last level stays the last: finishing it (the U key opens the end panel) keeps level 6 and hides the next-level tip.</summary>
    [Fact]
    public void FinishingTheLastLevelKeepsIt()
    {
        StartRun(5);
        Do("click Btn");
        Do("key U");
        string end = Do("screen MBEndPanel");
        Assert.Contains("\"当期关卡：6\"", end);
        Assert.Contains("\"玩家：120\"", end);
        Assert.DoesNotContain("TextNextTips", end);
        Assert.Equal(5, MBPlayerData.Instance.pLevelID);
        Assert.Contains("SystemCaller finish level 15", Do("log"));
    }
}
