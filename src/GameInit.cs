/*
 * Plain data classes hold level prefab layouts, lightmap entries and mission-to-road links, mostly
 * as strings, with helpers that split '|'-separated fields into lists. CreatePixel is a lazily
 * created singleton component that builds PixelItem objects from a Resources prefab, hands them
 * out in order and recycles them. CreatePixelItem must run before any item is requested.
 * PixelColorItem links a grid cell to its neighbours by looking up "x-y" keys in a dictionary held
 * by its PixelFillingColor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

//SEH预制数据类
public class SEHPrefabsItemParent    
{
    public List<SEHPrefabsItemData> lstPrefabsItemData;
}
//单个SEH预制数据类
public class SEHPrefabsItemData
{
    public string id;
    //难度
    public string difficulty;

    //公路位置
    public List<SEHRoadData> lstRoadData = null;

    //放置物品
    public List<SEHItemData> lstItemData = null;

    //定位点，用于放置设备
    public List<SEHPointData> lstPointData = null;

    //随机节点
    public List<SEHRandPropData> lstRandPropData = null;
}



//单个预制放置的物件
public class SEHItemData
{
    //标记名
    public string name = null;

    //位置
    public string pos = null;

    //角度
    public string angle = null;

    //变化的参数
    public string param = null;

    /// <summary>
    /// Replaces the null field defaults with empty strings, so a newly constructed item has no null
    /// fields.
    /// </summary>
    public SEHItemData()
    {
        pos = string.Empty;
        angle = string.Empty;
        name = string.Empty;
        param = string.Empty;
    }
}


//单个预制放置的路段
public class SEHRoadData
{
    //标记名
    public string name = null;

    //位置
    public string pos = null;

    //分解后的数据
    private List<string> lstPos = null;

    public List<string> GetLstPos()
    {
        // Splits pos on '|' on every call and stores the result in lstPos, e.g. "a|b|c" gives
        // ["a","b","c"]; pos must be set first, because calling Split on its null default throws.
        return lstPos = new List<string>(pos.Split('|'));
    }
}

//单个预制放置的定位点
public class SEHPointData
{
    //标记名
    public string name = null;

    //位置
    public string pos = null;

    //类型
    public int type = 0;

    //分解后的数据
    private Vector3 vec3Pos;

    /// <summary>
    /// Returns only what SetPos stored, Vector3.zero by default; it is never parsed from the pos
    /// string here.
    /// </summary>
    public Vector3 GetPos()
    {
        return vec3Pos;
    }

    public void SetPos(Vector3 _pos)
    {
        vec3Pos = _pos;
    }
}

//单个预制放置随机节点
public class SEHRandPropData
{
    //标记名
    public string name = null;

    //位置
    public string pos = null;

    //角度
    public string angle = null;
}




//lightmap数据管理
public class SEHLightMapDataMangage
{
    public List<SEHLightMapParent> lstLightMapParent { get; set; }  
}

//单个lightmap数据类
public class SEHLightMapParent
{
    public string name { get; set; }
    public List<SEHLightMapData> lstLightMapData { get; set; }

    private Dictionary<string, SEHLightMapData> dicLightMapData;
    /// <summary>
    /// Creates the dictionary on first use but does not fill it from lstLightMapData; callers add
    /// the entries themselves.
    /// </summary>
    public Dictionary<string, SEHLightMapData> GetLightMapData()
    {
        if (dicLightMapData == null)
        {
            dicLightMapData = new Dictionary<string, SEHLightMapData>();
        }
        return dicLightMapData;
    }
}

//具体的lightmap数据
public class SEHLightMapData
{
    public string name { get; set; }
    public int lightMapID { get; set; }
    public string lightMapOffset { get; set; }
}




public class SEHMissionRoadMangage
{
    //任务数据
    public List<SEHMissionRoadParent> lstMissionRoadParent = null;
}

public class SEHMissionRoadParent
{
    //具体任务
    public string missionID = null;
    public List<SEHMissionRoadData> lstMissionRoadData = null;
}
//对应的预制数据
public class SEHMissionRoadData
{
    public string ID = null; 
    public string style = null; //风格类型
    public string difficulty = null; //难度类型

    public string roadID = null;

    private List<string> lstRoadID = null;

    public List<string> GetLstRoadID()
    {
        // Splits roadID on '|' into a fresh list on each call, e.g. "r1|r2" gives ["r1","r2"]; a
        // null roadID throws.
        return lstRoadID = new List<string>(roadID.Split('|'));
    }
}


public class CreatePixel : MonoBehaviour
{
    private List<PixelItem> m_lstPixelItem;
    private UnityEngine.Object m_pixelObj;
    private int m_iGetCount = 0;

    private static CreatePixel mInstance = null;


    /// <summary>
    /// On first access, creates a GameObject named "CreatePixel" and attaches the component; later
    /// calls return the same instance.
    /// </summary>
    public static CreatePixel Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject("CreatePixel");
                mInstance = obj.AddComponent<CreatePixel>();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// The loop runs once, so each call reloads the prefab and appends exactly one inactive
    /// PixelItem with ActiveCol(false) applied.
    /// </summary>
    public void CreatePixelItem()
    {
        if (m_lstPixelItem == null)
        {
            m_lstPixelItem = new List<PixelItem>();
        }

        m_pixelObj = Resources.Load("2D/CreatePixel");

        for (int i = 0; i < 1; i++)
        {
            GameObject pGOItem = Instantiate(m_pixelObj) as GameObject;
            pGOItem.name = "PixelItem";

            pGOItem.SetActive(false);
            PixelItem pPixelItem = pGOItem.GetComponent<PixelItem>();
            pPixelItem.ActiveCol(false);
            m_lstPixelItem.Add(pPixelItem);
        }
    }

    public PixelItem GetPixelItem()
    {
        // m_iGetCount counts the items handed out since the last Recycle, so items are returned in
        // list order.
        ++m_iGetCount;
        if (m_iGetCount > m_lstPixelItem.Count)
        {
            Debug.LogError("报错");
        }

        // Indexing uses the count after the increment minus one, so the first call returns element 0.
        return m_lstPixelItem[m_iGetCount - 1];
    }

    //只获取第一个元素
    public PixelItem GetOncePixelItem()
    {
        // Does not advance m_iGetCount, so Recycle skips this item unless GetPixelItem has also
        // handed it out.
        return m_lstPixelItem[0];
    }

    public void Recycle()
    {
        // The loop recycles every item handed out by GetPixelItem, starting at element 0.
        for (int i = 0; i < m_iGetCount; i++)
        {
            m_lstPixelItem[i].Recycle();
        }

        // Resetting the counter lets the next GetPixelItem start again at element 0.
        m_iGetCount = 0;
    }

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}
}


public class PixelColorItem
{
    public PixelFillingColor pPixelFillingColor = null;
    public Color finishColor;
    public Color initColor;
    public int x;
    public int y;
    public string key;
    public List<PixelColorItem> pLstNearItem;

    /// <summary>
    /// Looks up the four orthogonal neighbours, e.g. x=3,y=5 tries "2-5", "4-5", "3-4" and "3-6".
    /// The left and lower keys are tried only when the coordinate would stay above 0, so for x=1
    /// the key "0-y" is skipped. The list is never cleared, so calling this twice adds each
    /// neighbour twice.
    /// </summary>
    public void SetNearItem()
    {
        string strKey = string.Empty;

        int newX = x - 1;
        if (newX > 0)
        {
            strKey = newX + "-" + y;
            SetPixelColorItem(strKey);
        }

        newX = x + 1;
        strKey = newX + "-" + y;
        SetPixelColorItem(strKey);

        int newY = y - 1;
        if (newY > 0)
        {
            strKey = x + "-" + newY;
            SetPixelColorItem(strKey);
        }

        newY = y + 1;
        strKey = x + "-" + newY;
        SetPixelColorItem(strKey);
    }

    /// <summary>
    /// Keys missing from pDicColorItem are ignored, so edge cells get fewer neighbours;
    /// pPixelFillingColor must be assigned before this runs.
    /// </summary>
    private void SetPixelColorItem(string _key)
    {
        if (pLstNearItem == null)
        {
            pLstNearItem = new List<PixelColorItem>();
        }

        if (pPixelFillingColor.pDicColorItem.ContainsKey(_key))
        {
            pLstNearItem.Add(pPixelFillingColor.pDicColorItem[_key]);
        }
    }
}
