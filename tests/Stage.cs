/*
 * Tests menu feedback, camera rigs, the level and camera recorders, and stage effects. Most tests
 * start the main scene and check either the text from Player.Do or component state after Host.Step
 * frames. The recorder tests start their own scenes and feed keys, pad buttons and stick axes. The
 * tile-sheet, shake and spin tests sample values frame by frame and compare early, late or
 * repeated ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
    static T Find<T>() where T : Component
    {
        // Returns the first object of type T, and throws when there is none.
        return (T)Object.FindObjectsOfType(typeof(T)).First();
    }

    [Fact]
    public void MuteTurnsMusicAndEffectsOffAndOnAndKeepsTheVolumes()
    {
        Player.Start();
        MuteControl mute = Find<MuteControl>();
        // Muting sets the music volume and both saved volumes to 0 and shows offGraphic. Unmuting
        // puts MusicVolume back to 1 and shows onGraphic.
        Assert.Contains("Music: Menu Music (muted)", Player.Do("click Mute"));
        Assert.True(MuteControl.Muted);
        Assert.Equal(0f, PlayMusic.playMusic.music.volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("SFXVolume"));
        Assert.Same(mute.offGraphic, mute.GetComponent<Image>().sprite);
        Assert.DoesNotContain("(muted)", Player.Do("click Mute"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Same(mute.onGraphic, mute.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ButtonsPlayTheirClipsThenActAfterTheClickClip()
    {
        Player.Start();
        Player.Do("hover Start");
        // The last object named Start carries the Animation that plays the Hover, Idle and Click
        // clips.
        Animation wrapper = Host.Objects.Last(o => o.name == "Start").GetComponent<Animation>();
        Assert.Equal("Hover", wrapper.playing);
        Player.Do("leave Start");
        Assert.Equal("Idle", wrapper.playing);
        GameObject start = Player.Named("Start");
        // Sends the click straight to the button, so its state can be read one frame later, before
        // its action runs.
        UnityEngine.EventSystems.ExecuteEvents.Execute<UnityEngine.EventSystems.IPointerClickHandler>(start, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        Host.Step();
        Assert.Contains(PlaySFX.playSFX.audioSources.Cast<AudioSource>(), s => s.clip.name == "Click" && s.isPlaying);
        Assert.Equal("Confetti(Clone)", start.transform.GetChild(0).name);
        Assert.Equal("Transition 2", GameControl.gameControl.transitionAnim.animationName);
        Assert.False(GameControl.gameControl.transitionAnim.animationDone);
        Assert.Equal("Click", wrapper.playing);
        // Right after the click the menu is unchanged. The action waits for the click clip and the
        // transition, and 0.3 seconds later the Easy choice is shown.
        Assert.Contains("[Start]", Player.Do("look"));
        Assert.Contains("[Easy]", Player.Do("wait 0.3"));
    }

    [Fact]
    public void CamerasToggleFollowThePathAndLookAtTheDancer()
    {
        Player.Start();
        CameraControl cameras = CameraControl.cameraControl;
        Assert.Contains("[Camera Toggle on]", Player.Do("click Camera Toggle"));
        Assert.True(cameras.motionCamera.gameObject.activeSelf);
        Assert.False(cameras.staticCamera.gameObject.activeSelf);
        Transform rig = Player.Named("Cinematic Camera Root").transform;
        // The ranges leave a frame's slack around the path positions: x near 1 at 1.5 seconds and
        // near -1 at 2.75 seconds.
        Player.Do("wait 1.5");
        Assert.InRange(rig.localPosition.x, 0.5f, 1.5f);
        Player.Do("wait 1.25");
        Assert.InRange(rig.localPosition.x, -1.5f, -0.5f);
        Player.Do("click Camera Toggle");
        Assert.False(cameras.motionCamera.gameObject.activeSelf);

        Transform slot = Player.Named("Player Slot").transform;
        Transform spotlight = Player.Named("Spotlight").transform;
        // Compares unit vectors: the spotlight's forward must point at the dancer's slot to within
        // 0.01.
        Vector3 toDancer = slot.position - spotlight.position;
        Vector3 facing = spotlight.rotation * Vector3.forward;
        Assert.True(Vector3.Distance(facing, toDancer / toDancer.magnitude) < 0.01f);
        Assert.Equal(slot.position, Player.Named("Follow Light").transform.position);
        // The name tag is placed at the slot's screen point as seen by the static camera.
        Assert.Equal(cameras.staticCamera.GetComponent<Camera>().WorldToScreenPoint(slot.position), Player.Named("Name Tag").transform.position);
    }

    [Fact]
    public void ACameraPathNotPlayedOnStartWaitsAndPlaysFasterAtAHigherSpeed()
    {
        Player.Start();
        Camera3DPath source = Player.Named("Motion Camera").GetComponent<Camera3DPath>();
        // A new camera copies the motion camera's path at playback speed 2 and is not played on
        // start.
        GameObject camera = Build.Obj("Path Camera", null);
        Camera3DPath path = camera.AddComponent<Camera3DPath>();
        path.rot1 = source.rot1;
        path.rot2 = source.rot2;
        path.pos = source.pos;
        path.time = source.time;
        CameraAnimation animation = camera.AddComponent<CameraAnimation>();
        animation.playback_speed = 2f;
        Player.Do("wait 1");
        Transform rig = camera.transform.root;
        // Without a call to play, it has not moved after a second.
        Assert.Equal(Vector3.zero, rig.position);
        animation.play(0);
        Player.Do("wait 0.75");
        // At speed 2, 0.75 seconds reaches the point the motion camera reaches at 1.5 seconds, so
        // x is near 1 as in the toggle test.
        Assert.InRange(rig.position.x, 0.5f, 1.5f);
    }

    [Fact]
    public void LevelRecorderWritesTheChartFromTheKeys()
    {
        Player.Start("Level Recorder");
        Assert.Contains("Countdown: 3", Player.Do("look"));
        // After the countdown, holding Z for half a second records pad 1 with a length of about
        // 0.5 (0.49 to 0.54 allows frame steps). M later records pad 6, and Escape writes the
        // chart.
        Player.Do("wait 3.5", "keydown Z", "wait 0.5", "keyup Z", "key M");
        string screen = Player.Do("key Escape");
        Level level = Find<LevelRecorder>().level;
        Assert.Equal(new[] { 1, 6 }, level.button);
        // easyButton is the same array instance as button.
        Assert.Same(level.button, level.easyButton);
        Assert.InRange(level.noteLength[0], 0.49f, 0.54f);
        Assert.True(level.noteTimes[1] > level.noteTimes[0]);
        Assert.Equal("song1", level.songName);
        Assert.Contains("Chart: pad 1 at", screen);
    }

    [Fact]
    public void CameraRecorderRecordsPadMovesAndSavesThePath()
    {
        Player.Start("Camera Recorder");
        // Playback isn't offered until something has been recorded.
        Assert.DoesNotContain("> Playback", Player.Do("button START"));
        Assert.Contains("> Start Recording", Player.Do("button A"));
        // Pushing the stick right for a second moves the recorded path toward +x.
        Player.Do("axis Left Joystick X 1", "wait 1", "axis Left Joystick X 0");
        Assert.Contains("> Stop", Player.Do("button A"));
        Camera3DPath path = Find<Camera3DPath>();
        // time stays null until Save. After Save it holds more than 10 samples, ending at
        // totalTime.
        Assert.Null(path.time);
        Assert.Contains("GUI: Save", Player.Do("gui Save"));
        Assert.True(path.time.Length > 10);
        Assert.Equal(path.totalTime, path.time.Last());
        Assert.True(path.pos.Last().x > path.pos[0].x);
        Assert.Contains("> Playback", Player.Do("button START"));
    }

    [Fact]
    public void TileSheetStepsThroughEveryCellAndWrapsAtMaxFrames()
    {
        // Seed 0 runs without randomFrame, and seeds 1 to 5 start from a random cell.
        for (int seed = 0; seed < 6; seed++)
        {
            Player.Start();
            Random.InitState(seed);
            TileSheetAnimator sheet = Build.Obj("Sheet", null).AddComponent<TileSheetAnimator>();
            sheet.gameObject.AddComponent<Renderer>();
            // On a 2 by 2 sheet the offsets step by 0.5 in each axis across 4 cells.
            sheet.x = 2;
            sheet.y = 2;
            sheet.maxFrames = 4;
            sheet.randomFrame = seed > 0;
            List<Vector2> offsets = new List<Vector2>();
            for (int frame = 0; frame < 40; frame++)
            {
                Host.Step();
                Vector2 offset = sheet.GetComponent<Renderer>().material.mainTextureOffset;
                // Only changes are kept, so offsets lists the cells in the order they were shown.
                if (offsets.Count == 0 || offsets.Last() != offset)
                {
                    offsets.Add(offset);
                }
            }
            Assert.Equal(new[] { 0f, 0.5f }, offsets.Select(o => o.x).Distinct().OrderBy(v => v));
            Assert.Equal(new[] { 0f, 0.5f }, offsets.Select(o => o.y).Distinct().OrderBy(v => v));
            // The last four offsets are all different and the fifth from last equals the last,
            // which shows a cycle of exactly four.
            Assert.Equal(4, offsets.Skip(offsets.Count - 4).Distinct().Count());
            Assert.Equal(offsets[offsets.Count - 5], offsets[offsets.Count - 1]);
        }
    }

    [Fact]
    public void CameraShakeFadesOutToTheStartPosition()
    {
        Player.Start();
        Transform rig = CameraShake.cameraShake.transform;
        Vector3 start = rig.localPosition;
        Player.Do("wait 2.3");
        CameraShake.cameraShake.StartShake();
        List<float> offsets = new List<float>();
        for (int frame = 0; frame < 40; frame++)
        {
            Host.Step();
            offsets.Add(Vector3.Distance(rig.localPosition, start));
        }
        Assert.True(offsets.Take(5).Max() > 0.05f);
        // The early offsets exceed 0.05 and are more than three times the largest in frames 20 to
        // 27, so the shake fades, and after 40 frames the rig is back exactly at its start.
        Assert.True(offsets.Take(5).Max() > 3 * offsets.Skip(20).Take(8).Max());
        Assert.Equal(start, rig.localPosition);
    }

    [Fact]
    public void SuperObjectsSpinFourTimesFasterAtFullCombo()
    {
        Player.Start();
        Transform ball = Player.Named("Disco Ball").transform;
        Player.Do("wait 1");
        Quaternion before = ball.rotation;
        Player.Do("wait 0");
        // Measures how far the ball's forward vector turns between two reads, first at normal
        // speed and then at multiplier 4. Their ratio is about 4.
        float slow = Vector3.Distance(before * Vector3.forward, ball.rotation * Vector3.forward);
        ComboBarControl.comboBarControl.multiplier = 4;
        Player.Do("wait 1");
        before = ball.rotation;
        Player.Do("wait 0");
        float fast = Vector3.Distance(before * Vector3.forward, ball.rotation * Vector3.forward);
        Assert.InRange(fast / slow, 3.9f, 4.1f);
    }

    [Fact]
    public void StageEffectsRunWhileTheStageIsShown()
    {
        Player.Start();
        Vector3[] mesh = Player.Named("Floor").GetComponent<MeshFilter>().mesh.vertices;
        HashSet<float> sparkle = new HashSet<float>();
        for (int frame = 0; frame < 20; frame++)
        {
            Host.Step();
            sparkle.Add(Player.Named("Sparkle").GetComponent<RawImage>().uvRect.x);
        }
        // Over 20 frames the Sparkle uvRect x must reach each of 0, 0.25, 0.5 and 0.75.
        Assert.Superset(new HashSet<float> { 0f, 0.25f, 0.5f, 0.75f }, sparkle);
        // The link button reports the address it opens, and the extra second lets the floor,
        // backdrop and banner move.
        Assert.Contains("> Open URL: https://www.facebook.com/examplepage/?fref=ts", Player.Do("click Facebook", "wait 1"));
        Vector3[] moved = Player.Named("Floor").GetComponent<MeshFilter>().mesh.vertices;
        Assert.NotEqual(mesh[1], moved[1]);
        // Vertex 1 of the floor has moved and matches vertex 3.
        Assert.Equal(moved[1], moved[3]);
        Assert.InRange(Player.Named("Backdrop").GetComponent<RawImage>().uvRect.x, 0.15f, 0.2f);
        Assert.True(Player.Named("Near Fan").activeSelf);
        Assert.False(Player.Named("Far Fan").activeSelf);
        Assert.False(Player.Named("Cheer").GetComponent<PlayTCISFX>().enabled);
        Assert.InRange(Player.Named("Banner").GetComponent<Animation>()["Banner"].time, 0.01f, 2f);
        Assert.Equal(3, Player.Named("Dance 3").GetComponent<AnimationPlays>().animationNum);
        Assert.False(Player.Named("Haze").GetComponent<GraphicIgnoreRaycast>().IsRaycastLocationValid(Vector2.zero, null));
        Assert.Contains("Max Score:0", Player.Named("Debug Text").GetComponent<Text>().text);

        // shoot sets the first light red at once, and its alpha fades to 0 within 1.1 seconds.
        LightControl.lightControl.shoot(1f, Color.red);
        Assert.Equal(Color.red, LightControl.lightControl.lights[0].color);
        Player.Do("wait 1.1");
        Assert.Equal(0f, LightControl.lightControl.lights[0].color.a);
        GameControl.gameControl.stars = 7;
        // The star count label picks up the new value on the next frame.
        Assert.Contains("Star Count: 7", Player.Do("wait 0"));
        Assert.False(Player.Named("Stars").GetComponent<ParticleSystem>().isPlaying);
    }
}
