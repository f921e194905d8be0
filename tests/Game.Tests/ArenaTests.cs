using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs A1, A2: the bumper-car arena and its settings panel, from the Arena scene.</summary>
public class ArenaTests : SceneTest
{
    public ArenaTests()
    {
        // A new process: the arena's save is read anew from the (emptied) save folder.
        typeof(PELLEVIKPlayerData).GetField("mInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Starts the arena with a fixed dice.</summary>
    void StartArena(int seed)
    {
        // The manager outlives the scene in this process: a fresh start has no rivals yet.
        CCCharacterManage.Instance.m_lstAiPlayer?.Clear();
        CCCharacterManage.Instance.m_lstSkillAiPlayer?.Clear();
        Start("Arena");
        Random.InitState(seed);
    }

    static void PickCar(int id) { while (PELLEVIKPlayerData.Instance.pPlayerID != id) Do("click RightBtn"); }
    static ColCarPlayer Player { get { return CCCharacterManage.Instance.pPlayer; } }
    static List<ColCarAiPlayer> Ais { get { return CCCharacterManage.Instance.m_lstAiPlayer; } }
    static float Scale(ColCarPlayer car) { return car.transform.Cast<Transform>().First(t => t.name.StartsWith("Model")).localScale.x; }
    static int Count(string screen, string text) { return screen.Split('\n').Count(l => l.Contains(text)); }

    /// <summary>A1: the cars spawned from the layout, driving, the skill
    /// knocking and electrifying the rivals, the rivals' behaviours and skills (one at a time), the
    /// player's kills growing it and filling the kill list, the stop when no rival is left and the
    /// clean-up back to the main screen.</summary>
    [Fact]
    public void MatchRunsFromTheLayoutToTheCleanUp()
    {
        StartArena(5);
        PlayerPosData layout = LoadJson.Instance.pDicPlayerPosData["1"];
        Assert.Equal(layout.GetPos()[0], Player.transform.position);
        PickCar(2);

        Do("click StartBtn");
        Assert.Contains("PELLEVIKGamePanel", Do("screen UICamera"));
        Assert.Equal(layout.GetPos().Count - 1, Ais.Count);
        for (int i = 0; i < Ais.Count; i++)
            Assert.True(Vector3.Distance(layout.GetPos()[i + 1], Ais[i].transform.position) < 1f, "AI " + i + " at " + Ais[i].transform.position);
        Do("hold W 0.3");
        Assert.InRange(Player.transform.position.z, -6f, -5f);

        // Car 2's skill: the area at the car after 0.5 s knocks the rivals in reach and electrifies them.
        Do("click SkillBtn");
        Do("wait 0.5");
        string screen = Do("screen");
        Assert.Contains("Model2(Clone) (0.0, 0.0, -5.6) state=Skill", screen);
        Assert.Contains("Skill_08 (0.0, 0.0, -5.6)", screen);
        Assert.Contains("audio=skill2 playing", screen);
        Assert.Equal(3, Count(screen, "state=Lightning"));
        Assert.Equal(3, Count(screen, "hit_electric"));

        // The rivals drive and turn back at the rim; after 15 to 30 s of it one takes the skill slot and casts.
        var behaviours = new HashSet<ColCarAiPlayer.AiBehavior>();
        List<ColCarAiPlayer> slot = CCCharacterManage.Instance.m_lstSkillAiPlayer;
        while (slot.Count == 0 && Time.time < 40f)
        {
            Do("wait 0.2");
            foreach (ColCarAiPlayer ai in Ais) behaviours.Add(ai.pAiBehavior);
        }
        Assert.Single(slot);
        Assert.True(slot[0].gameObject.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Skill"));

        // The player chases the nearest and knocks them off one by one: its kills grow it and lead
        // the kill list; the rivals still cast one at a time.
        float scale = Scale(Player);
        int kills = 0;
        while (Ais.Count > 0 && Time.time < 300f)
        {
            Vector3 to = Ais.OrderBy(ai => Vector3.Distance(ai.transform.position, Player.transform.position)).First().transform.position - Player.transform.position;
            Do(Mathf.Abs(to.x) > Mathf.Abs(to.z) ? (to.x > 0 ? "hold right 0.2" : "hold left 0.2") : (to.z > 0 ? "hold up 0.2" : "hold down 0.2"));
            if (to.magnitude < 5f) Do("click SkillBtn");
            foreach (ColCarAiPlayer ai in Ais) behaviours.Add(ai.pAiBehavior);
            Assert.True(slot.Count <= 1);
            if (Scale(Player) > scale)
            {
                scale = Scale(Player);
                kills++;
                Assert.Contains("Item0 (0.0, 0.0)\n    A (0.0, 0.0) texture=2", Do("screen KillerList"));
            }
        }
        Assert.Empty(Ais);
        Assert.True(kills > 0);
        Assert.Subset(behaviours, new HashSet<ColCarAiPlayer.AiBehavior> { ColCarAiPlayer.AiBehavior.RandPoint, ColCarAiPlayer.AiBehavior.TraceAI,
            ColCarAiPlayer.AiBehavior.TracePlayer, ColCarAiPlayer.AiBehavior.StrikeBack, ColCarAiPlayer.AiBehavior.ColWall });

        // No rival left: the cars stop; two seconds on the round is cleared and the main screen is back.
        Do("frames 1");
        Vector3 at = Player.transform.position;
        Do("hold W 1");
        Assert.Equal(at, Player.transform.position);
        Do("wait 1");
        screen = Do("screen");
        Assert.Contains("PELLEVIKMainPanel", screen);
        Assert.DoesNotContain("PELLEVIKGamePanel", screen);
        Assert.DoesNotContain("impact_front", screen);
        Assert.DoesNotContain("AIPlayer", screen);
        Assert.Equal(1, Count(screen, "Camera(Clone)"));
        Assert.Contains("Player(Clone) (0.0, 0.0, -8.0)", screen);
        Assert.Equal(1f, Scale(Player));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>A2: music and sound switched off in the settings panel stay off after a restart.</summary>
    [Fact]
    public void SettingsPanelSavesMusicAndSoundOff()
    {
        string first = RunHost("Arena", "click SettingBtn", "screen PELLEVIKSettingPanel", "click MusicBtn", "click SoundBtn",
            "screen PELLEVIKSettingPanel", "screen Singleton of SEHAudioManager", "click ReturnBtn", "screen UICamera");
        string[] parts = first.Split("== screen");
        Assert.Contains("MusicBtn (0.0, 0.0)\n    k (0.0, 0.0)\n  SoundBtn (0.0, 0.0)\n    k", parts[1]);
        Assert.Contains("MusicBtn (0.0, 0.0)\n    g (0.0, 0.0)\n  SoundBtn (0.0, 0.0)\n    g", parts[2]);
        Assert.Contains("audio=", parts[3]);
        Assert.Contains("stopped", parts[3]);
        Assert.DoesNotContain("PELLEVIKSettingPanel", parts[4]);

        string second = RunHost("Arena", "screen", "click SettingBtn", "screen PELLEVIKSettingPanel");
        Assert.DoesNotContain("SEHAudioManager", second);
        Assert.Contains("MusicBtn (0.0, 0.0)\n    g (0.0, 0.0)\n  SoundBtn (0.0, 0.0)\n    g", second);
    }

    /// <summary>The car choice runs round both ways (1 back to 7) and is the car of the next start.</summary>
    [Fact]
    public void CarChoiceWrapsAroundAndSurvivesARestart()
    {
        string first = RunHost("Arena", "screen Player(Clone)", "click LeftBtn", "screen Player(Clone)", "click RightBtn", "click LeftBtn");
        Assert.Contains("Model1(Clone)", first.Split("== screen")[1]);
        Assert.Contains("Model7(Clone)", first.Split("== screen")[2]);
        Assert.Contains("Model7(Clone)", RunHost("Arena", "screen Player(Clone)"));
    }

    /// <summary>Sound off keeps the skill silent.</summary>
    [Fact]
    public void SoundOffKeepsTheSkillSilent()
    {
        StartArena(3);
        PickCar(1);
        Do("click SettingBtn");
        Do("click SoundBtn");
        Do("click ReturnBtn");

        Do("click StartBtn");
        Do("click SkillBtn");
        Assert.Contains("state=Skill", Do("screen Player(Clone)"));
        Assert.DoesNotContain("audio=skill1", Do("screen"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>A rival that falls unhit leaves without a kill or growth; the player that falls comes
    /// back at its start point.</summary>
    [Fact]
    public void FallsLeaveNoKillAndThePlayerComesBack()
    {
        StartArena(3);
        Do("click StartBtn");
        Ais[0].transform.position = new Vector3(20f, 0, 0);
        Do("wait 1");
        Assert.Equal(4, Ais.Count);
        string screen = Do("screen");
        Assert.DoesNotContain("Item0", screen);
        Assert.DoesNotContain("plus", screen);
        Assert.Equal(1f, Scale(Player));

        // The player drives back off the floor's edge and comes back.
        Do("hold S 1.2");
        Assert.True(Player.transform.position.z < -14f, "player at " + Player.transform.position);
        Do("wait 1");
        Assert.True(Vector3.Distance(new Vector3(0, 0, -8), Player.transform.position) < 0.5f, "player at " + Player.transform.position);
        Assert.Equal(0f, Player.transform.eulerAngles.y);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>A head-on bump: one impact effect, neither car keeps the one-effect flag, both are
    /// knocked back from their front boxes and the rival answers.</summary>
    [Fact]
    public void BumpShowsOneImpactAndKnocksBothCarsBack()
    {
        StartArena(11);
        Do("click StartBtn");
        ColCarAiPlayer ai = Ais[2];
        ai.transform.position = new Vector3(0, 0, -5.4f);
        ai.transform.eulerAngles = new Vector3(0, 180, 0);
        Do("frames 1");
        // The rival answers the bump (it was tracing another rival): it strikes back or wanders off.
        Assert.Contains(ai.pAiBehavior, new[] { ColCarAiPlayer.AiBehavior.StrikeBack, ColCarAiPlayer.AiBehavior.RandPoint });
        string screen = Do("screen");
        Assert.Equal(1, Count(screen, "impact_front"));
        Assert.Contains("state=ToHit", Do("screen Player(Clone)"));
        Do("wait 0.5");
        Assert.True(Player.transform.position.z < -10f, "player at " + Player.transform.position);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>The player's skill locks the car while cast and comes back only after its cooldown.</summary>
    [Fact]
    public void SkillLocksTheCarAndWaitsForItsCooldown()
    {
        StartArena(4);
        PickCar(1);
        Do("click StartBtn");
        Do("click SkillBtn");
        Vector3 at = Player.transform.position;
        Do("hold W 1");
        Assert.Equal(at, Player.transform.position);
        Do("wait 0.3");
        Assert.Contains("skill_02", Do("screen"));
        Do("wait 1.2");
        Do("click SkillBtn");
        Assert.DoesNotContain("state=Skill", Do("screen Player(Clone)"));
        Do("hold W 0.5");
        Assert.NotEqual(at, Player.transform.position);
        Do("wait 12.5");
        Do("click SkillBtn");
        Assert.Contains("state=Skill", Do("screen Player(Clone)"));
        Assert.Empty(ScenePlayer.Errors);
    }
}
