// The host: Unity's player and the native app around it, for the console. It starts the build's
// scene 0 on a data folder and reads one command a line from standard input (see README.md).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Set only by the "quit" command. Together with Host.QuitRequested, which the program itself
    /// sets through Application.Quit, it ends the read loop.
    /// </summary>
    static bool quit;
    const string Help = "commands: send <object> <method> [arg] | press|release|click <path> | keydown|keyup <key> | "
        + "mouse down|up <button> | mouse move <x> <y> | mouse at <path> | scroll <amount> | "
        + "touch <phase> <x> <y> <dx> <dy> [...] | platform desktop|android | type <path> <text> | frames <n> | print [path] | quit";

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: okhost <data folder> <scene 0> [scene 1 ...]");
            return 2;
        }
        // Every argument after the data folder is a scene of the build. For example, "okhost data
        // a b" gives ["a", "b"], and Host.Start loads index 0.
        string[] scenes = new string[args.Length - 1];
        Array.Copy(args, 1, scenes, 0, scenes.Length);
        Host.Start(args[0], scenes);
        bool started = false;
        string line;
        // The loop stops on "quit", when the program quits, or when standard input ends and
        // ReadLine returns null.
        while (!quit && !Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            // scene 0's first frame runs before the first command, unless that command sets the platform
            if (!started && w[0] != "platform") { Host.RunFrames(1); started = true; }
            // Run gets the trimmed raw line as well as the words, because "send" and "type" need
            // text that may hold spaces. Any failure, such as a missing word, a bad number or an
            // unknown object, is printed and the loop goes on.
            try { Run(w, line.Trim()); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        // If input ended before any command ran a frame, scene 0 still gets its first frame.
        if (!started) Host.RunFrames(1);
        Console.WriteLine(Host.QuitRequested ? "the program quit" : "bye");
        return 0;
    }

    static void Run(string[] w, string line)
    {
        switch (w[0])
        {
            case "send":
                // Splitting into at most four parts keeps the argument whole: "send Obj Method a
                // b" passes "a b".
                string[] parts = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                Host.Send(parts[1], parts[2], parts.Length > 3 ? parts[3] : "");
                break;
            case "press": Host.Press(w[1]); break;
            case "release": Host.Release(w[1]); break;
            case "click": Host.Click(w[1]); break;
            case "keydown": Host.SetKey(Key(w[1]), true); break;
            case "keyup": Host.SetKey(Key(w[1]), false); break;
            case "mouse":
                // After "mouse", any word other than "move" or "at" is read as a button action,
                // where "down" presses and any other word releases.
                if (w[1] == "move") Host.MouseMove(F(w[2]), F(w[3]));
                else if (w[1] == "at") Console.WriteLine("mouse at " + Host.PointAt(w[2]));
                else Host.MouseButton(int.Parse(w[2]), w[1] == "down");
                break;
            case "scroll": Host.Scroll(F(w[1])); break;
            case "touch":
                // Each finger takes five words: phase, x, y, dx, dy. Eleven words after "touch"
                // give two fingers, and the odd word is ignored. The phase is matched
                // case-insensitively and the fingerId is the finger's position in the list.
                Touch[] touches = new Touch[(w.Length - 1) / 5];
                for (int i = 0; i < touches.Length; i++)
                {
                    int k = 1 + i * 5;
                    touches[i] = new Touch { fingerId = i, phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[k], true),
                        position = new Vector2(F(w[k + 1]), F(w[k + 2])), deltaPosition = new Vector2(F(w[k + 3]), F(w[k + 4])) };
                }
                Host.Touches(touches);
                break;
            // Any value other than "android" selects LinuxPlayer.
            case "platform": Host.Platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; break;
            case "type":
                // The search starts at index 4, past "type", and takes what follows the path.
                // Substring(1) then drops the one separating space, so "type A/B hello world" sets
                // "hello world". Nothing after the path gives an empty string.
                string text = line.Substring(line.IndexOf(w[1], 4) + w[1].Length);
                Host.Object(w[1]).GetComponent<UnityEngine.UI.InputField>().text = text.Length > 0 ? text.Substring(1) : "";
                break;
            case "frames": Host.RunFrames(int.Parse(w[1])); break;
            case "print": Console.Write(Host.Print(w.Length > 1 ? w[1] : null)); break;
            case "quit": quit = true; break;
            case "help": Console.WriteLine(Help); break;
            default: Console.WriteLine("unknown command: " + w[0] + " (" + Help + ")"); break;
        }
    }

    /// <summary>
    /// Case-insensitive, so "space" finds KeyCode.Space. An unknown name throws, and Main prints
    /// the error.
    /// </summary>
    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
    /// <summary>
    /// Invariant culture, so "1.5" reads the same on any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
