/*
 * Covers the tool menu: the strip of owned tools, the use button and what using each tool does to
 * Globals. Tests grant tools by setting Globals.tool_ flags directly, then go through the menu
 * with Use. That way the menu's own open, pick and use order runs each time. Checks read what is
 * drawn through Shows and the icon names in the strip.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolTests : Play
    {
        // Opens the tool menu if shut, picks the tool by its strip icon (toolIcon2 when picked before)
        // and taps its use button.
        static void Use(Session s, int id)
        {
            // Some tools leave the menu open after use, so the open tap is made only while
            // inToolmenu is false.
            if (!Globals.inToolmenu) s.Command("tap " + Control(s, "swToolOffBtn"));
            // Icon names join a prefix digit to the tool id, so tool 12 is toolIcon112 before it
            // is picked and toolIcon212 after.
            s.Command("tap " + (Shows(s, "toolIcon2" + id) ? Control(s, "toolIcon2" + id) : Control(s, "toolIcon1" + id)));
            s.Command("tap " + Control(s, "useToolBtn0"));
        }

        /// <summary>
        /// Lists the tool icons in draw order; the null-conditional check leaves out buttons with
        /// no background.
        /// </summary>
        static string[] Strip(Session s) { return s.Gui.Where(c => c.kind == "button" && c.background?.StartsWith("toolIcon") == true).Select(c => c.background).ToArray(); }

        [Fact]
        public void HudAndToolMenu_PickedUpDressIsReadAndWorn()
        {
            var s = NewGame();
            Assert.True(Shows(s, "" + Globals.money));
            // The clock pads only the minute: hour 9 and minute 5 read 9:05.
            Assert.True(Shows(s, Globals.cHour + (Globals.cMinute < 10 ? ":0" : ":") + Globals.cMinute));
            s.Command("add tool_clothes");
            s.Command("touch tool_clothes");
            s.Command("tap " + Control(s, "ui_end"));
            s.Command("tap " + Control(s, "swToolOffBtn"));
            // watch, sundial, the red dress; the clothes worn are drawn under the in-use overlay
            Assert.Equal(new[] { "toolIcon10", "toolIcon12", "toolIcon112" }, Strip(s));
            Assert.True(Shows(s, "toolIcon14") && Shows(s, "toolUsing"));
            Use(s, 12);
            Assert.True(Shows(s, "紅紗裙：使用可換穿紅紗裙。"));
            // Wearing the dress sets dress to 3; using tool 4, the clothes worn, sets it back to
            // 0.
            Assert.Equal(3, Globals.dress);
            Use(s, 4);
            Assert.Equal(0, Globals.dress);
            s.Command("tap " + Control(s, "closeBtn"));
            Assert.False(Globals.inToolmenu);
            NoErrors(s);
        }

        [Fact]
        public void ClothesAreSavedAsWorn()
        {
            var s = NewGame();
            Globals.tool_luxClothes = true;
            Use(s, 20);
            Assert.Equal(2, Globals.dress);
            // Run starts a new session, so the dress must already be in PlayerPrefs from the first
            // one.
            Run();
            Assert.Equal(2, PlayerPrefs.GetInt("dress"));
        }

        [Fact]
        public void SundialStepsTheHourAndStaysUsable()
        {
            var s = NewGame();
            Use(s, 2);
            Assert.NotEqual(0, Globals.timeSpeedX);
            s.Command("wait 1.5");
            // The hour becomes the entry of timeSpeedAry at the nonzero index the sundial chose.
            Assert.Equal(Globals.timeSpeedAry[Globals.timeSpeedX], Globals.cHour);
            Assert.Contains(s.log, l => l == "[sound] sunDialEffect");
            // The sundial keeps the menu open with its use button showing, so it can be used again
            // at once.
            Assert.True(Globals.inToolmenu);
            Assert.True(Shows(s, "useToolBtn0"));
            NoErrors(s);
        }

        [Fact]
        public void DetectorAndLampSwitchOnAndOff()
        {
            var s = NewGame();
            Globals.tool_detector = true; Globals.tool_lampFlint = true;
            Use(s, 1);
            Assert.True(Globals.detectorOn);
            // After a use the button becomes useToolBtn1, the off button; tapping it switches the
            // tool off and useToolBtn0 returns.
            s.Command("tap " + Control(s, "useToolBtn1"));
            Assert.False(Globals.detectorOn);
            Assert.True(Shows(s, "useToolBtn0"));
            Use(s, 9);
            Assert.True(Globals.game_avatar_lampON);
            Assert.True(Shows(s, "toolLampOn1") && Shows(s, "toolLampOn2"));
            s.Command("tap " + Control(s, "useToolBtn1"));
            Assert.False(Globals.game_avatar_lampON);
            // toolIcon29 is the lamp's icon with the picked prefix.
            Assert.True(Shows(s, "toolIcon29"));
        }

        [Fact]
        public void WineIsUsedUpAndBreaksOnlyWhenThePaperPlaceIsKnown()
        {
            var s = NewGame();
            Globals.tool_wine = true;
            // Without info_poorTellPaperLoc the wine is still used up, its sound plays and the
            // menu closes, but the bottle is not counted as broken.
            Use(s, 19);
            Assert.False(Globals.tool_wine || Globals.inToolmenu || Globals.info_wineBottleBroken);
            Assert.Contains(s.log, l => l == "[sound] wineBottleBroken");
            Globals.tool_wine = true; Globals.info_poorTellPaperLoc = true;
            Use(s, 19);
            Assert.True(Globals.info_wineBottleBroken);
        }

        [Fact]
        public void TreasureItemsMatchOnlyOnTheTreasureMapAndTheMapStoneWakesTheMap()
        {
            var s = NewGame();
            Globals.tool_bangle = true; Globals.tool_mapStone = true;
            // With game_treasureOn false the bangle matches nothing and leaves no use button.
            Use(s, 23);
            Assert.Equal(0, Globals.game_treasureMatchBangle);
            Assert.True(Globals.inToolmenu);
            Assert.False(Shows(s, "useToolBtn0"));
            Globals.game_treasureOn = true;
            Use(s, 23);
            Assert.Equal(1, Globals.game_treasureMatchBangle);
            Assert.True(Globals.game_treasureUseTool);
            Assert.False(Globals.inToolmenu);
            Globals.game_treasureOn = false;
            // The map stone sets game_magic_stone to 3 and closes the menu, with the treasure map
            // off.
            Use(s, 24);
            Assert.Equal(3, Globals.game_magic_stone);
            Assert.False(Globals.inToolmenu);
            // picked, then taken by the map puzzle: no use button is left for it
            s.Command("tap " + Control(s, "swToolOffBtn"));
            s.Command("tap " + Control(s, "toolIcon224"));
            Assert.True(Shows(s, "useToolBtn0"));
            s.Command("tap " + Control(s, "closeBtn"));
            Globals.tool_mapStone = false;
            s.Command("tap " + Control(s, "swToolOffBtn"));
            Assert.False(Shows(s, "useToolBtn0"));
        }

        [Fact]
        public void ToolTextIsTheToolsFrameAtItsTextIndex()
        {
            NewGame();
            var menu = GameObject.Find("UI").GetComponent<menuTool>();
            Assert.StartsWith("日晷：", menu.getToolText(2));
            Assert.StartsWith("海龍指北針：", menu.getToolText(39));
            Assert.StartsWith("拒絕信：", menu.getToolText(Globals.toolAmount - 1));
            Globals.toolTextIdx[2] = 1;
            // A text index of 1 gives '..', as does id toolAmount, one past the last tool; ids 0
            // to toolAmount - 1 give tool texts.
            Assert.Equal("..", menu.getToolText(2));
            Assert.Equal("..", menu.getToolText(Globals.toolAmount));
        }
    }
}
