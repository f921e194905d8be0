/// <summary>
/// Base of the plain-class system singletons (managers that are not MonoBehaviours). Init runs the
/// init hooks once and registers the system with the SystemManager, which forwards the level hooks
/// and tears the systems down; Update is driven by whoever owns the system.
/// </summary>
public class SystemBase
{
    private bool mInited = false;

    public bool pInited { get { return mInited; } }

    public void Init()
    {
        if (mInited)
            return;
        mInited = true;
        SingletonNoMono<SystemManager>.Instance.AddSystem(this);
        OnInit();
        OnSystemInit();
    }

    public void Update(float deltaTime)
    {
        if (!mInited)
            return;
        OnUpdate(deltaTime);
        OnSystemUpdate(deltaTime);
    }

    public void LevelWasLoaded(int levelId)
    {
        OnSystemLevelWasLoaded(levelId);
    }

    public void LevelGoingUnload()
    {
        OnSystemLevelGoingUnload();
    }

    public void Destroy()
    {
        if (!mInited)
            return;
        mInited = false;
        OnSystemDestroy();
    }

    protected virtual void OnInit() { }
    protected virtual void OnSystemInit() { }
    protected virtual void OnUpdate(float deltaTime) { }
    protected virtual void OnSystemUpdate(float deltaTime) { }
    protected virtual void OnSystemLevelWasLoaded(int levelId) { }
    protected virtual void OnSystemLevelGoingUnload() { }
    protected virtual void OnSystemDestroy() { }
}
