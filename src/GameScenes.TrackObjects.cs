using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track objects' part of the scenes' start: their prefabs are blank, so each is given
/// once, when the scene loads, the item that drives it and its behaviour script (see the Ladder
/// start's cake and rocket), found by the ids the level tables lay them under (UnitPath).
/// </summary>
public static partial class GameScenes
{
    private static void TrackObjectParts()
    {
        Dictionary<string, UnitPathData> paths = GameEditorData.LoadJson_UnitPath();
        // The traffic car: an obstacle that shows its effect and honks once the ball is within 15.
        AniCarEffect car = Prop(paths, "40101").GetComponent<AniCarEffect>();
        car.GetComponent<CarBase>();
        car.NearEffectTrigger = true;
        car.NearEffectDis = 15;
        // The monster, the scripted mover, the aircraft and the pole switch step their scripts as props.
        Prop(paths, "40102").GetComponent<AniMonsterIntelligent>().GetComponent<PropBase>();
        Prop(paths, "40103").GetComponent<AniScriptBase>().GetComponent<PropBase>();
        Prop(paths, "40104").GetComponent<AniFollowAircraft>().GetComponent<PropBase>();
        Prop(paths, "40106").GetComponent<Ani2PoleTransfor>().GetComponent<PropBase>();
        // The tornado: where the ball comes within 5 it leaves a coin (40006) and its effect, which
        // hides after a second.
        AniSenseBlew tornado = Prop(paths, "40105").GetComponent<AniSenseBlew>();
        tornado.GetComponent<PropBase>();
        tornado.UseBlew = true;
        tornado.BlewDic = 5;
        tornado.BlewObjectID = 40006;
        Resources.Load<GameObject>("Prefabs/Effects/EScene_CM_02_007").GetComponent<HideEffectWithSpawn>();
    }

    private static GameObject Prop(Dictionary<string, UnitPathData> paths, string id)
    {
        return Resources.Load<GameObject>(paths[id].Path);
    }
}
