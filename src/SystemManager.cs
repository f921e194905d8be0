using System.Collections.Generic;

/// <summary>
/// Keeps the systems that were started, forwards the level hooks to them and tears them all down.
/// </summary>
public class SystemManager
{
    private List<SystemBase> mSystems = new List<SystemBase>();

    public void AddSystem(SystemBase system)
    {
        if (!mSystems.Contains(system))
            mSystems.Add(system);
    }

    public void OnLevelWasLoaded(int levelId)
    {
        foreach (SystemBase system in mSystems.ToArray())
            system.LevelWasLoaded(levelId);
    }

    public void OnLevelGoingUnload()
    {
        foreach (SystemBase system in mSystems.ToArray())
            system.LevelGoingUnload();
    }

    /// <summary>
    /// Destroys every registered system; a system started again later runs its init hooks anew.
    /// </summary>
    public void RemoveSystem()
    {
        SystemBase[] systems = mSystems.ToArray();
        mSystems.Clear();
        for (int i = systems.Length - 1; i >= 0; --i)
            systems[i].Destroy();
    }
}
