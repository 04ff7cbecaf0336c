/*
 * Drives the game through a text-command session to check its board puzzles: treasure matching,
 * the ship passphrase, the paper scraps, the map stones, the coral with gaochiu's quiz, and the
 * book room's doors. Each test starts from NewGame and builds its scene with "add" commands,
 * mostly through a setup helper. It then touches objects, taps controls by name and drags between
 * screen points. Finally it asserts on the shared Globals fields, the main camera and object
 * positions. Drags are given in GUI points: Seen projects a world point through a camera, and Drag
 * sends both ends as one command.
 */
using System.Globalization;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BoardGameTests : Play
    {
        // The GUI point (origin top left) where the main camera sees a world point.
        static Vector2 Seen(Vector3 world, Camera cam = null)
        {
            // Screen y counts up from the bottom, so it is flipped against Screen.height to get
            // GUI y; the depth WorldToScreenPoint returns in p.z is dropped.
            Vector3 p = (cam ?? Camera.main).WorldToScreenPoint(world);
            return new Vector2(p.x, Screen.height - p.y);
        }
        static void Drag(Session s, Vector2 a, Vector2 b)
        {
            // Invariant culture keeps the decimal point a dot, so under a culture that writes
            // commas one coordinate cannot turn into two words of the command.
            s.Command(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", a.x, a.y, b.x, b.y));
        }

        // Opens the tool menu if shut, picks the tool and taps its use button.
        static void Use(Session s, int id)
        {
            // The menu button is tapped only while Globals.inToolmenu is false, so calling Use
            // with the menu already open goes straight to picking the tool.
            if (!Globals.inToolmenu) s.Command("tap " + Control(s, "swToolOffBtn"));
            // A tool shows under one of two icon names, and the toolIcon2 name wins when it is
            // shown: id 25 tries toolIcon225 first, then toolIcon125.
            s.Command("tap " + (Shows(s, "toolIcon2" + id) ? Control(s, "toolIcon2" + id) : Control(s, "toolIcon1" + id)));
            s.Command("tap " + Control(s, "useToolBtn0"));
        }

        // The treasure dealer, the camera that looks at a treasure, the pearl, the bangle and the coral.
        static void Treasures(Session s)
        {
            s.Command("add npc_treasure");
            // The dealer is touched and its talk ended before any treasure is added.
            s.Command("touch npc_treasure");
            End(s);
            // treasureCam starts inactive, 6 up and turned 90 about x; in the stub's Euler this
            // turns forward (0,0,1) to (0,-1,0), so it looks straight down.
            s.Command("add Camera treasureCam active=0 localPosition=0,6,0 localRotation=90,0,0");
            s.Command("add game_treasure pearl id=1 fcam=treasureCam");
            s.Command("add game_treasure bangle id=2 fcam=treasureCam");
            // Only the coral is given a txtFile of its own.
            s.Command("add game_treasure coral id=3 fcam=treasureCam txtFile=game_treasure_coral");
        }

        [Fact]
        public void TreasureViewedMatchedFromTheToolMenuAndBought()
        {
            var s = NewGame();
            // The test starts holding tool_pearl1, which the purchase must swap for tool_pearl3.
            Globals.tool_pearl1 = true;
            Treasures(s);
            Assert.True(Globals.game_treasureOn);
            s.Command("touch pearl");
            End(s);
            Assert.Equal("treasureCam", Camera.main.name);
            Assert.True(Globals.stealth);
            // Tool id 25 is used on the pearl here; the success sound in the log is the sign of a
            // match.
            Use(s, 25);
            Assert.Contains(s.log, l => l == "[sound] succSnd");
            // Money is read after the match and before the buy, so the check below counts only the
            // 500 the purchase takes.
            int money = Globals.money;
            s.Command("tap " + Control(s, "買"));
            End(s);
            Assert.Equal(money - 500, Globals.money);
            Assert.True(Globals.tool_pearl3 && !Globals.tool_pearl1);
            Assert.False(Globals.stealth);
            Assert.NotEqual("treasureCam", Camera.main.name);
            NoErrors(s);
        }

        [Fact]
        public void TreasureWrongToolOrExitLeavesTheViewAndUndoesTheUnconfirmedMatch()
        {
            var s = NewGame();
            // The hero holds the bangle but views the pearl, so tool id 23, which the next test
            // uses on the bangle, is the wrong tool here.
            Globals.tool_bangle = true;
            Treasures(s);
            s.Command("touch pearl");
            End(s);
            Use(s, 23);
            Assert.True(Shows(s, "（狀態1，用的道具不對）離開察看。"));
            Assert.Contains(s.log, l => l == "[sound] failSnd");
            End(s);
            // The failed try leaves no bangle match recorded, and the view is left: stealth is off
            // and the main camera is no longer treasureCam.
            Assert.Equal(0, Globals.game_treasureMatchBangle);
            Assert.False(Globals.stealth);
            Assert.NotEqual("treasureCam", Camera.main.name);
            // The bangle is now viewed and left through exitBtn with no tool used.
            s.Command("touch bangle");
            End(s);
            s.Command("tap " + Control(s, "exitBtn"));
            // A Find that gives nothing counts as false, so this also requires that treasureCam
            // can no longer be found.
            Assert.False(Globals.stealth || GameObject.Find("treasureCam"));
        }

        [Fact]
        public void DeclinedTreasureCostsDoubleAndTooLittleMoneyBuysNothing()
        {
            var s = NewGame();
            Globals.tool_bangle = true;
            Treasures(s);
            s.Command("touch bangle");
            End(s);
            Use(s, 23);
            // Declining after a bangle match leaves game_treasureMatchBangle at 3, which the next
            // touch of the bangle turns into an offer at double price.
            s.Command("tap " + Control(s, "不買"));
            End(s);
            Assert.Equal(3, Globals.game_treasureMatchBangle);
            // 1999 is one below the 2000 the test pays later (money then ends at exactly 0), so
            // this buy must fail and leave the money untouched.
            Globals.money = 1999;
            s.Command("touch bangle");
            Assert.True(Shows(s, "（狀態6，之前沒買）要以兩倍價錢買嗎？帝王珠1000文，神廟圖2000文。"));
            s.Command("tap " + Control(s, "買"));
            Assert.True(Shows(s, "（狀態8，錢不夠）買不起。"));
            End(s);
            Assert.Equal(1999, Globals.money);
            Globals.money = 2000;
            s.Command("touch bangle");
            s.Command("tap " + Control(s, "買"));
            End(s);
            // 2000 - 2000 = 0: the whole sum goes on the doubled purchase, which swaps tool_bangle
            // for tool_bangleComplete.
            Assert.Equal(0, Globals.money);
            Assert.True(Globals.tool_bangleComplete && !Globals.tool_bangle);
        }

        [Fact]
        public void CoralMatchIsCleanedUpForNothingAndTheTreasureDoorEndsTheGame()
        {
            var s = NewGame();
            Globals.tool_coral1 = true;
            Treasures(s);
            int money = Globals.money;
            s.Command("touch coral");
            End(s);
            // Tool id 15 on the coral shows no 買 button, so this match asks for no money; the
            // check below finds the money unchanged.
            Use(s, 15);
            Assert.False(Shows(s, "買"));
            End(s);
            Assert.True(Globals.tool_coral4 && !Globals.tool_coral1);
            Assert.Equal(money, Globals.money);
            // The coral object itself can no longer be found once the match is done.
            Assert.False(GameObject.Find("coral"));
            s.Command("add door_treasure localPosition=0,0,0");
            // Passing through door_treasure turns game_treasureOn off; after that, touching a
            // treasure gives the line checked below instead of the view.
            s.Command("goto door_treasure");
            Assert.False(Globals.game_treasureOn);
            s.Command("touch pearl");
            Assert.True(Shows(s, "（狀態2，現在不能配對）一件寶物。"));
        }

        // The captain (the letter in hand, the pepper on the dock) and the passphrase board of 12 words.
        static void Ship(Session s)
        {
            // Sets the letter and dock pepper flags directly, before the captain is touched.
            Globals.tool_letter = true; Globals.info_dockPepper = true;
            s.Command("add npc_ship");
            // The board gets 12 word buttons; every answer in these tests places 10 of them.
            s.Command("add game_shipPass words=12");
            s.Command("touch npc_ship");
            End(s);
        }
        /// <summary>
        /// Taps each given word button in order and then the answer button; answerBtn is hidden on
        /// an empty board, as the first ship test checks.
        /// </summary>
        static void Place(Session s, params int[] words)
        {
            foreach (int w in words) s.Command("tap " + Control(s, "words" + w));
            s.Command("tap " + Control(s, "answerBtn"));
        }

        [Fact]
        public void ShipPassphraseInAnAcceptedOrderLetsTheHeroOnBoard()
        {
            var s = NewGame();
            Ship(s);
            // game_poemFill is 0 while the board is open, 1 after a right answer, 2 after a wrong
            // answer or an exit, and -1 once the scene is left; the ship tests check each value.
            Assert.Equal(0, Globals.game_poemFill);
            Assert.True(Shows(s, "words0") && !Shows(s, "answerBtn"));
            Place(s, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Assert.Equal(1, Globals.game_poemFill);
            Assert.True(Shows(s, "（狀態2，暗語答對）准許上船。"));
            End(s);
            Assert.False(Shows(s, "words0"));
            // Leaving by door_dockLawn after the right answer resets game_poemFill to -1.
            s.Command("add door_dockLawn");
            s.Command("goto door_dockLawn");
            Assert.Equal(-1, Globals.game_poemFill);
            NoErrors(s);
        }

        [Fact]
        public void ShipWrongOrderOrExitFailsAndTheCaptainSendsTheHeroBack()
        {
            var s = NewGame();
            Ship(s);
            // Only the first two words are swapped (1 before 0), which is enough to make the
            // answer wrong.
            Place(s, 1, 0, 2, 3, 4, 5, 6, 7, 8, 9);
            Assert.Equal(2, Globals.game_poemFill);
            Assert.True(Shows(s, "（狀態3，暗語答錯）請回，重新來過。"));
            End(s);
            Assert.Equal(-1, Globals.game_poemFill);
            // Assert.Equal uses the struct's Equals, which the stub Vector3 does not override, so
            // these floats must match the set-back point exactly, not just within the tolerance of
            // ==.
            Assert.Equal(new Vector3(-80.9f, 1.239257f, 19.5f), GameObject.Find("theOne").transform.position);
            // Walking back to the captain reopens the board at 0; leaving it with exitBtn then
            // counts as a fail and sets 2.
            s.Command("goto npc_ship");
            End(s);
            Assert.Equal(0, Globals.game_poemFill);
            s.Command("tap " + Control(s, "exitBtn"));
            Assert.Equal(2, Globals.game_poemFill);
        }

        [Fact]
        public void ShipWordsComeBackLastFirstAndTheSwappedOrderIsAccepted()
        {
            var s = NewGame();
            Ship(s);
            // Taps 0, 1, 2 and 3, then 1 a second time; words3 must show afterwards, so that extra
            // tap has brought word 3 back.
            foreach (int w in new[] { 0, 1, 2, 3, 1 }) s.Command("tap " + Control(s, "words" + w));
            Assert.True(Shows(s, "words3"));
            s.Command("tap " + Control(s, "words3"));
            // The answer then continues with 8, 4, 5, 6, 7, 3, 9; this differs from 0 to 9 in
            // order and is still accepted (game_poemFill 1).
            Place(s, 8, 4, 5, 6, 7, 3, 9);
            Assert.Equal(1, Globals.game_poemFill);
        }

        // The hotel (region 2), the puzzle camera looking down on its board of 13 scraps, the torn bill.
        static readonly Vector3[] homes = Enumerable.Range(0, 13).Select(i => new Vector3(-1.5f + i % 4, -1.2f + i / 4 * 0.8f, 0.2f)).ToArray();
        static void PaperScraps(Session s)
        {
            s.Command("add door_hotel");
            // The hotel is entered through its door, after which the first scrap test expects
            // playerRegion 2.
            s.Command("goto door_hotel");
            End(s);
            // puzzleCam starts inactive, 5 up and looking straight down.
            s.Command("add tool_nop+Camera puzzleCam active=0 localPosition=0,5,0 localRotation=90,0,0");
            // board hangs 0.21 ahead of puzzleCam at scale 0.05, so homes 1 unit apart on the
            // board are 0.05 apart in the world.
            s.Command("add Transform board parent=puzzleCam localPosition=0,0,0.21 localScale=0.05,0.05,0.05");
            for (int i = 0; i < homes.Length; i++)
                s.Command(string.Format(CultureInfo.InvariantCulture, "add myDragables piece{0} parent=board localPosition={1},{2},{3} myID={0} size=0.03,0.03,0.03", i, homes[i].x, homes[i].y, homes[i].z));
            s.Command("add tool_bill1 bill oneCam=puzzleCam");
        }

        [Fact]
        public void PaperScrapsDraggedHomeGiveTheBelt()
        {
            var s = NewGame();
            PaperScraps(s);
            Assert.Equal(2, Globals.playerRegion);
            Globals.bill1 = true;
            s.Command("touch bill");
            End(s);
            Assert.True(Globals.game_puzzle_show);
            Assert.Equal("puzzleCam", Camera.main.name);
            Transform board = GameObject.Find("board").transform;
            // Each scrap is dragged from where the main camera sees it to the screen point of its
            // home; TransformPoint takes the home from board space to world space, and all 13
            // drops must lock.
            for (int i = 0; i < homes.Length; i++)
                Drag(s, Seen(GameObject.Find("piece" + i).transform.position), Seen(board.TransformPoint(homes[i])));
            Assert.Equal(13, Globals.game_puzzle_pieceLocked);
            Assert.True(Globals.game_puzzle);
            // The wait gives the finished puzzle time to hand out tool_clay.
            s.Command("wait 2");
            End(s);
            Assert.True(Globals.tool_clay);
            NoErrors(s);
        }

        [Fact]
        public void ScrapDroppedAwayFromHomeStaysLooseAndAHomeScrapStaysPut()
        {
            var s = NewGame();
            PaperScraps(s);
            Globals.bill1 = true;
            s.Command("touch bill");
            End(s);
            Transform board = GameObject.Find("board").transform, piece = GameObject.Find("piece0").transform;
            // A drop on another scrap's home (homes[5]) locks nothing.
            Drag(s, Seen(piece.position), Seen(board.TransformPoint(homes[5])));
            Assert.Equal(0, Globals.game_puzzle_pieceLocked);
            // The same scrap dropped on its own home locks, bringing the count to 1.
            Drag(s, Seen(piece.position), Seen(board.TransformPoint(homes[0])));
            Assert.Equal(1, Globals.game_puzzle_pieceLocked);
            // Once locked, a scrap ignores a further drag and stays within 1e-4 of homes[0] in
            // board space.
            Drag(s, Seen(piece.position), Seen(board.TransformPoint(homes[5])));
            Assert.True(Vector3.Distance(homes[0], piece.localPosition) < 1e-4f);
            s.Command("wait 2");
            // One lock of 13 is not enough: even after the wait, neither game_puzzle nor tool_clay
            // is set.
            Assert.False(Globals.game_puzzle || Globals.tool_clay);
        }

        // The book room's map, the camera that looks down on it from 1.2 and two stones on it.
        static void MapStones(Session s)
        {
            s.Command("add bookRoom_map map");
            // mapCam sits 1.2 above the stones, which lie at y 0 and z 2, and looks straight down
            // as Euler(90,0,0) turns forward to down.
            s.Command("add Camera mapCam active=0 localPosition=0,1.2,2 localRotation=90,0,0");
            // The two stones sit 0.3 either side of x 0, each given mapCam as its camera.
            s.Command("add myMagicStone stone0 mainCamera=mapCam localPosition=-0.3,0,2 size=0.1,0.1,0.1");
            s.Command("add myMagicStone stone1 mainCamera=mapCam localPosition=0.3,0,2 size=0.1,0.1,0.1");
        }

        [Fact]
        public void MapStoneDraggedHomeLocksAndEndsThePuzzle()
        {
            var s = NewGame();
            Globals.tool_mapStone = true;
            MapStones(s);
            s.Command("touch map");
            End(s);
            // With tool_mapStone held, touching the map puts game_magic_stone at 2.
            Assert.Equal(2, Globals.game_magic_stone);
            Camera cam = GameObject.Find("mapCam").GetComponent<Camera>();
            Transform stone = GameObject.Find("stone1").transform;
            // Both ends of this drag are stone1's own spot (0.3, 0, 2), so it is a drop in place,
            // and the stone must end exactly there.
            Drag(s, Seen(stone.position, cam), Seen(new Vector3(0.3f, 0, 2), cam));
            Assert.Equal(new Vector3(0.3f, 0, 2), stone.position);
            s.Command("wait 2");
            // Two seconds after the lock, game_magic_stone has gone from 2 to 1.
            Assert.Equal(1, Globals.game_magic_stone);
            End(s);
            Assert.False(Globals.tool_mapStone);
            Assert.False(cam.enabled);
            NoErrors(s);
        }

        [Fact]
        public void MapStoneDroppedAwayStaysLooseAndTheFirstLockEndsThePuzzle()
        {
            var s = NewGame();
            // This time the map stone is not held and info_gaoMapPiece is set; before the map is
            // touched, game_magic_stone is still 0.
            Globals.info_gaoMapPiece = true;
            MapStones(s);
            Assert.Equal(0, Globals.game_magic_stone);
            // The camera is read back from the stone's own mainCamera field, which the add command
            // set to mapCam.
            Camera cam = GameObject.Find("stone0").GetComponent<myMagicStone>().mainCamera;
            Transform stone = GameObject.Find("stone0").transform;
            // Before the map is touched, a drag must not leave the stone exactly on its spot.
            Drag(s, Seen(stone.position, cam), Seen(new Vector3(-0.3f, 0, 2), cam));
            Assert.NotEqual(new Vector3(-0.3f, 0, 2), stone.position);
            s.Command("touch map");
            End(s);
            // A drop 0.1 off in both x and z, near the spot but not on it, leaves the puzzle at 2.
            Drag(s, Seen(stone.position, cam), Seen(new Vector3(-0.2f, 0, 2.1f), cam));
            s.Command("wait 2");
            Assert.Equal(2, Globals.game_magic_stone);
            // The drop on (-0.3, 0, 2) ends the puzzle with the line checked below.
            Drag(s, Seen(stone.position, cam), Seen(new Vector3(-0.3f, 0, 2), cam));
            s.Command("wait 2");
            Assert.True(Shows(s, "（狀態1，謎題完成，已聽說高府地圖碎片）地圖石用掉了，地圖有了結果。"));
            // stone1 is then found at (0.05, 0, 2), 0.25 left of where it was added, although only
            // stone0 was dragged.
            Assert.True(Vector3.Distance(new Vector3(0.05f, 0, 2), GameObject.Find("stone1").transform.position) < 1e-4f);
        }

        [Fact]
        public void CoralDraggedHomeThenGaoChiusQuizAnsweredRight()
        {
            var s = NewGame();
            Globals.tool_clay = true;
            s.Command("add obj_coral");
            // The coral piece carries a Light as well as its script and starts at (-4.4, 1.15, 2).
            s.Command("add myCoralPiece+Light coral0 localPosition=-4.4,1.15,2 size=0.2,0.2,0.2");
            s.Command("add Transform maze localPosition=0,0,-30");
            // gaochiu's mazePos is the maze transform, 30 back along z.
            s.Command("add npc_dungeon_gaochiu gaochiu mazePos=maze");
            s.Command("touch obj_coral");
            End(s);
            // Touching obj_coral while tool_clay is held puts game_coral at 3.
            Assert.Equal(3, Globals.game_coral);
            Vector2 at = Seen(GameObject.Find("coral0").transform.position);
            // The piece is dragged 900 points right and 250 down on screen from where it is seen,
            // after which game_coral must be 1.
            Drag(s, at, at + new Vector2(900, 250));
            Assert.Equal(1, Globals.game_coral);
            Assert.Equal(1, PlayerPrefs.GetInt("game_coral"));   // saved at once
            s.Command("touch gaochiu");
            s.Command("tap " + Control(s, "對"));
            Globals.SaveGame();
            Assert.Equal(1, PlayerPrefs.GetInt("info_gaochiuAnswer"));   // the answer is kept in a save
            // Each further touch of gaochiu must give states 3, 5 and 6 in turn, with each talk
            // ended before the next.
            foreach (int state in new[] { 3, 5, 6 })
            {
                s.Command("touch gaochiu");
                Assert.Equal(state, GameObject.Find("gaochiu").GetComponent<npc_dungeon_gaochiu>().state);
                End(s);
            }
            Assert.True(Globals.info_event003);
            Assert.False(Globals.tool_clay);
            NoErrors(s);
        }

        [Fact]
        public void GaoChiuShowsOnlyAfterTheCoralAndAWrongAnswerSendsTheHeroToTheMazeToTryAgain()
        {
            var s = NewGame();
            s.Command("add Transform maze localPosition=0,0,-30");
            s.Command("add npc_dungeon_gaochiu gaochiu mazePos=maze");
            npc_dungeon_gaochiu gaochiu = GameObject.Find("gaochiu").GetComponent<npc_dungeon_gaochiu>();
            // With game_coral at 1 but tool_clay not held, the touch leaves gaochiu hidden and
            // opens no dialog.
            Globals.game_coral = 1;
            s.Command("touch gaochiu");
            Assert.False(gaochiu.isVisible || Globals.onDialog);
            Globals.tool_clay = true;
            s.Command("touch gaochiu");
            // This 錯 tap is the wrong answer of the test's name; the next touch finds gaochiu in
            // state 2.
            s.Command("tap " + Control(s, "錯"));
            s.Command("touch gaochiu");
            Assert.Equal(2, gaochiu.state);
            End(s);
            // After the wait, the failure is recorded and theOne stands on the maze point (0, 0,
            // -30).
            s.Command("wait 2");
            Assert.True(Globals.info_gaoPassFailed);
            Assert.Equal(new Vector3(0, 0, -30), GameObject.Find("theOne").transform.position);
            // Back at gaochiu, the state is 8; the 對 answer then gives state 3, as a first right
            // answer does.
            s.Command("goto gaochiu");
            s.Command("touch gaochiu");
            Assert.Equal(8, gaochiu.state);
            s.Command("tap " + Control(s, "對"));
            s.Command("touch gaochiu");
            Assert.Equal(3, gaochiu.state);
        }

        // The word door and four switches (within reach), the wall, the book door with its eight books (tagged for its ray) and the wall door.
        static void BookRoom(Session s)
        {
            s.Command("add door_word wordDoor");
            for (int i = 0; i < 4; i++) s.Command("add obj_switch switch" + i);
            s.Command("add wall_block");
            s.Command("add door_book bookDoor");
            // Books get book_id 0 to 7 in the order they are added.
            for (int i = 0; i < 8; i++) s.Command("add obj_book book" + i + " book_id=" + i + " tag=book");
            s.Command("add door_wall wallDoor");
        }

        [Fact]
        public void RightBooksSwitchesAndWordOpenTheDoorsAndReenteringShutsThem()
        {
            var s = NewGame();
            Globals.info_isAllowOpen = true;
            BookRoom(s);
            Transform bookDoor = GameObject.Find("bookDoor").transform, wallDoor = GameObject.Find("wallDoor").transform;
            Vector3 bookShut = bookDoor.position, wallShut = wallDoor.position;
            // out_house sits 10 back and in_house 10 ahead; going out and then in is the reentry
            // that must shut every door.
            s.Command("add out_house localPosition=0,0,-10");
            s.Command("add in_house localPosition=0,0,10");
            // Touching books 0, 1, 4 and 5 opens the book door.
            foreach (int i in new[] { 0, 1, 4, 5 }) s.Command("touch book" + i);
            Assert.True(Globals.info_bookDoorOpen);
            s.Command("touch wordDoor");
            Assert.True(Globals.info_wordDoorOpen);
            // Touching switches 0, 1 and 2 opens the wall door.
            for (int i = 0; i < 3; i++) s.Command("touch switch" + i);
            Assert.True(Globals.info_wallDoorOpen);
            // After 3 seconds, the book door has moved more than 1 along x and the wall door more
            // than 0.5 back along z.
            s.Command("wait 3");
            Assert.True(bookDoor.position.x > bookShut.x + 1 && wallDoor.position.z < wallShut.z - 0.5f);
            s.Command("goto out_house");
            s.Command("goto in_house");
            Assert.False(Globals.info_bookDoorOpen || Globals.info_wordDoorOpen || Globals.info_wallDoorOpen);
            // Reentry returns both doors exactly to their shut positions, since Assert.Equal
            // compares the floats exactly.
            Assert.Equal(bookShut, bookDoor.position);
            Assert.Equal(wallShut, wallDoor.position);
            // switchCount is a static, so it is shared by every test in the process; reentry must
            // bring it back to 0.
            Assert.Equal(0, obj_switch.switchCount);
            Assert.DoesNotContain(true, Globals.info_openBooks);
            NoErrors(s);
        }

        [Fact]
        public void BookRoomDoorsStayShutOnWrongBooksOrSwitchCountsAndBeforeEntryIsAllowed()
        {
            var s = NewGame();
            BookRoom(s);
            s.Command("add in_house localPosition=0,0,10");
            // Before info_isAllowOpen is set, touching a book, the word door or a switch changes
            // nothing, and the wall_block collider stays on.
            foreach (string o in new[] { "book0", "wordDoor", "switch0" }) s.Command("touch " + o);
            Assert.False(Globals.info_openBooks[0] || Globals.info_wordDoorOpen || obj_switch.switchCount > 0);
            Assert.True(GameObject.Find("wall_block").GetComponent<Collider>().enabled);
            Globals.info_isAllowOpen = true;
            // One frame after entry is allowed, the wall_block collider is switched off.
            s.Command("frames 1");
            Assert.False(GameObject.Find("wall_block").GetComponent<Collider>().enabled);
            // With book 6 touched along with 0, 1, 4 and 5, the door stays shut; a second touch of
            // book 6 opens it.
            foreach (int i in new[] { 6, 0, 1, 4, 5 }) s.Command("touch book" + i);
            Assert.False(Globals.info_bookDoorOpen);
            s.Command("touch book6");
            Assert.True(Globals.info_bookDoorOpen);
            // Two switches are too few; a third, switch3 rather than switch2, opens the wall door.
            for (int i = 0; i < 2; i++) s.Command("touch switch" + i);
            Assert.False(Globals.info_wallDoorOpen);
            s.Command("touch switch3");
            Assert.True(Globals.info_wallDoorOpen);
            // Going to in_house without first going out leaves the open doors open.
            s.Command("goto in_house");
            Assert.True(Globals.info_bookDoorOpen && Globals.info_wallDoorOpen);
        }
    }
}
