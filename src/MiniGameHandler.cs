/*
 * Layers the minigame music according to SceneManagerPro.keysCollected, which it reads every
 * frame. The first key starts all cues together along with a zoom animation. Each later key adds
 * to total, and at totals 5, 13, 21 and 29 the next cue fades up while the animator's switchNum
 * advances. At total 40 all cues fade out and isChangingLevels is kept true.
 */
using UnityEngine;

public class MiniGameHandler : MonoBehaviour
{

    [SerializeField]
    SceneManagerPro sceneMan;
    [SerializeField]
    Animator changeAnim;
    [SerializeField]
    AudioSource[] musicCues;
    [SerializeField]
    float volumeSpeed;

    /// <summary>
    /// This is the index of the next cue to fade up. Cue 0 is never faded here; it is set straight
    /// to 1 or to 0.
    /// </summary>
    int cueNum = 1;
    public bool changed;
    int oldCollected;
    int i;
    int total;
    bool nextCueTurnOn;
    bool animSwitch = true;
    bool finalSwitch;

    // Start is called before the first frame update
    void Start()
    {
        changed = false;
    }

    // Update is called once per frame
    void Update()
    {

        if(sceneMan.keysCollected == 1 && !changed && oldCollected == 0)
        {
            foreach (AudioSource source in musicCues)
            {
                source.Play();
            }
            changeAnim.Play("miniGameSlowZoom");
            changed = true;
            oldCollected++;
        }

        // oldCollected moves up by one per frame, so a jump of several keys is counted over
        // several frames. For example, the sixth key makes total 5 and starts fading cue 1.
        if (changed && oldCollected != sceneMan.keysCollected)
        {
            // Brings cue 0 back after NoKeyNoise muted it, unless the level is ending.
            if (musicCues[0].volume < 1 && !sceneMan.isChangingLevels)
            {
                musicCues[0].volume = 1;
            }

            i++;
            oldCollected++;
            total++;

            if(total == 5 || total == 13 || total == 21 || total == 29)
            {
                nextCueTurnOn = true;
                animSwitch = true;
            }

            if(total == 40)
            {
                finalSwitch = true;
                animSwitch = true;
            }
        }

        if(nextCueTurnOn)
        {
            RaiseVolume(musicCues[cueNum]);
        }

        if (finalSwitch)
        {
            LowerAllVolume(musicCues);
        }
    }

    void RaiseVolume(AudioSource cue)
    {
        if(cueNum == 1 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 1);
            animSwitch = false;
        }
        else if (cueNum == 2 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 2);
            animSwitch = false;
        }
        else if (cueNum == 3 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 3);
            animSwitch = false;
        }
        else if (cueNum == 4 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 4);
            animSwitch = false;
        }
        else if (cueNum == 5 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 5);
            animSwitch = false;
            nextCueTurnOn = false;
        }

        // AudioSource.volume is clamped to 0..1, so the sum lands on exactly 1 and the equality
        // test ends the fade. At volumeSpeed 0.5 this takes two seconds.
        cue.volume += Time.deltaTime * volumeSpeed;

        if (cue.volume == 1)
        {
            cueNum++;
            nextCueTurnOn = false;
        }
    }

    void LowerAllVolume(AudioSource[] cues)
    {

        // This flag is set on every frame of the fade-out, which also blocks restoring cue 0 and
        // stops the box controller from pausing.
        sceneMan.isChangingLevels = true;

        if (cueNum == 5 && animSwitch)
        {
            changeAnim.SetInteger("switchNum", 5);
            animSwitch = false;
        }

        foreach (AudioSource cue in cues)
        {
            // At 0.1 per second, a cue at full volume needs ten seconds to reach 0. Clamping makes
            // the zero test below exact, and because that test reads indices 0 to 4, at least five
            // cues are required.
            cue.volume -= Time.deltaTime * .1f;
        }

        if(cues[0].volume == 0 && cues[1].volume == 0 && cues[2].volume == 0 && cues[3].volume==0 && cues[4].volume==0)
        {
            finalSwitch = false;
        }
    }

    public void PauseSongs()
    {
        foreach(AudioSource source in musicCues)
        {
            source.Pause();
        }
    }

    public void ResumeSongs()
    {
        foreach (AudioSource source in musicCues)
        {
            source.Play();
        }
    }

    public void NoKeyNoise()
    {
        musicCues[0].volume = 0;
    }
}
