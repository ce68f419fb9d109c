using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

// Tests share the one engine, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start as its README command does: input lines in, what it prints out.</summary>
static class Play
{
    /// <summary>A fresh run of the start with these lines.</summary>
    public static string Run(params string[] lines) => Capture(() => { Program.Begin(); Array.ForEach(lines, Program.Command); });

    /// <summary>A fresh run that starts the random game from the menu.</summary>
    public static string Random(params string[] lines) => Run(new[] { "button RandomButton Tests", "wait 0.3" }.Concat(lines).ToArray());

    /// <summary>More lines in the same run.</summary>
    public static string More(params string[] lines) => Capture(() => Array.ForEach(lines, Program.Command));

    static string Capture(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Every value printed as key=value, in order.</summary>
    public static string[] Values(string output, string key) =>
        Regex.Matches(output, @"(?<=\b" + key + @"=)(\([^)]*\)|\[[^\]]*\]|""[^""]*""|\S+)").Select(m => m.Value).ToArray();

    /// <summary>The scene object of that name, the active one first.</summary>
    public static GameObject Obj(string name) => Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();

    public static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
}
