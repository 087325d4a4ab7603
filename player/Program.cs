// The host: does the engine's part and no more. It loads the scene, then reads commands from
// standard input and runs one frame (1/60 s) after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame's length. Each line that raises no error, other than wait and quit, is followed by
    /// exactly one step of this size, and that includes an empty line.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main()
    {
        GameScene.Load();
        // This first step runs Start on the scene's active behaviours before any command is read.
        Frame.Step(FrameTime);
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            try
            {
                if (command == "quit")
                    return;
                else if (command == "send" && words.Length >= 3)
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? Find(words[3]).GetComponent<Collider2D>() : null);
                else if (command == "press")
                    Input.Press(0);
                else if (command == "back")
                    Input.PressKey(KeyCode.Escape);
                else if (command == "wait" && words.Length == 2)
                {
                    // Steps while more than half a frame is left, which rounds to the nearest
                    // frame count: wait 0.05 gives three steps, wait 0.02 gives one and wait 0
                    // gives none.
                    for (float t = float.Parse(words[1], CultureInfo.InvariantCulture); t > FrameTime / 2; t -= FrameTime)
                        Frame.Step(FrameTime);
                    // Skips the trailing step below, so wait advances only the rounded count.
                    continue;
                }
                else if (command == "show")
                    Show();
                else if (command != "")
                    Console.WriteLine("commands: send OBJECT METHOD [OTHER], press, back, wait SECONDS, show, quit");
                Frame.Step(FrameTime);
            }
            catch (Exception e)
            {
                // A failing command, or a script error thrown during its step, is printed here,
                // and the loop goes on with the next line.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// NAME or NAME#k: the k-th object of that name, active objects first.
    /// </summary>
    public static GameObject Find(string key)
    {
        string[] parts = key.Split('#');
        // A key without # means the first match. A non-numeric suffix makes int.Parse throw, and
        // Run prints that error.
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        List<GameObject> found = new List<GameObject>();
        // Active matches come first and inactive ones after, each group in Frame.objects order.
        // With two active Map objects and one inactive, Map#3 is the inactive one.
        foreach (bool active in new[] { true, false })
            foreach (GameObject obj in Frame.objects)
                if (obj.name == parts[0] && obj.activeInHierarchy == active)
                    found.Add(obj);
        if (index < 1 || index > found.Count)
            throw new ArgumentException("no object " + key);
        return found[index - 1];
    }

    static void Show()
    {
        foreach (GameObject obj in Frame.objects)
        {
            Text text = obj.GetComponent<Text>();
            // Only active objects that carry a Text are printed, in Frame.objects order.
            if (obj.activeInHierarchy && text != null)
                Console.WriteLine(obj.name + ": " + text.text);
        }
    }
}
