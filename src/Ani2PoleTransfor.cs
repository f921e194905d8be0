/*
 * Cycles which of up to three child objects under the first child is visible, switching on a timer
 * driven by UpdateBehaviour. Init looks the objects up by name, shows the first one and turns
 * switching on. Each update then adds frame time until the total passes MaxPoleTime, advances the
 * index in a two- or three-step cycle and shows the matching object. SetUseChange can freeze the
 * visible object while the index keeps cycling.
 */
using UnityEngine;
using EngineCore;

public class Ani2PoleTransfor : AniBase
{
    private static string PoleName = "Pole";
    private static string ReversePoleName = "ReversePole";
    private static string ThirdStatePoleName = "ThirdStatePole";

    private Transform Pole;
    private Transform ReversePole;
    private Transform ThirdStatePole;

    /// <summary>
    /// Index of the shown object: 0 for Pole, 1 for ReversePole, 2 for ThirdStatePole.
    /// </summary>
    private int CurPole;
    private float CurPoleTime;
    /// <summary>
    /// Set to true at the end of Init, so a SetUseChange(false) made before Init is overwritten.
    /// </summary>
    private bool UseChange = false;

    public bool UsePoleNoThird = true;

    public float MaxPoleTime = 1f;

    public override void Init()
    {
        base.Init();
        // A missing child leaves its field null, and the show/hide helpers skip null fields.
        Pole = transform.GetChild(0).Find(PoleName);
        ReversePole = transform.GetChild(0).Find(ReversePoleName);
        ThirdStatePole = transform.GetChild(0).Find(ThirdStatePoleName);

        CurPole = 0;
        CurPoleTime = 0;
        ChangePole(CurPole);
        UseChange = true;
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);
        // The test is strictly greater than. With MaxPoleTime 1 and 0.4 s frames, time reaches 1.2
        // on the third frame and the switch happens on the fourth; the switching frame adds no
        // time.
        if (CurPoleTime > MaxPoleTime)
        {
            // The cycle here is 0→1→0; the other branch runs 0→1→2→0.
            if (UsePoleNoThird)
            {
                if (CurPole == 0)
                {
                    CurPole = 1;
                }
                else
                {
                    CurPole = 0;
                }
            }
            else
            {
                if (CurPole == 0)
                {
                    CurPole = 1;
                }
                else if (CurPole == 1)
                {
                    CurPole = 2;
                }
                else
                {
                    CurPole = 0;
                }
            }
            CurPoleTime = 0;
            if (UseChange)
            {
                ChangePole(CurPole);
            }
        }
        else
        {
            // Time comes from Time.deltaTime, not from the deltaTime argument.
            CurPoleTime += Time.deltaTime;
        }
    }

    private void ChangePole(int CurPole)
    {
        // Hides all three first so that exactly one stays active; any index other than 0 or 1
        // shows the third.
        PoleTf(false);
        ReversePoleTf(false);
        ThirdStatePoleTf(false);

        if (CurPole == 0)
        {
            PoleTf(true);
        }
        else if (CurPole == 1)
        {
            ReversePoleTf(true);
        }
        else
        {
            ThirdStatePoleTf(true);
        }
    }

    private void PoleTf(bool flag)
    {
        if (Pole != null)
        {
            Pole.transform.gameObject.SetActive(flag);
        }
    }

    private void ReversePoleTf(bool flag)
    {
        if (ReversePole != null)
        {
            ReversePole.transform.gameObject.SetActive(flag);
        }
    }

    private void ThirdStatePoleTf(bool flag)
    {
        if (ThirdStatePole != null)
        {
            ThirdStatePole.transform.gameObject.SetActive(flag);
        }
    }

    public void SetUseChange(bool flag)
    {
        UseChange = flag;
    }
}
