// The start: stands in for the Unity player that plays the game's scenes (a console host).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // "server": the servers' stand-in by itself, for Players started with STANDIN_SERVER=external.
        if (args.Length > 0 && args[0] == "server")
        {
            GameServer.StandIn.Start(Host.FindAssets());
            Console.WriteLine("servers' stand-in at " + StandIn.StandinSettings.HttpBase);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        // STANDIN_FRAME_MS: the real milliseconds a frame lasts (default its game time), as the tests pace their game.
        int frame;
        if (int.TryParse(Environment.GetEnvironmentVariable("STANDIN_FRAME_MS"), out frame))
            Host.FrameMilliseconds = frame;
        Host.Start(args);
        Commands.Run(Console.In, Console.Out);
        Host.Stop();
        return 0;
    }
}
