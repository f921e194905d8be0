/// <summary>
/// Base of the plain (non-component) objects the game creates itself; Destroy runs the OnDestroy hook.
/// </summary>
public abstract class ObjectBase
{
    public void Destroy()
    {
        OnDestroy();
    }

    protected virtual void OnDestroy()
    {
    }
}
