/*
 * Guide step 7 (group 2, next 8) opens the pass info panel and starts the guide panel's step-7
 * sequence.
 */
using UnityEngine;

/// <summary>
/// 步骤
/// </summary>
public class GuidStep7AutoPassInfo:GuideBase
{
    public GuidStep7AutoPassInfo()
    {
        GroupID = 2;
        GuideID = 7;
        NextGuideID = 8;
    }

    public override void Start()
    {
        base.Start();
        // The argument 2 matches GroupID, as step 15 passes its own 4.
        this.ShowPanel<PassInfoPanel>(2, null);
        this.ShowPanel<GuidePanel>(null, null).StartStep7();
    }

    public override void Finished()
    {
        base.Finished();
    }
}
