using System;
using UnityEngine;

/// <summary>
/// Starts the game at level 0 (the menu) or at the level given, runs one frame a line of standard
/// input, and prints the scene at the end of input or when the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Game.Frame(line);
        Console.Write(Game.Dump());
    }
}
