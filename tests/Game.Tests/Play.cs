// Drives the game as a player would: the host's own scene building, frame loop and commands.
using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class Play : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected string Prefs { get { return Path.Combine(dir, "prefs.txt"); } }
        protected string Obb { get { return Path.Combine(dir, "main.obb"); } }

        public Play()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Obb, "expansion");
        }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>A new run of the program, started as the host starts it.</summary>
        protected Session Run()
        {
            var s = new Session(Prefs, obb: Obb) { Echo = null };
            s.Start();
            return s;
        }

        /// <summary>A new run, then New game from the menu, then the scene's own commands.</summary>
        protected Session NewGame(params string[] scene)
        {
            var s = Run();
            s.Command("tap " + Control(s, "newgameMenuBtn"));
            foreach (string line in scene) s.Command(line);
            return s;
        }
        protected static void End(Session s) { s.Command("tap " + Control(s, "ui_end")); }

        /// <summary>The number of the control drawn with that background or text in the last frame.</summary>
        protected static int Control(Session s, string name)
        {
            return s.Gui.First(c => c.background == name || c.text == name).index;
        }
        protected static bool Shows(Session s, string name) { return s.Gui.Any(c => c.background == name || c.text == name); }
        protected static void NoErrors(Session s) { Assert.DoesNotContain(s.log, l => l.StartsWith("[error]")); }
    }
}
