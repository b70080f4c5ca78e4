// The host's part: registers the scene builders, loads the boot scene, runs frames and carries out
// the typed commands (see README).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Host
    {
        /// <summary>A fresh engine with the scenes registered and the boot scene loaded.</summary>
        public static void Start(string dataPath = null)
        {
            // The engine is reset before the scenes are registered. The boot scene loads only
            // after all four scenes are registered.
            EngineHost.Reset(dataPath);
            EngineHost.RegisterScene("Boot", BootScene.Build);
            EngineHost.RegisterScene("Game", GameScene.Build);
            EngineHost.RegisterScene("Jump", JumpScene.Build);
            EngineHost.RegisterScene("Story", StoryScene.Build);
            EngineHost.LoadBootScene("Boot");
        }

        /// <summary>
        /// Parses with the invariant culture, so "0.5" reads the same under any locale. "0,5"
        /// throws a FormatException, which Execute reports as not a number.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Prints a message and returns null when the path matches nothing.
        /// </summary>
        static GameObject Find(string path, TextWriter output)
        {
            GameObject go = EngineHost.Find(path);
            if (go == null) output.WriteLine("no object at " + path);
            return go;
        }

        /// <summary>Carries out one command line.</summary>
        public static void Execute(string line, TextWriter output)
        {
            // Empty entries are dropped, so repeated spaces are harmless, but an object path
            // cannot contain a space.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # do nothing.
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            try
            {
                GameObject a, b;
                string result = null;
                switch (w[0])
                {
                    case "wait": EngineHost.Run(F(w[1])); break;
                    case "tap":
                        if ((a = Find(w[1], output)) != null) result = EngineHost.Tap(a);
                        break;
                    case "press":
                    case "release":
                        // Press and release share one call; the flag is true only for press.
                        if ((a = Find(w[1], output)) != null) result = EngineHost.Press(a, w[0] == "press");
                        break;
                    case "slide":
                        if ((a = Find(w[1], output)) != null) result = EngineHost.Slide(a, F(w[2]));
                        break;
                    // Tilt sets the x and y acceleration with z kept at 0.
                    case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), 0); break;
                    case "axis": Input.SetAxis(w[1], F(w[2])); break;
                    case "pointer": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0); break;
                    case "touch":
                    case "leave":
                        // Both lookups always run, so when both paths are missing, both are
                        // reported.
                        a = Find(w[1], output); b = Find(w[2], output);
                        if (a != null && b != null) result = EngineHost.Contact(a, b, w[0] == "touch");
                        break;
                    case "screen": output.Write(EngineHost.Describe()); break;
                    default: output.WriteLine("unknown command: " + w[0]); break;
                }
                // Only commands that return a result print one. A missing argument, as in a bare
                // "tap", throws IndexOutOfRangeException and is reported below.
                if (result != null) output.WriteLine(result);
            }
            catch (IndexOutOfRangeException) { output.WriteLine("missing argument: " + line); }
            catch (FormatException) { output.WriteLine("not a number: " + line); }
        }
    }

    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Each input line is echoed with "> " before its output. Reading stops at end of
                // input.
                Console.WriteLine("> " + line);
                Host.Execute(line, Console.Out);
            }
        }
    }
}
