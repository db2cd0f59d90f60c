// The host's start: plays the engine's player for the game's scripts and reads commands, one a
// line, from standard input (see README.md).
using System;

static class Program
{
    static void Main(string[] args)
    {
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            if (args[i] == "--prefs") UnityEngine.PlayerPrefs.FilePath = args[i + 1];
        }
        Host.Start(seed);
        string line;
        while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Out.Write(Host.Run(line)); }
            catch (Exception e) { Console.Error.WriteLine("error: " + e); }
        }
    }
}
