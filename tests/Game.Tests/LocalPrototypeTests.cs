using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Job S3: the hero runs the track under W/A/S/D and the camera follows.</summary>
public class LocalPrototypeTests : SceneTest
{
    [Fact]
    public void HeroRunsUnderKeysAndCameraFollows()
    {
        Start("Local");
        LocalHero hero = LocalHeroManager.Instance.pLocalHero;
        Transform camera = LocalCameraManager.Instance.pLocalCamera.pCamera.transform;
        Vector3 start = hero.transform.position;

        Do("hold W 1");
        Do("key A");
        Do("wait 2");

        Vector3 now = hero.transform.position;
        Assert.True(now.z > start.z + 5f, "the hero runs forward: " + now);
        Assert.True(now.x < start.x - 0.5f, "A drifts the hero left: " + now);
        Assert.InRange(now.z - camera.position.z, 3f, 7f);
        Assert.Empty(ScenePlayer.Errors);
    }
}
