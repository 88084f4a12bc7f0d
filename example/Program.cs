using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// dotnet run --project example [-- SCENE] [--bot] [--test]: starts the game, then reads one
/// command a line and prints the screen after each. The PlayerPrefs are loaded from their file
/// before the scene starts and saved to it when the game quits, as the engine keeps them.
/// </summary>
public static class Program
{
    static readonly string prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "dance-game", "PlayerPrefs");

    public static void Main(string[] args)
    {
        string scene = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Load Screen";
        Host.LoadPrefs(prefsFile);
        Console.Write(Game.Launch(scene, args.Contains("--bot"), args.Contains("--test")));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("-- " + line.Trim());
            try
            {
                Console.Write(Game.Run(line));
            }
            catch (Exception e)
            {
                // As the engine's console would, the player sees the script's error and plays on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                Console.Write(Game.Screen());
            }
        }
        Host.SavePrefs(prefsFile);
    }
}
