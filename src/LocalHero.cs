using UnityEngine;

/// <summary>
/// 英雄（本地Local的进化版基础脚本）
/// </summary>
public class LocalHero : LocalHeroAI, IInputControl
{
    protected EInputKey mLastPressKey;//最后当前按下的按键

    public LocalHero()
    {
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        // Reads the start point found by LocalPath.Init, so the path system must be initialised
        // before this runs; if no start point was active it is null here.
        Transform tmpStartPoint = LocalPathManager.Instance.pLocalPaht.FristStartPoint;
        transform.position = tmpStartPoint.position;
        transform.rotation = tmpStartPoint.rotation;
        // The rigidbody is cached here rather than in Awake, so it stays null until Init has been
        // called.
        mRigidbody = GetComponent<Rigidbody>();

        // Registers this object for key callbacks; OnDestroy removes the same registration so the
        // input manager does not keep a destroyed hero.
        InputManager.Instance.RegisterNotify(this);
    }

    private void OnDestroy()
    {
        InputManager.Instance.UnregisterNotify(this);
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="deltaTime"></param>
    public void OnUpdate(float deltaTime)
    {
        // Each key is checked on its own, in the order A, D, W, S, with release checked before
        // press, so a release and another key's press in the same frame are both forwarded.
        bool tmpKeyUp = Input.GetKeyUp(KeyCode.A);
        bool tmpKeyDown;
        if (tmpKeyUp)
        {
            InputManager.Instance.OnKeyUp(EInputKey.Left);
        }
        else
        {
            tmpKeyDown = Input.GetKeyDown(KeyCode.A);
            if (tmpKeyDown)
            {
                InputManager.Instance.OnKeyDown(EInputKey.Left);
            }
        }

        tmpKeyUp = Input.GetKeyUp(KeyCode.D);
        if (tmpKeyUp)
        {
            InputManager.Instance.OnKeyUp(EInputKey.Right);
        }
        else
        {
            tmpKeyDown = Input.GetKeyDown(KeyCode.D);
            if (tmpKeyDown)
            {
                InputManager.Instance.OnKeyDown(EInputKey.Right);
            }
        }

        tmpKeyUp = Input.GetKeyUp(KeyCode.W);
        if (tmpKeyUp)
        {
            InputManager.Instance.OnKeyUp(EInputKey.Forward);
        }
        else
        {
            tmpKeyDown = Input.GetKeyDown(KeyCode.W);
            if (tmpKeyDown)
            {
                InputManager.Instance.OnKeyDown(EInputKey.Forward);
            }
        }

        tmpKeyUp = Input.GetKeyUp(KeyCode.S);
        if (tmpKeyUp)
        {
            InputManager.Instance.OnKeyUp(EInputKey.Back);
        }
        else
        {
            tmpKeyDown = Input.GetKeyDown(KeyCode.S);
            if (tmpKeyDown)
            {
                InputManager.Instance.OnKeyDown(EInputKey.Back);
            }
        }

        // Movement uses Time.deltaTime, not the deltaTime parameter, so the value passed in by the
        // manager does not affect motion.
        EachUpdate(Time.deltaTime);
    }

    #region 继承IInputControl的接口方法

    public void OnKeyDown(EInputKey key)
    {
        Debug.LogError("LocalHero OnKeyDown");
        switch (key)
        {
            case EInputKey.Left:
                {
                    ChangeLeft();
                    // Only keys handled by this switch are recorded as the last pressed key; any
                    // other key leaves it unchanged.
                    mLastPressKey = key;
                    break;
                }
            case EInputKey.Right:
                {
                    ChangeRight();
                    mLastPressKey = key;
                    break;
                }
            case EInputKey.Forward:
                {
                    ChangeForward();
                    mLastPressKey = key;
                    break;
                }
            case EInputKey.Back:
                {
                    ChangeBack();
                    mLastPressKey = key;
                    break;
                }
        }
    }

    public void OnKeyPress(EInputKey key)
    {
    }

    public void OnKeyUp(EInputKey key)
    {
    }

    #endregion

}
