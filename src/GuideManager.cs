using System.Collections.Generic;

/// <summary>
/// Runs the guide steps in id order, each once: a pass (group) starts its first step the player has
/// not done; a finished step is stored in DataCenter's save and hands on to its next step.
/// </summary>
public class GuideManager
{
    private static GuideManager mInstance = null;

    public static GuideManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GuideManager();
            }
            return mInstance;
        }
    }

    private List<GuideBase> mGuides = new List<GuideBase>
    {
        new GuidStep1Start(),
        new GuidStep7AutoPassInfo(),
        new GuidStep15AutoPassInfo(),
    };

    private GuideBase mCurGuide;

    /// <summary>
    /// The step running now; null when none.
    /// </summary>
    public GuideBase pCurGuide
    {
        get { return mCurGuide; }
    }

    /// <summary>
    /// Starts the group's next step not done yet; false when there is none (or a step runs).
    /// </summary>
    public bool StartGuide(int groupId)
    {
        if (mCurGuide != null)
        {
            return false;
        }
        int doneId = DataCenter.Instance.PlayerData.pGuideID;
        GuideBase guide = mGuides.Find(g => g.GroupID == groupId && g.GuideID > doneId);
        if (guide == null)
        {
            return false;
        }
        Begin(guide);
        return true;
    }

    public void FinishGuide(int guideId)
    {
        if (mCurGuide == null || mCurGuide.GuideID != guideId)
        {
            return;
        }
        GuideBase guide = mCurGuide;
        mCurGuide = null;
        guide.Finished();
        DataCenter.Instance.PlayerData.pGuideID = guideId;
        DataCenter.Instance.PlayerData.SaveConfigData();
        GuideBase next = mGuides.Find(g => g.GuideID == guide.NextGuideID);
        if (next != null)
        {
            Begin(next);
        }
    }

    private void Begin(GuideBase guide)
    {
        mCurGuide = guide;
        guide.Start();
    }
}
