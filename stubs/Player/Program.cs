// The start: stands in for the Unity player that plays the game's scenes (a console host).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Start(args);
        Commands.Run(Console.In, Console.Out);
        Host.Stop();
        return 0;
    }
}
