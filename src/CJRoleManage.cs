/*
 * Builds one hidden UICharacter for each selectable model id under this transform. It keeps them
 * in a list and in a dictionary keyed by id, maps each id to its character's animator, and tracks
 * the selected index in m_iModelID. Init must run first, because it creates every collection and
 * the car manager that the other methods use. MoveLeft and MoveRight cycle the index, show only
 * the chosen model and then call SwtichCar so the active car follows the selection. OnDestroy,
 * also reachable through Destroy, releases the characters, shadows and car manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏主界面角色管理
/// </summary>
public class CJRoleManage : MonoBehaviour
{
    /// <summary>
    /// Filled in the same order as modelPrefabsName, so one index picks the same model in both.
    /// </summary>
    private List<UICharacter> m_lstModel;
    private Dictionary<string, UICharacter> m_dicModel;

    /// <summary>
    /// Filled in Init from each character's pAnimator and keyed by model id; PlayTriggerAni
    /// searches it.
    /// </summary>
    private Dictionary<string, Animator> mDicModelAnim;

    private List<UICharacterShadow> mShadowList;
    /// <summary>
    /// Index into both modelPrefabsName and m_lstModel for the selected model; starts at 0.
    /// </summary>
    private int m_iModelID = 0;

    /// <summary>
    /// 选人界面可选模型
    /// </summary>
    string[] modelPrefabsName =
    {
                "1101", "2101", "3101", "4101","5101"
        };

    /// <summary>
    /// 模型列表
    /// </summary>
    public List<UICharacter> pModelList
    {
        get { return m_lstModel; }
    }
    /// <summary>
    /// 模型Id
    /// </summary>
    public int pModelId { get { return m_iModelID; } }

    /// <summary>
    /// 车库管理器
    /// </summary>
    private UICarManager mCarManager;
    public UICarManager pCarManager
    {
        get { return mCarManager; }
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init()
    {
        m_lstModel = new List<UICharacter>();
        m_dicModel = new Dictionary<string, UICharacter>();
        mDicModelAnim = new Dictionary<string, Animator>();
        mShadowList = new List<UICharacterShadow>();

        // A character goes into all three collections even when its Init returns false; only the
        // parenting and the transform reset are skipped.
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            UICharacter character = new UICharacter();

            if (character.Init(modelPrefabsName[i]))
            {
                character.parent = transform;
                character.localPosition = Vector3.zero;
                character.localRotation = Quaternion.identity;
                character.localScale = Vector3.one;
            }
            // Every model starts hidden, and none is visible until one of the show methods runs.
            character.Hide();

            m_lstModel.Add(character);
            m_dicModel.Add(modelPrefabsName[i], character);

            mDicModelAnim.Add(modelPrefabsName[i], character.pAnimator);
        }

        gameObject.layer = 5;

        // CreateCar runs last, so mCarManager exists once Init returns, which SwtichCar relies on.
        CreateCar();
    }

    public string GetCurrentId()
    {
        // An out-of-range index falls back to the first id instead of throwing.
        if(m_iModelID < 0 || m_iModelID >= modelPrefabsName.Length)
        {
            return modelPrefabsName[0];
        }

        return modelPrefabsName[m_iModelID];
    }
    /// <summary>
    /// A match also makes that model the current one, so "3101" sets m_iModelID to 2 and returns 2;
    /// no match returns 0 and leaves m_iModelID unchanged.
    /// </summary>
    public int GetCurID(string characterId)
    {
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            if (characterId == modelPrefabsName[i])
            {
                m_iModelID = i;
                return i;
            }
        }

        return 0;
    }

    public int GetCurID()
    {
        return m_iModelID;
    }
    public string MoveLeft()
    {
        // Wraps around: stepping left from index 0 lands on the last model, index 4 with five ids.
        m_iModelID--;
        if (m_iModelID < 0)
        {
            m_iModelID = m_lstModel.Count - 1;
        }
        ActiveModel(m_iModelID);
        SwtichCar();
        return modelPrefabsName[m_iModelID];
    }

    public string MoveRight()
    {
        m_iModelID++;
        // Stepping right from the last index wraps back to 0.
        if (m_iModelID > m_lstModel.Count - 1)
        {
            m_iModelID = 0;
        }
        ActiveModel(m_iModelID);
        SwtichCar();
        return modelPrefabsName[m_iModelID];
    }

    /// <summary>
    /// Hides every model and then shows only the one at the given index; m_iModelID is not changed
    /// here.
    /// </summary>
    private void ActiveModel(int _modelID)
    {
        foreach (UICharacter uc in m_lstModel)
        {
            uc.Hide();
        }
        m_lstModel[_modelID].Show();
    }
    public void ShowCurModel()
    {
        foreach (UICharacter uc in m_lstModel)
        {
            uc.Hide();
        }
        m_lstModel[m_iModelID].Show();
    }
    /// <summary>
    /// 显示全部模型
    /// </summary>
    public void ShowAllModel()
    {
        foreach (UICharacter uc in m_lstModel)
        {
            uc.Show();
        }
    }
    /// <summary>
    /// 隐藏全部模型
    /// </summary>
    public void HideAllModel()
    {
        foreach (UICharacter uc in m_lstModel)
        {
            uc.Hide();
        }
    }
    /// <summary>
    /// 显示指定模型
    /// </summary>
    /// <param name="_key"></param>
    public void ActiveModel(string _key)
    {
        foreach (UICharacter uc in m_lstModel)
        {
            uc.Hide();
        }

        // Syncs m_iModelID to the key so later MoveLeft or MoveRight continue from this model; an
        // unknown key leaves the index alone, and the dictionary indexer below then throws
        // KeyNotFoundException.
        for(int k=0; k<modelPrefabsName.Length; ++k)
        {
            if(modelPrefabsName[k] == _key)
            {
                m_iModelID = k;
                break;
            }
        }

        // Rotation is reset before showing, so the model faces its default direction.
        m_dicModel[_key].localRotation = Quaternion.identity;
        m_dicModel[_key].Show();
    }

    public string GetCurModelName()
    {
        return modelPrefabsName[m_iModelID];
    }

    /// <summary>
    /// 指定动作管理器Id角色做指定动作
    /// </summary>
    /// <param name="roleName"></param>
    public void PlayTriggerAni(int roleName, string triggerName = "SelectTrigger")
    {
        // Keys are compared with the number as text, so 2101 fires the trigger on the "2101"
        // animator; an id with no model does nothing.
        foreach (var KV in mDicModelAnim)
        {
            if (KV.Key.Equals(roleName.ToString()))
            {
                KV.Value.SetTrigger(triggerName);
            }
        }
    }

    public void Destroy()
    {
        OnDestroy();
    }

    private void OnDestroy()
    {
        if (m_lstModel != null)
        {
            foreach (UICharacter t in m_lstModel)
            {
                t.Release();
            }

            m_lstModel.Clear();
        }

        if (m_dicModel != null)
        {
            foreach (var kvp in m_dicModel)
            {
                kvp.Value.Release();
            }

            m_dicModel.Clear();
        }
        if (mDicModelAnim != null)
        {
            mDicModelAnim.Clear();
        }

        if (mShadowList != null)
        {
            foreach (UICharacterShadow obj in mShadowList)
            {
                obj.Release();
            }
            mShadowList.Clear();
        }

        if (mCarManager != null)
        {
            mCarManager.Release();
        }
    }

    private void InitShadow(string roleName, int index)
    {
        UICharacterShadow uicharacterShadow = new UICharacterShadow();
        // The shadow attaches to the transform of the character at the given index, and only a
        // successful InitShadow is kept for release in OnDestroy.
        if (uicharacterShadow.InitShadow(m_lstModel[index].pTransform, roleName, index))
        {
            mShadowList.Add(uicharacterShadow);
        }
    }

    /// <summary>
    /// 创建车库管理器
    /// </summary>
    private void CreateCar()
    {
        if (mCarManager == null)
        {
            // The manager object has no parent; it is deactivated before Create builds its
            // contents.
            GameObject go = new GameObject("UICarManager");
            go.transform.localPosition = new Vector3(2.79f, 0.12f, 1.5f);
            go.transform.localEulerAngles = new Vector3(0, 90, 0);
            go.transform.localScale = Vector3.one;

            mCarManager = go.AddComponent<UICarManager>();
            mCarManager.gameObject.SetActive(false);
            mCarManager.Create();
        }
    }

    public void SwtichCar()
    {
        // Selecting "4101" stores the current car in pLastCarSpecial and forces car 14101.
        if (modelPrefabsName[m_iModelID].Equals("4101"))
        {
            mCarManager.pLastCarSpecial = mCarManager.GetCurCarId();
            mCarManager.ActiveCar(14101);
        }
        else
        {
            // When leaving that model, the stored car is restored once and then cleared; otherwise
            // the current car stays active, except that 14101 is replaced by 16101.
            if(mCarManager.pLastCarSpecial != 0)
            {
                mCarManager.ActiveCar(mCarManager.pLastCarSpecial);
                mCarManager.pLastCarSpecial = 0;
            }
            else
            {
                mCarManager.pLastCarId = mCarManager.GetCurCarId();
                if (mCarManager.pLastCarId == 14101)
                {
                    mCarManager.pLastCarId = 16101;
                }
                mCarManager.ActiveCar(mCarManager.pLastCarId);
               
            }
        }
    }
}
