// The start program: builds the scene, runs a few frames so the main menu is up, then reads commands,
// one a line, from standard input or from the file named on the command line (see Host).
using System;
using System.Globalization;
using System.IO;

public static class Program
{
    /// <summary>
    /// Builds the scene and runs five frames. It then runs one command per input line until the
    /// input ends or a line starts with quit. It returns 0 in every case, including when commands
    /// fail.
    /// </summary>
    public static int Main(string[] args)
    {
        SceneBuilder.Build();
        // Each frame advances Host.FrameTime of game time, so these five frames are about 0.083
        // seconds.
        Host.Frames(5);

        // With a path argument the commands come from that file. Without one they come from
        // standard input. Either way ReadLine gives null at the end, which ends the loop.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // The line is trimmed first, so blank lines and lines starting with "#" are skipped
            // even when they are indented.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps
            // between runs of it. The line is not empty here, so words holds at least one entry.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "quit")
            {
                break;
            }
            // A failing command prints one "error:" line on stdout and the full exception on
            // stderr. Reading then goes on with the next line.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
            // Output is flushed after every command, so a driver reading stdout sees each reply
            // before it sends the next line.
            Console.Out.Flush();
        }
        return 0;
    }

    private static void Run(string[] words)
    {
        // Most commands use only the second word and ignore any words after it. Toggle is the
        // exception: it reads all its words.
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                if (arg == null || !Host.Click(arg))
                {
                    Console.WriteLine("no button " + arg);
                }
                break;
            case "toggle":
                // The last word is the state and the words between form the name. For "toggle Beef
                // Balls on", words has 4 entries, so the name is "Beef Balls" and the state is
                // "on". With only one or two words the count clamps to 0, and the usage line is
                // printed.
                string state = words[words.Length - 1];
                string name = string.Join(" ", words, 1, Math.Max(0, words.Length - 2));
                if (words.Length < 3 || (state != "on" && state != "off"))
                {
                    Console.WriteLine("usage: toggle NAME on|off");
                }
                else if (!Host.Toggle(name, state == "on"))
                {
                    Console.WriteLine("no toggle " + name);
                }
                break;
            case "tap":
                Host.Tap();
                break;
            case "key":
                if (!Host.Key(arg))
                {
                    Console.WriteLine("unknown key " + arg + " (Space, Escape, B, R, A, S)");
                }
                break;
            case "wait":
                float seconds;
                // Parsing uses the invariant culture, so "0.5" reads the same on any system.
                // Host.Wait rounds to whole frames: 0.5 gives 30 frames, and 0.01 gives 0.6, which
                // rounds to 1 frame.
                if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                {
                    Console.WriteLine("usage: wait SECONDS");
                }
                else
                {
                    Host.Wait(seconds);
                }
                break;
            case "pause":
                Host.Pause();
                break;
            case "resume":
                Host.Resume();
                break;
            case "look":
                Console.Write(Host.Look());
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + " (click, toggle, tap, key, wait, pause, resume, look, quit)");
                break;
        }
    }
}
