/// <summary>
/// The new player's guide: on the menu it leads to the first race, in that race it shows which way
/// to move, and the race's finish ends it.
/// </summary>
public class CMGuideMamager
{
    public CMGuidePanel GetGuidePanel()
    {
        return QQKPUIManager.Instance.CreateAndGetUIPage<CMGuidePanel>();
    }

    /// <summary>
    /// 1 left, 2 right; only while the guide is not finished.
    /// </summary>
    public void DisplayMoveGuide(int dir)
    {
        if (!RCPlayerData.Instance.pIsFinishGuide)
        {
            GetGuidePanel().DisplayMove(dir);
        }
    }

    public void FinishGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        if (pd.pIsFinishGuide)
        {
            return;
        }
        pd.pIsFinishGuide = true;
        pd.Save();
        GetGuidePanel().Hide();
    }
}
