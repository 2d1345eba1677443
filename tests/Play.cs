using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Plays the game through the host as a player would, with a data folder of its own.
    public sealed class Play : IDisposable
    {
        public readonly List<string> Out = new List<string>();
        readonly string data = Path.Combine(Path.GetTempPath(), "sausage-test-" + Guid.NewGuid().ToString("N"));
        readonly bool debug;
        readonly string platform;

        public Play(bool debug = false, string platform = null, string scene = "Title")
        {
            this.debug = debug;
            this.platform = platform;
            Engine.Printed += Out.Add;
            Game.Start(data, debug, platform, scene);
        }

        // A new start of the game on the same saved data.
        public void Restart()
        {
            Game.Start(data, debug, platform);
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Commands.Run(command);
            }
        }

        // What a `show` prints now, one line per label, sprite and the tappable list.
        public string Screen()
        {
            int from = Out.Count;
            Commands.Run("show");
            return string.Join("\n", Out.Skip(from));
        }

        public string Label(string name)
        {
            return Commands.Find(name).GetComponent<UILabel>().text;
        }

        public bool Printed(string text)
        {
            return Out.Any(line => line.Contains(text));
        }

        public void Dispose()
        {
            Engine.Printed -= Out.Add;
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
        }
    }
}
