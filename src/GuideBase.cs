/// <summary>
/// One step of the guide: its group (the pass it belongs to), its id and the step after it.
/// GuideManager starts it; the step ends through GuideManager.FinishGuide.
/// </summary>
public class GuideBase
{
    public int GroupID;
    public int GuideID;
    public int NextGuideID;

    /// <summary>
    /// The step begins.
    /// </summary>
    public virtual void Start()
    {
    }

    /// <summary>
    /// The step is over.
    /// </summary>
    public virtual void Finished()
    {
    }

    /// <summary>
    /// Opens the page T with its parameters and shows it.
    /// </summary>
    protected T ShowPanel<T>(object param1, object param2) where T : UIBoxBase
    {
        T panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(param1, param2);
        panel.Show();
        return panel;
    }
}
