using System;
using UnityEngine;

/// <summary>
/// The start: loads the scene and runs the typed (or piped) commands until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        UnityEngine.Random.InitState(Environment.TickCount);
        var commands = new Commands(Scene.Build());
        string line;
        while ((line = Console.ReadLine()) != null)
            commands.Run(line);
        // Quitting saves the PlayerPrefs, as Unity does.
        PlayerPrefs.Save();
        Host.Unload();
    }
}
