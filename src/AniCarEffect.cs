/*
 * A car that also shows a child effect when started with a nonzero speed. It plays a one-shot
 * sound when it comes within NearEffectDis ahead of a given position along z.
 */
using UnityEngine;
using EngineCore;
using DG.Tweening;

public class AniCarEffect : AniCar
{
    public bool NearEffectTrigger;
    public float NearEffectDis;
    private bool NearEffectCanUse;

    private bool EffectCanUse;

    private float mZOffset;

    public override void Init()
    {
        base.Init();

        effectTf = transform.GetChild(0).Find(EffectPath);
        effectTf.gameObject.SetActive(false);
        NearEffectCanUse = true;
    }

    /// <summary>
    /// EffectCanUse follows the raw argument, not the clamped Speed, so a speed of 3 stops the car
    /// but still allows the effect.
    /// </summary>
    public override void ResetBaseData(int speed)
    {
        base.ResetBaseData(speed);
        if (speed == 0)
        {
            EffectCanUse = false;
        }
        else
        {
            EffectCanUse = true;
        }
    }

    public override void StartAni()
    {
        base.StartAni();

        if (EffectCanUse)
        {
            effectTf.gameObject.SetActive(true);
        }
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);

        // Positive when the car is ahead of pos along z. This check still runs when the base
        // update returned early.
        mZOffset = transform.position.z - pos.z;
        bool NearEffectArrive = mZOffset < NearEffectDis;

        if (NearEffectCanUse && NearEffectArrive && NearEffectTrigger && EffectCanUse)
        {
            // NearEffectCanUse is set true only in Init, so the sound plays at most once per Init.
            NearEffectCanUse = false;
            SEHAudioManager.Instance.PlayAudio("trumpet", false, true, AudioType.Sound);
        }
    }
}
