// The game's start: does Unity's part and no more. It opens MainMenu, runs frames on simulated
// time and takes typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: wait S | key K | move X Y | click X Y | drag X1 Y1 X2 Y2 | press NAME | send OBJECT METHOD [ARG] | load SCENE | show";
    static bool quit;

    static Program()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
    }

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Do("load MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case "wait": Frames((int)Math.Round(float.Parse(w[1]) * 60)); break;
                case "key": Key(Enum.Parse<KeyCode>(w[1], true)); break;
                case "move": Move(w[1], w[2]); Frames(1); break;
                case "click": Move(w[1], w[2]); Key(KeyCode.Mouse0); break;
                case "drag":
                    Move(w[1], w[2]);
                    Input.Hold(KeyCode.Mouse0, true);
                    Frames(1);
                    Move(w[3], w[4]);
                    Frames(1);
                    Input.Hold(KeyCode.Mouse0, false);
                    Frames(1);
                    break;
                case "press": Press(w[1]); break;
                case "send":
                    var target = GameObject.Find(w[1]);
                    if (target == null) Console.WriteLine("no object " + w[1]);
                    else target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                    Frames(1);
                    break;
                case "load": Application.LoadLevel(w[1]); Frames(1); break;
                case "show": Show(); break;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine(Usage);
        }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !quit; i++) Engine.Frame();
    }

    // Down for one frame, up the next
    static void Key(KeyCode key)
    {
        Input.Hold(key, true);
        Frames(1);
        Input.Hold(key, false);
        Frames(1);
    }

    static void Move(string x, string y) =>
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(float.Parse(x), float.Parse(y), 0));

    static void Press(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null) Console.WriteLine("no button " + name);
        else if (!button.Click()) Console.WriteLine(name + " is off");
        Frames(1);
    }

    // The screen: each active object with its position and what its parts would draw, and the cursor
    static void Show()
    {
        Console.WriteLine($"[{Application.loadedLevelName}, {Time.time:0.00} s]");
        foreach (var g in UnityEngine.Object.FindObjectsOfType<GameObject>())
            Console.WriteLine($"{g.name} {g.transform.position} " +
                (g.transform.eulerAngles == Vector3.zero ? "" : $"turned {g.transform.eulerAngles} ") +
                string.Join(", ", g.GetComponents<Component>().Select(c => c.Drawing()).Where(d => d != null)));
        Console.WriteLine("cursor " + (Cursor.texture ? Cursor.texture.name : "default"));
    }
}
