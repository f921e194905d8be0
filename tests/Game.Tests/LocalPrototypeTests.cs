using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Job S3: the hero runs the banked track under W/A/S/D and the camera follows.</summary>
public class LocalPrototypeTests : SceneTest
{
    /// <summary>W speeds the hero up the track; A drifts it onto the next side, banked 30 degrees: the
    /// hero takes its tilt, the camera rolls with it and follows behind, beside the bank.</summary>
    [Fact]
    public void HeroTiltsWithTheBankedTrackAndCameraFollows()
    {
        Start("Local");
        LocalHero hero = LocalHeroManager.Instance.pLocalHero;
        Transform camera = LocalCameraManager.Instance.pLocalCamera.pCamera.transform;
        Vector3 start = hero.transform.position;

        Do("hold W 2");
        Do("key A");
        Assert.Equal(0f, hero.GetZAngle);
        Do("wait 2");

        Vector3 now = hero.transform.position;
        Assert.True(now.z > start.z + 15f, "the hero runs forward: " + now);
        Assert.True(now.x < start.x - 1f, "A drifts the hero left: " + now);
        Assert.InRange(hero.GetZAngle, 10f, 30f);
        Assert.InRange(camera.eulerAngles.z, 5f, hero.GetZAngle);
        Assert.True(camera.position.x < now.x, "the camera moves out beside the bank: " + camera.position);
        Assert.InRange(now.z - camera.position.z, 3f, 7f);
        Assert.Empty(ScenePlayer.Errors);
    }
}
