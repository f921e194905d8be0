/*
 * Base for section drivers. It holds the SectionLogic and a flag that gates per-frame updates, and
 * forwards prop, bullet and road calls to sLogic. Only ClearSectionLogic checks sLogic for null;
 * every other forward needs sLogic set first.
 */
using UnityEngine;

public abstract class SceneSectionLogic
{
    protected SectionLogic sLogic;
    protected bool SectionStateFlag;

    protected SceneSectionLogic()
    {
    }

    public virtual void Init(int level = 0, int baseData = 0)
    {
    }

    public virtual void SectionLogicUpdate(Vector3 pos, int state)
    {
        // Frames that arrive before the flag is set are dropped, not queued.
        if (!SectionStateFlag)
        {
            return;
        }

        sLogic.SectionUpdate(pos, state);
    }

    public virtual void ClearSectionLogic()
    {
        // Cleared first so that updates stop even when there is no sLogic to recycle.
        SectionStateFlag = false;

        if (sLogic != null)
        {
            // Props are recycled before the section is cleared.
            sLogic.RecycleAll();
            sLogic.ClearSection();
        }
    }

    public virtual void ChangeRPDistance(float minusZ)
    {
        sLogic.ChangeRoadPropData(minusZ);
    }

    public virtual void ClearRoleRoundProps(Vector3 pos, float x)
    {
        sLogic.ClearAroundProps(pos, x);
    }

    public virtual void CreateProps(Vector3 pos, string key)
    {
        sLogic.CreateProps(pos, key);
    }

    public virtual void NextRoad()
    {
        sLogic.RoadLogic_NextRoad();
    }

    public virtual void PropRecycle(GameObject go)
    {
        sLogic.PropRecycle(go);
    }

    public virtual Transform AddProp(string name, string path, Vector3 pos)
    {
        return sLogic.AddProp(name, path, pos);
    }

    public virtual Transform AddBullet(string name, string path, Vector3 pos)
    {
        return sLogic.AddBullet(name, path, pos);
    }
}
