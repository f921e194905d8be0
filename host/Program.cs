// The console program that does Unity's part: it hands the scene named on its command line and the
// typed input to the engine stand-in's player.
using System;
using UnityEngine.StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Host SCENE   (then type commands: " + ScenePlayer.Help + ")");
            return 2;
        }
        if (args[0] == "Editor") return EditorExample.Run();
        // The online activities' server: the stand-in on this machine, unless ACTIVITY_SERVER names one.
        ActivityServer.StandInServer activityServer = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ACTIVITY_SERVER")))
        {
            activityServer = ActivityServer.StandInServer.Start();
            Environment.SetEnvironmentVariable("ACTIVITY_SERVER", activityServer.BaseAddress);
        }
        ScenePlayer.Run(args[0], Console.In, Console.Out);
        if (activityServer != null)
            activityServer.Dispose();
        return 0;
    }
}
