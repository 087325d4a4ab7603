using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test, loaded as the player loads it, with what the game prints captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Frame.Reset();
        PlayerPrefs.DeleteAll();
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(TextWriter.Synchronized(output));
        GameScene.Load();
        Frame.Step(1f / 60);
    }

    protected string Printed => output.ToString();

    /// <summary>
    /// Runs player commands (separated by "; ") and returns what they printed; none may fail.
    /// </summary>
    protected string Play(string commands)
    {
        int start = Printed.Length;
        Program.Run(new StringReader(commands.Replace("; ", "\n")));
        string printed = Printed.Substring(start);
        Assert.DoesNotContain("error:", printed);
        return printed;
    }

    protected static GameObject Find(string name) => Program.Find(name);

    protected static int Count(string text, string pattern) => Regex.Matches(text, Regex.Escape(pattern)).Count;

    public void Dispose() => Console.SetOut(console);
}
