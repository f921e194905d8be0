using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// The player loop and the game's singletons are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a program the way the host does, with its saves in a fresh temporary folder.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
    }

    protected string Start(string scene)
    {
        ScenePlayer.Start(scene);
        ScenePlayer.Frames(1);
        return ScenePlayer.Screenshot(null);
    }

    protected static string Do(string command) { return ScenePlayer.Execute(command); }

    public void Dispose()
    {
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
