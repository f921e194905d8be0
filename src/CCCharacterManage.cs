/*
 * A singleton, created on first access, that owns the level's characters. It preloads seven model
 * assets, creates the human player together with its follow camera, and spawns AI players from
 * per-level position data. It also starts or stops every character together and destroys them all
 * in Recycle. In the shown code, MainInit creates the player stopped, Start releases it and spawns
 * the AIs, RunPlayer and NotRunPlayer toggle everyone, and Recycle destroys them. m_lstAiPlayer is
 * only created in CreateAIPlayer, so methods that walk it need an earlier spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCCharacterManage {

    private static CCCharacterManage mInstance = null;
    /// <summary>
    /// This is a plain class, not a MonoBehaviour; the first read of Instance creates the one
    /// shared object.
    /// </summary>
    public static CCCharacterManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CCCharacterManage();
            }
            return mInstance;
        }
    }

    [HideInInspector]
    public List<ColCarAiPlayer> m_lstAiPlayer;
    //存放可以使用必杀的角色
    [HideInInspector]
    public List<ColCarAiPlayer> m_lstSkillAiPlayer;
    private ColCarPlayer m_player;
    private CCCameraManage m_cameraManage;

    /// <summary>
    /// The AI prefab is loaded on the first CreateAIPlayer call and reused for every later spawn.
    /// </summary>
    private Object m_aiPlayerObj;
    private List<Object> m_lstModelObj;
    public ColCarPlayer pPlayer
    {
        get
        {
            return m_player;
        }
    }

    public List<Object> pLstModelObj
    {
        get
        {
            return m_lstModelObj;
        }
    }

    /// <summary>
    /// 预加载资源
    /// </summary>
    public void AdvanceResLoad()
    {
        m_lstModelObj = new List<Object>();
        // Loads Model1 through Model7, so list index i holds Model(i+1).
        for(int i = 1; i <= 7; i++)
        {
            m_lstModelObj.Add(Resources.Load("PELLEVIK/Player/Model" + i));
        }
    }

    /// <summary>
    /// Creates a camera as well; calling this again without Recycle leaves the earlier player and
    /// camera in the scene.
    /// </summary>
    public void CreatePlayer(Vector3 _pos, Vector3 _angle)
    {
        // The camera is created before the player and linked to it at the end of this method.
        GameObject cameraObj = Object.Instantiate(Resources.Load("Camera")) as GameObject;
        //创建玩家并初始化
        GameObject playerObj = Object.Instantiate(Resources.Load("PELLEVIK/Player/Player")) as GameObject;
        playerObj.transform.position = _pos;
        playerObj.transform.eulerAngles = _angle;
        m_player = playerObj.GetComponent<ColCarPlayer>();
        // The ID comes from saved player data and is set before Init and CreateShadow run.
        m_player.SetPlayerID(PELLEVIKPlayerData.Instance.pPlayerID);
        m_player.Init();
        m_player.CreateShadow();
        //设置相机
        m_cameraManage = cameraObj.GetComponent<CCCameraManage>();
        // Points the camera at the new player object.
        m_cameraManage.m_target = playerObj;
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="_id"></param>
    public void SelectPlayer(int _id)
    {
        m_player.SetPlayerID(_id);
        // The choice is saved right away, so CreatePlayer uses it the next time it runs.
        PELLEVIKPlayerData.Instance.pPlayerID = _id;
        PELLEVIKPlayerData.Instance.Save();
    }

    public void CreateAIPlayer(Vector3 _pos, Vector3 _angle)
    {
        if (m_lstAiPlayer == null)
            m_lstAiPlayer = new List<ColCarAiPlayer>();
        if (m_lstSkillAiPlayer == null)
            m_lstSkillAiPlayer = new List<ColCarAiPlayer>();
        if (m_aiPlayerObj == null)
            m_aiPlayerObj = Resources.Load("PELLEVIK/Player/AIPlayer");
        GameObject aiPlayerObj = Object.Instantiate(m_aiPlayerObj) as GameObject;
        aiPlayerObj.transform.position = _pos;
        aiPlayerObj.transform.eulerAngles = _angle;
        ColCarAiPlayer colAiPlayer = aiPlayerObj.GetComponent<ColCarAiPlayer>();
        colAiPlayer.Init();
        m_lstAiPlayer.Add(colAiPlayer);
    }

    /// <summary>
    /// 选中追踪角色
    /// </summary>
    /// <returns></returns>
    public ColCarAiPlayer TraceSelectAiPlayer()
    {
        // Looks for any AI already tracing the player; one tracer is enough to block a new pick.
        bool isTrace = false;
        foreach (ColCarAiPlayer p in m_lstAiPlayer)
        {
            if (p.pAiBehavior == ColCarAiPlayer.AiBehavior.TracePlayer)
            {
                isTrace = true;
                break;
            }
        }
        // A random AI is returned only when none is tracing and more than two exist. With 3 AIs
        // and no tracer, the index is 0, 1 or 2; with 2 AIs the method returns null.
        if (!isTrace && m_lstAiPlayer.Count > 2)
        {
            // The integer overload of Random.Range excludes its upper bound, so the index always
            // stays within the list.
            return m_lstAiPlayer[Random.Range(0, m_lstAiPlayer.Count)];
        }
        return null;
    }

    /// <summary>
    /// 主界面初始化
    /// </summary>
    public void MainInit()
    {
        int level = PELLEVIKPlayerData.Instance.pLevel;
        // Falls back to level 1 when the saved level has no position entry; the data is keyed by
        // the level's string form.
        if (!LoadJson.Instance.pDicPlayerPosData.ContainsKey(level.ToString()))
            level = 1;
        PlayerPosData playerPosData = LoadJson.Instance.pDicPlayerPosData[level.ToString()];
        // Entry 0 of the position and angle lists belongs to the human player; Start uses the
        // rest.
        CreatePlayer(playerPosData.GetPos()[0], playerPosData.GetAngle()[0]);
        m_player.SetStop(true);
        // A fixed camera placement for the main screen, set after CreatePlayer has assigned
        // m_cameraManage.
        m_cameraManage.SetCameraPos(new Vector3(0f, -8.13f, 29.4f), new Vector3(-18f, 0f, 0f));
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Start()
    {
        m_player.SetStop(false);
        //创建AI角色
        int level = PELLEVIKPlayerData.Instance.pLevel;
        if (!LoadJson.Instance.pDicPlayerPosData.ContainsKey(level.ToString()))
            level = 1;
        PlayerPosData playerPosData = LoadJson.Instance.pDicPlayerPosData[level.ToString()];
        // Starts at 1 because entry 0 is the human player; 5 entries give 4 AI players.
        for (int i = 1; i < playerPosData.GetPos().Count; i++)
        {
            CreateAIPlayer(playerPosData.GetPos()[i], playerPosData.GetAngle()[i]);
        }
    }

    /// <summary>
    /// 角色开始跑
    /// </summary>
    public void RunPlayer()
    {
        pPlayer.Run();
        foreach (ColCarAiPlayer p in m_lstAiPlayer)
        {
            p.Run();
        }
    }

    /// <summary>
    /// 角色停止
    /// </summary>
    public void NotRunPlayer()
    {
        pPlayer.NotRun();
        foreach(ColCarAiPlayer p in m_lstAiPlayer)
        {
            p.NotRun();
        }
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Recycle()
    {
        // The fields still hold the destroyed objects until CreatePlayer assigns new ones.
        Object.Destroy(m_player.gameObject);
        Object.Destroy(m_cameraManage.gameObject);
        foreach(ColCarAiPlayer p in m_lstAiPlayer)
        {
            Object.Destroy(p.gameObject);
        }
        // The lists are emptied but kept, so the next CreateAIPlayer call reuses them.
        m_lstAiPlayer.Clear();
        m_lstSkillAiPlayer.Clear();
    }

}
