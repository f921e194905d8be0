/*
 * Holds player settings, finished and used picture names and saved drawings in a singleton that is
 * created on first access, and calls Save after some changes. Saved 2D and 3D drawings are kept
 * twice: as JSON strings in parallel name and data lists, and in dictionaries built from those
 * lists on first lookup. The setters update the dictionary and replace the matching list entry, so
 * each name appears once in both. Filter values follow the same scheme with "name|value" strings.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Globalization;

public class PlayerData : LocalDataBase<PlayerData>{
    public int pPayFinish;
    public long pTimestamp;
    public int pSound;
    public int pHighlight;
    public int pErrorSound;
    public int pErrorVibrate;
    public int pFillingVibrate;
    public int pZoom;
    public int pRangeBombFinishCount;
    public int pRangeChangeFinishCount;
    //使用过的色卡
    public List<string> lstUseImageName;
    //当前的色卡数据
    public List<string> lstFilterData;
    /// <summary>
    /// Parsed copy of lstFilterData, null until InitFilterData first runs.
    /// </summary>
    private Dictionary<string, int> m_dicFilterData;

    /// <summary>
    /// These two lists are parallel: index i of each describes the same drawing, so entries are
    /// removed and added in pairs, and the same holds for the 3D lists.
    /// </summary>
    public List<string> lstSaveImageData;
    public List<string> lstSaveImageName;
    public List<string> lstSave3DData;
    public List<string> lstSave3DName;

    //已经完成的色卡
    public List<string> lstFinishName;

    //从json读取的图片数据
    private Dictionary<string, SaveImageData> m_dicSaveImageData;
    //从json读取的3D地图数据
    private Dictionary<string, Model3DData> m_dicSave3DData;

    public PlayerData()
    {

    }

    private static PlayerData mInstance = null;
    public static PlayerData Instance
    {
        get
        {
            // Init runs only here, on the first access.
            if (mInstance == null)
            {
                mInstance = new PlayerData();
                mInstance.Init();
            }

            return mInstance;
        }
    }

    private void Init()
    {
        // Starting values; every list is created here except lstFilterData, which InitFilterData
        // creates when it is missing.
        pRangeBombFinishCount = 5;
        pRangeChangeFinishCount = 5;
        lstSaveImageData = new List<string>();
        lstSaveImageName = new List<string>();
        lstUseImageName = new List<string>();
        lstFinishName = new List<string>();
        lstSave3DData = new List<string>();
        lstSave3DName = new List<string>();

        pSound = 0;
        pHighlight = 1;
        pErrorSound = 0;
        pErrorVibrate = 1;
        pZoom = 0;
        pFillingVibrate = 0;
        pPayFinish = 0;
        pTimestamp = 0;
    }

    public void SetUseImageName(string _name)
    {
        // Saves only when the name is new.
        if (!lstUseImageName.Contains(_name))
        {
            lstUseImageName.Add(_name);
            Save();
        }
    }

    public int GetFilterData(string _name)
    {
        InitFilterData();

        if (m_dicFilterData.ContainsKey(_name))
        {
            return m_dicFilterData[_name];
        }

        // Unknown names give 0, the same result as a stored 0.
        return 0;
    }

    //设置过滤色卡信息
    public void SaveFilterData(string _name, int _value)
    {
        InitFilterData();

        if (!m_dicFilterData.ContainsKey(_name))
        {
            m_dicFilterData.Add(_name, 0);
        }
        m_dicFilterData[_name] = _value;

        //去除lstline
        for (int i = 0; i < lstFilterData.Count; i++)
        {
            string[] str = lstFilterData[i].Split('|');
            if (str[0] == _name)
            {
                lstFilterData.RemoveAt(i);
                break;
            }
        }
        string strLine = _name + "|" + _value;
        lstFilterData.Add(strLine);

        Save();
    }

    //初始化过滤色卡信息
    private void InitFilterData()
    {
        if (m_dicFilterData == null)
        {
            m_dicFilterData = new Dictionary<string, int>();
            if (lstFilterData == null)
            {
                lstFilterData = new List<string>();
            }

            for (int i = 0; i < lstFilterData.Count; i++)
            {
                string[] str = lstFilterData[i].Split('|');
                // Each line needs a name and an integer after '|'; int.Parse throws otherwise, and
                // a repeated name makes Add throw.
                m_dicFilterData.Add(str[0], int.Parse(str[1]));
            }
        }
    }

    //获取保存过的图片信息
    public SaveImageData GetSaveImageData(string _name)
    {
        InitSaveImageData();

        if (!m_dicSaveImageData.ContainsKey(_name))
        {
            // Null means nothing is saved under this name.
            return null;
        }

        return m_dicSaveImageData[_name];
    }

    //获取保存过的3D图片信息
    public Model3DData GetSave3DData(string _name)
    {
        InitSave3DDate();

        if (!m_dicSave3DData.ContainsKey(_name))
        {
            return null;
        }

        return m_dicSave3DData[_name];
    }

    //设置保存过的图片信息
    public void SetSaveImageData(SaveImageData _data)
    {
        // Does not call Save itself, unlike SaveFilterData.
        InitSaveImageData();

        if (m_dicSaveImageData.ContainsKey(_data.name))
        {
            m_dicSaveImageData[_data.name] = _data;
        }
        else
        {
            m_dicSaveImageData.Add(_data.name, _data);
        }

        // Drops the old pair at its shared index, then appends the new JSON and name, so a
        // re-saved drawing moves to the end of both lists.
        for (int i = 0; i < lstSaveImageName.Count; i++)
        {
            if (lstSaveImageName[i] == _data.name)
            {
                lstSaveImageName.RemoveAt(i);
                lstSaveImageData.RemoveAt(i);
                break;
            }
        }

        string strJson = JsonMapper.ToJson(_data);
        lstSaveImageData.Add(strJson);
        lstSaveImageName.Add(_data.name);
    }

    //设置保存过的3D图片信息
    public void SetSave3DDate(Model3DData _data)
    {
        InitSave3DDate();

        if (m_dicSave3DData.ContainsKey(_data.name))
        {
            m_dicSave3DData[_data.name] = _data;
        }
        else
        {
            m_dicSave3DData.Add(_data.name, _data);
        }

        for (int i = 0; i < lstSave3DName.Count; i++)
        {
            if (lstSave3DName[i] == _data.name)
            {
                lstSave3DName.RemoveAt(i);
                lstSave3DData.RemoveAt(i);
                break;
            }
        }

        string strJson = JsonMapper.ToJson(_data);
        lstSave3DData.Add(strJson);
        lstSave3DName.Add(_data.name);
    }

    private void InitSave3DDate()
    {
        if (m_dicSave3DData == null)
        {
            m_dicSave3DData = new Dictionary<string, Model3DData>();

            for (int i = 0; i < lstSave3DData.Count; i++)
            {
                Model3DData modelData = Load3DLitJson(lstSave3DData[i]);
                // Entries that fail to parse or repeat a name are skipped, keeping the first.
                if ((modelData != null) && (!m_dicSave3DData.ContainsKey(modelData.name)))
                {
                    m_dicSave3DData.Add(modelData.name, modelData);
                }
            }
        }
    }

    private void InitSaveImageData()
    {
        if (m_dicSaveImageData == null)
        {
            m_dicSaveImageData = new Dictionary<string, SaveImageData>();

            for (int i = 0; i < lstSaveImageData.Count; i++)
            {
                SaveImageData saveData = LoadLitJson(lstSaveImageData[i]);
                if (saveData != null)
                {
                    m_dicSaveImageData.Add(saveData.name, saveData);
                }
            }
        }
    }

    public SaveImageData LoadLitJson(string _json)
    {
        string strJsonData = _json;
        // Empty strings and empty JSON objects give null.
        if (string.IsNullOrEmpty(strJsonData)) { return null; }
        JsonData jd = JsonMapper.ToObject(strJsonData);
        if (jd == null) { return null; }
        if (jd.Count <= 0) { return null; }

        SaveImageData saveData = new SaveImageData();
        saveData.name = jd["name"].ToString();
        // Numbers are read as strings with the invariant culture, so a '.' decimal parses the same
        // under any device locale.
        saveData.width = float.Parse(jd["width"].ToString(), CultureInfo.InvariantCulture);
        saveData.height = float.Parse(jd["height"].ToString(), CultureInfo.InvariantCulture);

        List<ImageColorData> lstData = new List<ImageColorData>();
        JsonData jdDataInfo = jd["lstData"];
        for (int i = 0; i < jdDataInfo.Count; i++)
        {
            ImageColorData colorData = new ImageColorData();
            colorData.r = float.Parse(jdDataInfo[i]["r"].ToString(), CultureInfo.InvariantCulture);
            colorData.g = float.Parse(jdDataInfo[i]["g"].ToString(), CultureInfo.InvariantCulture);
            colorData.b = float.Parse(jdDataInfo[i]["b"].ToString(), CultureInfo.InvariantCulture);
            colorData.a = float.Parse(jdDataInfo[i]["a"].ToString(), CultureInfo.InvariantCulture);
            lstData.Add(colorData);
        }

        saveData.lstData = lstData;

        return saveData;
    }

    public Model3DData Load3DLitJson(string _json)
    {
        string strJsonData = _json;
        if (string.IsNullOrEmpty(strJsonData)) { return null; }
        JsonData jd = JsonMapper.ToObject(strJsonData);
        if (jd == null) { return null; }
        if (jd.Count <= 0) { return null; }

        Model3DData saveData = new Model3DData();
        // Every item field stays a string, so nothing here is parsed as a number.
        saveData.name = jd["name"].ToString();

        List<Model3DDataItem> lstData = new List<Model3DDataItem>();
        JsonData jdDataInfo = jd["lstModel3DDataItem"];
        for (int i = 0; i < jdDataInfo.Count; i++)
        {
            Model3DDataItem modelData = new Model3DDataItem();
            modelData.name = jdDataInfo[i]["name"].ToString();
            modelData.strColor = jdDataInfo[i]["strColor"].ToString();
            modelData.pos = jdDataInfo[i]["pos"].ToString();
            modelData.nowColor = jdDataInfo[i]["nowColor"].ToString();
            lstData.Add(modelData);
        }

        saveData.lstModel3DDataItem = lstData;

        return saveData;
    }

    //保存已经完成了的图片名
    public void SaveFinishName(string _name)
    {
        // Adds no duplicate and does not call Save.
        if (!lstFinishName.Contains(_name))
        {
            lstFinishName.Add(_name);
        }
    }

    //去除已经完成了的图片名
    public void RemoveFinishName(string _name)
    {
        if (lstFinishName.Contains(_name))
        {
            lstFinishName.Remove(_name);
        }
    }

    public void SaveTimestamp()
    {
        pTimestamp = GetTimeStamp();
        Save();
    }

    public static long GetTimeStamp(bool bflag = true)
    {
        // Seconds since the Unix epoch in UTC by default, milliseconds when bflag is false;
        // Convert.ToInt64 rounds to the nearest whole unit, so 1.6 s becomes 2.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }
}

/// <summary>
/// Pixel colors are stored as floats on a 0-255 scale: GetLstColor divides by 255 and SetLstColor
/// multiplies, so 127.5 maps to 0.5 and back.
/// </summary>
public class SaveImageData
{
    public string name;
    public float width;
    public float height;
    public List<ImageColorData> lstData;

    public List<UnityEngine.Color> GetLstColor()
    {
        if (lstData == null)
        {
            // A missing list is treated as empty, so the result has no colors.
            lstData = new List<ImageColorData>();
        }

        List<UnityEngine.Color> lst = new List<UnityEngine.Color>();
        for (int i = 0; i < lstData.Count; i++)
        {
            ImageColorData data = lstData[i];
            UnityEngine.Color color = new UnityEngine.Color(data.r / 255.0f, data.g / 255.0f, data.b / 255.0f, data.a / 255.0f);
            lst.Add(color);
        }

        return lst;
    }

    public void SetLstColor(List<UnityEngine.Color> _lstColor)
    {
        if (lstData == null)
        {
            lstData = new List<ImageColorData>();
        }

        // Appends to any existing colors instead of replacing them.
        for (int i = 0; i < _lstColor.Count; i++)
        {
            ImageColorData color = new ImageColorData();
            color.r = _lstColor[i].r * 255.0f;
            color.g = _lstColor[i].g * 255.0f;
            color.b = _lstColor[i].b * 255.0f;
            color.a = _lstColor[i].a * 255.0f;
            lstData.Add(color);
        }
    }
}

/// <summary>
/// One pixel's channels on a 0-255 scale.
/// </summary>
public class ImageColorData
{
    public float r;
    public float g;
    public float b;
    public float a;
}
