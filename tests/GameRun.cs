// Test helper: a fresh run of the example host with its own saved prefs and games-service folder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    /// <summary>A port of this machine with no server: where the score requests go unless a test serves them.</summary>
    public const string NoServer = "http://127.0.0.1:9";

    /// <summary>Starts the host as a new user would: empty prefs, the splash scene.</summary>
    public static void Start(int seed = 1, string prefs = null)
    {
        var dir = Path.Combine(Path.GetTempPath(), "sk-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        PlayerPrefs.FilePath = prefs ?? Path.Combine(dir, "prefs.txt");
        if (WWW.Proxy == null || !WWW.Proxy.StartsWith("http://127.0.0.1:")) WWW.Proxy = NoServer;
        Restart(seed);
    }

    static List<(FieldInfo, object)> initial;

    /// <summary>A restart of the program: the prefs file stays, the statics of the game and of
    /// the plug-ins are as at the first start.</summary>
    public static void Restart(int seed = 1)
    {
        PlayerPrefs.Reload();
        if (initial == null)
        {
            initial = new List<(FieldInfo, object)>();
            var types = typeof(GameStateManager).Assembly.GetTypes()
                .Concat(typeof(Signal).Assembly.GetTypes().Where(t => t.Namespace != "UnityEngine"));
            foreach (var t in types.Where(t => !t.IsGenericTypeDefinition))
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, f.GetValue(null)));
        }
        foreach (var (f, v) in initial) f.SetValue(null, v);
        Host.Start(seed);
    }

    public static string Run(params string[] lines)
    {
        string output = "";
        foreach (var l in lines) output += Host.Run(l);
        return output;
    }

    /// <summary>Runs the commands; returns the console lines of the stand-ins and what `show` printed.</summary>
    public static string Said(params string[] lines)
    {
        var w = new StringWriter();
        var old = Console.Out;
        Console.SetOut(w);
        try { w.Write(Run(lines)); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>Does that; returns what was written on stderr meanwhile (Debug.Log, logged exceptions).</summary>
    public static string Errors(Action run)
    {
        var w = new StringWriter();
        var old = Console.Error;
        Console.SetError(w);
        try { run(); }
        finally { Console.SetError(old); }
        return w.ToString();
    }
}
