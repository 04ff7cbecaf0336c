/*
 * Drives dialogue scenes through a host session with text commands (add, touch, goto, tap, wait)
 * and checks both the controls on screen and the global flags each conversation sets. Frame reads
 * which dialogue state is open from a label's text. Next taps whichever continue or end button is
 * showing. Talk walks the hero to a speaker before touching it, because earlier conversations in
 * the same test may have moved him. Several tests start again with Run and then continue or begin
 * a new game, to show that what a dialogue set or charged is still there in the next run.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DialogueTests : Play
    {
        // The state the open frame is: each text line says "（狀態N"; -1 with no dialogue open.
        static int Frame(Session s)
        {
            // Only the first label that carries the state marker is read, so exactly one such
            // label is expected while a dialogue is open.
            var line = s.Gui.FirstOrDefault(c => c.kind == "label" && c.text != null && c.text.Contains("狀態"));
            // The digits after the marker are parsed, so a label ending in "狀態12" yields 12. A
            // marker with no digits after it would make int.Parse throw instead of returning -1.
            return line == null ? -1 : int.Parse(Regex.Match(line.text, @"狀態(\d+)").Groups[1].Value);
        }
        /// <summary>
        /// Either background counts, so the same call advances a middle step and closes the last
        /// one. If neither button shows, First throws and the test fails at that step.
        /// </summary>
        static void Next(Session s) { s.Command("tap " + s.Gui.First(c => c.background == "ui_cont" || c.background == "ui_end").index); }
        /// <summary>
        /// goto first puts the hero beside the speaker again. An earlier dialogue may have pushed
        /// him away, for example the gate sends him to x -12.5.
        /// </summary>
        static void Talk(Session s, string name) { s.Command("goto " + name); s.Command("touch " + name); }
        /// <summary>
        /// Looked up again on every read, so each check sees the hero's current position.
        /// </summary>
        static Vector3 Hero { get { return GameObject.Find("theOne").transform.position; } }

        [Fact]
        public void TalkShowsSpeakersAndButtonsAndWhatItSetsIsThereAfterContinue()
        {
            var s = NewGame();
            s.Command("add npc_walk");
            // The painter stands forward and to the left of the hero, which is why the facing
            // check expects a yaw between 300 and 359.9 degrees.
            s.Command("add npc_painter4_Dialog painter localPosition=-2.1,0,2.1");
            s.Command("touch painter");
            Assert.True(Shows(s, "    畫師") && Shows(s, "ui_say3") && Shows(s, "ui_cont"));
            Assert.InRange(GameObject.Find("theOne").transform.eulerAngles.y, 300, 359.9f);   // turned left, to the painter
            // While the dialogue is open, the hero is frozen and the dialogue flag is on. Tapping
            // the end button must clear these and lockWindow.
            Assert.True(Globals.onDialog && Globals.freezeTheOne);
            s.Command("tap " + Control(s, "ui_cont"));
            Assert.True(Shows(s, "ui_say2") && Shows(s, "ui_end"));
            s.Command("tap " + Control(s, "ui_end"));
            Assert.False(Globals.onDialog || Globals.freezeTheOne || Globals.lockWindow);
            // The clue is in place once the last frame has been ended.
            Assert.True(Globals.info_corpseChecked);

            // A fresh run continued from the menu must still carry the clue, so ending this
            // dialogue is expected to have saved it.
            s = Run();
            s.Command("tap " + Control(s, "continueMenuBtn"));
            Assert.True(Globals.info_corpseChecked);
            NoErrors(s);
        }

        [Fact]
        public void ExamineObjectsAndPickUpItems()
        {
            var s = NewGame();
            // The mirror sits at the painter's offset, so the hero is expected to make the same
            // leftward turn.
            s.Command("add obj_mirror localPosition=-2.1,0,2.1");
            s.Command("touch obj_mirror");
            Assert.True(Shows(s, "ui_say4"));
            Assert.InRange(GameObject.Find("theOne").transform.eulerAngles.y, 300, 359.9f);
            Next(s);
            s.Command("add tool_drawing");
            s.Command("touch tool_drawing");
            Next(s);
            // Picking up the drawing grants both the mark tool and the clue.
            Assert.True(Globals.tool_mark && Globals.info_drawingUnderCorpse);
            // Touching the drawing again opens it in state 1 instead of picking it up a second
            // time.
            s.Command("touch tool_drawing");
            Assert.Equal(1, Frame(s));
            Next(s);

            s.Command("add tool_gold gold");
            s.Command("touch gold");
            // Without the detector, touching gold opens no dialogue at all.
            Assert.Equal(-1, Frame(s));
            // Both are needed: owning the detector and having it switched on.
            Globals.tool_detector = Globals.detectorOn = true;
            int money = Globals.money;
            s.Command("touch gold");
            Next(s);
            // The gold pays 1000, and its object is gone. Unity's bool conversion treats a missing
            // object as false.
            Assert.Equal(money + 1000, Globals.money);
            Assert.False(GameObject.Find("gold"));
            NoErrors(s);
        }

        [Fact]
        public void DoorsMoveTheHeroThroughTheFaderAndHintsShowInTheirZones()
        {
            var s = NewGame();
            s.Command("add door_target exit localPosition=0,0,40");
            s.Command("add door_transition door targetPosition=exit");
            s.Command("goto door");
            // The transition door's targetPosition names the exit object, so walking through puts
            // the hero at the exit's z of 40.
            Assert.Equal(40, Hero.z, 1);
            s.Command("add door_hotel");
            s.Command("goto door_hotel");
            // The hotel door shows a say box first. Only after it is continued is the player's
            // region 2.
            Assert.True(Shows(s, "ui_say4"));
            Next(s);
            Assert.Equal(2, Globals.playerRegion);

            s.Command("add npc_shih");
            s.Command("touch npc_shih");
            Next(s);
            // Meeting npc_shih grants the comb and the clue, then starts a fader. Two seconds
            // later the fader is gone and the hero stands at x 68.3.
            Assert.True(Globals.info_meetLee1st && Globals.tool_leeComb);
            Assert.True(GameObject.Find("myFader"));
            s.Command("wait 2");
            Assert.False(GameObject.Find("myFader"));
            Assert.Equal(68.3f, Hero.x, 1);

            // The hint's text shows while the hero is in its zone and is expected to be gone three
            // seconds later.
            s.Command("add TrigMessageController hint text=小心腳下");
            s.Command("goto hint");
            Assert.True(Shows(s, "小心腳下"));
            s.Command("wait 3");
            Assert.False(Shows(s, "小心腳下"));
            NoErrors(s);
        }

        [Fact]
        public void GateChoosesItsFrameFromDressPassAndReasonAndKeepsItsPaymentForTheNextRun()
        {
            var s = NewGame();
            s.Command("add npc_sodier5_Dialog gate");
            s.Command("touch gate");
            // With no dress, pass or reason, the gate opens in state 0. Continuing pushes the hero
            // back to x -12.5.
            Assert.Equal(0, Frame(s));
            Next(s);
            Assert.Equal(-12.5f, Hero.x, 1);
            // Dress 3 alone gives state 1. Adding the pass gives state 2, which records that both
            // a pass and a reason are needed.
            Globals.dress = 3;
            Talk(s, "gate");
            Assert.Equal(1, Frame(s));
            Next(s);
            Globals.tool_pass = true;
            Talk(s, "gate");
            Assert.Equal(2, Frame(s));
            Next(s);
            Assert.True(Globals.info_gateNeedPass && Globals.info_gateNeedCause);
            // With the reason known and 12000 on hand, state 5 offers payment. Tapping it takes
            // 10000, leaving 2000.
            Globals.info_cinnamonDemand = true;
            Globals.money = 12000;
            Talk(s, "gate");
            Assert.Equal(5, Frame(s));
            s.Command("tap " + Control(s, "付一萬文"));
            Assert.Equal(2000, Globals.money);
            // Saved explicitly, so the next run starts from the payment.
            Globals.SaveGame();

            s = Run();
            s.Command("tap " + Control(s, "continueMenuBtn"));
            s.Command("add npc_sodier5_Dialog gate");
            Talk(s, "gate");
            // After the payment, the gate opens in state 3. Continuing moves the hero to scene 5
            // and takes the pass.
            Assert.Equal(3, Frame(s));
            Next(s);
            Assert.Equal(5, Globals.currentSceneIdx);
            Assert.False(Globals.tool_pass);

            // without the money, the gate lets the hero through all the same
            s = Run();
            s.Command("tap " + Control(s, "newgameMenuBtn"));
            Globals.dress = 3; Globals.tool_pass = Globals.info_cinnamonDemand = true;
            // 5000 is short of the 10000 fee. The tap takes nothing, the next talk opens in state
            // 6, and the hero still reaches scene 5 with his 5000.
            Globals.money = 5000;
            s.Command("add npc_sodier5_Dialog gate");
            Talk(s, "gate");
            Assert.Equal(5, Frame(s));
            s.Command("tap " + Control(s, "付一萬文"));
            Talk(s, "gate");
            Assert.Equal(6, Frame(s));
            Next(s);
            Assert.Equal(5, Globals.currentSceneIdx);
            Assert.Equal(5000, Globals.money);
            NoErrors(s);
        }

        [Fact]
        public void AnAnswerReopensTheDialogueInTheBranchItChose()
        {
            var s = NewGame();
            // Having the ham and knowing the demand opens the butcher in state 5, a question with
            // two answers.
            Globals.info_hamGet = Globals.info_cinnamonDemand = true;
            s.Command("add npc_meat_Dialog butcher");
            s.Command("touch butcher");
            Assert.Equal(5, Frame(s));
            // One answer leads to state 7, which sets info_meatAskBoy. With that flag set, the
            // next talk opens in state 8.
            s.Command("tap " + Control(s, "找到了"));
            Assert.Equal(7, Frame(s));
            Next(s);
            Assert.True(Globals.info_meatAskBoy);
            Talk(s, "butcher");
            Assert.Equal(8, Frame(s));
            Next(s);

            // Clearing the flag brings the question back. The other answer leads to state 6, which
            // also sets the flag and then closes the dialogue.
            Globals.info_meatAskBoy = false;
            Talk(s, "butcher");
            s.Command("tap " + Control(s, "還沒有"));
            Assert.Equal(6, Frame(s));
            Next(s);
            Assert.True(Globals.info_meatAskBoy);
            Assert.Equal(-1, Frame(s));
            NoErrors(s);
        }

        [Fact]
        public void PaidInformantsTakeTheirFeeOnceAndNothingWhenDeclinedOrShort()
        {
            var s = NewGame();
            s.Command("add npc_tell teller");
            s.Command("touch teller");
            // The bought hint is one of states 1 to 13. The 3000 fee is only taken when the hint
            // is continued, not when it is shown.
            s.Command("tap " + Control(s, "買"));
            int hint = Frame(s);
            Assert.InRange(hint, 1, 13);
            Assert.Equal(10000, Globals.money);
            Next(s);
            Assert.Equal(7000, Globals.money);
            Assert.Equal(-1, Frame(s));
            s.Command("touch teller");
            // Declining gives state 15 and takes nothing.
            s.Command("tap " + Control(s, "不買"));
            Assert.Equal(15, Frame(s));
            Next(s);
            // 2000 is short of the 3000 fee, so buying shows state 14 and the money stays as it
            // is.
            Globals.money = 2000;
            s.Command("touch teller");
            s.Command("tap " + Control(s, "買"));
            Assert.Equal(14, Frame(s));
            Next(s);
            Assert.Equal(2000, Globals.money);

            // With the mark tool, the beggar's information costs 300 (2000 to 1700) and sets the
            // box clue.
            Globals.tool_mark = true;
            s.Command("add npc_poor2 beggar");
            s.Command("touch beggar");
            s.Command("tap " + Control(s, "買"));
            Next(s);
            Assert.Equal(1700, Globals.money);
            Assert.True(Globals.info_poorInformBox);
            NoErrors(s);
        }

        [Fact]
        public void TheGaoYardOpensWithTheMessengerAndTheInnerRoomDoorCallsTheMaster()
        {
            var s = NewGame();
            // targetAry and travelSpeed let the messenger walk off quickly once the talk is over.
            s.Command("add npc_gaofu messenger targetAry=1 travelSpeed=10");
            s.Command("touch messenger");
            Assert.Equal(0, Frame(s));
            Next(s);
            // Continuing sets event stage 1. Two seconds later the messenger is gone and the hero
            // is free.
            Assert.Equal(1, Globals.info_event011);
            s.Command("wait 2");
            Assert.False(GameObject.Find("messenger") || Globals.freezeTheOne);
            s.Command("add eastRoomC_gaoFu steward");
            s.Command("touch steward");
            while (Frame(s) == 0) Next(s);
            Assert.Equal(2, Globals.info_event011);
            Globals.game_soccer = 1; Globals.game_truthEvent = 1;   // the ball game won, the servant named
            s.Command("add npc_gaoChiu gaochiu");
            // The first talk with gaochiu is continued once. The second talk opens in state 1.
            Talk(s, "gaochiu");
            Next(s);
            Talk(s, "gaochiu");
            Assert.Equal(1, Frame(s));
            Next(s);
            s.Command("add innerRoom_main master");
            // targetNpc names the master, so going through the door opens the master's dialogue,
            // here in state 4.
            s.Command("add door_InnerRoom innerDoor targetNpc=master");
            s.Command("goto innerDoor");
            Assert.Equal(4, Frame(s));
            NoErrors(s);
        }

        [Fact]
        public void TheEscortCannotBeStoppedOnHisSecondWalkAndOpensTheBookRoom()
        {
            var s = NewGame();
            // Both items are owned beforehand. The first walk takes the china.
            Globals.tool_china = Globals.tool_bangle = true;
            s.Command("add npc_gaoFu escort targetAry=11 roomPos=room travelSpeed=10");
            s.Command("touch escort");
            Next(s);
            Assert.False(Globals.tool_china);
            // Four seconds on, the hero catches the escort on his second walk, and the dialogue
            // opens in state 1.
            s.Command("wait 4");
            s.Command("goto escort");
            Assert.Equal(1, Frame(s));
            Next(s);
            s.Command("wait 1");
            // A second later the gold pin is given in return for the bangle, and state 2 follows.
            Assert.True(Globals.tool_goldPin && !Globals.tool_bangle);
            Assert.Equal(2, Frame(s));
            Next(s);
            Assert.Equal(-1, Frame(s));
            s.Command("wait 4");
            // Four seconds after the last frame, the book room may be opened, the hero is free,
            // and saving is allowed again.
            Assert.True(Globals.info_isAllowOpen);
            Assert.False(Globals.freezeTheOne || Globals.noSave);
            NoErrors(s);
        }
    }
}
