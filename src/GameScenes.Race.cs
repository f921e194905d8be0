using UnityEngine;

/// <summary>
/// The race's parts of the scenes' start: what the race's missing art would hold, given once to the
/// blank placeholders when the scene loads (see the Ladder start's cake and rocket).
/// </summary>
public static partial class GameScenes
{
    /// <summary>The track's pieces, as the level tables lay them.</summary>
    private static readonly string[] sRoads = { "Prefabs/GameScene/Road/Road01", "Prefabs/GameScene/Road/Road02", "Prefabs/GameScene/Road/Road03" };
    /// <summary>The roads' start points' layer.</summary>
    private const int RoadPointLayer = 30;
    /// <summary>The cars SEHCharacterManager makes the player and the rivals from.</summary>
    private static readonly string[] sCars = { "Jeep", "Scooter", "Motorcycle", "Airship", "4101", "1101_Bicycle", "2101_Bicycle", "3101_Bicycle", "5101_Bicycle" };

    /// <summary>
    /// The race's parts (scene Main): the road, the cars, the track's props, the HUD's countdown
    /// digits, the results' stars and the level select item's tween.
    /// </summary>
    private static void RaceParts()
    {
        RoadParts();
        foreach (string name in sCars)
        {
            GameObject car = Resources.Load<GameObject>(SEHCharacterManager.CAR_PREFAB_PATH + name);
            car.tag = "Car";
            // The model with its animator is the first child; the controller's capsule stands on
            // the car's foot; the body moves only by the controller.
            car.transform.GetChild(0).GetComponent<Animator>();
            car.GetComponent<Rigidbody>().isKinematic = true;
            car.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
            // The ground trigger under the car is also what meets the roads' start points (layer 26,
            // RoadPoint); a rival's children go to its own layer (SEHAIPlayer.Init), so only the
            // player's car adds road.
            GameObject ground = Trigger(car, "GroundTrigger", new Vector3(0, 0.1f, 0), new Vector3(1, 0.4f, 1));
            ground.layer = 26;
            ground.GetComponent<GroundTrigger>();
            Trigger(car, "FrontTrigger", new Vector3(0, 1, 1.2f), new Vector3(1, 1, 0.4f));
            Trigger(car, "LeftSideTrigger", new Vector3(-0.8f, 1, 0), new Vector3(0.4f, 1, 1.5f));
            Trigger(car, "RightSideTrigger", new Vector3(0.8f, 1, 0), new Vector3(0.4f, 1, 1.5f));
            // The trigger the props answer (PropBaseCollider: layer 15), over the car's body, where the
            // magnet pulls coins (the tables lay no prop under the start, z 0).
            Trigger(car, "PropTrigger", new Vector3(0, 1, 0.5f), new Vector3(1.5f, 2, 4)).layer = 15;
        }

        // Each prop of ItemConfig.csv has its type (the type column) and a trigger where PropBase
        // looks for it (child 0, "Collider", one child): an obstacle's is bare, on the Obstacle layer
        // (met by the cars' front and side triggers), a boost belt's bare on the PhysicalTrigger layer
        // tagged "Acc" (met by the ground trigger), any other's answers the player's prop trigger.
        // An obstacle also has a head (child 0, "ColliderHead", one child) on the FrontTrigger layer,
        // which a shielded car meets in its place within 10 (HitAwayInvincible). A coin is pulled to
        // a car with the magnet (AniSelfBase.beSuck).
        ItemCfgReader items = CfgCollectorManager.Instance.pItemCfgReader;
        ItemCfgUnit item;
        for (int id = 1; (item = items.GetData(id)) != null; id++)
        {
            GameObject prop = Resources.Load<GameObject>(item.pResPath);
            PropType type = (PropType)int.Parse(item.pType);
            PropBase propBase = prop.GetComponent<PropBase>();
            JsonUtility.FromJsonOverwrite("{\"type\":" + (int)type + "}", propBase);
            GameObject collider = prop.transform.GetChild(0).Find("Collider").GetChild(0).gameObject;
            collider.GetComponent<BoxCollider>().isTrigger = true;
            if (type == PropType.Obstacle)
            {
                collider.layer = (int)EItemLayer.Obstacle;
                propBase.HitAwayInvincible = true;
                propBase.HitAwayDis = 10;
                GameObject head = prop.transform.GetChild(0).Find("ColliderHead").GetChild(0).gameObject;
                head.layer = (int)EItemLayer.FrontTrigger;
                head.GetComponent<BoxCollider>().isTrigger = true;
            }
            else if (type == PropType.AccProp)
            {
                collider.layer = (int)EItemLayer.PhysicalTrigger;
                collider.tag = "Acc";
            }
            else
                collider.GetComponent<PropBaseCollider>();
            if (type == PropType.Coin)
                prop.GetComponent<AniSelfBase>().beSuck = true;
        }

        // The HUD's 3-2-1 (CMGamePanel shows Nums' children by index) and the results' three stars
        // (each with its filling "On") and the race view's three tips.
        Transform nums = Resources.Load<GameObject>("Prefabs/UI/CMGamePanel").transform.Find("Nums");
        Transform results = Resources.Load<GameObject>("Prefabs/UI/CMVictoryPanel").transform;
        for (int i = 1; i <= 3; i++)
        {
            nums.Find(i.ToString());
            results.Find("CMUIRaceVic/UI/Content/Stars/Star" + i + "/On").GetComponent<UGUI.UITweenerFill>();
            results.Find("CMUIRaceVic/UI/Content/TipContent/Txt" + i).GetComponent<UnityEngine.UI.Text>();
            results.Find("CMUIFruitVic/UI/CulContent/Stars/Star" + i + "/On").GetComponent<UGUI.UITweenerFill>();
        }
        // The level select's item moves in its reveal (CMSelectItem.EffectCtl).
        Resources.Load<GameObject>("Prefabs/UI/CMLevelPanel").transform.Find("CMUILevelInfo/CMUISelectInfo/SelectItem").GetComponent<UGUI.UITweenPosition>();
    }

