// The host program: starts the game on "Home", reads commands from standard input and prints what
// the screen would show after each one. PlayerPrefs live in a key=value file in the working folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string PrefsFile = "playerprefs.txt";

    public static void Main()
    {
        if (File.Exists(PrefsFile))
        {
            // Only lines containing '=' are read. Split with a count of 2 keeps any later '=' in
            // the value. int.Parse throws on a value that is not a whole number, so one bad line
            // stops the program before the first scene loads.
            foreach (string line in File.ReadAllLines(PrefsFile).Where(l => l.Contains('=')))
            {
                string[] pair = line.Split('=', 2);
                PlayerPrefs.SetInt(pair[0].Trim(), int.Parse(pair[1].Trim()));
            }
        }
        Host.Echo = Console.Out;
        Host.SceneBuilder = Scenes.For;
        Host.LoadScene("Home");
        Host.Step();
        PrintScreen();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            // Text after '#' is a comment. A blank or comment-only line is skipped without being
            // echoed and without printing the screen.
            command = command.Split('#')[0].Trim();
            if (command.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + command);
            // Empty entries are dropped, so "click   Play" gives two words. The trimmed command is
            // never empty here, so words always has the first entry that Execute reads.
            if (!Execute(command.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("unknown command: " + command);
            }
            PrintScreen();
        }
        // Prefs are saved only after standard input ends, one key=value line each, in the sorted
        // key order of PlayerPrefs.values.
        File.WriteAllLines(PrefsFile, PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// Returns false when the verb is unknown or its word count fails the guard, as with "wait"
    /// alone or "click A B". "prefs" has no guard and ignores extra words.
    /// </summary>
    public static bool Execute(string[] words)
    {
        switch (words[0])
        {
            case "click" when words.Length == 2:
                if (!Host.Click(words[1]))
                {
                    Console.WriteLine("nothing to click: " + words[1]);
                }
                Host.Step();
                return true;
            case "hold" when words.Length == 3:
                // The invariant culture makes "0.5" parse under any locale. Text that is not a
                // number throws here rather than counting as an unknown command.
                Hold(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "press" when words.Length == 2:
                Hold(words[1], Host.FrameTime);
                return true;
            case "wait" when words.Length == 2:
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "prefs":
                foreach (var pair in PlayerPrefs.values)
                {
                    Console.WriteLine(pair.Key + "=" + pair.Value);
                }
                return true;
        }
        return false;
    }

    // Holds a key, or touches an on-screen arrow, for that much game time.
    public static void Hold(string key, float seconds)
    {
        // An on-screen arrow wins over a key of the same name, but only while an object with that
        // name is found in the scene.
        if (Scenes.Touch.TryGetValue(key, out var touch) && GameObject.Find(key) != null)
        {
            touch.down();
            Host.Run(seconds);
            touch.up();
        }
        else if (Enum.TryParse(key, out KeyCode code))
        {
            Host.Press(code);
            Host.Run(seconds);
            Host.Release(code);
        }
        else
        {
            Console.WriteLine("no such key: " + key);
            return;
        }
        Host.Step();
    }

    /// <summary>
    /// Objects with a Text print as "name: text". Of the rest, only those with an Image or a Button
    /// are listed on the shown line, in the order of Host.ActiveObjects.
    /// </summary>
    static void PrintScreen()
    {
        Console.WriteLine("scene: " + Host.SceneName);
        var shown = new System.Collections.Generic.List<string>();
        foreach (GameObject go in Host.ActiveObjects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                Console.WriteLine(go.name + ": " + text.text);
            }
            else if (go.GetComponent<Image>() != null || go.GetComponent<Button>() != null)
            {
                shown.Add(go.name);
            }
        }
        Console.WriteLine("shown: " + string.Join(", ", shown));
        // Only scenes built through Scenes.LevelCommon add a PlayerController, so the home and map
        // screens print no player line.
        PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>();
        if (player != null)
        {
            Console.WriteLine("player: " + player.transform.position);
        }
    }
}
