using System;
using System.Linq;

/// <summary>
/// dotnet run --project example [-- SCENE] [--bot] [--test]: starts the game, then reads one
/// command a line and prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string scene = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Load Screen";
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
    }
}
