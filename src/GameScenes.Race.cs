using UnityEngine;

/// <summary>
/// The race's parts of the scenes' start: what the race's missing art would hold, given once to the
/// blank placeholders when the scene loads (see the Ladder start's cake and rocket).
/// </summary>
public static partial class GameScenes
{
    /// <summary>The track's pieces, as the level tables lay them.</summary>
    private static readonly string[] sRoads = { "Prefabs/GameScene/Road/Road01", "Prefabs/GameScene/Road/Road02", "Prefabs/GameScene/Road/Road03" };

    /// <summary>The race's parts (scene Main).</summary>
    private static void RaceParts()
    {
        RoadParts();
    }

    /// <summary>
    /// The road pieces of the race and the ball run: 40 long (the tables lay a unit's coins at 10, 20
    /// and 30), a start-point trigger that adds the next piece, and a ground 30 wide on the Ground layer
    /// with its top at the piece's height.
    /// </summary>
    private static void RoadParts()
    {
        foreach (string path in sRoads)
        {
            Transform road = Resources.Load<GameObject>(path).transform;
            road.Find("Point/EndPoint").localPosition = new Vector3(0, 0, 40);
            BoxCollider start = road.Find("Point/StartPoint").GetComponent<BoxCollider>();
            start.isTrigger = true;
            start.size = new Vector3(20, 4, 1);
            start.GetComponent<RoadPoint>();
            GameObject ground = road.Find("Ground").gameObject;
            ground.layer = (int)EItemLayer.Ground;
            BoxCollider box = ground.GetComponent<BoxCollider>();
            box.center = new Vector3(0, -0.5f, 20);
            box.size = new Vector3(30, 1, 40);
        }
    }
}
