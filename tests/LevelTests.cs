/*
 * Exercises the level's mini-game through a LevelScene, advancing it with Frames and feeding input
 * by writing into the static Input tables before a frame runs. Each test loads a fresh scene.
 * Controlled builds on Loaded by melding the player into the box and handing the box to the
 * player. The tests cover hint rotation, the meld and steering, Cancel-driven pausing, and how
 * collected keys bring music cues in and finally fade them all out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Engine.Clear runs before every one; the tests
    /// set Input.axes and never reset them themselves.
    /// </summary>
    public LevelTests()
    {
        Engine.Clear();
    }

    static LevelScene Loaded()
    {
        LevelScene level = new LevelScene();
        level.Load();
        return level;
    }

    // The player pulled in and melded, and the box under the player's control.
    static LevelScene Controlled()
    {
        LevelScene level = Loaded();
        level.EnterBox();
        // 33 frames finish the meld: the entering test shows the player still active after 32
        // frames and deactivated after the 33rd.
        level.Frames(33);
        // Steering input takes effect one frame after BeginControl, so callers run at least two
        // frames before reading velocity.
        level.box.BeginControl();
        return level;
    }

    static void PressCancel(LevelScene level)
    {
        // Held for exactly one frame, then removed so that later Frames calls no longer see a
        // Cancel press.
        Input.buttonsDown.Add("Cancel");
        level.Frames(1);
        Input.buttonsDown.Clear();
    }

    [Fact]
    public void HintsShowTheFirstNineOnceThenAlternate()
    {
        LevelScene level = Loaded();
        List<string> shown = new List<string>();
        for (int i = 0; i < 13; i++)
        {
            level.hints.ChangeMessage();
            shown.Add(level.hintText.text);
        }
        // The first nine are compared after sorting, so their order is free but each of hint 0 to
        // hint 8 must appear once; hint 9 is expected in neither check.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => "hint " + i), shown.Take(9).OrderBy(text => text));
        Assert.Equal(new[] { "hint 10", "hint 11", "hint 10", "hint 11" }, shown.Skip(9));
    }

    [Fact]
    public void PlayerEnteringIsPulledInAndMeldedThenTheBoxSteers()
    {
        LevelScene level = Loaded();
        Rigidbody2D body = level.player.GetComponent<Rigidbody2D>();
        // Nonzero first, so the zero check below shows that EnterBox cleared it.
        body.velocity = new Vector2(3, -1);
        level.EnterBox();
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        Assert.Equal(0, body.gravityScale);
        Assert.Same(level.player.transform, level.box.transform.GetChild(0));
        Assert.False(level.player.GetComponent<PlayerControllerCollide>().enabled);
        Assert.False(level.player.GetComponent<BoxCollider2D>().enabled);

        level.Frames(32);
        Assert.True(level.player.activeSelf);
        // 32 frames in, the player is still visible but already pulled in to a z near 11.
        Assert.InRange(level.player.transform.position.z, 10.9f, 11.07f);
        level.Frames(1);
        Assert.False(level.player.activeSelf);
        Assert.True(level.miniGameAnim.GetCurrentAnimatorStateInfo(0).IsName("miniGame2PlayerMeld"));

        // Input moves the box only after BeginControl, and one tick late.
        Input.axes["Horizontal"] = .5f;
        Input.axes["Vertical"] = 1;
        // This frame runs with the axes set but before BeginControl, so it must not move the box.
        level.Frames(1);
        level.box.BeginControl();
        level.Frames(1);
        Assert.Equal(Vector2.zero, level.boxBody.velocity);
        level.Frames(1);
        // Worked: axes (0.5, 1) give velocity (10, 20), twenty per unit of axis.
        Assert.Equal(new Vector2(10, 20), level.boxBody.velocity);
    }

    [Fact]
    public void KeyboardAxisComesBeforeTheJoystickAndOnlyWallOneStops()
    {
        LevelScene level = Controlled();
        Input.axes["HorizontalJoy"] = -1;
        level.Frames(2);
        Assert.Equal(-20, level.boxBody.velocity.x);
        // The joystick still reads -1, yet the nonzero keyboard axis wins: 0.5 gives 10, where the
        // joystick alone gave -20.
        Input.axes["Horizontal"] = .5f;
        level.Frames(2);
        Assert.Equal(10, level.boxBody.velocity.x);
        // HitWall(2) leaves the velocity at 10; only HitWall(1) zeroes it.
        level.HitWall(2);
        Assert.Equal(10, level.boxBody.velocity.x);
        level.HitWall(1);
        Assert.Equal(Vector2.zero, level.boxBody.velocity);
    }

    [Fact]
    public void CancelPausesTheBoxAndItsSongsAndUnpauseResumes()
    {
        LevelScene level = Controlled();
        // A collected key plus one frame starts the songs, so there are playing cues for the pause
        // to stop.
        level.sceneMan.keysCollected = 1;
        level.Frames(1);
        PressCancel(level);
        Assert.True(level.box.isPausedMini);
        Assert.True(level.pauseMenu.GetBool("pause"));
        Assert.True(level.boxBody.IsSleeping());
        Assert.Equal(0, level.boxBody.gravityScale);
        Assert.All(level.cues, cue => Assert.False(cue.isPlaying));

        level.box.UnPauseGameMiniGameBox();
        Assert.False(level.box.isPausedMini);
        Assert.True(level.pauseMenu.GetBool("unpause"));
        Assert.False(level.boxBody.IsSleeping());
        Assert.Equal(3, level.boxBody.gravityScale);
        Assert.All(level.cues, cue => Assert.True(cue.isPlaying));
    }

    [Fact]
    public void NoPauseWhileChangingLevelsOrInThePauseMenuAndSongsOnlyOnceStarted()
    {
        LevelScene level = Controlled();
        // Before the first key the songs have not started, and unpausing does not start them.
        PressCancel(level);
        Assert.True(level.box.isPausedMini);
        level.box.UnPauseGameMiniGameBox();
        Assert.All(level.cues, cue => Assert.False(cue.isPlaying));

        // Cancel is ignored while a level change is under way, and in either of the two pause menu
        // states below.
        level.sceneMan.isChangingLevels = true;
        PressCancel(level);
        Assert.False(level.box.isPausedMini);
        level.sceneMan.isChangingLevels = false;
        foreach (string state in new[] { "PauseManager", "pauseToMenuFromOptions" })
        {
            level.pauseMenu.Play(state);
            PressCancel(level);
            Assert.False(level.box.isPausedMini);
        }
    }

    [Fact]
    public void KeysLayerTheCuesInAndTheFortiethFadesAllOut()
    {
        LevelScene level = Loaded();
        level.sceneMan.keysCollected = 1;
        level.Frames(1);
        Assert.All(level.cues, cue => Assert.True(cue.isPlaying));
        Assert.True(level.changeAnim.GetCurrentAnimatorStateInfo(0).IsName("miniGameSlowZoom"));
        // NoKeyNoise silences the first cue; the loop below expects it back at full volume 60
        // frames after the next key.
        level.handler.NoKeyNoise();
        Assert.Equal(0, level.cues[0].volume);

        // The 5th, 13th, 21st and 29th key after the first each bring in the next cue.
        int[] cueKeys = { 6, 14, 22, 30 };
        // Worked: at 14 keys cuesIn is 2 (keys 6 and 14), so switchNum is 2 and the volumes are 1,
        // 1, 1, 0, 0; cue 0 always counts as in.
        for (int keys = 2; keys <= 40; keys++)
        {
            level.sceneMan.keysCollected = keys;
            level.Frames(60);
            int cuesIn = cueKeys.Count(key => key <= keys);
            Assert.Equal(cuesIn, level.changeAnim.GetInteger("switchNum"));
            Assert.Equal(Enumerable.Range(0, 5).Select(cue => cue <= cuesIn ? 1f : 0f), level.cues.Select(cue => cue.volume));
        }

        // 41 is the fortieth key after the first: after 250 frames switchNum is 5, a level change
        // has begun and the cues sit near half volume; 260 more frames silence them.
        level.sceneMan.keysCollected = 41;
        level.Frames(250);
        Assert.Equal(5, level.changeAnim.GetInteger("switchNum"));
        Assert.True(level.sceneMan.isChangingLevels);
        Assert.All(level.cues, cue => Assert.InRange(cue.volume, .45f, .55f));
        level.Frames(260);
        Assert.All(level.cues, cue => Assert.Equal(0, cue.volume));
    }
}
