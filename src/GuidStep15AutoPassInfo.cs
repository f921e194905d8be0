/*
 * Guide step 15 (group 4, next 16) opens the pass info panel and starts the guide panel's step-7
 * sequence.
 */
using UnityEngine;

/// <summary>
/// 步骤
/// </summary>
public class GuidStep15AutoPassInfo : GuideBase
{
    public GuidStep15AutoPassInfo()
    {
        GroupID = 4;
        GuideID = 15;
        NextGuideID = 16;
    }

    public override void Start()
    {
        base.Start();
        // The argument 4 matches GroupID.
        this.ShowPanel<PassInfoPanel>(4, null);
        this.ShowPanel<GuidePanel>(null, null).StartStep7();
    }

    public override void Finished()
    {
        base.Finished();
    }
}
