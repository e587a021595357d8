using System;
using System.IO;
using UnityEngine;

// The start: boots the game from its first scene, as Unity would, and prints what the game logs.
public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "PersistentData");
        GameHost.Start(dataPath);
        bool ready = EngineHost.RunUntil(GameHost.TitleScreenReady, 120f);
        Console.WriteLine(ready ? "Title screen ready." : "The title screen did not come up.");
        return ready ? 0 : 1;
    }
}
