using System;
using UnityEngine;

/// <summary>
/// The start: loads the scene and runs the typed (or piped) commands until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        var commands = new Commands();
        string line;
        while ((line = Console.ReadLine()) != null)
            commands.Run(line);
        // Quitting saves the PlayerPrefs, as Unity does.
        PlayerPrefs.Save();
        Host.Unload();
    }
}
