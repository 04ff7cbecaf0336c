/*
 * Plays the betting, porcelain, ship-hold, ball and detector mini-games by building small scenes
 * from add commands and driving them through a host session. A game opens when its npc is touched.
 * The tests then either let physics run with wait, or write a result straight into score and step
 * a frame. They check payouts, saved flags, and that leaving restores the hero's camera and clears
 * noSave, freezeTheOne and the game flags. Slots, Home and Placed translate between the scene's
 * layout and what the tests tap, drag or compare.
 */
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Dice, roulette, porcelain and jar, pepper box, soccer and the gold detector, played through the host.
    public class PhysicsGameTests : Play
    {
        static void Tap(Session s, string name) { s.Command("tap " + Control(s, name)); }
        // The betting sheet's slot buttons (no picture, no text), in slot order.
        static int[] Slots(Session s) { return s.Gui.Where(c => c.kind == "button" && c.background == null && string.IsNullOrEmpty(c.text) && c.rect.y > 300).Select(c => c.index).ToArray(); }
        /// <summary>
        /// Throws if the object is missing, which fails the test at that point.
        /// </summary>
        static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

        // What the scene holds: the dice on their table and the betting view (off until npc_bet opens it).
        static readonly string[] diceTable = {
            "add Collider diceTable localPosition=0,0,4 size=4,1,4",
            "add addforce+Rigidbody die0 localPosition=-0.5,1,4 size=0.5,0.5,0.5 gameDice=1 myTable=diceTable",
            "add addforce+Rigidbody die1 localPosition=0.5,1,4 size=0.5,0.5,0.5 gameDice=1 myTable=diceTable",
            "add game6_dice+Camera diceGame dice=die0,die1 active=0",
            "add npc_bet myDice=diceGame" };
        // The roulette: the weight turns on a hinge a unit to its left, and the bar is the weight's own.
        static readonly string[] rouletteTable = {
            "add addforce+Rigidbody+HingeJoint weight localPosition=1,1,4 gameRoulette=1 theBar=weight anchor=-1,0,0 axis=0,1,0 mass=20 angularDrag=1",
            "add game6_roulette+Camera rouletteGame weight=weight active=0",
            "add npc_bet myRoulette=rouletteGame" };

        [Fact]
        public void DiceComeToRestAndTheirFacesSettleTheBet()
        {
            var s = NewGame(diceTable);
            // Kept so the exit can be checked to return to this same camera object.
            Camera heroCam = Camera.main;
            s.Command("touch npc_bet");
            Tap(s, "骰子");
            // Opening dice sets no-save, freezes the hero and turns on stealth. Exiting must clear
            // all four.
            Assert.True(Globals.game_dice && Globals.noSave && Globals.freezeTheOne && Globals.stealth);
            Assert.Equal("diceGame", Camera.main.name);
            // Slot 13 is the odd bet. An odd total wins the 500 coin back doubled, for a net of
            // +500, and an even total loses it.
            s.Command("tap " + Slots(s)[13]);
            Tap(s, "startBtn");
            // Four seconds lets both dice fall and sleep before their faces are read.
            s.Command("wait 4");
            var dice = new[] { Find<addforce>("die0"), Find<addforce>("die1") };
            Assert.All(dice, d => Assert.True(d.rigidbody.IsSleeping()));
            int total = dice[0].CalcSideUp() + dice[1].CalcSideUp();
            int net = total % 2 == 1 ? 500 : -500;
            Assert.True(Shows(s, net > 0 ? "贏500文" : "輸500文"));
            Assert.Equal(Globals.initMoney + net, Globals.money);
            // The new money is written to PlayerPrefs straight away.
            Assert.Equal(Globals.money, PlayerPrefs.GetInt("money"));
            Assert.Equal(1, Globals.game_gambled);
            Tap(s, "exitBtn");
            Assert.Same(heroCam, Camera.main);
            Assert.False(Globals.game_dice || Globals.noSave || Globals.freezeTheOne || Globals.stealth);
            Assert.False(GameObject.Find("diceGame"));
            NoErrors(s);
        }

        [Theory]
        [InlineData(1, 1, new[] { 0, 1, 2, 14 }, 3000)]    // 2: small, exact 2 (5 to 1), even
        [InlineData(3, 4, new[] { 0, 1, 7, 13 }, 0)]       // 7: neither small nor big; exact 7, odd
        [InlineData(6, 6, new[] { 1, 12, 13, 13 }, 2000)]  // 12: big, exact 12; odd loses its two coins
        public void DicePayStakeTimesOddsPlusOneOnEachWinningSlot(int face0, int face1, int[] bets, int net)
        {
            // Slot 0 is small, 1 is big, 2 to 12 are the exact totals, 13 is odd and 14 is even,
            // with 500 a coin. In the first row, 1+1 makes 2 and the stake is 2000. Small returns
            // 1000, exact 2 returns 500×6=3000 and even returns 1000, giving 5000 back, so the net
            // is 3000.
            var s = NewGame(diceTable);
            s.Command("touch npc_bet");
            Tap(s, "骰子");
            foreach (int slot in bets) s.Command("tap " + Slots(s)[slot]);
            // The faces are written straight into score. One frame lets the game settle the bet
            // from them without a throw.
            Find<addforce>("die0").score = face0;
            Find<addforce>("die1").score = face1;
            s.Command("frames 1");
            Assert.Equal(Globals.initMoney + net, Globals.money);
        }

        [Fact]
        public void BetsStayWithinTheMoneyAndSixCoinsASlot()
        {
            var s = NewGame(diceTable);
            // 4200 covers eight 500 coins but not nine.
            Globals.money = 4200;
            s.Command("touch npc_bet");
            Tap(s, "骰子");
            // Seven taps on one slot stop at six coins, so the sheet shows 3000.
            for (int i = 0; i < 7; i++) s.Command("tap " + Slots(s)[2]);
            Assert.True(Shows(s, "3000"));
            // The first two of these coins bring the total to 4000. A third would pass 4200, so it
            // is refused.
            foreach (int slot in new[] { 3, 4, 5 }) s.Command("tap " + Slots(s)[slot]);
            Assert.True(Shows(s, "4000"));
        }

        [Fact]
        public void DieFaceUpIsReadFromItsTurn()
        {
            NewGame("add addforce die");
            var die = Find<addforce>("die");
            // Each turn is paired with the face expected up. A yaw of 70 does not change which
            // face is up, and the 45 degree tilt has no face up and reads -1.
            var faces = new[] { (new Vector3(0, 0, 0), 1), (new Vector3(180, 0, 0), 4), (new Vector3(-90, 0, 0), 5), (new Vector3(90, 0, 0), 2),
                (new Vector3(0, 0, 90), 6), (new Vector3(0, 0, -90), 3), (new Vector3(0, 70, 180), 4), (new Vector3(45, 0, 0), -1) };
            foreach (var (turn, face) in faces)
            {
                die.transform.eulerAngles = turn;
                Assert.Equal(face, die.CalcSideUp());
            }
        }

        [Fact]
        public void RouletteSpinsToRestAndTheBarAngleSettlesTheBet()
        {
            var s = NewGame(rouletteTable);
            s.Command("touch npc_bet");
            Tap(s, "輪盤");
            Assert.True(Globals.game_roulette && Globals.noSave);
            Assert.Equal("rouletteGame", Camera.main.name);
            // Slots 0 and 1 are the two range bets, one coin each.
            s.Command("tap " + Slots(s)[0]);
            s.Command("tap " + Slots(s)[1]);
            Tap(s, "startBtn");
            // Eight seconds lets the weight spin down and sleep.
            s.Command("wait 8");
            var weight = Find<addforce>("weight");
            Assert.True(weight.rigidbody.IsSleeping());
            float angle = weight.transform.eulerAngles.y;
            Assert.NotEqual(0, angle);
            // One of the two range bets always wins: 1000 back for the 1000 staked.
            Assert.True(Shows(s, "輸0文"));
            Assert.Equal(Globals.initMoney, Globals.money);
            Tap(s, "exitBtn");
            Assert.False(Globals.game_roulette || Globals.noSave);
            NoErrors(s);
        }

        [Fact]
        public void RouletteScoreIsTheBarsSixtyDegreeSector()
        {
            // Both bodies are kinematic, so the angles set by hand hold. The weight reads the
            // bar's yaw when it scores.
            var s = NewGame("add Rigidbody bar isKinematic=1", "add addforce+Rigidbody weight gameRoulette=1 theBar=bar isKinematic=1");
            var weight = Find<addforce>("weight");
            Transform bar = GameObject.Find("bar").transform;
            // The sectors are 60 degrees wide and start at 30: 31 to 89 scores 1, 91 to 149 scores
            // 6, and each further sector is one lower. So 329 reads 3, and 331 wraps back to 2
            // like 29.
            var sectors = new Dictionary<float, int> { { 29, 2 }, { 31, 1 }, { 89, 1 }, { 91, 6 }, { 151, 5 }, { 211, 4 }, { 271, 3 }, { 329, 3 }, { 331, 2 } };
            foreach (var sector in sectors)
            {
                bar.eulerAngles = new Vector3(0, sector.Key, 0);
                // StartGamble, then two frames, lets the weight read the bar and set score.
                weight.StartGamble();
                s.Command("frames 2");
                Assert.Equal(sector.Value, weight.score);
            }
        }

        [Theory]
        [InlineData(4, new[] { 0, 2 }, 2000)]       // 2 to 4 pays 2x, the single 4 pays 4x
        [InlineData(1, new[] { 0, 1, 7 }, 1500)]    // 1 is in the high range and the last single
        [InlineData(5, new[] { 5, 6 }, 1000)]
        public void RoulettePaysItsRangesAndSingles(int score, int[] bets, int net)
        {
            // In the first row the stake is 1000 and score 4 wins both bets. The 2 to 4 range
            // returns 500×2=1000 and the single 4 returns 500×4=2000, so 3000 comes back and the
            // net is 2000.
            var s = NewGame(rouletteTable);
            s.Command("touch npc_bet");
            Tap(s, "輪盤");
            foreach (int slot in bets) s.Command("tap " + Slots(s)[slot]);
            Find<addforce>("weight").score = score;
            s.Command("frames 1");
            Assert.Equal(Globals.initMoney + net, Globals.money);
        }

        // The porcelain shop: the picking game, and the jar view with its turntable, a table under it and
        // 14 pieces whose homes are on the jar's face, 0.96 before the jar camera.
        static string[] ChinaShop()
        {
            var scene = new List<string> {
                "add game_chinaIdentify chinaGame chinas=9 quests=6 localPosition=-2,0,-2",
                "add Collider jarTable localPosition=0,0,3 size=1,1,2",
                "add Collider jar localPosition=0,1,3.3 size=0.5,1,0.5",
                "add game8Cam+Camera jarCam myJar=jar localPosition=0,1,2.04 active=0" };
            // Each piece starts at its home and is given the jar camera, so drags on it are read
            // through that view.
            for (int i = 0; i < 14; i++) scene.Add("add myDragables3D+Rigidbody piece" + i + " myID=" + i + " mainCamera=jarCam size=0.05,0.05,0.05 localPosition=" + Home(i));
            scene.Add("add npc_china jarCam=jarCam localPosition=2,0,0");
            return scene.ToArray();
        }
        /// <summary>
        /// Pieces 0 to 6 form the upper row at y 1.1 and pieces 7 to 13 the lower row at 0.9, 0.06
        /// apart and centred: piece 0 is at x -0.18, and pieces 3 and 10 are at 0. The invariant
        /// culture keeps the decimal point a dot in the command.
        /// </summary>
        static string Home(int i) { return ((i % 7 - 3) * 0.06f).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (i < 7 ? "1.1" : "0.9") + ",3"; }

        [Fact]
        public void PorcelainPickedInOrderThenTheJarPutTogether()
        {
            var s = NewGame(ChinaShop());
            s.Command("add npc_gaoservant2 localPosition=-2,0,0");
            // The servant must first tell of the china boss. The shop then opens the picking game
            // at 0.
            s.Command("touch npc_gaoservant2");
            End(s);
            Assert.True(Globals.info_gaoservantKnowsChinaboss);
            s.Command("touch npc_china");
            End(s);
            Assert.Equal(0, Globals.game_chinaIdentify);
            // Picking the nine pieces in this order wins, which sets the game to 1.
            foreach (int item in new[] { 1, 8, 6, 4, 2, 0, 5, 7, 3 }) Tap(s, "chinas" + item);
            Assert.Equal(1, Globals.game_chinaIdentify);
            End(s);   // the shop owner thanks and tells of the hiring
            Assert.False(Globals.noSave || Globals.freezeTheOne);
            Assert.True(Globals.info_gaoHireNews);
            s.Command("touch npc_china");
            End(s);
            Assert.True(Globals.game_chinaJigsawOn);
            Assert.Equal("jarCam", Camera.main.name);
            // One turn rotates the jar 60 degrees. All pieces are expected below height 0.6, away
            // from their homes.
            Tap(s, "turnCK");
            Assert.Equal(60, GameObject.Find("jar").transform.eulerAngles.y, 1);
            Assert.All(Enumerable.Range(0, 14), i => Assert.True(GameObject.Find("piece" + i).transform.position.y < 0.6f));
            // Dragging each piece back to its home completes the jigsaw.
            for (int i = 0; i < 14; i++) s.Command("drag piece" + i + " " + Home(i));
            Assert.Equal(1, Globals.game_chinaJigsaw);
            Tap(s, "exitBtn");
            Assert.False(GameObject.Find("jar") || GameObject.Find("jarCam"));
            End(s);   // got it
            Assert.True(Globals.tool_china);
            NoErrors(s);
        }

        [Fact]
        public void TwoWrongPicksEndThePorcelainGameAfterTheCountdown()
        {
            var s = NewGame(ChinaShop());
            s.Command("touch npc_china");
            End(s);
            Tap(s, "chinas0");
            Tap(s, "chinas3");   // during the first countdown: no more than one wrong
            // Nothing is decided after the first countdown. The second wrong pick ends the game
            // with 2 once its countdown has run, and the hero is released.
            s.Command("wait 2");
            Assert.Equal(0, Globals.game_chinaIdentify);
            Tap(s, "chinas0");
            s.Command("wait 2");
            Assert.Equal(2, Globals.game_chinaIdentify);
            Assert.False(Globals.noSave || Globals.freezeTheOne);
        }

        [Fact]
        public void AJigsawPieceDroppedAwayFromHomeFallsBack()
        {
            var s = NewGame(ChinaShop().Concat(new[] { "add game8_jarTableFailSafe failSafe localPosition=0.6,-1,3 size=1,1,1", "add Collider ground localPosition=0,-3,3 size=4,1,4" }).ToArray());
            // The flags are set as if the picking game were won and the news heard, so touching
            // the shop goes straight into the jigsaw.
            Globals.game_chinaIdentify = 1; Globals.game_chinaIdentifyDone = Globals.info_gaoservantKnowsChinaboss = Globals.info_gaoHireNews = true;
            s.Command("touch npc_china");
            End(s);
            s.Command("drag piece0 0.2,1.1,3");
            s.Command("wait 1");
            Transform piece = GameObject.Find("piece0").transform;
            // Dropped away from its home, the piece rests on the table: the table top at 0.5 plus
            // half of its 0.05 height. No piece is counted as locked.
            Assert.Equal(0.5f + 0.025f, piece.position.y, 3);
            Assert.Equal(0, Globals.game_chinaJigsawPieceLocked);
            s.Command("drag piece0 0.6,1.3,3");   // off the table: it falls into the fail-safe, which puts it back up
            float top = 0;
            // The highest point reached over 60 frames shows the fail-safe lifted the piece to
            // about 2.5, and it ends above -0.5.
            for (int i = 0; i < 60; i++) { s.Frames(1); top = System.Math.Max(top, piece.position.y); }
            Assert.Equal(2.5f, top, 1);
            Assert.True(piece.position.y > -0.5f);
            // Dragged onto the turn button, a piece is still let go (the button was not pressed).
            Rect turn = s.Gui.First(c => c.background == "turnCK").rect;
            // The invariant format keeps the coordinates parseable.
            s.Command(System.FormattableString.Invariant($"drag piece1 {turn.x + 1} {turn.center.y}"));
            // The piece is let go, so it is no longer kinematic, and the jar has not turned.
            Assert.False(GameObject.Find("piece1").GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(0, GameObject.Find("jar").transform.eulerAngles.y, 1);
        }

        // The ship hold: its floor, the four box kinds and the pepper (templates the level copies), the
        // level builder with its camera, and the ladder down and the door out.
        static readonly string[] shipHold = {
            "add Collider holdFloor localPosition=0,-0.5,10 size=20,1,20",
            "add boxMassControl+shipBox+Rigidbody box0 localPosition=0,0.5,0 size=1,1,1 active=0",
            "add boxMassControl+shipBox+Rigidbody box1 localPosition=0,0.5,0 size=1,1,1 active=0",
            "add boxMassControl+shipBox+Rigidbody box2 localPosition=0,0.5,0 size=1,1,1 active=0",
            "add boxMassControl+shipBox+Rigidbody box3 localPosition=0,0.5,0 size=1,1,1 active=0",
            "add tool_pepper+Light pepper localPosition=0,0.5,0 size=0.5,0.5,0.5 active=0",
            "add shipCam+Camera shipCam allBox=box0,box1,box2,box3 pepper=pepper anchor=0,0,5 boxSize=1,1 active=0",
            "add door_shipHouseFloor floorDoor localPosition=0,0,5 shipCam=shipCam shipInterior=interior shipGame1Objs=game1Objs",
            "add door_shipHouseOut outDoor localPosition=0,0,2 shipCam=shipCam" };
        /// <summary>
        /// Matches the exact name, so the level's copies, named with "(Clone)", are told apart from
        /// the inactive templates.
        /// </summary>
        static Vector3[] Placed(string name) { return Engine.Objects.Where(o => o.name == name).Select(o => o.transform.position).ToArray(); }

        [Fact]
        public void ThePepperIsReachedByPushingABoxAside()
        {
            var s = NewGame(shipHold);
            // These three flags are what let the hold be entered.
            Globals.game_avatar_lampON = Globals.info_dockPepper = Globals.info_meatNeedPepper = true;
            s.Command("goto floorDoor");
            End(s);
            // Entering puts the hero in region 1 and builds level 0, and the counter then reads 1.
            Assert.Equal(1, Globals.playerRegion);
            Assert.Equal(1, Globals.game_sokobanLevel);
            // level 0: boxes at cells 4,1 4,3 (kind 0) and 3,2 (kind 1), the pepper at 4,2; cell x,y is at 0+x, 5+y
            Assert.Equal(new[] { new Vector3(4, 0.5f, 6), new Vector3(4, 0.5f, 8) }, Placed("box0(Clone)"));
            Assert.Equal(new[] { new Vector3(3, 0.5f, 7) }, Placed("box1(Clone)"));
            Assert.Equal(new[] { new Vector3(4, 0.5f, 7) }, Placed("pepper(Clone)"));
            // right along the bottom row to x 3, then up column 3 into the box at 3,2
            foreach (string step in new[] { "tilt 1 0 1.8", "stick 0 0.1875 1", "tilt -1 0 1.8", "stick 0 0.1875 1.5" }) s.Command(step);
            // The kind-1 box has been pushed up from z 7 past 7.5, which clears the way to the
            // pepper.
            Assert.True(Placed("box1(Clone)")[0].z > 7.5f);
            s.Command("touch pepper(Clone)");
            End(s);
            Assert.True(Globals.tool_pepper);
            s.Command("goto outDoor");
            End(s);
            // Leaving returns the hero to region 0 and removes the level's copies. The pepper flag
            // is saved.
            Assert.Equal(0, Globals.playerRegion);
            Assert.Empty(Placed("box0(Clone)"));
            Assert.True(PlayerPrefsX.GetBool("tool_pepper"));
            NoErrors(s);
        }

        [Fact]
        public void TheHoldsLevelsTakeTurns()
        {
            var s = NewGame(shipHold);
            // GameObject.Find does not return inactive objects, so the engine's list is searched
            // instead.
            GameObject hold = Engine.Objects.First(o => o.name == "shipCam");
            Globals.playerRegion = 1;
            // Each activation builds the current level and advances the counter: from 0 it reads
            // 1, then 2, then wraps to 0, which makes three levels.
            foreach (int next in new[] { 1, 2, 0 })
            {
                hold.active = true;
                Assert.Equal(next, Globals.game_sokobanLevel);
                hold.active = false;
            }
        }

        // The ball game: the goal's trigger 9 to 10 units down the field, the ball that the game copies,
        // and the goal view (off until the servant starts the game).
        static string[] SoccerField(string rules = "")
        {
            // rules is appended to the goal's add line, so a test can shorten the time or lower
            // the number of goals needed.
            return new[] {
                "add Collider soccerDoor localPosition=0,1,14 size=4,3,1 isTrigger=1",
                "add soccerBall+Rigidbody ball localPosition=0,0.2,5 size=0.3,0.3,0.3 isTrigger=0 theDoor=soccerDoor myShadow=ballShadow active=0",
                "add soccerControl+Camera goal soccerBallPrefab=ball localPosition=0,2,3 active=0 " + rules,
                "add outer_gaoservant2 goal=goal" };
        }

        [Fact]
        public void TwentyGoalsInTwentySecondsWinTheBallGame()
        {
            var s = NewGame(SoccerField());
            // Event stage 2 is what lets the servant start the ball game.
            Globals.info_event011 = 2;
            s.Command("touch outer_gaoservant2");
            End(s);
            Assert.True(Globals.game_soccerOn && Globals.noSave);
            Assert.Equal("goal", Camera.main.name);
            Tap(s, "開始遊戲");
            // Each drag is a swipe up the screen from y 700 to 400, hard enough to reach the goal.
            for (int i = 0; i < 20; i++) s.Command("drag 512 700 512 400");
            s.Command("wait 3");
            // score is read from soccerControl itself, not from an instance.
            Assert.Equal(20, soccerControl.score);
            s.Command("wait 10");
            // Once the time has run out, 20 goals mark the game won (1).
            Assert.Equal(1, Globals.game_soccer);
            Tap(s, "挑 戰 成 功");
            Assert.False(Globals.game_soccerOn || Globals.noSave || Globals.freezeTheOne);
            s.Command("frames 2");
            // Two frames after leaving, no copied ball remains.
            Assert.DoesNotContain(Engine.Objects, o => o.name == "ball(Clone)");
            NoErrors(s);
        }

        [Fact]
        public void TooFewGoalsWhenTheTimeIsUpLoseTheBallGame()
        {
            var s = NewGame(SoccerField("maxTime=3 minScore=2"));
            Globals.info_event011 = 2;
            s.Command("touch outer_gaoservant2");
            End(s);
            Tap(s, "開始遊戲");
            s.Command("drag 512 700 512 400");
            s.Command("drag 512 700 512 600");   // too soft: it falls short
            s.Command("wait 4");
            // One goal is short of the two needed when the 3 seconds are up, so the game is marked
            // lost (2).
            Assert.Equal(1, soccerControl.score);
            Assert.True(Shows(s, "挑 戰 失 敗"));
            Assert.Equal(2, Globals.game_soccer);
        }

        // Opens the tool menu if shut, picks the tool and taps its use button.
        static void Use(Session s, int id)
        {
            // inToolmenu decides whether the menu must be opened first. The tool's icon may show
            // under either prefix, and whichever is shown gets tapped.
            if (!Globals.inToolmenu) Tap(s, "swToolOffBtn");
            Tap(s, Shows(s, "toolIcon2" + id) ? "toolIcon2" + id : "toolIcon1" + id);
            Tap(s, "useToolBtn0");
        }

        // How far the hero's detector turned in one frame: 1500 / (distance to the nearest gold) degrees a second.
        static float Spin(Session s)
        {
            Transform detector = GameObject.Find("myDetector").transform;
            float before = detector.localEulerAngles.z;
            s.Command("frames 1");
            // Mathf.Repeat keeps the change between 0 and 360 when the angle wraps. At 30 frames a
            // second, gold 2.5 away gives 1500/2.5=600 degrees a second, or 20 a frame.
            return Mathf.Repeat(detector.localEulerAngles.z - before, 360);
        }

        [Fact]
        public void TheDetectorSpinsNearGoldAndGoldPays()
        {
            // Touching the detector picks it up, so the hero owns it.
            var s = NewGame("add tool_detector", "touch tool_detector");
            End(s);
            Assert.True(Globals.tool_detector);
            s.Command("add tool_gold gold localPosition=0,0,2.5");
            s.Command("add tool_gold farGold localPosition=0,0,30");
            s.Command("touch gold");
            Assert.False(Shows(s, "ui_end"));   // not without the detector on
            // Using tool 1 switches the detector on.
            Use(s, 1);
            Tap(s, "closeBtn");
            Assert.True(Globals.detectorOn);
            Assert.Equal(1500 / 2.5f / 30, Spin(s), 2);
            s.Command("touch gold");
            End(s);
            Assert.Equal(Globals.initMoney + 1000, Globals.money);
            Assert.False(GameObject.Find("gold"));
            Assert.Equal(0, Spin(s));   // the nearest is now 30 away
            NoErrors(s);
        }

        [Fact]
        public void TheDetectorsDistanceIsTheNearestGoldsAndHeldWhileItIsOff()
        {
            var s = NewGame("add tool_gold near localPosition=0,0,2", "add tool_gold far localPosition=0,0,3");
            Globals.detectorOn = true;
            // A first frame starts the detector and finds the nearest gold, 2 away, which gives 25
            // degrees a frame.
            s.Command("frames 1");
            Assert.Equal(1500 / 2f / 30, Spin(s), 2);
            // With the near gold moved to 5, the other gold at 3 is nearest, giving 1500/3/30 ≈
            // 16.67 degrees a frame.
            GameObject.Find("near").transform.position = new Vector3(0, 0, 5);
            Assert.Equal(1500 / 3f / 30, Spin(s), 2);
            Globals.detectorOn = false;
            // Switched off, the detector object is removed, but minGoldDist keeps the last nearest
            // distance, 3.
            s.Command("frames 2");
            Assert.False(GameObject.Find("myDetector"));
            Assert.Equal(3, Globals.minGoldDist, 3);
        }

        [Fact]
        public void TheHerbBossTradesCinnamonForThePlateAndTheTailorMakesTheDetector()
        {
            var s = NewGame("add npc_herbBoss", "add npc_clothes tailor localPosition=2,0,0");
            Globals.tool_cinnamon = true;
            s.Command("touch npc_herbBoss");
            End(s);
            // The herb boss takes the cinnamon and gives the plate and 1500.
            Assert.True(Globals.tool_detectorPlate && !Globals.tool_cinnamon);
            Assert.Equal(Globals.initMoney + 1500, Globals.money);
            Globals.tool_luxClothes = true;
            Globals.dress = 2;
            // With the fine clothes and dress 2, the tailor's dialogue comes after an 11 second
            // wait, without a touch. It turns the plate into the detector and saves cloth_state as
            // 12.
            s.Command("wait 11");
            End(s);
            Assert.True(Globals.tool_detector && !Globals.tool_detectorPlate);
            Assert.Equal(12, PlayerPrefs.GetInt("cloth_state"));
        }
    }
}
