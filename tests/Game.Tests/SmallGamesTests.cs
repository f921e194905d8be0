using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs S1, S2, S4, S5: the small games, each from its own scene.</summary>
public class SmallGamesTests : SceneTest
{
    /// <summary>S1: tap to jump each sliding layer, land and score, combo, rocket, death, revive, pause, again.</summary>
    [Fact]
    public void LadderJumpsScoresRocketsDiesRevivesPausesAndRestarts()
    {
        Start("Ladder");
        Transform player = GameObject.Find("Player").transform;
        GameManager game = GameManager.instance;
        Transform camera = player.GetComponent<Ladder_Player>().m_Camera;
        Do("click StartButton");
        // Too early a jump comes back down on the start floor (paused meanwhile; stopped in its top, as
        // deep as the last step's fall: no solver); from there the player jumps again, onto the first
        // layer, and standing still is knocked off by the next one; Again starts afresh.
        Do("tap 640 360");
        Do("click PauseButton");
        Do("wait 1.5");
        Assert.InRange(player.position.y, -5.5f, -4.9f);
        Do("click ContinueButton");
        Do("tap 640 360");
        Do("wait 4.5");
        Assert.Equal(GameManager.Status.Fail, game.status);
        Assert.Equal(1, game.my_Score);
        Do("click AgainPanel/AgainButton");
        Do("wait 0.7");
        // A layer slides in every 1.5 s; tapped late, the player lands on it once it has stopped.
        for (int i = 0; i < 4; i++) { Do("tap 640 360"); Do("wait 1.43"); }
        Assert.Equal(4, game.my_Score);
        Assert.Equal(4, game.cb_num);
        Assert.InRange(player.position.y, -1.1f, -0.9f);
        Assert.InRange(camera.position.y, 0.3f, 1.1f);

        // The fifth layer carries a rocket: the jump over it flies the player up and ten layers stack.
        Do("tap 640 360");
        Do("wait 4");
        Assert.Equal(14, game.my_Score);
        Assert.InRange(player.position.y, 8.9f, 9.1f);
        Assert.True(camera.position.y > 8f, "the camera follows up: " + camera.position);

        // Standing still, the next layer knocks the player off; the again panel shows the scores.
        Do("wait 4");
        Assert.Equal(GameManager.Status.Fail, game.status);
        string panel = Do("screen AgainPanel");
        Assert.Contains("Score (0.0, 120.0) \"14\"", panel);
        Assert.Equal(14, PlayerPrefs.GetInt("MaxScore"));

        // Revive: back on the last layer; the layer that struck slides in again and is jumped.
        Do("click ResurgenceButton");
        Assert.Equal(GameManager.Status.Playing, game.status);
        Assert.InRange(player.position.y, 8.9f, 9.1f);
        Do("wait 0.7");
        Do("tap 640 360");
        Do("wait 1.5");
        Assert.Equal(15, game.my_Score);

        // Pause stops the sliding layer; continue lets it go on.
        Do("click PauseButton");
        Transform sliding = GameObject.Find("Cakes").transform.Cast<Transform>().Last();
        float x = sliding.position.x;
        Do("wait 1");
        Assert.Equal(x, sliding.position.x);
        Do("click ContinueButton");
        Do("wait 0.2");
        Assert.NotEqual(x, sliding.position.x);

        // Again: a fresh run from the start floor.
        Do("click PauseButton");
        Do("click PausePanel/AgainButton");
        Do("wait 0.5");
        Assert.Equal(0, game.my_Score);
        Assert.Equal(GameManager.Status.Playing, game.status);
        Assert.InRange(player.position.y, -5.1f, -4.9f);
        Assert.Empty(ScenePlayer.Errors);
    }

