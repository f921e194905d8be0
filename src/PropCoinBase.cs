/*
 * Coin prop that clears its HaveReplace flag at Init and otherwise leaves section updates to
 * PropBase.
 */
using UnityEngine;

public class PropCoinBase : PropBase
{
    public bool BeReplace = false;
    public float ReplaceDic;

    bool HaveReplace;

    public override void Init()
    {
        base.Init();

        HaveReplace = false;
    }

    public override void UpdateSectionState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateSectionState(deltaTime, pos, state, section);
    }
}
