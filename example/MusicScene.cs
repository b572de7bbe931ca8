using UnityEngine;

/// <summary>
/// The music manager that follows the player, the box music, and each scene's looping tracks.
/// </summary>
public class MusicScene
{
    public AudioSource boxMusic;
    public MusicManager manager = Engine.Make<MusicManager>("MusicManager");

    // Not every scene has box music.
    public MusicScene(bool withBoxMusic = true)
    {
        if (withBoxMusic)
        {
            boxMusic = Engine.Make<AudioSource>("BoxMusic");
            boxMusic.gameObject.tag = "BoxMusicLoop";
            boxMusic.volume = 0;
        }
        manager.transitionSpeed = .5f;
        Engine.Load(manager);
    }

    // A scene's looping track, tagged for the manager to find; it starts silent.
    public AudioSource AddLoop(string name, float seconds)
    {
        AudioSource loop = Engine.Make<AudioSource>(name);
        loop.gameObject.tag = "MusicLoop";
        loop.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        loop.volume = 0;
        return loop;
    }

    // What the scene-changing code does once the new scene is in: asks for a transition, then lets
    // frames pass until it is over or maxFrames have gone. Returns the frames it took.
    public int Transition(int maxFrames)
    {
        manager.isTransitioning = true;
        manager.timer = 1;
        return Frames(maxFrames);
    }

    public int Frames(int maxFrames)
    {
        int frames = 0;
        while (manager.isTransitioning && frames < maxFrames)
        {
            Engine.Run("Update", 1, manager);
            frames++;
        }
        return frames;
    }
}
