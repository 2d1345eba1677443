// The start: builds the game's scenes (the engine's part) and plays it from typed commands.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Saves go to a "save" folder under the current directory unless --data names another
            // one.
            string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
            string scene = "Title";
            bool debug = false;
            string platform = null;
            // Options that take a value read the next argument by advancing i. Any unrecognised
            // argument prints the usage line and exits with 2 before the game starts.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": data = args[++i]; break;
                    case "--debug": debug = true; break;
                    case "--platform": platform = args[++i]; break;
                    case "--scene": scene = args[++i]; break;
                    default:
                        Console.Error.WriteLine("usage: Host [--data DIR] [--debug] [--platform NAME] [--scene NAME]");
                        return 2;
                }
            }
            Game.Start(data, debug, platform, scene);
            string line;
            // Reads commands until the game quits or input ends. A command that throws prints its
            // message, and the loop goes on to the next line.
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Commands.Run(line);
                }
                catch (Exception e)
                {
                    Engine.Print("cannot do \"" + line + "\": " + e.Message);
                }
            }
            return 0;
        }
    }
}
