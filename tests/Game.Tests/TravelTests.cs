/*
 * Checks travel through the game. That covers autosave and continue across runs, scene switching
 * with cut pictures and lead scenes, and hero movement from stick and tilt. It also covers the day
 * and night look driven by the sundial's hour, and the money rules of SetGameStatus. Hero and
 * Pitch look their objects up by name on every read, so they return the current hero even after
 * Run or a scene switch. Saved state is read through PlayerPrefs, which outlast Run while Globals
 * start over, as the zero money after Run shows.
 */
using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Save and continue, scene travel, walking and looking, day and night.
    public class TravelTests : Play
    {
        static Transform Hero { get { return GameObject.Find("theOne").transform; } }
        /// <summary>
        /// Unity reports Euler angles in 0 to 360, so a pitch limit of -60 reads here as 300.
        /// </summary>
        static float Pitch { get { return GameObject.Find("cameraPivot").transform.eulerAngles.x; } }

        [Fact]
        public void AutosaveThenContinueInTheNextRunBringsBackTheGame()
        {
            var s = NewGame();
            // One second of full stick and one of full tilt leave the hero at z 12.9 and turned to
            // 50 degrees, as the movement test shows.
            s.Command("stick 0 1 1");
            s.Command("tilt 1 0 1");
            Globals.money = 4321; Globals.tool_detector = true; Globals.info_corpseFound = true;
            Vector3 at = Hero.position;
            // The wait runs past the autosave, so the next Run must find this state in
            // PlayerPrefs.
            s.Command("wait 61");
            s = Run();
            Assert.Equal(0, Globals.money);
            s.Command("tap " + Control(s, "continueMenuBtn"));
            // Continue returns to scene 3, the play scene loaded on top of lead scene 2.
            Assert.Equal(3, Application.loadedLevel);
            Assert.Equal(3, Globals.currentSceneIdx);
            Assert.Equal(at, Hero.position);
            Assert.Equal(50, Hero.eulerAngles.y, 0);
            Assert.Equal(4321, Globals.money);
            // Tools and info flags come back from the save, along with the watch and sundial a new
            // game gives.
            Assert.True(Globals.tool_watch && Globals.tool_sundial && Globals.tool_detector && Globals.info_corpseFound);
            NoErrors(s);
        }

        [Fact]
        public void TheBackButtonSavesBeforeTheFirstAutosave()
        {
            var s = NewGame();
            s.Command("stick 0 1 1");
            Vector3 at = Hero.position;
            // Leaving by backMainBtn saves at once, well inside the first autosave interval, so
            // continue finds this position.
            s.Command("tap " + Control(s, "backMainBtn"));
            Assert.Equal(1, Application.loadedLevel);
            s.Command("tap " + Control(s, "continueMenuBtn"));
            Assert.Equal(at, Hero.position);
            NoErrors(s);
        }

        [Fact]
        public void LeadScenesLoadTheirPlaySceneAndTheEndSceneLeadsToTheMenu()
        {
            var s = NewGame();
            // SkipWhile drops everything before the lead scene load, so the order checked is lead
            // scene 2, the tunnel movie, then play scene 3 loaded additively.
            Assert.Equal(new[] { "[scene] load 2", "[movie] TimeTunnel.mp4", "[scene] load 3 additive" },
                s.log.Where(l => l.StartsWith("[scene]") || l.StartsWith("[movie]")).SkipWhile(l => l != "[scene] load 2").ToArray());
            // The main camera hangs two levels under the hero.
            Assert.Same(Hero, Camera.main.transform.parent.parent);
            // the way down to the dungeon: its cut picture shows until the hero stands at the place
            Globals.SwitchScene(Globals.s_Dungeon, new Vector3(-7.6f, 4, -10.8f));
            bool cut = false;
            // The cut picture shows for only part of the move, so it is sampled on each of five
            // frames and must be caught at least once; after that it must be gone.
            for (int i = 0; i < 5; i++) { s.Frames(1); cut |= Shows(s, "cutScene4"); }
            Assert.True(cut);
            Assert.Equal(9, Globals.currentSceneIdx);
            Assert.Equal(new Vector3(-7.6f, 4, -10.8f), Hero.position);
            Assert.False(Shows(s, "cutScene4"));
            foreach (int lead in new[] { Globals.s_CityIn, Globals.s_Gao })
            {
                // Switching to a lead scene must end, within three frames, in the play scene one
                // index higher, with the hero, the LeadSceneLoad object and a main camera present.
                Globals.SwitchScene2(lead);
                s.Frames(3);
                Assert.Equal(lead + 1, Globals.currentSceneIdx);
                Assert.True(GameObject.Find("theOne") && GameObject.Find("LeadSceneLoad") && Camera.main);
            }
            // Backing out loads scene 10 and lands on menu level 1, and without a win no ending
            // movie is logged.
            s.Command("tap " + Control(s, "backMainBtn"));
            Assert.Contains("[scene] load 10", s.log);
            Assert.Equal(1, Application.loadedLevel);
            Assert.True(Globals.inMainmenu && !Globals.inGame);
            Assert.DoesNotContain(s.log, l => l.Contains("ending"));
            NoErrors(s);
        }

        [Fact]
        public void AWinPlaysTheEndingAndClearsTheGameInMemory()
        {
            var s = NewGame();
            Globals.money = 99; Globals.info_corpseFound = true;
            // win must be set before the switch, since the end scene reads it to play the ending
            // and reset money and flags.
            Globals.win = true;
            Globals.SwitchScene2(Globals.s_End);
            s.Frames(3);
            Assert.Contains("[movie] ending.mp4", s.log);
            Assert.Equal(1, Application.loadedLevel);
            Assert.Equal(Globals.initMoney, Globals.money);
            Assert.False(Globals.info_corpseFound || Globals.win);
            Assert.False(Shows(s, "continueMenuBtn"));
        }

        [Fact]
        public void TheStickWalksTheTiltTurnsAndPitchesWithinTheClampAndTheHeroPushesABox()
        {
            var s = NewGame();
            s.Command("stick 0 1 1");
            // Half a second back moves 8 units, from 12.9 to 4.9, which is 16 units a second, so
            // the hero starts at z -3.1.
            Assert.Equal(12.9f, Hero.position.z, 1);
            s.Command("stick 0 -1 0.5");
            Assert.Equal(4.9f, Hero.position.z, 1);
            s.Command("tilt 1 0 1");
            Assert.Equal(50, Hero.eulerAngles.y, 0);
            s.Command("tilt 0 -1 6");
            // Six seconds of tilt would pass 60 degrees many times over, so 60 is the clamp; ten
            // seconds the other way stop at 300, which is -60.
            Assert.Equal(60, Pitch, 1);
            s.Command("tilt 0 1 10");
            Assert.Equal(300, Pitch, 1);
            s.Command("add boxMassControl crate rigidbody=1");
            Vector3 box = GameObject.Find("crate").transform.position;
            s.Command("stick 0 1 0.3");
            s.Command("wait 1");
            Vector3 moved = GameObject.Find("crate").transform.position - box;
            Assert.True(moved.magnitude > 0.3f);
            // A dot above 0.999 means the crate moved within about 2.6 degrees of the hero's
            // facing.
            Assert.True(Vector3.Dot(moved.normalized, Hero.forward) > 0.999f);
            NoErrors(s);
        }

        [Fact]
        public void NoMovingWhileFrozenInTheToolMenuOrAtTheMenu()
        {
            var s = NewGame();
            Vector3 at = Hero.position;
            // freezeTheOne blocks walking and turning, but only while enableFreeze is on: clearing
            // enableFreeze lets the stick move the hero with freezeTheOne still set.
            Globals.freezeTheOne = true;
            s.Command("stick 0 1 1");
            s.Command("tilt 1 0 1");
            Assert.Equal(at, Hero.position);
            Assert.Equal(0, Hero.eulerAngles.y, 1);
            Globals.enableFreeze = false;
            s.Command("stick 0 1 1");
            Assert.NotEqual(at, Hero.position);
            Globals.freezeTheOne = false;
            at = Hero.position;
            // An open tool menu also blocks walking, and after it closes inMainmenu blocks it
            // again.
            s.Command("tap " + Control(s, "swToolOffBtn"));
            s.Command("stick 0 1 1");
            Assert.Equal(at, Hero.position);
            s.Command("tap " + Control(s, "swToolOnBtn"));
            Globals.inMainmenu = true;
            s.Command("stick 0 1 1");
            Assert.Equal(at, Hero.position);
        }

        [Fact]
        public void SkySunLanternAndWorkingHoursFollowTheSundialsHour()
        {
            var s = NewGame();
            s.Command("add RealtimeSunlight sun2 light=1 myLight=sun2 sunLocation=12 sunIntensity=12 ambientLightClr=12 dayWater=dayWater nightWater=nightWater");
            s.Command("add RealtimeLaternlight lantern light=1");
            // The npc is active only from 10 to 12 o'clock, so it shows at 11 and hides at 23.
            s.Command("add npc_walk2 activeTimeStart=10 activeTimeEnd=12");
            var menu = GameObject.Find("UI").GetComponent<menuTool>();
            var npc = GameObject.Find("npc_walk2").GetComponent<npc_walk2>();
            var sun = GameObject.Find("sun2");
            var sunlight = sun.GetComponent<RealtimeSunlight>();
            foreach (int hour in new[] { 23, 11 })
            {
                // Each sundial use steps the hour, so up to five uses, 1.5 seconds apart, are
                // tried until the wanted hour comes round.
                for (int i = 0; i < 5 && Globals.cHour != hour; i++)
                {
                    menu.UseTool(2);
                    s.Command("wait 1.5");
                }
                Assert.Equal(hour, Globals.cHour);
                bool day = hour == 11;
                Assert.Equal(day ? "noonSky" : "nightSky", GameObject.Find("Sky").GetComponent<Skybox>().material.name);
                Assert.Equal(day, sun.light.enabled);
                Assert.Equal(day, sunlight.dayWater.active);
                Assert.Equal(!day, sunlight.nightWater.active);
                Assert.Equal(day, npc.isVisible);
                Assert.Equal(day, npc.collider.enabled);
            }
            // 15 degrees an hour from 6 o'clock, one more each four minutes
            Assert.InRange(sun.transform.eulerAngles.x, 74.9f, 89.1f);
            // In daylight the lantern stays off and no fader object is left behind.
            Assert.False(GameObject.Find("lantern").light.enabled);
            Assert.False(GameObject.Find("myFader"));
            NoErrors(s);
        }

        [Fact]
        public void TheSundialStepsForwardThroughItsHoursAndBackToTheClock()
        {
            NewGame();
            var menu = GameObject.Find("UI").GetComponent<menuTool>();
            // The clock's own hour must be one of the sundial's stops reached within five steps.
            int now = DateTime.Now.Hour;
            var seen = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 5; i++)
            {
                menu.AdvanceTime();
                menu.SetTime();
                seen.Add(Globals.cHour);
            }
            // Every hour seen must be one of the four stops.
            Assert.Superset(new System.Collections.Generic.HashSet<int> { 5, 11, 18, 23 }, new System.Collections.Generic.HashSet<int>(seen));
            Assert.Contains(now, seen);
            // forward only: the hour goes back once, past midnight
            Assert.True(seen.Zip(seen.Skip(1), (a, b) => b < a).Count(x => x) <= 1);
        }

        [Fact]
        public void AFadedMoveWithAHeadingTurnsTheHero()
        {
            var s = NewGame();
            // After 38 frames of the fade, both the new position and the 90-degree heading must be
            // in place.
            Globals.SetNewPosition1Fade(new Vector3(2, 0, 2), 90, true);
            s.Frames(38);
            Assert.Equal(new Vector3(2, 0, 2), Hero.position);
            Assert.Equal(90, Hero.eulerAngles.y, 1);
        }

        [Fact]
        public void SetGameStatus_ResetPaysForPurchases_ContinueKeepsTheLargerMoney_TapMoneyCountsOnce()
        {
            Run();
            PlayerPrefs.SetInt("iap1", 1); PlayerPrefs.SetInt("iap2", 2); PlayerPrefs.SetInt("tapMoney", 300);
            PlayerPrefsX.SetBool("cloth_paid", true);
            Globals.SetGameStatus(true);
            // The reset pays 50000 per iap1 and 150000 per iap2 on top of initMoney and tapMoney:
            // 1 and 2 purchases with 300 tap money give 350300 plus initMoney, and cloth_paid is
            // cleared.
            Assert.Equal(50000 + 2 * 150000 + Globals.initMoney + 300, Globals.money);
            Assert.False(PlayerPrefs.HasKey("cloth_paid"));
            Assert.Equal(Globals.s_Init, Globals.currentSceneIdx);
            Globals.money = 5;
            // Continue keeps the larger of the in-memory 5 and the saved 360300, and does not add
            // the already counted tapMoney again.
            Globals.SetGameStatus(false);
            Assert.Equal(360300, Globals.money);
            Globals.money = 400000;
            PlayerPrefs.SetInt("tapMoney", 50);
            // Called twice, tapMoney 50 is still added once: 400000 beats the saved money and
            // becomes 400050, which is also saved.
            Globals.SetGameStatus(false);
            Globals.SetGameStatus(false);
            Assert.Equal(400050, Globals.money);
            Assert.Equal(400050, PlayerPrefs.GetInt("money"));
        }

        [Fact]
        public void SavesAreSkippedWithNoSaveOnSceneZeroAndAutosavesOutsidePlayScenesRegionOneOrNoSave()
        {
            var s = NewGame();
            var menu = GameObject.Find("UI").GetComponent<menuTool>();
            Globals.money = 1;
            Globals.noSave = true;
            // menu.SaveGame skips the save with noSave, with playerRegion 1 and on scene 4.
            // Globals.SaveGame ignores noSave except on scene 0, so only the saves at money 1 and
            // money 2 reach PlayerPrefs.
            menu.SaveGame();
            Assert.NotEqual(1, PlayerPrefs.GetInt("money"));
            Globals.SaveGame();
            Assert.Equal(1, PlayerPrefs.GetInt("money"));
            Globals.noSave = false; Globals.playerRegion = 1; Globals.money = 2;
            menu.SaveGame();
            Assert.Equal(1, PlayerPrefs.GetInt("money"));
            Globals.playerRegion = 0; Globals.currentSceneIdx = 4;
            menu.SaveGame();
            Assert.Equal(1, PlayerPrefs.GetInt("money"));
            Globals.currentSceneIdx = 0; Globals.noSave = true;
            Globals.SaveGame();
            Assert.Equal(1, PlayerPrefs.GetInt("money"));
            Globals.noSave = false;
            Globals.SaveGame();
            Assert.Equal(2, PlayerPrefs.GetInt("money"));
        }
    }
}
