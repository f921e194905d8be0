using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The racing game's UI hub: hands player-data changes to the registered views, finds the menu and
/// race pages, and carries the race's events (pickups, time, finish) to the race panels.
/// </summary>
public class RCUILogic : SingletonNoMono<RCUILogic>
{
    private const string SENSITYPATH = "Data/Txt/SensityWords";

    private List<IUpdateInfo> mListNotify = new List<IUpdateInfo>();
    private List<string> mListSensity;

    #region 数据通知
    public void RegisterNotify(IUpdateInfo notify)
    {
        if (!mListNotify.Contains(notify))
        {
            mListNotify.Add(notify);
        }
    }

    public void UnregisterNotify(IUpdateInfo notify)
    {
        mListNotify.Remove(notify);
    }

    public void SetPlayerData(RCPlayerData pd)
    {
        // A view may leave the list while it is told, so a copy is walked.
        foreach (IUpdateInfo notify in mListNotify.ToArray())
        {
            notify.UpdatePlayerInfo(pd);
        }
    }
    #endregion

    #region 界面
    public CMMainPanel GetMainPanel()
    {
        return QQKPUIManager.Instance.CreateAndGetUIPage<CMMainPanel>();
    }

    public CMMainScene GetMainScene()
    {
        return QQKPUIManager.Instance.CreateAndGetUIPage<CMMainScene>();
    }

    /// <summary>
    /// The showroom's role manager; CMMainScene builds it when shown, so the showroom comes up with
    /// the menu whichever of the two is shown first.
    /// </summary>
    public CJRoleManage GetRoleManager()
    {
        CMMainScene scene = GetMainScene();
        if (scene.pRoleManager == null)
        {
            scene.Show();
        }
        return scene.pRoleManager;
    }

    public CMGamePanel GetGamePanel()
    {
        return QQKPUIManager.Instance.CreateAndGetUIPage<CMGamePanel>();
    }

    /// <summary>
    /// Shows a role in the showroom with its car: the player's own role (isRecord, roleId when none
    /// is saved) or roleId. The role's car is the player's car, or 14101 for role 4101.
    /// </summary>
    public void ActiveRoleAndCar(bool isRecord, int roleId)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        if (isRecord && pd.pInGameModelName != 0)
        {
            roleId = pd.pInGameModelName;
        }
        CJRoleManage roleManager = GetRoleManager();
        roleManager.ActiveModel(roleId.ToString());
        roleManager.pCarManager.ActiveCar(pd.pInGameCarName);
        roleManager.SwtichCar();
    }

    /// <summary>
    /// A screen point as a position on the UI canvas (its centre is 0,0), moved by offset.
    /// </summary>
    public Vector2 GetUIAdjustPos(Vector3 screenPos, Vector2 offset, Canvas canvas)
    {
        if (canvas == null)
        {
            canvas = QQKPUIManager.Instance.pCanvase;
        }
        float scale = canvas.scaleFactor > 0 ? canvas.scaleFactor : 1f;
        return new Vector2((screenPos.x - Screen.width * 0.5f) / scale, (screenPos.y - Screen.height * 0.5f) / scale) + offset;
    }
    #endregion

    #region 排行
    /// <summary>
    /// True when the text holds a word of the sensitive-word list.
    /// </summary>
    public bool SensityWords(string text)
    {
        if (mListSensity == null)
        {
            mListSensity = new List<string>();
            TextAsset asset = Resources.Load<TextAsset>(SENSITYPATH);
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    if (line.Trim().Length > 0)
                    {
                        mListSensity.Add(line.Trim());
                    }
                }
            }
        }
        foreach (string word in mListSensity)
        {
            if (text.Contains(word))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The player's leaderboard title (1 top ten, 2 top hundred, 3 unranked); rank is the place.
    /// </summary>
    public int GetRank(out int rank)
    {
        RCPlayerData.Instance.GetRankTop20(out rank);
        return rank <= 10 ? 1 : rank <= 100 ? 2 : 3;
    }
    #endregion

    #region 比赛
    /// <summary>
    /// A gift point on the track offers the in-race gift pack.
    /// </summary>
    public void LevelGift()
    {
        QQKPUIManager.Instance.GiftClick(215, null, 1);
    }

    /// <summary>
    /// The finish line: the race panel closes its run and the results are shown. The guide's race
    /// ends the guide.
    /// </summary>
    public void DisplayVictoryPanel()
    {
        SingletonNoMono<CMGuideMamager>.Instance.FinishGuide();
        GetGamePanel().DisplayPassGame();
        QQKPUIManager.Instance.CreateAndGetUIPage<CMVictoryPanel>().Show();
    }

    /// <summary>
    /// Endless time: a time pickup (isReset) starts the countdown over, an energy station adds to
    /// it.
    /// </summary>
    public void EndlessPlusTime(bool isReset)
    {
        CMGamePanel panel = GetGamePanel();
        if (panel.pEGameType != EGameType.Endless)
        {
            return;
        }
        panel.pCMUIEndlessInfo.ResetLimitTime(isReset);
        panel.BehaviourSymbolTip(SymbolType.PlusTime);
    }

    /// <summary>
    /// A crash costs endless time.
    /// </summary>
    public void EndlessReduceTime()
    {
        CMGamePanel panel = GetGamePanel();
        if (panel.pEGameType == EGameType.Endless)
        {
            panel.pCMUIEndlessInfo.ReduceTime();
        }
    }

    public void DisplayEnergyTip(bool isPlay, int dis)
    {
        CMGamePanel panel = GetGamePanel();
        if (panel.pEGameType == EGameType.Endless)
        {
            panel.pCMUIEndlessInfo.DisplayEnergyTip(isPlay, dis);
        }
    }

    /// <summary>
    /// Fruit picked: counted for the day and the fruit-master tip, and toward the fruit target.
    /// </summary>
    public void pPickFruit(int num)
    {
        CMGamePanel panel = GetGamePanel();
        panel.PlusDayInfo(EGlobalResetDayInfo.DayCollectFruit, num);
        panel.FruitMaster(num);
        if (panel.pEGameType == EGameType.Fruit)
        {
            panel.pCMUIFruitInfo.PlusFruit(num);
        }
    }

    public void PickLighting(int num)
    {
        GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectLighting, num);
    }
    #endregion
}
