using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Job S3: the hero runs the banked track under W/A/S/D and the camera follows.</summary>
public class LocalPrototypeTests : SceneTest
{
    /// <summary>W speeds the hero up the track; A (D) drifts it onto the next side to the left (right),
    /// banked 30 (330) degrees: the hero keeps over the track and takes the shortest tilt to it, the
    /// camera rolls the same way and follows behind, out beside the bank. D mirrors A.</summary>
    [Theory]
    [InlineData("A", 1f)]
    [InlineData("D", -1f)]
    public void HeroTiltsWithTheBankedTrackAndCameraFollows(string key, float left)
    {
        Start("Local");
        LocalHero hero = LocalHeroManager.Instance.pLocalHero;
        Transform camera = LocalCameraManager.Instance.pLocalCamera.pCamera.transform;
        Vector3 start = hero.transform.position;

        Do("hold W 2");
        Do("key " + key);
        Assert.Equal(0f, hero.GetZAngle);
        Do("wait 2");

        Vector3 now = hero.transform.position;
        float tilt = left * Signed(hero.GetZAngle);
        Assert.True(now.z > start.z + 15f, "the hero runs forward: " + now);
        Assert.True(left * (start.x - now.x) > 1f, key + " drifts the hero sideways: " + now);
        // The track's axis runs 4 under the first side; the hero keeps 1 to 1.2 over the sides.
        Assert.InRange(new Vector3(now.x, now.y + 4f, 0).magnitude, 4.9f, 5.3f);
        Assert.InRange(tilt, 10f, 30f);
        Assert.InRange(left * Signed(camera.eulerAngles.z), 5f, 30f);
        Assert.True(left * (now.x - camera.position.x) > 0f, "the camera moves out beside the bank: " + camera.position);
        Assert.InRange(now.z - camera.position.z, 3f, 7f);
        Assert.Empty(ScenePlayer.Errors);
    }

    private static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }
}
