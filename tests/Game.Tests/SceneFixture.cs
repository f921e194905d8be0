using System;
using System.Diagnostics;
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
    // One save folder for the process (the game keeps its save paths once found), emptied before
    // each test: every test starts as a new player.
    protected static readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        // The earlier test's program ends first: what it saves as it goes lands before the folder is emptied.
        ScenePlayer.Stop();
        Directory.CreateDirectory(DataDir);
        foreach (string file in Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories)) File.Delete(file);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // As in a new process, the UI manager is made anew with its (kept) UI camera, and the assets
        // are loaded anew (the blank prefabs without the parts an earlier start gave them).
        typeof(YZDDUIManage).GetField("mInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        ((System.Collections.IDictionary)typeof(UnityEngine.Resources).GetField("s_Cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
    }

    protected string Start(string scene)
    {
        ScenePlayer.Start(scene);
        ScenePlayer.Frames(1);
        return ScenePlayer.Screenshot(null);
    }

    protected static string Do(string command) { return ScenePlayer.Execute(command); }

    /// <summary>
    /// Runs the program itself in a process of its own (a real restart), with the same save folder,
    /// types the input lines and gives back what it printed.
    /// </summary>
    protected string RunHost(string scene, params string[] input) { return RunHostIn(null, scene, input); }

    /// <summary>
    /// RunHost on a device of the given locale (LC_ALL, e.g. "de_DE.UTF-8") with a new player's save
    /// folder of its own, or on this machine's when null.
    /// </summary>
    protected string RunHostIn(string locale, string scene, params string[] input)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + scene)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        info.Environment["GAME_DATA_DIR"] = locale == null ? DataDir : Path.Combine(DataDir, locale);
        if (locale != null) info.Environment["LC_ALL"] = locale;
        using (Process host = Process.Start(info))
        {
            host.StandardInput.Write(string.Join("\n", input) + "\nquit\n");
            host.StandardInput.Close();
            host.StandardError.ReadToEndAsync();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit(120000);
            return output;
        }
    }

    static SceneTest()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
        {
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        };
    }

    public void Dispose()
    {
    }
}
