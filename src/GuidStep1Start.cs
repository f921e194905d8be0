/*
 * Guide step 1 (group 1, next 2) sets the current pass to 1, switches to the game state, and then
 * finishes itself at once.
 */
using UnityEngine;

/// <summary>
/// 步骤
/// </summary>
public class GuidStep1Start : GuideBase
{
    public GuidStep1Start()
    {
        GuideID = 1;
        GroupID = 1;
        NextGuideID = 2;
    }

    public override void Start()
    {
        PassDataHandle passData = DataCenter.Instance.PassData;
        DataCenter.Instance.PassData.curGamePass = 1;
        // Writes PassData back through its setter after the change.
        DataCenter.Instance.PassData = passData;
        GameStateManager.Instance.ChangeGS<GSGame>();
        GuideManager.Instance.FinishGuide(this.GuideID);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
