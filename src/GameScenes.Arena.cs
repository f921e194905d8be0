using UnityEngine;

/// <summary>
/// The parts that the arena's and the Local track's missing art would hold, given to their blank
/// placeholders when the scene loads (the prefabs outlive a scene, so they get them once).
/// </summary>
public static partial class GameScenes
{
    private const float ArenaSkillRadius = 8f;      // a skill's hit area round where it is cast
    private const float LocalTrackRadius = 4f;      // from the Local track's axis to its sides
    private const float LocalTrackLength = 2000f;

    // A car's side hit boxes, in CCCharacterCol.Type order: F, B, L, R, FL, FR, BL, BR.
    private static readonly Vector3[] ArenaColPos =
    {
        new Vector3(0, 0.5f, 1.2f), new Vector3(0, 0.5f, -1.2f), new Vector3(-0.9f, 0.5f, 0), new Vector3(0.9f, 0.5f, 0),
        new Vector3(-0.7f, 0.5f, 0.9f), new Vector3(0.7f, 0.5f, 0.9f), new Vector3(-0.7f, 0.5f, -0.9f), new Vector3(0.7f, 0.5f, -0.9f),
    };

    private static readonly string[] ArenaSkillAreas = { "skill_02", "Skill_08", "Skill_5", "skill_04", "Skill_07", "skill_01", "Skill_6" };

    /// <summary>
    /// The arena: a 30 x 30 floor on the ground layer (13) under the level layout; each car a
    /// kinematic body (the trigger messages need one) with eight side hit boxes (layer 17), a ground
    /// box and, on the AI car, the sensor ahead; each skill's hit area a trigger sphere. The AI cars
    /// turn back at the walls round the floor (layer 14).
    /// </summary>
    private static void ArenaParts()
    {
        GameObject floor = new GameObject("Floor", typeof(BoxCollider));
        floor.layer = PELLEVIKLayerDefine.Layer_Ground_Index;
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.GetComponent<BoxCollider>().size = new Vector3(30f, 1f, 30f);
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = new GameObject("Wall", typeof(BoxCollider));
            wall.layer = PELLEVIKLayerDefine.Layer_Wall_Index;
            wall.transform.eulerAngles = new Vector3(0, i * 90f, 0);
            wall.transform.position = wall.transform.rotation * new Vector3(0, 0, 15.5f);
            wall.GetComponent<BoxCollider>().size = new Vector3(32f, 2f, 1f);
        }
        ArenaCar("PELLEVIK/Player/Player", false);
        ArenaCar("PELLEVIK/Player/AIPlayer", true);
        foreach (string skill in ArenaSkillAreas)
        {
            SphereCollider area = ((GameObject)Resources.Load("Prefabs/Effects/" + skill)).GetComponent<SphereCollider>();
            area.isTrigger = true;
            area.radius = ArenaSkillRadius;
        }
        // The pooled areas that no skill hides again hide themselves, as SEHEffectManage's pool expects.
        foreach (string skill in new[] { "skill_02", "Skill_08", "Skill_07" })
            ((GameObject)Resources.Load("Prefabs/Effects/" + skill)).GetComponent<HidePrefabs>();
    }

    private static void ArenaCar(string path, bool ai)
    {
        GameObject car = (GameObject)Resources.Load(path);
        if (car.GetComponents<Rigidbody>().Length > 0)
            return;
        car.AddComponent<Rigidbody>().isKinematic = true;
        for (int i = 0; i < ArenaColPos.Length; i++)
            ArenaCarPart<CCCharacterCol>(car, "Col" + (CCCharacterCol.Type)i, PELLEVIKLayerDefine.Layer_Character_Index, ArenaColPos[i], new Vector3(0.6f, 1f, 0.6f)).m_type = (CCCharacterCol.Type)i;
        ArenaCarPart<CCGroundTrigger>(car, "Ground", 0, Vector3.zero, new Vector3(1f, 0.4f, 1f));
        if (ai)
            ArenaCarPart<CCAiPlayerTrigger>(car, "Sensor", 0, new Vector3(0, 0.5f, 2.5f), Vector3.one);
    }

    private static T ArenaCarPart<T>(GameObject car, string name, int layer, Vector3 pos, Vector3 size) where T : Component
    {
        GameObject part = car.transform.Find(name).gameObject;
        part.layer = layer;
        part.transform.localPosition = pos;
        BoxCollider box = part.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        T component = part.AddComponent<T>();
        // The placeholder makes up a car for the part's car field; the car's Init hands it itself.
        foreach (ColCarPlayer madeUp in part.GetComponentsInChildren<ColCarPlayer>(true))
            Object.DestroyImmediate(madeUp.gameObject);
        return component;
    }

    /// <summary>
    /// The Local track: its twelve child paths are the sides of a twelve-sided prism along z, path k
    /// banked (k - 1) x 30 degrees round the prism's axis (the hero takes the tilt of the side under
    /// it), each side a long box on the ground layer (13) with its start point 1.1 over it (the hero
    /// keeps 1 to 1.2 over the ground).
    /// </summary>
    private static void LocalTrackParts()
    {
        Transform track = Resources.Load<GameObject>("Prefabs/MyLocal/Path2").transform;
        for (int i = 1; i <= 12; i++)
        {
            Transform side = track.Find("ChildPath0" + i);
            side.gameObject.layer = (int)EItemLayer.Ground;
            side.localEulerAngles = new Vector3(0, 0, (i - 1) * 30f);
            side.localPosition = (side.localRotation * Vector3.up - Vector3.up) * LocalTrackRadius;
            BoxCollider box = side.GetComponent<BoxCollider>();
            box.center = new Vector3(0, -0.1f, LocalTrackLength / 2);
            box.size = new Vector3(2 * LocalTrackRadius * Mathf.Tan(15f * Mathf.Deg2Rad), 0.2f, LocalTrackLength);
            side.Find("StartPoint").localPosition = new Vector3(0, 1.1f, 0);
        }
    }
}