    /// <summary>A car's trigger box of that name, where it sits on the car.</summary>
    private static GameObject Trigger(GameObject car, string name, Vector3 position, Vector3 size)
    {
        Transform t = car.transform.Find(name);
        t.localPosition = position;
        BoxCollider box = t.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return t.gameObject;
    }

    /// <summary>
    /// The road pieces of the race and the ball run: 40 long (the tables lay a unit's coins 10 apart),
    /// a start-point trigger that adds the next piece, and a ground 30 wide on the Ground layer
    /// with its top at the piece's height. The ground runs on 280 past the piece's end, as far as a
    /// rival may lead the player (SEHAIPlayer.RestrictAIOffset), so a rival ahead of the road laid so
    /// far still drives on ground. The start points are on a layer of their own that, in the project's
    /// layer settings, meets only the player's road probe (layer 26: the car's ground trigger, the ball's
    /// probe), as RoadPoint switches itself off at its first contact.
    /// </summary>
    private static void RoadParts()
    {
        for (int layer = 0; layer < 32; layer++)
        {
            if (layer != 26)
                Physics.IgnoreLayerCollision(RoadPointLayer, layer);
        }
        foreach (string path in sRoads)
        {
            Transform road = Resources.Load<GameObject>(path).transform;
            road.Find("Point/EndPoint").localPosition = new Vector3(0, 0, 40);
            BoxCollider start = road.Find("Point/StartPoint").GetComponent<BoxCollider>();
            start.isTrigger = true;
            start.size = new Vector3(20, 4, 1);
            start.GetComponent<RoadPoint>();
            start.gameObject.layer = RoadPointLayer;
            GameObject ground = road.Find("Ground").gameObject;
            ground.layer = (int)EItemLayer.Ground;
            BoxCollider box = ground.GetComponent<BoxCollider>();
            box.center = new Vector3(0, -0.5f, 160);
            box.size = new Vector3(30, 1, 320);
        }
    }
}
