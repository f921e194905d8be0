/*
 * Moves an object each update by a fraction of targetOffV3 and adds up the distance travelled.
 * Objects facing y rotation 0 stop once that total exceeds TheMoveDis along z. ResetBaseData sets
 * the speed, which only decides whether the object moves.
 */
using UnityEngine;
using EngineCore;

public class AniCar : AniBase
{
    public float Speed = 20;
    public float TheMoveDis = 500;

    private Vector3 CalOffset;
    private float SpeedPer = 1.2f;
    private float MinSpeed = 5f;
    private bool UnOpposite;

    public override void Init()
    {
        base.Init();
        CalOffset = Vector3.zero;
        // Exact comparison: only a local y rotation of precisely 0 enables the distance stop.
        if (transform.localEulerAngles.y == 0)
        {
            UnOpposite = true;
        }
    }

    public override void ResetBaseData(int speed = 0)
    {
        Speed = speed;
        // Example: a speed of 3 becomes 0, while -7 stays -7.
        if (Mathf.Abs(Speed) < MinSpeed)
        {
            Speed = 0;
        }
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);
        if (UnOpposite && CalOffset.z > TheMoveDis)
        {
            return;
        }
        // If bit 8 of state is set, movement is skipped for this update.
        if ((state >> 8 & 1) == 1)
        {
            return;
        }
        if (Speed != 0)
        {
            // Lerp clamps t to [0,1], so the step is targetOffV3 times Time.deltaTime, capped at
            // targetOffV3. For example, (0,0,20) at 0.02 s moves 0.4.
            Vector3 tehOff = Vector3.Lerp(Vector3.zero, targetOffV3, Time.deltaTime);
            CalOffset += tehOff;
            transform.position += tehOff;
        }
    }
}
