/*
 * Builds, on first use of Instance, a table of level layouts read from the PlayerPosData JSON text
 * resource, keyed by each entry's level string.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 碰碰车配置: the level layouts from PELLEVIK/Json/PlayerPosData, read when first asked for.
/// </summary>
public class LoadJson
{
    private static LoadJson m_instance = null;
    public static LoadJson Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoadJson();
                m_instance.LoadPlayerPosData();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Layouts by level number ("1", "2" ...).
    /// </summary>
    public Dictionary<string, PlayerPosData> pDicPlayerPosData { get; private set; }

    private void LoadPlayerPosData()
    {
        pDicPlayerPosData = new Dictionary<string, PlayerPosData>();
        TextAsset item = Resources.Load<TextAsset>("PELLEVIK/Json/PlayerPosData");
        foreach (PlayerPosData data in JsonMapper.ToObject<List<PlayerPosData>>(item.text))
        {
            // Add throws on a repeated level string, so each entry in the file needs its own
            // level.
            pDicPlayerPosData.Add(data.level, data);
        }
    }
}
