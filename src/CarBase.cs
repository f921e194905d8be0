/*
 * Obstacle whose Init resets its animation helper's base data to -10, and whose state updates also
 * drive that helper.
 */
using UnityEngine;


public class CarBase : ObstacleBase
{
    public override void Init()
    {
        base.Init();

        //暂时不实用位移
        this.aniBase.ResetBaseData(-10);
    }

    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);

        aniBase.UpdateBehaviour(deltaTime, pos, state, section);
    }
}
