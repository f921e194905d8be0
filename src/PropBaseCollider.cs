/*
 * Reacts to objects entering this prop's trigger by switching on the PropType stored at Init. The
 * other collider's layer picks one of three branches. The Prop layer serves the children named
 * PropTrigger and AIFleeCol: it steers the player or AI controller on the parent and recycles
 * fruit. The FrontTrigger layer hands waypoints or flight state to an ItemBase. Layer 15 applies
 * pickups, skills, UI, audio, sky and camera effects through singleton managers, then always
 * recycles the prop's root. TriggerEnterList keeps a FrontTrigger entrant from receiving waypoints
 * more than once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropBaseCollider : BaseCollider {

    /// <summary>
    /// Transforms of FrontTrigger entrants already given waypoints by a CarVirtualWaypoint prop. It
    /// is created in Init, so Init must run before any trigger event reaches that path.
    /// </summary>
    List<Transform> TriggerEnterList;

    /// <summary>
    /// The base call stores all four values. The list is then recreated, so calling Init again
    /// forgets earlier entrants.
    /// </summary>
    public override void Init(PropType _pType, int _data = 0, string _baseData = "0",int _propSection = 0)
    {
        base.Init(_pType, _data, _baseData, _propSection);
        TriggerEnterList = new List<Transform>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Prop-layer colliders are handled only when named PropTrigger or AIFleeCol; any other
        // name is ignored. Here only the fruit cases recycle the prop.
        if (other.gameObject.layer == (int)EItemLayer.Prop)
        {
            if (other.transform.gameObject.name == "PropTrigger")
            {
                // The PropTrigger's parent must carry SEHAIPlayer, otherwise every case below
                // fails on a null controller. Types without a case here, such as Coin, do nothing
                // on this layer.
                SEHAIPlayer playerCtrl = other.transform.parent.GetComponent<SEHAIPlayer>();
                switch (type)
                {
                    case PropType.CarVirtualWaypoint:
                        // Waypoints come from the PointGroupBase on the cached root as the whole
                        // group list.
                        playerCtrl.SetRoadPoint(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Group());
                        break;
                    case PropType.SlideLane:
                        playerCtrl.SetSkid(true);
                        break;
                    case PropType.FlightVehicle:
                        playerCtrl.ActivePlane(true);
                        break;
                    case PropType.RestoreVehicle:
                        playerCtrl.ActivePlane(false);
                        break;
                    case PropType.FinishLevel:
                        playerCtrl.PassGame();
                        break;
                    case PropType.AIVirtualWaypoint:
                        playerCtrl.SetAIPoint(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Group());
                        break;
                    case PropType.Banana:
                        // Fruit seen by the player controller only spawns the effect at this
                        // prop's position and recycles it; no pickup count is added on this path.
                        GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_2", this.transform.position);
                        Recycle();
                        break;
                    case PropType.Watermelon:
                        GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_1", this.transform.position);
                        Recycle();
                        break;
                    case PropType.Strawberry:
                        GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_3", this.transform.position);

                        Recycle();
                        break;
                }
            }
            else if (other.transform.gameObject.name == "AIFleeCol")
            {
                // AIFleeCol reacts only to AI waypoint props and needs SEHAIFlee on its parent.
                switch (type)
                {
                    case PropType.AIVirtualWaypoint:
                        SEHAIFlee aiFlee = other.transform.parent.GetComponent<SEHAIFlee>();
                        aiFlee.SetAIPoint(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Group());
                        break;
                }
            }
        }
        else if (other.gameObject.layer == (int)EItemLayer.FrontTrigger)
        {
            switch (type)
            {
                case PropType.CarVirtualWaypoint:
                    // Each entrant transform gets waypoints once. GetPointList_Class is given the
                    // entrant's position, and repeat entries are skipped until Init runs again.
                    if (!TriggerEnterList.Contains(other.transform))
                    {
                        TriggerEnterList.Add(other.transform);
                        other.transform.GetComponent<ItemBase>().SetRoadPoint(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Class(other.transform.position));
                    }
                    break;
                case PropType.FlightVehicle:
                    // Flight state on the FrontTrigger layer goes to the entrant's ItemBase, and
                    // the prop is not recycled on this branch.
                    other.transform.GetComponent<ItemBase>().SetFlightState(true);
                    break;
                case PropType.RestoreVehicle:
                    other.transform.GetComponent<ItemBase>().SetFlightState(false);
                    break;
            }
        }
        else if (other.gameObject.layer == 15)
        {
            switch (type)
            {
                case PropType.Right:
                    SingletonNoMono<CMGuideMamager>.Instance.DisplayMoveGuide(2);
                    break;
                case PropType.Left:
                    SingletonNoMono<CMGuideMamager>.Instance.DisplayMoveGuide(1);
                    break;
                case PropType.Coin:
                    // Adds 2 coins while pTempDoubleCoin is set and 1 otherwise. The daily coin
                    // counter always rises by 1.
                    SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PickCoinNum(MonoSingleton<ActivityOnlineCtl>.Instance.pTempDoubleCoin ? 2 : 1);
                    SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectCoin, 1);
                    SEHCharacterManager.Instance.pPlayer.pCharacterEffect.CreateCoinEff();
                    SEHAudioManager.Instance.PlayCoinAudio("Game_Coin");
                    break;
                case PropType.MagentInvisible:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.OpenMagnetPropSkill();
                    break;
                case PropType.MagentProp:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.OpenMagnetPropSkill();
                    break;
                case PropType.Invincible:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.OpenShieldPropSkill();
                    break;
                case PropType.Coin_X2:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.OpenDoubleCoinSkill();
                    SEHAudioManager.Instance.PlayAudio("Game_GetProp", false, true, AudioType.Sound);
                    break;
                case PropType.TaskPoint:
                    // BaseData must be an integer string here and in the SetSky and EnergyTip
                    // cases; int.Parse throws otherwise. The default "0" gives 0.
                    TaskCalManager.Instance.TaskPropLogic(int.Parse(BaseData), PropSection);
                    break;
                case PropType.GiftPoint:
                    SingletonNoMono<RCUILogic>.Instance.LevelGift();
                    break;
                case PropType.FinishLevel:
                    SEHCharacterManager.Instance.pPlayer.PassGame();
                    SingletonNoMono<RCUILogic>.Instance.DisplayVictoryPanel();
                    SEHAudioManager.Instance.PlayAudio("Game_Finish", false, true, AudioType.Sound);
                    break;
                case PropType.ShieldProp:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.OpenShieldPropSkill();
                    SEHAudioManager.Instance.PlayAudio("Game_GetProp", false, true, AudioType.Sound);
                    break;
                case PropType.SetSky:
                    SkyBoxLogic.Instance.SetSkyMap_Begin(int.Parse(BaseData));
                    break;
                case PropType.CarVirtualWaypoint:
                    // Unlike the Prop-layer branch, the waypoints go to the player held by
                    // SEHCharacterManager rather than to a component on the entrant.
                    SEHCharacterManager.Instance.pPlayer.SetRoadPoint(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Group());
                    break;
                case PropType.EnergyProp:
                    // Passing true marks a collected time prop. EnergyStation passes false and
                    // also hides the energy tip.
                    SingletonNoMono<RCUILogic>.Instance.EndlessPlusTime(true);
                    SEHAudioManager.Instance.PlayAudio("Game_GetProp", false, true, AudioType.Sound);
                    break;
                case PropType.EnergyStation:
                    SingletonNoMono<RCUILogic>.Instance.EndlessPlusTime(false);
                    SingletonNoMono<RCUILogic>.Instance.DisplayEnergyTip(false, 0);
                    SEHAudioManager.Instance.PlayAudio("Game_MoreTime", false, true, AudioType.Sound);
                    break;
                case PropType.CameraDirt:
                    break;
                case PropType.SlideLane:
                    SEHCharacterManager.Instance.pPlayer.SetSkid(true);
                    SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip(SymbolType.SlowDown);
                    break;
                case PropType.FlightVehicle:
                    SEHCharacterManager.Instance.pPlayer.ActivePlane(true);
                    SEHAudioManager.Instance.PlayAudio("Game_Transform", false, true, AudioType.Sound);
                    // The fly sound is played with a different first argument from the other
                    // sounds, and RestoreVehicle stops it by name.
                    SEHAudioManager.Instance.PlayAudio("Game_Fly", true, true, AudioType.Sound);
                    SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip(SymbolType.FlyUp);
                    SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectFlyUp, 1);
                    break;
                case PropType.RestoreVehicle:
                    SEHCharacterManager.Instance.pPlayer.ActivePlane(false);
                    SEHAudioManager.Instance.PlayAudio("Game_Transform", false, true, AudioType.Sound);
                    SEHAudioManager.Instance.StopAudio("Game_Fly"); 
                    SEHAudioManager.Instance.PlayAudio("Game_Land", false, true, AudioType.Sound);
                    break;
                case PropType.EnergyTip:
                    SingletonNoMono<RCUILogic>.Instance.DisplayEnergyTip(true, int.Parse(BaseData));
                    break;
                case PropType.Banana:
                    GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_2", this.transform.position);
                    // On this layer, fruit also counts one pickup, and the shared Recycle after
                    // the switch removes it.
                    SingletonNoMono<RCUILogic>.Instance.pPickFruit(1);
                    break;
                case PropType.Watermelon:
                    GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_1", this.transform.position);
                    SingletonNoMono<RCUILogic>.Instance.pPickFruit(1);
                    break;
                case PropType.Strawberry:
                    GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_001_3", this.transform.position);
                    SingletonNoMono<RCUILogic>.Instance.pPickFruit(1);
                    break;
                case PropType.EnForceCoinProp:
                    SEHCharacterManager.Instance.pPlayer.pCharacterSkill.SetEnForceCoin();
                    break;
                case PropType.LightningProp:
                    SEHCharacterManager.Instance.pPlayer.EatEnergy();
                    SingletonNoMono<RCUILogic>.Instance.PickLighting(1);
                    SEHAudioManager.Instance.PlayCoinAudio("Game_Coin");
                    break;
                case PropType.AddTimeProp:
                    SingletonNoMono<RCUILogic>.Instance.EndlessPlusTime(true);
                    SEHAudioManager.Instance.PlayAudio("Game_GetProp", false, true, AudioType.Sound);
                    break;
                case PropType.MixPowerBelt:
                    // The root must carry Ani2PoleTransfor for this case.
                    goTf_PParent.GetComponent<Ani2PoleTransfor>().SetUseChange(false);
                    break;
                case PropType.RoleSurprised:
                    SEHCharacterManager.Instance.pPlayer.OpenBlast();
                    SEHAudioManager.Instance.PlayAudio("Game_Crash", false, true, AudioType.Sound);
                    break;
                case PropType.CameraSandstorm:
                    // The storm starts only when the roll is below 30. stormState is 0 for null or
                    // empty BaseData, otherwise BaseData as an integer; for example, "2" gives 2.
                    int roll = RandomHelper.GetRandom(0, 100);
                    int stormState = 0;
                    if (string.IsNullOrEmpty(BaseData))
                    {
                        stormState = 0;
                    }
                    else
                    {
                        stormState = int.Parse(BaseData);
                    }
                    if (roll < 30)
                    {
                        // The same state value is used both to create the weather effect and to
                        // start its logic.
                        SEHCameraManage.Instance.CreateWeatherEffect(stormState);
                        SEHCameraManage.Instance.StartWeatherEffectLogic(stormState);
                    }
                    break;
                case PropType.CameraType:
                    // Only "1" lowers the camera height to 0.3; any other value, including the
                    // default "0", restores it.
                    if (BaseData == "1")
                    {
                        MoveBallCamera.Instance.SetCameraHeight(0.3f);
                    }
                    else
                        MoveBallCamera.Instance.ResetCameraHeight();
                    break;
                case PropType.CrazyFinish:
                    // Marks the level as passed on the MoveBallManage player, not on
                    // SEHCharacterManager's player.
                    MoveBallManage.Instance.pMoveBallPlayer.SetPassGame(true);
                    break;
            }
            Recycle();
        }

    }

}
