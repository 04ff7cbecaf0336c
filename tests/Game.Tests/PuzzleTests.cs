/*
 * Plays the game's GUI puzzles end to end through a scripted Session. Each test builds a fresh
 * game with NewGame and adds objects by text commands. It opens a puzzle by touching or tapping,
 * then plays it with drag and tap commands at screen points computed from that board's cell grid.
 * Small helpers read the puzzle back from s.Gui (labels, and pictures by background name), so
 * solutions are worked out at run time: a brute-forced flower layout, a breadth-first car
 * solution, and the poem answer from the set's match ID. Results are checked through Globals,
 * PlayerPrefs and scene objects, and dialogs are closed with End and runs finished with NoErrors,
 * both inherited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The GUI puzzles: flowers, pegs, sliding cars, poem titles, hidden men.
    public class PuzzleTests : Play
    {
        /// <summary>
        /// A drag whose two points are equal acts as a tap, which is how Flower and several peg
        /// moves use it.
        /// </summary>
        static void Drag(Session s, int x1, int y1, int x2, int y2) { s.Command("drag " + x1 + " " + y1 + " " + x2 + " " + y2); }
        /// <summary>
        /// Counting pictures by background name is how the tests count placed flowers, pegs, open
        /// boards and error views.
        /// </summary>
        static int Count(Session s, string picture) { return s.Gui.Count(c => c.background == picture); }
        /// <summary>
        /// Joining every label with "|" lets a test look for a phrase anywhere on screen with
        /// Contains.
        /// </summary>
        static string Said(Session s) { return string.Join("|", s.Gui.Where(c => c.kind == "label").Select(c => c.text)); }

        // ---- flowers: a 600x480 board, 4x5 cells of 114x113 inside its 14 px border ----------------

        static void Flower(Session s, int cell)
        {
            // Cells run row-major over 5 columns and the point is the cell centre: cell 7 (row 1,
            // column 2) gives x = 226 + 228 + 57 = 511 and y = 158 + 113 + 56 = 327.
            int x = 226 + 114 * (cell % 5) + 57, y = 158 + 113 * (cell / 5) + 56;
            Drag(s, x, y, x, y);
        }

        // A layout whose 2x2 counts give the twelve numbers shown at the inner corners.
        static int[] Layout(Session s)
        {
            // Every single-digit label is read as a corner number in s.Gui order, so corner k is
            // matched with the k-th such label in row-major order.
            int[] shown = s.Gui.Where(c => c.kind == "label" && c.text?.Length == 1 && char.IsDigit(c.text[0])).Select(c => c.text[0] - '0').ToArray();
            // A 4x5 grid has 3 rows by 4 columns of inner corners, hence twelve.
            Assert.Equal(12, shown.Length);
            // Bit i of m means a flower in cell i; all 2^20 masks are tried and the first that
            // fits is used, so the lowest such mask wins when several fit.
            for (int m = 0; m < 1 << 20; m++)
            {
                bool fits = true;
                for (int k = 0; k < 12 && fits; k++)
                {
                    // Maps corner k to the top-left cell of its 2x2 block: k = 5 (row 1, column 1)
                    // gives at = 5 + 1 = 6, so cells 6, 7, 11 and 12 are summed.
                    int at = k / 4 * 5 + k % 4;
                    // + binds tighter than >>, and >> tighter than &, so each term is the single
                    // bit at that offset; at is at most 13, so at + 6 stays within cell 19.
                    fits = (m >> at & 1) + (m >> at + 1 & 1) + (m >> at + 5 & 1) + (m >> at + 6 & 1) == shown[k];
                }
                // The set cells come out in ascending order, the order the test then taps them.
                if (fits) return Enumerable.Range(0, 20).Where(i => (m >> i & 1) == 1).ToArray();
            }
            // Null only when no mask matches the twelve numbers.
            return null;
        }

        // The maid asks for red flowers, five are picked up (each where the one before was, within reach),
        // she sends the hero on, and the garden's puzzle is opened by talking to it.
        Session Garden()
        {
            var s = NewGame();
            // The maid must ask first; FlowersCountOnlyOnceTheMaidAsks shows a flower touched
            // earlier is not counted.
            s.Command("add garden_maid maid");
            s.Command("touch maid"); End(s);
            // Each flower gets its own name because touching the same flower again does not raise
            // count_flower.
            for (int i = 0; i < 5; i++) { s.Command("add obj_flower f" + i + " localPosition=-2.9,0,0"); s.Command("touch f" + i); End(s); }
            // Speaking to her with five flowers sets game_flower to 1 and game_garden to 3.
            s.Command("touch maid"); End(s);
            s.Command("stick 0 1 1");
            // gardenFlowers is the object the board hides while it is open and shows again once
            // solved.
            s.Command("add gardenFlower gardenFlowers");
            // The 600x480 play view is the board size that Flower's coordinates assume.
            s.Command("add flowerGarden+FlowerMain garden flower=gardenFlowers playView=600x480");
            s.Command("touch garden"); End(s);
            return s;
        }

        [Fact]
        public void FlowerPuzzle_SolvedLayoutOpensTheGarden()
        {
            var s = Garden();
            // game_garden stays at 3 while the board is open or left unsolved; only a solved
            // layout sets it to 1.
            Assert.Equal(3, Globals.game_garden);
            Assert.True(Globals.noSave);
            // GameObject.Find returns only active objects and a null GameObject converts to false,
            // so the flowers must be absent while the board is open.
            Assert.False(GameObject.Find("gardenFlowers"));
            foreach (int cell in Layout(s)) Flower(s, cell);
            Assert.Equal(0, Count(s, "errorView"));
            // The result is applied only after a delay, so the flags are read after the 2.5 wait.
            s.Command("wait 2.5");
            Assert.Equal(1, Globals.game_garden);
            Assert.False(Globals.noSave);
            Assert.True(GameObject.Find("gardenFlowers"));
            Assert.Contains("花園整理好了", Said(s));
            End(s);
            Assert.False(GameObject.Find("garden"));
            // The solved state is also written to PlayerPrefs, not only to Globals.
            Assert.Equal(1, PlayerPrefs.GetInt("game_garden"));
            s.Command("goto maid"); s.Command("touch maid"); End(s);         // she leads the hero to the east room
            s.Command("wait 2");
            // Two seconds after she leads him, the hero must stand exactly at the east-room spot.
            Assert.Equal(new Vector3(-26, 0.7f, -1.8f), GameObject.Find("theOne").transform.position);
            NoErrors(s);
        }

        [Fact]
        public void FlowerTapsToggleAndTheExitReportsTwo()
        {
            var s = Garden();
            // A second tap on the same cell removes the flower the first one placed.
            Flower(s, 0);
            Assert.Equal(1, Count(s, "flowerView"));
            Flower(s, 0);
            Assert.Equal(0, Count(s, "flowerView"));
            // This point is the board's exit; leaving unsolved closes the play view and reports
            // state 2.
            s.Command("tap 992 736");
            Assert.Equal(0, Count(s, "playView"));
            Assert.Contains("狀態2", Said(s));
            // Leaving keeps game_garden at 3 but clears noSave, and touching the garden again
            // reopens the board.
            Assert.Equal(3, Globals.game_garden);
            Assert.False(Globals.noSave);
            End(s);
            s.Command("touch garden"); End(s);
            Assert.Equal(1, Count(s, "playView"));
        }

        [Fact]
        public void FlowersCountOnlyOnceTheMaidAsks()
        {
            var s = NewGame();
            s.Command("add obj_flower early");
            s.Command("touch early");
            Assert.Equal(0, Globals.count_flower);
            s.Command("add garden_maid maid");
            s.Command("touch maid"); End(s);
            for (int i = 0; i < 4; i++) { s.Command("add obj_flower f" + i + " localPosition=-2.9,0,0"); s.Command("touch f" + i); End(s); }
            // A second touch of f0 leaves the count at four.
            s.Command("touch f0");
            Assert.Equal(4, Globals.count_flower);
            // With four flowers she refuses; the early flower, touched after she asked, is the
            // fifth, and then she accepts.
            s.Command("touch maid");
            Assert.Contains("還不夠", Said(s));
            End(s);
            s.Command("touch early"); End(s);
            s.Command("touch maid"); End(s);
            Assert.Equal(1, Globals.game_flower);
            Assert.Equal(3, Globals.game_garden);
        }

        // ---- pegs: a 560x480 board, 7x7 cells of 60x54 from (294,198) ------------------------------

        static int Pegs(Session s) { return Count(s, "chessView") + Count(s, "chessSelectView"); }
        /// <summary>
        /// x = 294 + 30 + 60c and y = 198 + 27 + 54r hit cell centres: row 2, column 5 is (624,
        /// 333).
        /// </summary>
        static void Jump(Session s, int r, int c, int r2, int c2) { Drag(s, 324 + 60 * c, 225 + 54 * r, 324 + 60 * c2, 225 + 54 * r2); }

        /// <summary>
        /// This overload takes no Session and opens a new board by choosing to play with the
        /// soldier.
        /// </summary>
        Session Pegs()
        {
            var s = NewGame();
            // The 560x480 play view matches the grid Jump assumes.
            s.Command("add npc_sodier8+PegMain sodier8 playView=560x480");
            s.Command("touch sodier8");
            s.Command("tap " + Control(s, "下棋"));
            return s;
        }

        [Fact]
        public void PegSolitaire_OnePegLeftWinsThePassage()
        {
            var s = Pegs();
            // Pegs counts selected pegs as well as plain ones; the first board starts with six.
            Assert.Equal(6, Pegs(s));
            // Each legal jump removes the peg jumped over, so five jumps from six leave one.
            Jump(s, 2, 3, 2, 5); Jump(s, 4, 3, 2, 3); Jump(s, 2, 2, 2, 4); Jump(s, 2, 5, 2, 3); Jump(s, 1, 3, 3, 3);
            Assert.Equal(1, Pegs(s));
            s.Command("wait 2.5");
            Assert.Contains("棋局贏了", Said(s));
            End(s);
            // A win leaves money at 10000, while a loss or the toll leaves 9000.
            Assert.Equal(10000, Globals.money);
            Assert.Contains("[anim] soldier8_walk", s.log);
            Assert.False(Globals.noSave);
            // Winning moves PegIndex on to the next board.
            Assert.Equal(1, PlayerPrefs.GetInt("PegIndex"));
            NoErrors(s);
        }

        [Fact]
        public void PegJumpsTakeTheJumpedPegAndNoJumpLeftLoses()
        {
            var s = Pegs();
            Jump(s, 1, 3, 2, 3);                        // not a jump: nothing moves
            Assert.Equal(6, Pegs(s));
            Jump(s, 2, 3, 2, 5);
            // Jumping from (2,3) to (2,5) takes the peg at (2,4).
            Assert.Equal(5, Pegs(s));
            // That peg was drawn at x = 294 + 240 = 534 and y = 198 + 108 = 306, inside this
            // window, so no chessView there means it is gone.
            Assert.DoesNotContain(s.Gui, c => c.background == "chessView" && c.rect.x > 500 && c.rect.x < 570 && c.rect.y < 330 && c.rect.y > 300);
            // After this jump no jump is left, so the board is lost.
            Jump(s, 3, 3, 5, 3);
            Jump(s, 2, 2, 2, 2);                        // a peg picked as the lost board closes
            s.Command("wait 2.5");
            Assert.Contains("棋局輸了", Said(s));
            End(s);
            Assert.Equal(9000, Globals.money);
            s.Command("touch sodier8");
            s.Command("tap " + Control(s, "下棋"));
            Jump(s, 0, 2, 0, 2);                        // the next board's first tap, on a hole
            // The board offered after this loss starts with nine pegs, and tapping a hole changes
            // nothing.
            Assert.Equal(9, Pegs(s));
        }

        [Fact]
        public void PegTollPaidWithoutPlayingAndOnlyWithMoreThanAThousand()
        {
            var s = NewGame();
            s.Command("add npc_sodier8+PegMain sodier8 playView=560x480");
            s.Command("touch sodier8");
            // Paying skips the board: money drops by 1000 and no play view opens.
            s.Command("tap " + Control(s, "付一千文"));
            Assert.Contains("收一千文", Said(s));
            End(s);
            Assert.Equal(9000, Globals.money);
            Assert.Equal(0, Count(s, "playView"));
            // With exactly 1000 the soldier offers nothing, so the toll needs more than a
            // thousand.
            Globals.money = 1000;
            s.Command("touch sodier8");
            Assert.DoesNotContain("士兵", Said(s));
            Globals.money = 5000;
            // PegIndex selects the board; index 2 starts with sixteen pegs.
            PlayerPrefs.SetInt("PegIndex", 2);
            s.Command("touch sodier8");
            s.Command("tap " + Control(s, "下棋"));
            Assert.Equal(16, Pegs(s));
        }

        // ---- cars: a 600x600 board at (212,84), cells of 100; pictures drawn 20 px in ---------------

        static int[][] Cars(Session s)
        {
            // Each car is {id, x, y}: the fifth character of its picture name is the id digit, and
            // removing the board corner plus the 20 px inset gives the cell, so a picture at (432,
            // 304) is cell (2, 2).
            return s.Gui.Where(c => c.kind == "texture" && c.background?.StartsWith("cars") == true)
                .Select(c => new[] { c.background[4] - '0', ((int)c.rect.x - 232) / 100, ((int)c.rect.y - 104) / 100 }).ToArray();
        }
        /// <summary>
        /// Ids 0 to 2 lie across and move along their row; the others stand upright and move along
        /// their column.
        /// </summary>
        static bool Across(int id) { return id < 3; }
        /// <summary>
        /// Ids 2 and 4 cover three cells, the rest two; cells are numbered x + 6y, so an across car
        /// of id 1 at (3, 2) covers 15 and 16.
        /// </summary>
        static IEnumerable<int> Cells(int[] car) { return Enumerable.Range(0, car[0] == 2 || car[0] == 4 ? 3 : 2).Select(j => Across(car[0]) ? (car[1] + j) + car[2] * 6 : car[1] + (car[2] + j) * 6); }
        // Held near the lower right corner of the cell's picture.
        static void Slide(Session s, int x, int y, int dx, int dy) { Drag(s, 322 + 100 * x, 194 + 100 * y, 322 + 100 * (x + dx), 194 + 100 * (y + dy)); }

        // The fewest slides (x, y, dx, dy) that bring car 0 to the exit, tried as a player would.
        static List<int[]> Solve(int[][] start)
        {
            // A state is keyed by positions alone, in list order, because a car's id never changes
            // with its index.
            var seen = new HashSet<string>();
            // Breadth-first, so the first goal state dequeued is reached in the fewest slides; one
            // slide moves one car any number of cells one way.
            var queue = new Queue<(int[][] cars, List<int[]> path)>();
            queue.Enqueue((start, new List<int[]>()));
            while (queue.Count > 0)
            {
                var (cars, path) = queue.Dequeue();
                // Car 0 at x = 4 fills the last two columns of its row, which is the exit.
                if (cars.Any(c => c[0] == 0 && c[1] == 4)) return path;
                for (int n = 0; n < cars.Length; n++)
                    foreach (int d in new[] { -1, 1 })
                        for (int k = 1; ; k++)
                        {
                            // k grows one cell at a time until the car is blocked, so every stop
                            // along this direction becomes its own slide.
                            int dx = Across(cars[n][0]) ? d * k : 0, dy = Across(cars[n][0]) ? 0 : d * k;
                            int[] moved = { cars[n][0], cars[n][1] + dx, cars[n][2] + dy };
                            // A cell with p % 6 below x means an across car wrapped into the next
                            // row (a two-cell car at x = 5 has cell 6 + 6y, and 0 < 5), p >= 36
                            // means an upright car left the bottom, and a shared cell means a
                            // collision; a car cannot pass any of these, so the loop breaks.
                            if (moved[1] < 0 || moved[2] < 0 || Cells(moved).Any(p => p % 6 < moved[1] || p >= 36) ||
                                cars.Where((c, i) => i != n).SelectMany(Cells).Intersect(Cells(moved)).Any()) break;
                            // Only car n is replaced in a new array, so the current layout stays
                            // intact for the other moves tried from it.
                            int[][] next = cars.Select((c, i) => i == n ? moved : c).ToArray();
                            // Only new layouts are queued; each step records where the car started
                            // and how far it moved, as Slide needs.
                            if (seen.Add(string.Join(";", next.Select(c => c[1] + "," + c[2]))))
                                queue.Enqueue((next, new List<int[]>(path) { new[] { cars[n][1], cars[n][2], dx, dy } }));
                        }
            }
            // Null when no layout puts car 0 at the exit.
            return null;
        }

        Session Cars()
        {
            var s = NewGame();
            s.Command("add game12 stairs cars=5 targetPosition=upstairs");
            s.Command("goto stairs");
            // Going to the stairs shows the locked message and sets noSave and freezeTheOne until
            // the board closes.
            Assert.Contains(s.Gui, c => c.text?.Contains("上鎖") == true);
            Assert.True(Globals.noSave && Globals.freezeTheOne);
            // Dismissing that message through ui2_say brings up the board.
            s.Command("tap " + Control(s, "ui2_say"));
            return s;
        }

        [Fact]
        public void SlidingCars_CarZeroAtTheExitUnlocksTheStairs()
        {
            var s = Cars();
            // Positions are read from the screen, so the solution fits whatever layout is drawn.
            foreach (int[] m in Solve(Cars(s))) Slide(s, m[0], m[1], m[2], m[3]);
            Assert.Contains(s.Gui, c => c.text == "太好了，鎖解開了。");
            s.Command("tap " + Control(s, "太好了，鎖解開了。"));
            Assert.Equal(0, Count(s, "bg1"));
            Assert.False(Globals.noSave || Globals.freezeTheOne);
            // The win puts the hero at the upstairs object's position facing 180 degrees, compared
            // to three decimal places.
            Assert.Equal(GameObject.Find("upstairs").transform.position, Globals.myPos);
            Assert.Equal(180, Globals.myYRot, 3);
            NoErrors(s);
        }

        [Fact]
        public void CarsSlideOnlyAlongTheirAxisWithinTheGridAndTheExitLeaves()
        {
            var s = Cars();
            int[][] before = Cars(s);
            // The first across car and the first upright car are taken in screen order.
            int[] across = before.First(c => Across(c[0])), up = before.First(c => !Across(c[0]));
            // The push aims toward the middle rows so it stays in the grid, leaving only the axis
            // to forbid it.
            Slide(s, across[1], across[2], 0, across[2] < 3 ? 2 : -2);         // a car never leaves its row
            Slide(s, up[1], up[2], up[1] < 3 ? 2 : -2, 0);                     // nor its column
            // Every car, not only the two pushed, must keep its id and cell.
            Assert.Equal(before.Select(c => string.Join(",", c)), Cars(s).Select(c => string.Join(",", c)));
            // pushed up past the edge, it stops in the top row or under the car above it
            int n = Array.IndexOf(before, up), top = up[2];
            while (top > 0 && !before.Where(c => c != up).SelectMany(Cells).Contains(up[1] + (top - 1) * 6)) top--;
            // Five rows up is more than any car can travel, so the car stops at top, found above
            // by walking up its column until another car's cell or the top row.
            Slide(s, up[1], up[2], 0, -5);
            // Cars(s)[n] assumes the screen keeps cars in the same order as before.
            Assert.Equal(new[] { up[0], up[1], top }, Cars(s)[n]);
            // The exit closes the board unsolved and still clears noSave and freezeTheOne.
            s.Command("tap " + Control(s, "btnExit"));
            Assert.Equal(0, Count(s, "bg1"));
            Assert.False(Globals.noSave || Globals.freezeTheOne);
        }

        // ---- poem titles --------------------------------------------------------------------------

        static readonly int[] answers = { 1, 0, 1, 0, 0, 1 };

        static void Answer(Session s, string set, int setID, bool right)
        {
            // answers holds two entries per set, one for each match ID the game picked, and 0
            // means the first title is right: for setID 1 with match ID 1, answers[3] = 0, so a
            // right answer taps 題目一.
            int good = answers[setID * 2 + Globals.game_poemMatchIDs[setID]];
            s.Command("touch " + set);
            // 1 - good turns to the other title for a wrong answer.
            s.Command("tap " + Control(s, (right ? good : 1 - good) == 0 ? "題目一" : "題目二"));
        }

        [Fact]
        public void PoemTitles_RightTitleMatchesTheSet()
        {
            var s = NewGame();
            s.Command("add game_poem poems nameTag=title poem=2");
            Answer(s, "poems", 0, true);
            Assert.Contains("答對", Said(s));
            End(s);
            // A right answer sets that set's match flag and removes its name tag object.
            Assert.Equal(1, Globals.game_poemMatch1);
            Assert.False(GameObject.Find("title"));
            s.Command("touch poems");
            Assert.Contains("狀態8", Said(s));
            NoErrors(s);
        }

        [Fact]
        public void PoemWrongTitleFailsTheBookAndAllThreeSetsOpenIt()
        {
            var s = NewGame();
            for (int i = 0; i < 3; i++) s.Command("add game_poem set" + i + " setID=" + i + " nameTag=title" + i + " poem=2");
            Answer(s, "set0", 0, false);
            Assert.Contains("答錯", Said(s));
            End(s);
            // A wrong answer leaves the set unmatched and sets game_bookMatch to 2, yet a later
            // right answer on it still counts.
            Assert.Equal(0, Globals.game_poemMatch1);
            Assert.Equal(2, Globals.game_bookMatch);
            Answer(s, "set0", 0, true); End(s);
            Answer(s, "set1", 1, true); End(s);
            // The book stays at 2 until all three sets match, then becomes 1.
            Assert.Equal(2, Globals.game_bookMatch);
            Answer(s, "set2", 2, true); End(s);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { Globals.game_poemMatch1, Globals.game_poemMatch2, Globals.game_poemMatch3 });
            Assert.Equal(1, Globals.game_bookMatch);
        }

        // ---- hidden men ---------------------------------------------------------------------------

        static GUI.Control Man(Session s, int i) { return s.Gui.FirstOrDefault(c => c.kind == "button" && c.background == "men" + i); }

        // Drags the panorama along the empty strip above the bar until the man is on screen, then taps him.
        static void Find(Session s, int i)
        {
            // Up to five drags are tried; if the man is still off screen after them, nothing is
            // tapped.
            for (int turn = 0; turn < 5; turn++)
            {
                Rect r = Man(s, i).rect;
                // shift is how far his centre lies from the middle of the screen, capped at 800 px
                // each way.
                int x = (int)r.center.x, shift = Math.Clamp(x - 512, -800, 800);
                // A man whose centre is at least 40 px inside either edge of the 1024-wide view is
                // tapped where he stands.
                if (x >= 40 && x <= 984) { s.Command("tap " + x + " " + (int)r.center.y); return; }
                // Dragging shift px leftward about the middle moves the panorama by -shift: a man
                // at x = 1700 gets shift 800, a drag from 912 to 112, and lands at 900, in reach
                // on the next turn.
                Drag(s, 512 + shift / 2, 600, 512 - shift / 2, 600);
            }
        }

        Session Men()
        {
            var s = NewGame();
            s.Command("add game11J game11 active=0 men=8 men_b=8");
            // The NPC is linked to the search by name, and touching him starts it.
            s.Command("add npc_chang chang game11=game11");
            s.Command("touch chang"); End(s);
            return s;
        }

        [Fact]
        public void HiddenMen_AllEightFoundGivesTheMap()
        {
            var s = Men();
            // game_compare holds 3, and both flags stay set, while the search runs.
            Assert.Equal(3, Globals.game_compare);
            Assert.True(Globals.noSave && Globals.freezeTheOne);
            for (int i = 0; i < 8; i++) Find(s, i);
            // 65 frames let the finish play out before the flags are read.
            s.Frames(65);
            Assert.Equal(1, Globals.game_compare);
            Assert.False(Globals.noSave || Globals.freezeTheOne);
            Assert.False(GameObject.Find("game11"));
            s.Command("touch chang"); End(s);
            // Only after the search is won does talking to him give tool_map.
            Assert.True(Globals.tool_map);
            NoErrors(s);
        }

        [Fact]
        public void MenPanoramaDragsAndTheGlassShowsTheLastMan()
        {
            var s = Men();
            float x = Man(s, 1).rect.x;
            Drag(s, 900, 600, 500, 600);
            // A 400 px drag moves man 1 by exactly 400 px, the one-to-one shift Find relies on.
            Assert.Equal(x - 400, Man(s, 1).rect.x);
            s.Command("tap 512 600");                                        // nothing there
            s.Command("touch chang");                                        // Chang waits while the game runs
            Assert.DoesNotContain("張", Said(s));
            for (int i = 0; i < 7; i++) Find(s, i);
            s.Frames(65);
            // With seven of eight found, the game stays at 3.
            Assert.Equal(3, Globals.game_compare);
            // The glass brings the remaining man into the 0 to 1024 view, so he can be tapped
            // directly.
            s.Command("tap " + Control(s, "glass"));
            Rect last = Man(s, 7).rect;
            Assert.InRange(last.x, 0, 1024);
            s.Command("tap " + (int)last.center.x + " " + (int)last.center.y);
            s.Frames(65);
            Assert.Equal(1, Globals.game_compare);
        }
    }
}
