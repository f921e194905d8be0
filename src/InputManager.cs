/*
 * Keeps a lazily made singleton with a list of listeners and a list of held keys. OnKeyDown
 * records the key once and notifies every listener, and OnKeyUp removes it and notifies them. On
 * each system update, every listener gets OnKeyPress for every held key.
 */
using System.Collections.Generic;

/// <summary>
/// Hands the key events it is told of to every registered IInputControl, and tells them each frame
/// which keys are still held.
/// </summary>
public class InputManager : SystemBase
{
    private static InputManager mInstance = null;
    private List<IInputControl> mNotifies = new List<IInputControl>();
    private List<EInputKey> mPressedKeys = new List<EInputKey>();

    public static InputManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new InputManager();
            return mInstance;
        }
    }

    public void RegisterNotify(IInputControl notify)
    {
        // Duplicates are ignored, so a listener receives each event once.
        if (!mNotifies.Contains(notify))
            mNotifies.Add(notify);
    }

    public void UnregisterNotify(IInputControl notify)
    {
        mNotifies.Remove(notify);
    }

    public void OnKeyDown(EInputKey key)
    {
        if (!mPressedKeys.Contains(key))
            mPressedKeys.Add(key);
        // Looping over a copy lets a listener register or unregister inside its callback without
        // disturbing the loop.
        foreach (IInputControl notify in mNotifies.ToArray())
            notify.OnKeyDown(key);
    }

    public void OnKeyUp(EInputKey key)
    {
        // Removing a key that was not held does nothing, but listeners still get OnKeyUp.
        mPressedKeys.Remove(key);
        foreach (IInputControl notify in mNotifies.ToArray())
            notify.OnKeyUp(key);
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        foreach (EInputKey key in mPressedKeys.ToArray())
            foreach (IInputControl notify in mNotifies.ToArray())
                notify.OnKeyPress(key);
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        mPressedKeys.Clear();
        mNotifies.Clear();
    }
}
