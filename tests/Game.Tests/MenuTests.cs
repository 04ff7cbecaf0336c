/*
 * Starts the game from its loader and checks the main menu. The menu (level 1) loads only once the
 * expansion file is found. Options chosen in the menu are still set in the next run, and a new
 * game starts scene 3 with its movie and the hero.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : Play
    {
        [Fact]
        public void StartFindsTheExpansionFileAndOpensTheMenu()
        {
            var s = Run();
            Assert.Contains(s.log, l => l.Contains("downloading OK"));
            Assert.Equal(1, Application.loadedLevel);
            Assert.True(Globals.globalsInited);
            Assert.True(Shows(s, "newgameMenuBtn"));
            NoErrors(s);
        }

        [Fact]
        public void WithoutTheExpansionFileTheLoaderStays()
        {
            // Without the Obb file, the loader logs a fetch and stays at level 0.
            File.Delete(Obb);
            var s = Run();
            Assert.Equal(0, Application.loadedLevel);
            Assert.Contains(s.log, l => l.StartsWith("[obb] fetch"));
        }

        [Fact]
        public void MenuButtonsAndOptionsKeptInTheNextRun()
        {
            var s = Run();
            // A first run has no save, so there is no continue button.
            Assert.False(Shows(s, "continueMenuBtn"));
            s.Command("tap " + Control(s, "optionMenuBtn"));
            // This switch turns music off. The next run keeps it off while sound stays on.
            s.Command("tap " + Control(s, "setupBtn1"));
            Assert.False(Globals.musicSW);
            s.Command("tap " + Control(s, "closeBtn"));
            s.Command("tap " + Control(s, "helpMenuBtn"));
            Assert.True(Shows(s, "helpMenuPanel"));
            s.Command("tap " + Control(s, "closeBtn"));
            s.Command("tap " + Control(s, "moreMenuBtn"));
            Assert.Contains(s.log, l => l.StartsWith("[url] "));

            s = Run();
            Assert.False(Globals.musicSW);
            Assert.True(Globals.soundSW);
            s.Command("tap " + Control(s, "newgameMenuBtn"));
            // A new game loads scene 3, plays the tunnel movie and creates the hero.
            Assert.Equal(3, Globals.currentSceneIdx);
            Assert.Contains(s.log, l => l == "[movie] TimeTunnel.mp4");
            Assert.True(GameObject.Find("theOne"));
            NoErrors(s);
        }
    }
}
