/*
 * Runs the bumper-car match screen. The skill button makes the player's car use its skill. Kills
 * passed to SetKillerNameData fill up to three list slots, newest on top, and Update drops each
 * one after three seconds. Update also watches the AI car list: once it is empty the cars stop,
 * and two seconds later the cars and effects are cleared, the main setup is rebuilt and the main
 * panel returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 碰碰车游戏界面: the skill button and the kill list (the newest kills, each shown a few seconds).
/// When no AI car is left the cars stop, and a moment later the cars and effects are cleared and the
/// main screen comes back.
/// </summary>
public class PELLEVIKGamePanel : YZDDUIBase
{
    private const int KillerCount = 3;
    private const float KillerShowTime = 3f;
    private const float EndTime = 2f;

    private QQKPUIButton m_skillBtn;
    private GameObject[] m_aryKillerItem = new GameObject[KillerCount];
    private RawImage[] m_aryKillerA = new RawImage[KillerCount];
    private RawImage[] m_aryKillerB = new RawImage[KillerCount];
    private List<KillerNameData> m_lstKillerNameData = new List<KillerNameData>();
    /// <summary>
    /// Seconds left for each kill, kept at the same index as m_lstKillerNameData; every add and
    /// remove changes both lists together.
    /// </summary>
    private List<float> m_lstKillerTime = new List<float>();
    private bool m_bIsEnd;
    private float m_fEndTime;

    /// <summary>
    /// The cars fetch this panel when they are made, so it starts hidden until a match shows it.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_skillBtn = transform.Find("SkillBtn").gameObject.AddComponent<QQKPUIButton>();
        m_skillBtn.OnBindEventDown(Click);
        for (int i = 0; i < KillerCount; i++)
        {
            m_aryKillerItem[i] = transform.Find("KillerList/Item" + i).gameObject;
            m_aryKillerA[i] = m_aryKillerItem[i].transform.Find("A").GetComponent<RawImage>();
            m_aryKillerB[i] = m_aryKillerItem[i].transform.Find("B").GetComponent<RawImage>();
        }
        Hide();
    }

    public override void Show()
    {
        base.Show();
        // Clears the end flag and the old kills so a new match starts with an empty list and the
        // AI check running again.
        m_bIsEnd = false;
        m_lstKillerNameData.Clear();
        m_lstKillerTime.Clear();
        RefreshKiller();
    }

    /// <summary>
    /// 增加杀人榜数据, newest first.
    /// </summary>
    public void SetKillerNameData(KillerNameData _data)
    {
        m_lstKillerNameData.Insert(0, _data);
        m_lstKillerTime.Insert(0, KillerShowTime);
        // With three kills shown, a fourth makes the count 4, and the oldest, now at index 3, is
        // dropped.
        if (m_lstKillerNameData.Count > KillerCount)
        {
            m_lstKillerNameData.RemoveAt(KillerCount);
            m_lstKillerTime.RemoveAt(KillerCount);
        }
        RefreshKiller();
    }

    private void RefreshKiller()
    {
        for (int i = 0; i < KillerCount; i++)
        {
            m_aryKillerItem[i].SetActive(i < m_lstKillerNameData.Count);
            if (i < m_lstKillerNameData.Count)
            {
                m_aryKillerA[i].texture = m_lstKillerNameData[i].ATexture;
                m_aryKillerB[i].texture = m_lstKillerNameData[i].BTexture;
            }
        }
    }

    private void Click(GameObject _obj)
    {
        if (m_skillBtn.gameObject == _obj)
        {
            CCCharacterManage.Instance.pPlayer.UseSkill();
        }
    }

    void Update()
    {
        // Walks backwards so RemoveAt does not shift entries not yet visited; a kill added with 3
        // seconds is gone after about 3 seconds of frames.
        for (int i = m_lstKillerTime.Count - 1; i >= 0; i--)
        {
            m_lstKillerTime[i] -= Time.deltaTime;
            if (m_lstKillerTime[i] <= 0)
            {
                m_lstKillerNameData.RemoveAt(i);
                m_lstKillerTime.RemoveAt(i);
                RefreshKiller();
            }
        }

        if (!m_bIsEnd)
        {
            // m_bIsEnd limits this to one call per match; from here the 2-second EndTime counts
            // down in the else branch.
            if (CCCharacterManage.Instance.m_lstAiPlayer.Count == 0)
            {
                CCCharacterManage.Instance.NotRunPlayer();
                m_bIsEnd = true;
                m_fEndTime = EndTime;
            }
        }
        else
        {
            m_fEndTime -= Time.deltaTime;
            if (m_fEndTime <= 0)
            {
                // Cars and effects are released before MainInit builds the main setup again, and
                // then this panel gives way to the main panel.
                CCCharacterManage.Instance.Recycle();
                SEHEffectManage.Instance.Release();
                CCCharacterManage.Instance.MainInit();
                Hide();
                YZDDUIManage.Instance.GetPanel("PELLEVIKMainPanel").Show();
            }
        }
    }
}
