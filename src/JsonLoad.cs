/*
 * A lazily created singleton that reads two JSON text assets from Resources into dictionaries
 * keyed by name. LoadJson must be called before either dictionary is read. Each loader replaces
 * its dictionary, so a second call rebuilds the data rather than adding to it. Both loaders walk
 * the records held in the first element of the parsed root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class JsonLoad
{
    private static JsonLoad m_instance = null;
    public static JsonLoad Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new JsonLoad();
            }
            return m_instance;
        }
    }

    public Dictionary<string, Model3DData> pDicModel3DData { get; private set; }

    public Dictionary<string, BigTexData> pDicBigTexData { get; private set; }

    public void LoadJson()
    {
        Load3DModelData();
        LoadBigTexData();
    }

    private void Load3DModelData()
    {
        string _path = "Json/Model3DColorData";
        // The dictionary is created before the early returns, so empty text or an empty root
        // leaves an empty dictionary rather than null.
        pDicModel3DData = new Dictionary<string, Model3DData>();
        TextAsset item = Resources.Load<TextAsset>(_path);
        string text = item.text;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        JsonData Data = JsonMapper.ToObject(text);
        if (Data == null)
        {
            return;
        }
        if (Data.Count <= 0)
        {
            return;
        }
        for (int index = 0; index < Data[0].Count; index++)
        {
            Model3DData _data = new Model3DData();
            // orthographicSize is the only optional field. When it is absent, the model keeps its
            // default value.
            if (((IDictionary)Data[0][index]).Contains("orthographicSize"))
                _data.orthographicSize = Data[0][index]["orthographicSize"].ToString();
            _data.name = Data[0][index]["name"].ToString();
            _data.scale = Data[0][index]["scale"].ToString();
            List<Model3DDataItem> lstData = new List<Model3DDataItem>();
            JsonData lstItemDatas = Data[0][index]["lstModel3DDataItem"];
            for (int i = 0; i < lstItemDatas.Count; i++)
            {
                Model3DDataItem itemData = new Model3DDataItem();
                itemData.name = lstItemDatas[i]["name"].ToString();
                itemData.strColor = lstItemDatas[i]["strColor"].ToString();
                itemData.pos = lstItemDatas[i]["pos"].ToString();
                lstData.Add(itemData);
            }
            _data.lstModel3DDataItem = lstData;
            // Dictionary.Add throws on a repeated name, so every model name in the data must be
            // unique.
            pDicModel3DData.Add(_data.name, _data);
        }
    }

    private void LoadBigTexData()
    {
        // Created first, as in the model loader, so an early return still leaves an empty
        // dictionary.
        pDicBigTexData = new Dictionary<string, BigTexData>();
        string _path = "Json/BigTexureData";
        TextAsset item = Resources.Load<TextAsset>(_path);
        string text = item.text;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        JsonData Data = JsonMapper.ToObject(text);
        if (Data == null)
        {
            return;
        }
        if (Data.Count <= 0)
        {
            return;
        }
        for (int index = 0; index < Data[0].Count; index++)
        {
            BigTexData _data = new BigTexData();
            _data.imageName = Data[0][index]["imageName"].ToString();
            _data.lstBigTexItemData = new List<BigTexItemData>();
            JsonData lstItemDatas = Data[0][index]["lstBigTexItemData"];
            for (int i = 0; i < lstItemDatas.Count; i++)
            {
                BigTexItemData itemData = new BigTexItemData();
                itemData.itemName = lstItemDatas[i]["itemName"].ToString();
                itemData.pos = lstItemDatas[i]["pos"].ToString();
                _data.lstBigTexItemData.Add(itemData);
            }
            // Dictionary.Add throws on a repeated imageName, so image names must be unique.
            pDicBigTexData.Add(_data.imageName, _data);
        }
    }
}
