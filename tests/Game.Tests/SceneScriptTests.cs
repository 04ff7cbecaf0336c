/*
 * Drives scene scripts through a game session. Each test builds a fresh game with NewGame, adds
 * objects by text commands and moves time on with stick, wait and frames. It then checks
 * transforms, Globals switches and the session log. Sounds, the webcam and animations are read
 * from tagged log lines. Several asserts take the last line, so nothing else may be logged between
 * the action and the check.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The camera scripts and the scene plumbing: follow and look-at cameras, music zones, the webcam
    // view, looping sounds, selective loading and walkers.
    public class SceneScriptTests : Play
    {
        /// <summary>
        /// Skips the '[sound] stop' lines, which share the '[sound] ' prefix. Last with a predicate
        /// throws if no sound has started yet.
        /// </summary>
        static string LastSound(Session s) { return s.log.Last(l => l.StartsWith("[sound] ") && !l.StartsWith("[sound] stop")); }

        [Fact]
        public void CamerasFollowTheHeroMusicZonesSwitchAndTheWebcamShows()
        {
            // The music zone is a 4-wide box centred 10 ahead, so it spans z 8 to 12, and the walk
            // below must end inside it.
            var s = NewGame("add SmoothFollow followCam target=theOne", "add SmoothLookAt lookCam target=theOne localPosition=5,3,0",
                "add regionSensor musicZone snd=playBGM9 localPosition=0,0,10 size=4,4,4", "add webcam view myRender=screen localPosition=3,0,-3");
            Transform hero = GameObject.Find("theOne").transform, follow = GameObject.Find("followCam").transform, look = GameObject.Find("lookCam").transform;
            s.Command("stick 0 0.3 2");   // about 9.6 forward, into the music zone
            Assert.InRange(hero.position.z, 8, 12);
            Assert.Equal(hero.position.z - 10, follow.position.z, 2);
            Assert.InRange(follow.position.y, 4, 5);
            // A dot product above 0.99 puts the look-at camera's forward within about 8 degrees of
            // the line to the hero.
            Assert.True(Vector3.Dot(look.forward, (hero.position - look.position).normalized) > 0.99f);
            s.Command("wait 3");
            Assert.Equal("[sound] bgm09", LastSound(s));
            s.Command("stick 0 -0.3 2");
            s.Command("wait 3");
            Assert.Equal("[sound] sceneBGM", LastSound(s));
            Assert.Contains("[webcam] play", s.log);
            Assert.IsType<WebCamTexture>(GameObject.Find("screen").GetComponent<Renderer>().material.mainTexture);
            Assert.True(Shows(s, "mapMaskTex"));
            // Destroying the view object must stop the webcam within one frame, and the stop must
            // be the very last log entry.
            Object.Destroy(GameObject.Find("view"));
            s.Command("frames 1");
            Assert.Equal("[webcam] stop", s.log.Last());
            NoErrors(s);
        }

        [Fact]
        public void SwitchCamMovesTheMainCameraTagOnlyAfterASwitchOn()
        {
            NewGame("add Camera otherCam");
            Camera heroCam = Camera.main, other = GameObject.Find("otherCam").GetComponent<Camera>();
            // A switch off for a camera never switched on changes nothing. Switching on moves the
            // MainCamera tag, which Camera.main looks up, and a later switch off hands it back and
            // empties the other camera's tag.
            Globals.switchCam(other, false);
            Assert.Same(heroCam, Camera.main);
            Globals.switchCam(other, true);
            Assert.Same(other, Camera.main);
            Assert.Equal("", heroCam.tag);
            Globals.switchCam(other, false);
            Assert.Same(heroCam, Camera.main);
            Assert.Equal("", other.tag);
        }

        [Fact]
        public void AudioCtrlPlaysItsClipWhileItsSwitchIsOn()
        {
            var s = NewGame("add audioCtrl radio isMusic=1 clip=radioSong", "add audioCtrl bell clip=bellSound");
            AudioSource radio = GameObject.Find("radio").audio, bell = GameObject.Find("bell").audio;
            Assert.True(radio.isPlaying && bell.isPlaying);
            // musicSW gates only the isMusic source and soundSW gates the rest; one frame is
            // enough for both sources to follow.
            Globals.musicSW = false;
            s.Command("frames 1");
            Assert.False(radio.isPlaying);
            Assert.True(bell.isPlaying);
            Globals.soundSW = false;
            Globals.musicSW = true;
            s.Command("frames 1");
            Assert.True(radio.isPlaying);
            Assert.False(bell.isPlaying);
        }

        [Fact]
        public void SelectiveLoadShowsItsPartsOnlyOnStrongerDevices()
        {
            NewGame();
            foreach (int model in new[] { 2, 3 })
            {
                Globals.deviceModel = model;
                var go = new GameObject("detailed");
                var part = new GameObject("part");
                part.transform.parent = go.transform;
                part.active = false;
                // The check follows AddComponent with no frame in between, so the script acts as
                // it is added and deviceModel must be set first. Model 2 leaves the inactive child
                // off, and model 3 turns it on.
                go.AddComponent<obj_selectiveLoad>();
                Assert.Equal(model >= 3, part.active);
            }
        }

        [Fact]
        public void AWalkerPausesAtAWaypointThenWalksOn()
        {
            // stopProb=1 with walkRandomly on makes the walker pause at the first waypoint it
            // reaches, 2 units away. The test expects idleTime=20 to run out within 21 frames.
            var s = NewGame("add Collider wp0 localPosition=0,0,6", "add Collider wp1 localPosition=4,0,6",
                "add npcWalker walker targetAry=wp0,wp1 isMoving=1 walkRandomly=1 stopProb=1 idleTime=20 idleAnim=idle walkAnim=walk localPosition=-2,0,6");
            var walker = GameObject.Find("walker").GetComponent<npcWalker>();
            s.Command("wait 1.5");
            Assert.False(walker.isMoving);
            Assert.Equal("[anim] idle", s.log.Last());
            Vector3 stopped = walker.transform.position;
            s.Command("frames 21");
            Assert.True(walker.isMoving);
            Assert.Equal("[anim] walk", s.log.Last());
            // Ten more frames must carry the walker off the spot where it stopped.
            s.Command("frames 10");
            Assert.NotEqual(stopped, walker.transform.position);
            s.Command("add npcWalker steady targetAry=wp0,wp1 moveLoop=1 isMoving=1 stopProb=1 localPosition=2,0,6");   // walkRandomly off: never pauses
            s.Command("wait 3");
            Assert.True(GameObject.Find("steady").GetComponent<npcWalker>().isMoving);
        }
    }
}