    static Transform Target()
    {
        return GameObject.Find("BlockParent").transform.Cast<Transform>().Where(b => b.name.StartsWith("block")).OrderBy(b => b.position.y).Last();
    }
    static string Score() { return UIManager.instance.scoreText.text; }
    // Press mid-screen for as many frames as the distance needs (0.38 charge a frame, 5 a world unit).
    static void Hop(float distance)
    {
        int frames = (int)Mathf.Round(distance / 0.2f / 0.38f);
        Do("drag 640 360 640 360 " + ((frames - 1) / 30f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Do("wait 1.3");
    }

    /// <summary>S2: charge and jump to the next block, scoring and a bonus block, fail and revive.</summary>
    [Fact]
    public void HopChargesJumpsScoresBonusFailsAndRevives()
    {
        Start("Hop");
        Transform player = GameObject.Find("Player").transform;
        // A tap on the pause button is no jump, and does not spoil the next one.
        Do("tap 1200 660");
        Assert.NotNull(ScenePlayer.FindActive("PausePanel"));
        Do("click ContinueButton");
        int bonus = 0;
        for (int i = 0; i < 20 && bonus == 0; i++)
        {
            Transform target = Target();
            int before = int.Parse(Score());
            Hop(Mathf.Abs(target.position.x - player.position.x));
            Assert.True((player.position - target.position).sqrMagnitude < 0.05f, "lands on " + target.name + ": " + player.position);
            Assert.True(int.Parse(Score()) >= before + 2, "a perfect landing scores 2 or more");
            bonus = target.name == "block9" ? 5 : target.name == "block10" ? 15 : target.name == "block11" ? 10 : 0;
        }
        Assert.NotEqual(0, bonus);
        Assert.Contains("ClipAtPoint", Do("screen"));
        int score = int.Parse(Score());
        Do("wait 2.6");
        Assert.Equal(score + bonus, int.Parse(Score()));

        // Overshoot: the player falls, the result panel shows; revive puts it back on its block.
        Vector3 block = player.position;
        Hop(Mathf.Abs(Target().position.x - player.position.x) + 3f);
        Do("wait 2");
        Assert.Contains("\"" + Score() + "\"", Do("screen ResultPanel"));
        Do("click ResurgenceButton");
        Assert.Null(ScenePlayer.FindActive("ResultPanel"));
        Assert.True((player.position - block).sqrMagnitude < 0.1f, "revived on its block: " + player.position);
        score = int.Parse(Score());
        Transform next = Target();
        Hop(Mathf.Abs(next.position.x - player.position.x));
        Assert.True(int.Parse(Score()) > score);
        // A near miss just beyond the block is nudged back onto it.
        score = int.Parse(Score());
        Hop(Mathf.Abs(Target().position.x - player.position.x) + 0.7f);
        Assert.True(int.Parse(Score()) > score, "a near miss beyond the block lands: " + player.position);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>S4: the plane mode's start puts the plane 12 over the origin and PlaneCamera at (0, 80, 30).
    /// Clicks go to the plane's SetTargetPos, which is empty, so it stays; the section
    /// manager hands the plane's place on to the section logic, which no plane code starts, so no
    /// section is laid. A process of its own: the section logic is not left started by another test.</summary>
    [Fact]
    public void PlaneModeStartsAndTakesClicks()
    {
        string output = RunHost("Plane", "wait 1", "tap 640 360", "tap 100 600", "wait 1", "screen", "log");
        string[] screen = output.Substring(output.LastIndexOf("== screen")).Split('\n').Skip(1).Where(l => l.Trim() != "").ToArray();
        Assert.Equal(new[] { "PlaneSectionManager (0.0, 0.0, 0.0)", "PlaneCamera (0.0, 80.0, 30.0)", "PlanePlayer (0.0, 12.0, 0.0)" }, screen);
    }

    /// <summary>S5: the test character runs forward, steps left and right, jumps and comes down.</summary>
    [Fact]
    public void RoleTestRunsStepsAndJumps()
    {
        Start("RoleTest");
        Transform role = GameObject.Find("Role").transform;
        float z = role.position.z;
        Do("wait 1");
        Assert.True(role.position.z > z + 20f, "runs forward: " + role.position);
        Do("key A");
        Assert.Equal(-1f, role.position.x, 3);
        Do("key D");
        Do("key D");
        Assert.Equal(1f, role.position.x, 3);
        Do("key W");
        Do("wait 0.3");
        Assert.True(role.position.y > 1f, "jumps: " + role.position);
        Do("wait 1");
        Assert.InRange(role.position.y, -0.1f, 0.1f);
        Assert.Empty(ScenePlayer.Errors);
    }
}
