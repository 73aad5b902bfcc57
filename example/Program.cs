// The start: builds the scene, runs its frames and plays the player's input, typed as commands on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The loop ends when Application.quitting fires, which the stub's Application.Quit raises,
        // or when standard input runs out; a quit takes effect only after the current command has
        // finished.
        bool quit = false;
        Application.quitting += () => quit = true;
        Launch();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Run(line, Console.Out);
    }

    /// <summary>Builds the scene and plays its first frames, which present the home page.</summary>
    public static Course Launch()
    {
        var course = Scene.Load();
        Frames(2, 0);
        return course;
    }

    /// <summary>Plays one command: frames N, hold N, tap NAME, click, type NAME TEXT, back, platform NAME, show.</summary>
    public static void Run(string line, TextWriter output)
    {
        // At most three words: the third keeps the rest of the line, spaces and all, so "type
        // name_field hello world" sets the text "hello world". Empty entries are dropped, so
        // doubled spaces make no blank words and an all-blank line is ignored.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                // A missing or non-numeric count throws here, and nothing catches it, so Main
                // ends.
                Frames(int.Parse(words[1]), 0);
                break;
            case "hold":
                // The click lasts only the first of the N frames, because Frames clears
                // mouseButtonDown after each one, while one touch stays down through all N.
                Input.mouseButtonDown = true;
                Frames(int.Parse(words[1]), 1);
                break;
            case "click":
                Input.mouseButtonDown = true;
                Frames(1, 1);
                break;
            case "tap":
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) output.WriteLine("no button " + words[1]);
                else
                {
                    // A button that isn't interactable is skipped silently, but the frame still
                    // runs.
                    if (button.interactable) button.onClick.Invoke();
                    Frames(1, 0);
                }
                break;
            case "type":
                var field = GameObject.Find(words[1])?.GetComponent<InputField>();
                if (field == null) output.WriteLine("no input field " + words[1]);
                else
                {
                    // The text changes and onEndEdit fires at once, with no frame played; with no
                    // text given, the field is emptied.
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                }
                break;
            case "back":
                // Escape is down for this one frame only; ADManager's Update reads it with
                // GetKeyDown to open the exit panel.
                Input.keyDown = KeyCode.Escape;
                Frames(1, 0);
                break;
            case "platform":
                // The name must match an enum member exactly, such as WindowsPlayer, or Enum.Parse
                // throws; no frame runs, so the change is first seen on the next one.
                Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Frames(int count, int touches)
    {
        // touchCount holds for every frame of the batch and returns to zero after it, while
        // mouseButtonDown and keyDown are cleared after each Engine.Frame, so no later frame sees
        // them.
        Input.touchCount = touches;
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            Input.mouseButtonDown = false;
            Input.keyDown = KeyCode.None;
        }
        Input.touchCount = 0;
    }

    /// <summary>What a player would see: the texts and sliders shown, the runners and the wall's vision.</summary>
    static void Show(TextWriter output)
    {
        // A component counts as text if it is a Text, a TMP_Text or an InputField, checked in that
        // order; newlines become a literal backslash-n so each entry stays on one output line.
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            string text = c is Text t ? t.text : c is TMP_Text tmp ? tmp.text : c is InputField f ? f.text : null;
            if (text != null) output.WriteLine(c.name + ": " + text.Replace("\n", "\\n"));
            if (c is Slider s) output.WriteLine(c.name + ": " + s.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // Takes the first Course found and prints the first five entries of its players.
        var course = UnityEngine.Object.FindObjectsOfType<Course>()[0];
        for (int i = 0; i < 5; i++)
        {
            var p = course.players[i];
            // A line reads like "runner 2: z=12.5 Going persona_0 seen": z with one decimal, the
            // state, the active persona's name (blank if none is active), then " seen" while the
            // eye icon is shown and " ragdoll" while gettingRagged is set.
            output.WriteLine("runner " + i + ": z=" + p.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture) + " " + p.state + " "
                + p.personas.FirstOrDefault(g => g.activeSelf)?.name + (p.eyeIcon.gameObject.activeSelf ? " seen" : "") + (p.gettingRagged ? " ragdoll" : ""));
        }
        output.WriteLine("vision: " + (course.IsVisionOn() ? "on" : "off"));
    }
}
