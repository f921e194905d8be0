/*
 * Holds fixed data for the main menu scene and runs the role voice loop. ImagePathDef builds
 * resource path format strings under one shared root. MainSceneDef is a singleton of camera, role,
 * shadow and car placement tables. Each role table is indexed by a role's position in pRoleName,
 * and each car table by a car's position in pCarName, as returned by GetRoleIndex and
 * GetCarNameIndex. Its audio methods share one stored coroutine: PlayIdleRoleAudio starts a loop
 * that plays a random clip of the role after a delay and then restarts itself, and
 * StopIdleRoleAudio stops that loop along with the role's clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 图片路径
/// </summary>
public class ImagePathDef
{
    /// <summary>
    /// 父路径   类型/场景/其他
    /// </summary>
    private const string mParentPath = "Image/CM/";

    /// <summary>
    /// 加载界面
    /// </summary>
    public const string LOADINGPATH = mParentPath + "LoadingPanel/{0}";

    /// <summary>
    /// 起始界面
    /// </summary>
    public const string STARTPANELPATH = mParentPath + "CMStartPanel/{0}";

    /// <summary>
    /// 公共界面
    /// </summary>
    public const string COMMONPATH = mParentPath + "CMCommon/{0}";

    /// <summary>
    /// 获取界面
    /// </summary>
    public const string GETPAENLPATH = mParentPath + "CMGetPanel/{0}";
        
    /// <summary>
    /// 游戏界面
    /// </summary>
    public const string GAMEPANELPATH = mParentPath + "CMGamePanel/{0}";
        
    /// <summary>
    /// 礼包界面
    /// </summary>
    public const string GIFTPANELPATH = mParentPath + "CMGiftPanel/{0}";

    /// <summary>
    /// 主界面
    /// </summary>
    public const string MAINPANELPATH = mParentPath + "CMMainPanel/{0}";
    /// <summary>
    /// 商店界面
    /// </summary>
    public const string SHOPPANELPATH = mParentPath + "CMShopPanel/{0}";
    /// <summary>
    /// 签到界面
    /// </summary>
    public const string SIGNPANELPATH = mParentPath + "CMSignPanel/{0}";
    /// <summary>
    /// 关卡界面
    /// </summary>
    public const string LEVELPANELPATH = mParentPath + "CMLevelPanel/{0}";

    /// <summary>
    /// Like the constants above, this is a format string whose {0} takes the file name:
    /// string.Format(VICTORYPANELPATH, "bg") gives "Image/CM/CMVictoryPanel/bg". Being const, the
    /// concatenation is done at compile time.
    /// </summary>
    public const string VICTORYPANELPATH = mParentPath + "CMVictoryPanel/{0}";

    public const string RANKPAENLPATH = mParentPath + "CMRankPanel/{0}";

    public const string FREETOYPANELPATH = mParentPath + "CMFreeToyPanel/{0}";

    public const string GAMEBUYPANELPATH = mParentPath + "CMGameBuyPanel/{0}";

    public const string CARPANELPATH = mParentPath + "CMCarPanel/{0}";

    public const string VSPANELPATH = mParentPath + "CMVSPanel/{0}";

    public const string TASKPANELPATH = mParentPath + "CMTaskPanel/{0}";
}


public class MainSceneDef : SingletonNoMono<MainSceneDef>
{
    public readonly Vector3 pCameraParentPosition = Vector3.zero;
    public readonly Vector3 pCameraParentRotation = Vector3.zero;
    public readonly Vector3 pCameraSelectPosition = new Vector3(-1.28f, 7.16f, 0.48f);
    public readonly float pCameraSLGView = 27;
    public readonly float pCameraSelectView = 70;
    public readonly Vector3 pCamOriginPos = new Vector3(22.56f, 4.79f, 1.5f);
    public readonly Vector3 pCamOriginRota = new Vector3(9.870001f, -90, 0);
    public readonly float pCameraMainView = 28f;
    public readonly Vector3 pCamUpRolePos = new Vector3(0.06f, 3.47f, 3.6f);
    public readonly Vector3 pCamUpRoleRota = new Vector3(5.26001f, -90f, 0);

    /// <summary>
    /// The order of these five role ids fixes the index into pRolePos, pRoleRota, pRoleCamSize and
    /// the pShadow* tables. Unlike the other tables it is not readonly, so the array can be
    /// replaced at run time.
    /// </summary>
    public int[] pRoleName = new int[] { 1101, 2101, 3101, 4101, 5101 };
    /// <summary>
    /// The order of these six car ids fixes the index into pCarPos, pCarRota and pCarScale, and
    /// UICarManager spawns one object per id in this order.
    /// </summary>
    public readonly int[] pCarName = new int[] { 16101, 17101, 12101, 15101, 14101, 13101};

    public readonly float[] pRoadPosID = new float[] { -470, -230, 0, 230, 470 };

    public readonly Vector3[] pCamRole = new Vector3[]{
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f)};

    public readonly Vector3[] pCamRota = new Vector3[]{
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f)};

    public readonly Vector3[] pRolePos = new Vector3[]{
        new Vector3(1.02f, -0.9f, 0.51f),
        new Vector3(1.02f, -0.9f, 0.51f),
        new Vector3(1.41f, -1.08f, 0),
        new Vector3(-0.09f, -1.18f, 0.05f),
        new Vector3(-0.05f, -1.02f, -0.06f)};

    public readonly Vector3[] pRoleRota = new Vector3[]{
        new Vector3(7.900002f, 174.2f, -4.2f),
        new Vector3(7.900002f, 174.2f, -4.2f),
        new Vector3(0, 180, 0),
        new Vector3(4.4f, 178f, 0),
        new Vector3(0, 176f, 0)};

    public readonly float[] pRoleCamSize = new float[] { 2.55f, 2.55f, 2.72f, 2.93f, 2.46f};

    public readonly Vector3[] pShadowObjPos = new Vector3[]{
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f)};

    public readonly Vector3[] pShadowObjRota = new Vector3[]{
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0)};

    public readonly Vector3[] pShadowObjScale = new Vector3[]{
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero};

    public readonly Vector3[] pShadowCamPos = new Vector3[]{
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f)};

    public readonly Vector3[] pShadowCamRota = new Vector3[]{
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0)};

    public readonly Vector3[] pCarPos = new Vector3[]{
        new Vector3(0.3950806f, -0.2759033f, 1.222168f),
        new Vector3(0.3950806f, -0.2759033f, 1.222168f),
        new Vector3(0.3950806f, -0.2759033f, 1.222168f),
        new Vector3(0.3950806f, -0.2759033f, 1.222168f),
        new Vector3(0.04f, -0.44f, 1.14f),
        new Vector3(0.01977539f,-0.4399658f, 1.091248f)};

    public readonly Vector3[] pCarRota = new Vector3[]{
        new Vector3(-3.407623f, -101.4171f, 16.48881f),
        new Vector3(-3.407623f, -101.4171f, 16.48881f),
        new Vector3(-3.407623f, -101.4171f, 16.48881f),
        new Vector3(-3.407623f, -101.4171f, 16.48881f),
        new Vector3(2.770574f, -99.87421f, 14.02458f),
        new Vector3(3.184517f, -100.8301f, 12.03008f)};

    public readonly Vector3[] pCarScale = new Vector3[]{
        Vector3.one,
        Vector3.one,
        Vector3.one,
        Vector3.one,
        Vector3.one,
        new Vector3(0.7f, 0.7f, 0.7f)};

    /// <summary>
    /// 根据角色名称获取，对应资料ID
    /// </summary>
    /// <returns>The role index.</returns>
    public int GetRoleIndex(int roleName)
    {
        // Index stays 0 when no id matches, so an unknown id gets the same answer as the first
        // entry. GetRoleIndex(3101) returns 2, while GetRoleIndex(9999) and GetRoleIndex(1101)
        // both return 0.
        int index = 0;
        for (int i = 0, max = pRoleName.Length; i < max; i++)
        {
            if (pRoleName[i] == roleName)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// 根据汽车名称获取，对应资料ID
    /// </summary>
    /// <returns>The car name index.</returns>
    /// <param name="id">Identifier.</param>
    public int GetCarNameIndex(int id)
    {
        // This is the same search over pCarName: GetCarNameIndex(12101) returns 2, and an id not
        // in the table falls back to 0, the slot of 16101.
        int index = 0;
        for (int i = 0, max = pCarName.Length; i < max; i++)
        {
            if (id == pCarName[i])
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Holds the enumerator of the latest idle loop. Each PlayIdleRoleAudio call overwrites it, so
    /// StopIdleRoleAudio can stop only the most recently started loop.
    /// </summary>
    IEnumerator mCoroutine;
    /// <summary>
    /// 角色语音
    /// </summary>
    public void PlayIdleRoleAudio(int roleId, float intervalTime = 10)
    {
        mCoroutine = RoleAudio(roleId, intervalTime);
        try
        {
            // The coroutine is hosted by GameInterface.Instance. An exception from starting it is
            // swallowed, which leaves mCoroutine set to an enumerator that may not be running.
            GameInterface.Instance.StartCoroutine(mCoroutine);
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// 角色语音
    /// </summary>
    /// <returns>The audio.</returns>
    /// <param name="roleId">Role identifier.</param>
    /// <param name="time">Time.</param>
    IEnumerator RoleAudio(int roleId, float time)
    {
        // Trace for PlayIdleRoleAudio(1101, 3): a clip plays at 3 s, and the restart below uses a
        // fixed 10, so more clips follow at 13 s, 23 s and so on until the loop is stopped.
        yield return new WaitForSeconds(time);
        CommonAudio(roleId);
        PlayIdleRoleAudio(roleId, 10);
    }

    /// <summary>
    /// 停止角色背景声
    /// </summary>
    public void StopIdleRoleAudio(int roleId)
    {
        // When no loop was ever started, only the clips are stopped. mCoroutine is not cleared
        // afterwards, so later calls stop the same enumerator again.
        if (mCoroutine != null)
        {
            try
            {
                GameInterface.Instance.StopCoroutine(mCoroutine);
            }
            catch (System.Exception)
            {
                // If stopping throws, the method leaves early and the role's clips keep playing.
                return;
            }
        }
        // Stops every clip in the role's audio list, not only the one CommonAudio picked.
        var dataList = ConfigDataT<CMRoleInfoData>.dataMap[roleId].pAudio;
        foreach (var item in dataList)
        {
            SEHAudioManager.Instance.StopAudio(item);
        }
    }
    /// <summary>
    /// 角色语音
    /// </summary>
    public void PlaySwitchRoleAudio(int roleId)
    {
        // Order matters: everything is silenced first, then one clip plays at once, and the idle
        // loop restarts with a 10 s interval.
        StopAllRoleAudio();
        CommonAudio(roleId);
        PlayIdleRoleAudio(roleId, 10);
    }
    /// <summary>
    /// 角色语音
    /// </summary>
    /// <param name="roleId">Role identifier.</param>
    public void CommonAudio(int roleId)
    {
        var dataList = ConfigDataT<CMRoleInfoData>.dataMap[roleId].pAudio;
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Count - 1. With an empty list it returns 0, which is not a valid index.
        SEHAudioManager.Instance.PlayAudio(dataList[Random.Range(0, dataList.Count)], false, true, AudioType.Sound);
    }

    /// <summary>
    /// 停止所有角色语音
    /// </summary>
    public void StopAllRoleAudio()
    {
        // Calls StopIdleRoleAudio once for each of the five role ids. The shared loop is stopped
        // on the first pass, and every role's clips are stopped.
        foreach (var item in pRoleName)
        {
            StopIdleRoleAudio(item);
        }
    }
}
