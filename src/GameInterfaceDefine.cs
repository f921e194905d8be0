/*
 * Declares the callback contracts that game systems implement to be told about car state, input,
 * guides, HTTP results, purchases, tasks and timers. Each interface only names the calls; which
 * object raises them, and when, is decided by the code that holds the implementer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public interface ICarStateNotify
{
    /// <summary>
    /// The only member of this interface that returns a value: the implementer hands back a
    /// Transform for the new vehicle type.
    /// </summary>
    Transform OnVehicleChange(EVehicle vehicleType);
    void OnCarStateEnter(ECarState carState);
    void OnCarStateExit(ECarState carState);
    void OnCarAliveOrDead(bool alive);
    void OnCollisionFront(Vector3 toLocalPos, CollisionData cd, float deltaTime);
    void OnCollisionBack(Vector3 toLocalPos, CollisionData cd, float deltaTime);
    void OnThrillingPassSide(int side);
    void OnCarHPAliveOrDead(bool alive);
}

public interface IClientInfoUpdate
{
    void UpdateClientInfo(ClientInfo currentClientInfo);
}

public interface IEffectNotify
{
    void OnEffectFinish(uint effectId);
}

public interface IEffectTimer
{
    void CallRecoverEffect();
}

public interface IEnergy
{
    void OnEnergyChange(float energy);
}

/// <summary>
/// Left, right, up and down each have a press call and a matching Up release call; back and sure
/// have only a press call.
/// </summary>
public interface IEventRemote
{
    void OnLeftArrow();
    void OnRightArrow();
    void OnUpArrow();
    void OnDownArrow();
    void OnBackArrow();
    void OnSureArrow();
    void OnRemotePoint(bool flag);
    void OnLeftArrowUp();
    void OnRightArrowUp();
    void OnUpArrowUp();
    void OnDownArrowUp();
}

public interface IFSM
{
    void Enter();
    void Execute();
    void Exit();
}

public interface IGesture
{
    void onDoGesture(EGestureType gesture);
}

public interface IGuide
{
    int GuideID { get; set; }
    int GroupID { get; set; }
    bool Running();
    void Start();
    void Update(float deltaTime);
    void Finished();
    int nextGuideID { get; set; }
    bool IsEndNut { get; set; }
}

/// <summary>
/// One callback covers success, failure and retry, and the request is passed back so the
/// implementer can tell which call finished.
/// </summary>
public interface IHttpRequest
{
    void OnHttpRequestDone(EHttpResultType type, HttpRequest request);
}

public interface IInputControl
{
    void OnKeyDown(EInputKey key);
    void OnKeyPress(EInputKey key);
    void OnKeyUp(EInputKey key);
}

public interface IItemNotify
{
    void AddItem(XCItemBase ib);
    void RemoveItem(XCItemBase ib);
}

public interface IN2O
{
    void OnN2ORunout();
    void OnN2OFinish();
}

public interface IOnGetRewardFinish
{
    void onFinish();
}

public interface IPause
{
    void OnAppGlobalPause(bool pause);
}

public interface IProp
{
    void PropDetailInfo(DLPropTotalInfo val);
}

public interface IPropLogic
{
    void OnPropLogicGet(int FinishProp);
}

/// <summary>
/// Success carries an int type, while failure carries no data.
/// </summary>
public interface IPurchase
{
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}

public interface IScratchNotify
{
    void OnScratched(UIScratchTicketList list, UIScratchTicket ticket);
    void OnScratchOut(UIScratchTicketList list);
}

public interface ISectionNotify
{
    void onEnterSection(uint sectionId);
    void onLeaveSection(uint sectionId);
}

/// <summary>
/// Both this interface and ITaskNoise declare OnTaskFinishPoint and OnTaskCurPoint, taking
/// TaskCalData here and TaskLevelData there, so a class implementing both gets two overloads of
/// each.
/// </summary>
public interface ITaskCalNoise
{
    void OnTaskInitPoint(TaskCalData taskData);
    void OnTaskFinishPoint(TaskCalData taskData);
    void OnTaskCurPoint(TaskCalData taskData);
    void OnTaskInitListPoint(List<TaskCalData> taskDataList);
    void OnTaskHide();
    void OnTaskRestore();
    void OnTaskClean();
}

public interface ITaskNoise
{
    void OnTaskFinishPoint(TaskLevelData taskData);
    void OnTaskCurPoint(TaskLevelData taskData);
}

public interface IUIShaker
{
    void DoShake(Vector3 shakeRange);
}

public interface IUpdateInfo
{
    void UpdatePlayerInfo(RCPlayerData pd);
}

public interface IUpdateRealTime
{
    void UpdateRealTime(DateTime nowTime);
}

public interface InFingerEvent
{
    void OnFingerDown();
    void OnFingerUp();
    void OnDrag(DragGesture gesture);
}
