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
        ScenePlayer.Run(args[0], Console.In, Console.Out);
        return 0;
    }
}
