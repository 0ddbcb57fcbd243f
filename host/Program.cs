using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// The start: does what Unity would do for src/. It loads the start scene (whose objects start
    /// the game in MGameManager.Start), runs frames at 60 per second and turns the lines typed on
    /// standard input into taps, text input and dropdown choices. One command runs per frame; at the
    /// end of input the program ends once the commands before it have run.
    /// </summary>
    public static class Program
    {
        public const float FrameTime = 1f / 60f;

        const string Help =
            "commands (one per line):\n" +
            "  tap <name or path>[#n]   tap an active object (the topmost window first; #n: the n-th match)\n" +
            "  hold <name> <seconds>    press an active object for that long\n" +
            "  drag <name> <dx> <dy> <seconds>\n" +
            "                           drag from an object by (dx, dy) and let go after that long\n" +
            "  type <name> <text>       set the text of an InputField\n" +
            "  choose <name> <index>    choose a Dropdown entry\n" +
            "  wait <seconds>           let the game run\n" +
            "  show                     list the open windows with their texts\n" +
            "  quit";

        static int Main(string[] args)
        {
            Start();
            Console.WriteLine(Help);

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            var clock = Stopwatch.StartNew();
            long frame = 0;
            int waitFrames = 0;
            while (true)
            {
                if (waitFrames > 0)
                {
                    waitFrames--;
                }
                else
                {
                    string line;
                    if (lines.TryTake(out line))
                    {
                        line = line.Trim();
                        if (line == "quit")
                        {
                            break;
                        }
                        if (line.Length > 0)
                        {
                            waitFrames = Commands.Run(line, FrameTime);
                        }
                    }
                    else if (lines.IsCompleted)
                    {
                        break;
                    }
                }

                Commands.BeforeFrame();
                EngineLoop.Step(FrameTime);
                frame++;
                long ahead = (long)(frame * FrameTime * 1000) - clock.ElapsedMilliseconds;
                if (ahead > 0)
                {
                    Thread.Sleep((int)ahead);
                }
            }
            Console.Out.Flush();
            // The socket's receive thread would keep the process alive.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Loads the start scene and runs the frames up to the open login window.
        /// </summary>
        public static void Start()
        {
            // Game.csproj copies the repo's Resources/ next to the build output.
            EngineLoop.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
            Scenes.Init();
            SceneManager.LoadScene(0);
            // The start scene is loaded at the end of the first frame; its Start calls (MGameManager
            // opens the login window) run in the second.
            EngineLoop.Step(FrameTime);
            EngineLoop.Step(FrameTime);
        }
    }
}
