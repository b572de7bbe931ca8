/*
 * Tests the music manager through a MusicScene: AddLoop adds a named track with a clip length for
 * the manager to pick up, and Transition runs frames, at most the given number, and returns how
 * many the change took. The tests check fade-in and cross-fades, that a new track keeps the old
 * one's position, the FadeOut track and its scene-dependent rate, the layer 21 rule, box music
 * following the track's loop, and the pitch shift bounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MusicTests
{
    public MusicTests()
    {
        Engine.Clear();
    }

    // A music scene whose first track, worldOne, has faded in to full volume.
    static MusicScene Playing(bool withBoxMusic = true)
    {
        // Volume 10 makes full track volume 1; the next test's 8 gives 0.8.
        PlayerPrefs.SetInt("MusicVolume", 10);
        MusicScene music = new MusicScene(withBoxMusic);
        music.AddLoop("worldOne", 120);
        music.Transition(500);
        return music;
    }

    [Fact]
    public void FirstTrackFadesInThenANewSceneCrossFadesFromItsPosition()
    {
        PlayerPrefs.SetInt("MusicVolume", 8);
        MusicScene music = new MusicScene();
        AudioSource one = music.AddLoop("worldOne", 120);
        // 50 frames in, the track is still on its way to 0.8.
        music.Transition(50);
        Assert.InRange(one.volume, .1f, .7f);
        music.Frames(100);
        Assert.False(music.manager.isTransitioning);
        Assert.Equal(.8f, one.volume);
        Assert.Same(one.transform, music.manager.transform.GetChild(0));

        one.time = 30;
        AudioSource two = music.AddLoop("worldTwo", 120);
        music.Transition(50);
        // The new track starts where the old one was, 30 seconds in.
        Assert.Equal(30, two.time);
        Assert.InRange(two.volume, .1f, .7f);
        Assert.InRange(one.volume, .1f, .7f);
        music.Frames(100);
        // After the cross-fade the old track is gone and the new one is the manager's only child.
        Assert.True(one == null);
        Assert.Equal(.8f, two.volume);
        Assert.Equal(1, music.manager.transform.childCount);
        Assert.Same(two.transform, music.manager.transform.GetChild(0));
        Assert.Equal("MusicLoopChild", two.gameObject.tag);
        Assert.False(music.manager.fadeSongOut);
    }

    [Fact]
    public void NoTrackOrTheSameTrackPlaysOnAndAShorterClipStartsHalfTheOldClipEarlier()
    {
        MusicScene music = Playing();
        AudioSource one = music.manager.oldLoop;
        one.time = 70;
        // With no new track the transition ends in one frame and the old track plays on.
        Assert.Equal(1, music.Transition(500));
        Assert.Same(one, music.manager.transform.GetChild(0).GetComponent<AudioSource>());
        AudioSource again = music.AddLoop("worldOne", 120);
        // Adding the playing track again changes nothing: the duplicate is removed and the old one
        // keeps full volume.
        Assert.Equal(1, music.Transition(500));
        Assert.True(again == null);
        Assert.Same(one, music.manager.transform.GetChild(0).GetComponent<AudioSource>());
        Assert.Equal(1, one.volume);

        AudioSource shorter = music.AddLoop("worldTwo", 60);
        music.Transition(1);
        // Worked: the old track was at 70 of a 120 clip; half of 120 is 60, so the 60-long clip
        // starts at 70 - 60 = 10.
        Assert.Equal(10, shorter.time);
    }

    [Fact]
    public void FadeOutRemovesTheTrackAtItsOwnRateInDifficultySelect()
    {
        int[] frames = new int[2];
        string[] scenes = { "level1", "difficultySelect" };
        for (int i = 0; i < 2; i++)
        {
            // Cleared per scene, and the scene is loaded before the music scene is built.
            Engine.Clear();
            SceneManager.LoadScene(scenes[i]);
            MusicScene music = Playing();
            music.AddLoop("FadeOut", 1);
            // Each run returns how many frames the FadeOut took; the counts fit 50 frames a
            // second, 4 s giving about 200 and 5 s about 250.
            frames[i] = music.Transition(1000);
            Assert.Equal(0, music.manager.transform.childCount);
        }
        // Half of transitionSpeed 0.5 takes 4 s; the fixed 0.2 takes 5 s.
        Assert.InRange(frames[0], 199, 202);
        Assert.InRange(frames[1], 249, 252);
    }

    [Fact]
    public void Layer21TrackComesInOnlyOnceTheOldIsSilent()
    {
        MusicScene music = Playing();
        AudioSource one = music.manager.oldLoop;
        AudioSource paused = music.AddLoop("pauseLoop", 120);
        // Set before the transition: the track plays silent while the old one fades and comes up
        // only once the old one is gone.
        paused.gameObject.layer = 21;
        music.Transition(200);
        Assert.InRange(one.volume, .1f, .3f);
        Assert.True(paused.isPlaying);
        Assert.Equal(0, paused.volume);
        music.Frames(1000);
        Assert.True(one == null);
        Assert.Equal(1, paused.volume);
        Assert.Same(paused.transform, music.manager.transform.GetChild(0));
    }

    [Fact]
    public void SlowTransitionAsksForAFadeOutNext()
    {
        MusicScene music = Playing();
        music.manager.isDone = false;
        music.AddLoop("worldTwo", 120);
        // With isDone false this change takes about 1000 frames and leaves fadeSongOut set.
        Assert.InRange(music.Transition(5000), 990, 1010);
        Assert.True(music.manager.fadeSongOut);

        music.AddLoop("FadeOut", 1);
        music.Transition(5000);
        // The FadeOut track then empties the manager, sets isDone and clears fadeSongOut.
        Assert.Equal(0, music.manager.transform.childCount);
        Assert.True(music.manager.isDone);
        Assert.False(music.manager.fadeSongOut);
    }

    [Fact]
    public void BoxMusicPlaysFadesAndFollowsEveryFourthWrap()
    {
        MusicScene music = Playing();
        Assert.True(music.boxMusic.isPlaying);
        // A hundred calls each way reach the bounds of 1 and 0.
        for (int i = 0; i < 100; i++)
        {
            music.manager.BoxMuseOn();
        }
        Assert.Equal(1, music.boxMusic.volume);
        for (int i = 0; i < 100; i++)
        {
            music.manager.BoxMuseOff();
        }
        Assert.Equal(0, music.boxMusic.volume);

        // The track's start was the first wrap, so the fourth comes three wraps later.
        AudioSource loop = music.manager.oldLoop;
        // Moved off the loop's position so that a resync shows as a jump to the loop's time.
        music.boxMusic.time = 50;
        for (int wrap = 2; wrap <= 4; wrap++)
        {
            Assert.Equal(50, music.boxMusic.time);
            // Setting the loop's time high and then near zero makes one wrap per pass; the box
            // music holds at 50 until the fourth wrap.
            loop.time = 60;
            Engine.Run("Update", 1, music.manager);
            loop.time = .05f;
            Engine.Run("Update", 1, music.manager);
        }
        Assert.Equal(.05f, music.boxMusic.time);
    }

    [Fact]
    public void WithoutBoxMusicTheFourthWrapAndPitchShiftsGoOn()
    {
        // Without box music the same wraps run, and pitch shifts still act on the track.
        MusicScene music = Playing(false);
        AudioSource loop = music.manager.oldLoop;
        for (int wrap = 2; wrap <= 4; wrap++)
        {
            loop.time = 60;
            Engine.Run("Update", 1, music.manager);
            loop.time = .05f;
            Engine.Run("Update", 1, music.manager);
        }
        music.manager.PitchShiftDown();
        Assert.True(loop.pitch < 1);
        music.manager.PitchShiftUp();
        Assert.Equal(1, loop.pitch);
    }

    [Fact]
    public void PitchShiftsStayWithinBoundsAndReachTheIncomingTrackAndBoxMusic()
    {
        MusicScene music = Playing();
        AudioSource one = music.manager.oldLoop;
        AudioSource two = music.AddLoop("worldTwo", 120);
        // One frame into the cross-fade, so both tracks are present when the pitch changes.
        music.Transition(1);
        for (int i = 0; i < 100; i++)
        {
            music.manager.PitchShiftDown();
        }
        // A hundred shifts down stop at 0.3 and a hundred up at 1, on the old, incoming and box
        // tracks alike.
        Assert.Equal(new[] { .3f, .3f, .3f }, new[] { one.pitch, two.pitch, music.boxMusic.pitch });
        for (int i = 0; i < 100; i++)
        {
            music.manager.PitchShiftUp();
        }
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { one.pitch, two.pitch, music.boxMusic.pitch });
    }
}
