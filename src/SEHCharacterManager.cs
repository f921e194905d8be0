/*
 * Keeps a single shared instance that owns the local player, the AI rivals, a cache of loaded
 * prefabs keyed by model name, and the scene objects made when a round starts. AdvanceResLoad
 * fills the cache, and it must run before CreatePlayer, CreateAIPlayer or CreatePlayerModel, which
 * index the dictionary directly and throw if a key is absent. Start resets the AI order counter,
 * spawns the player and then the camera and the per-round manager objects. Release undoes all of
 * this by destroying the player, every AI and the start objects. SetPlayInfoInSpace and
 * SetPlayInfoOutSpace adjust the player's distance offset around a section of the run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityObject = UnityEngine.Object;


public class SEHCharacterManager
{
    public const string CHARACTE_PREFAB_PATH = "Prefabs/Player/"; 
    public const string CAR_PREFAB_PATH = "Prefabs/PlayerCar/";
    /// <summary>
    /// 玩家
    /// </summary>
    private SEHPlayer m_player;
    /// <summary>
    /// ai顺序
    /// </summary>
    private int m_iAiOrderID = 0;
    /// <summary>
    /// 玩家的模型
    /// </summary>
    private Dictionary<string, UnityObject> m_DicPlayerObj = new Dictionary<string, UnityObject>();
    /// <summary>
    /// 游戏开始时候创建的额外的obj
    /// </summary>
    private List<GameObject> m_lstStartObj = new List<GameObject>();
    /// <summary>
    /// ai玩家
    /// </summary>
    private List<SEHAIPlayer> m_lstAIPlayer = new List<SEHAIPlayer>();
    /// <summary>
    /// 单利
    /// </summary>
    private static SEHCharacterManager mInstance = null;
    string m_strPlayerName = "2101";
    string m_strCarName = "Jeep";
    /// <summary>
    /// Five lane x positions 4.8 apart and centred on 0, indexed by road ID 0 to 4, so
    /// CreateAIPlayer needs a road ID in that range.
    /// </summary>
    float[] m_fAIRoadPos = new float[] { -9.6f, -4.8f, 0f, 4.8f, 9.6f };

    public SEHCharacterManager()
    {
    }

    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static SEHCharacterManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SEHCharacterManager();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// 获得玩家对象
    /// </summary>
    public SEHPlayer pPlayer
    {
        get
        {
            return m_player;
        }
    }
    /// <summary>
    /// 获得AI玩家对象列表
    /// </summary>
    public List<SEHAIPlayer> pLstAIPlayer
    {
        get
        {
            return m_lstAIPlayer;
        }
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    public void CreatePlayer()
    {
        // Does nothing if a player already exists, so calling it twice keeps the first player.
        if (m_player == null)
        {
            string _playerName = RCPlayerData.Instance.pInGameModelName.ToString();
            // Throws if the selected car ID has no entry in the car table.
            string _carName = ConfigDataT<CMCarData>.dataMap[RCPlayerData.Instance.pInGameCarName].pCarName;

            string _name = string.Empty;
            // The prefab key is picked like this: model "4101" with no car uses "4101" for both
            // key and car name; a "Bicycle" gives "model_Bicycle", e.g. "2101_Bicycle"; any other
            // car uses the car name alone, e.g. "Jeep".
            if (_playerName == "4101" && _carName == string.Empty)
            {
                _name = _playerName;
                _carName = _playerName;
            }
            else
            {
                if (_carName == "Bicycle")
                {
                    _name =  _playerName + "_" + _carName;
                }
                else
                {
                    _name = _carName;
                }
            }
            GameObject _obj = null;
            if(_obj == null)
            {
                UnityObject loadObj = m_DicPlayerObj[_name];
                _obj = MonoBehaviour.Instantiate(loadObj) as GameObject;
            }
            _obj.SetActive(true);
            _obj.name = _name;
            // The small y offset lifts the model just above the ground at the start line.
            _obj.transform.position = new Vector3(0f,0.02f,0f);
            m_player = _obj.GetComponent<SEHPlayer>();
            m_player.m_strCarName = _carName;
            m_player.m_strPlayerName = _playerName;
            // The car and model names are set before Init, so Init can read them.
            m_player.Init();
            m_player.SetBehaviorStatus(ESEHCharacterMotion.None);
        }
    }

    /// <summary>
    /// 创建一个玩家的模型
    /// </summary>
    public GameObject CreatePlayerModel(string _playerName, string _carName)
    {
        // The key is always "model_car", e.g. "2101_Jeep", which matches the first group that
        // AdvanceResLoad loads from the Player folder.
        string _name = _playerName + "_" + _carName;
        GameObject _obj = null;
        if (_obj == null)
        {
            UnityObject loadObj = m_DicPlayerObj[_name];
            _obj = MonoBehaviour.Instantiate(loadObj) as GameObject;
        }
        _obj.name = _name;

        return _obj;
    }

    /// <summary>
    /// Loads on first use and caches the result, e.g. "Jeep" loads "Prefabs/PlayerCar/Jeep_Plane"
    /// once, and later calls reuse the cached object; each call returns a new instance.
    /// </summary>
    public GameObject CreatePlaneModel(string _name)
    {
        UnityObject _load = null;
        string _palneName = _name + "_Plane";
        if (m_DicPlayerObj.ContainsKey(_palneName))
        {
            _load = m_DicPlayerObj[_palneName];
        }
        else
        {
            _load = Resources.Load(CAR_PREFAB_PATH + _palneName);
            m_DicPlayerObj.Add(_palneName, _load);
        }
        return MonoBehaviour.Instantiate(_load) as GameObject;
    }

    /// <summary>
    /// 创建ai玩家
    /// </summary>
    /// <param name="_playerName">玩家名字</param>
    /// <param name="_carName">玩家坐骑</param>
    /// <param name="_roadPosID">在第几条路上</param>
    public void CreateAIPlayer(string _playerName, string _carName, int _roadPosID,bool _randAI)
    {
        string _playerName2 = _playerName;
        string _carName2 = _carName;
        string _name = string.Empty;
        // Uses the same key rules as CreatePlayer, so the AI reuses the player prefabs.
        if (_playerName2 == "4101" && _carName2 == string.Empty)
        {
            _name = _playerName2;
            _carName2 = _playerName2;
        }
        else
        {
            if (_carName2 == "Bicycle")
            {
                _name = _playerName2 + "_" + _carName2;
                
            }
            else
            {
                _name = _carName2;
            }
        }

        GameObject _obj = null;
        if (_obj == null)
        {
            UnityObject loadObj = m_DicPlayerObj[_name];
            _obj = MonoBehaviour.Instantiate(loadObj) as GameObject;
        }
        _obj.SetActive(true);
        _obj.name = _name;
        // The prefab carries a player controller; it is disabled at once so it gets no updates,
        // and it is swapped for an AI controller.
        SEHPlayer _aiCharacter = _obj.GetComponent<SEHPlayer>();
        _aiCharacter.enabled = false;
        SEHAIPlayer _aiPlayer = _obj.AddComponent<SEHAIPlayer>();
        // Copied before the Destroy call, because the value lives on the component being removed.
        _aiPlayer.pIsCreateModel = _aiCharacter.pIsCreateModel;
        MonoBehaviour.Destroy(_aiCharacter);
        _aiPlayer.m_strCarName = _carName2;
        _aiPlayer.m_strPlayerName = _playerName2;
        // This first position comes from the lane table, e.g. road ID 1 gives x = -4.8; it is
        // later replaced by the x that the AI itself reports.
        _obj.transform.position = new Vector3(m_fAIRoadPos[_roadPosID], 0.02f, 0f);
        // Order IDs increase for each AI created and are reset to 0 only by Start and Release.
        // Init reads the order ID to pick this rival's levels from the AI table.
        _aiPlayer.pAiOrderID = m_iAiOrderID;
        _aiPlayer.Init();
        _aiPlayer.SetBehaviorStatus(ESEHCharacterMotion.None);
        // Set after Init, so Init cannot see the random flag.
        _aiPlayer.pIsRandAI = _randAI;
        m_iAiOrderID++;
        _aiPlayer.pCurRoadPosID = _roadPosID;
        _obj.transform.position = new Vector3(_aiPlayer.SetReturnRoadPosX(_roadPosID), 0.02f, 0f);
        m_lstAIPlayer.Add(_aiPlayer);
    }

    /// <summary>
    /// 让ai跑起来
    /// </summary>
    public void RunAIPlayer()
    {
        for (int i = 0; i < m_lstAIPlayer.Count; i++)
        {
            m_lstAIPlayer[i].SetBehaviorStatus(ESEHCharacterMotion.Run);
        }
    }

    public void BeginAIPlayer()
    {
        for (int i = 0; i < m_lstAIPlayer.Count; i++)
        {
            m_lstAIPlayer[i].BeginRun();
        }
    }
    /// <summary>
    /// 销毁玩家
    /// </summary>
    private void DestoryPlayer()
    {
        if (m_player != null)
        {
            m_player.Release();
            MonoBehaviour.Destroy(m_player.gameObject);
            m_player = null;
        }
    }
    /// <summary>
    /// 销毁ai玩家
    /// </summary>
    public void DestoryAIPlayer(GameObject _obj)
    {
        // Removes only the first match and returns at once, so the index shift from RemoveAt
        // cannot skip an element.
        for (int i = 0; i < m_lstAIPlayer.Count; i++)
        {
            if (_obj == m_lstAIPlayer[i].gameObject)
            {
                MonoBehaviour.Destroy(m_lstAIPlayer[i].gameObject);
                m_lstAIPlayer.RemoveAt(i); 
                return;
            }
        }
    }
    /// <summary>
    /// 销毁所有ai玩家
    /// </summary>
    public void DestoryAIPlayer()
    {
        // Entries whose component is already gone are skipped, and the list is cleared afterwards
        // either way.
        for (int i = 0; i < m_lstAIPlayer.Count; i++)
        {
            if (m_lstAIPlayer[i] != null)
            {
                MonoBehaviour.Destroy(m_lstAIPlayer[i].gameObject);
            }
        }
        m_lstAIPlayer.Clear();
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        // Resetting the counter makes the next round number its AIs from 0 again.
        m_iAiOrderID = 0;
        DestoryPlayer();
        DestoryAIPlayer();
        DestoryStartObj();
    }


    /// <summary>
    /// Loads each listed prefab once; names already cached are skipped, so repeated calls add
    /// nothing new.
    /// </summary>
    public void AdvanceResLoad()
    {
        // Model-and-vehicle prefabs, loaded from the Player folder under their own names.
        string[] AnimalID = new string[]{
            "1101_Airship",
            "1101_Jeep",
            "1101_Motorcycle",
            "1101_Scooter",
                        
            "2101_Airship",
            "2101_Jeep",
            "2101_Motorcycle",
            "2101_Scooter",
                        
            "3101_Airship",
            "3101_Jeep",
            "3101_Motorcycle",
            "3101_Scooter",
                        
            "5101_Airship",
            "5101_Jeep",
            "5101_Motorcycle",
            "5101_Scooter",
        };

        for (int i = 0; i < AnimalID.Length; ++i)
        {
            if (!m_DicPlayerObj.ContainsKey(AnimalID[i]))
            {
                m_DicPlayerObj.Add(AnimalID[i], Resources.Load(CHARACTE_PREFAB_PATH + AnimalID[i]));
            }
        }

        // Bicycle and standalone vehicle prefabs, loaded from the PlayerCar folder.
        string[] CarID = new string[]{
            "1101_Bicycle",
            "2101_Bicycle",
            "3101_Bicycle",
            "5101_Bicycle",
            "4101",
            "Airship",
            "Jeep",
            "Motorcycle",
            "Scooter",
        };

        for (int i = 0; i < CarID.Length; ++i)
        {
            if (!m_DicPlayerObj.ContainsKey(CarID[i]))
            {
                m_DicPlayerObj.Add(CarID[i], Resources.Load(CAR_PREFAB_PATH + CarID[i]));
            }
        }
    }

    public void SetPlayInfoInSpace()
    {
        // Needs a player to exist. It records the entry z and adds it to the offset, e.g. entering
        // at z = 100 with offset 0 leaves inSpaceDis 100 and offset 100.
        Vector3 _pos = m_player.transform.position;
        m_player.pInSpaceDis = _pos.z;
        m_player.pChangeDistanceOffset += _pos.z;
    }

    public void SetPlayInfoOutSpace()
    {
        Vector3 _pos = m_player.transform.position;
        // Adds the distance covered since entry, e.g. leaving at z = 130 after entering at 100
        // adds 30, for an offset of 130. SetPlayInfoInSpace must be called first.
        m_player.pChangeDistanceOffset += _pos.z - m_player.pInSpaceDis;
    }

    public void Start()
    {
        m_iAiOrderID = 0;
        CreatePlayer();
        //创建相机
        GameObject _cameraObj = MonoBehaviour.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/SEHCamera")) as GameObject;
        _cameraObj.SetActive(true);
        _cameraObj.GetComponent<SmoothFollow>().target = m_player.transform.transform.gameObject;

        GameObject _beginObj = new GameObject("SEHGameBeginManage");
        SEHGameBeginManage _beginManage = _beginObj.AddComponent<SEHGameBeginManage>();
        _beginManage.SetStatus(EGameBeginStatus.None);

        GameObject _aiObj = new GameObject("SEHAiManage");
        SEHAiManage _aiManage = _aiObj.AddComponent<SEHAiManage>();
        _aiManage.Init();

        GameObject _rankingObj = new GameObject("SEHRankingManage");
        SEHRankingManage _rankingManage = _rankingObj.AddComponent<SEHRankingManage>();
        _rankingManage.Init();

        // Tracked so that Release can destroy them through DestoryStartObj.
        m_lstStartObj.Add(_cameraObj);
        m_lstStartObj.Add(_aiObj);
        m_lstStartObj.Add(_rankingObj);
        m_lstStartObj.Add(_beginObj);
    }

    /// <summary>
    /// 释放游戏开始后创建的objs
    /// </summary>
    private void DestoryStartObj()
    {
        for (int i = 0; i < m_lstStartObj.Count; i++)
        {
            MonoBehaviour.Destroy(m_lstStartObj[i]);
        }
    }
}
