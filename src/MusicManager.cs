using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one looping track parented to this object and cross-fades, fades out, or pauses into
/// tracks tagged MusicLoop in each new scene, keeping playback positions aligned.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public bool isDone = true;
    public GameObject[] collectedMusic;
    public AudioSource oldLoop;
    private AudioSource newLoop;
    public bool isTransitioning;
    public float transitionSpeed;
    bool justStarted;
    float lastTime;
    public int timer;
    bool hasBecomeChild;
    public float volume;
    public AudioSource boxMuse;
    public bool isPaused;
    public bool fadeSongOut;
    int repeatCounter;
    bool notAgain;

    void Awake()
    {
        if (GameObject.FindGameObjectWithTag("BoxMusicLoop"))
        {
            boxMuse = GameObject.FindGameObjectWithTag("BoxMusicLoop").GetComponent<AudioSource>();
            boxMuse.Play();
        }
        else
        {
            boxMuse = null;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        justStarted = true;
        // The setting is 0..10, so the target volume is 0..1.
        volume = PlayerPrefs.GetInt("MusicVolume") * .1f;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(boxMuse == null)
        {
            if (GameObject.FindGameObjectWithTag("BoxMusicLoop"))
            {
                boxMuse = GameObject.FindGameObjectWithTag("BoxMusicLoop").GetComponent<AudioSource>();
                boxMuse.Play();
            }
        }

        if(isTransitioning)
        {
            
            // Tracks are gathered only when something outside sets timer to 1, so a new scene's
            // loops are found after its own fade-outs.
            if (timer == 1)
            {
                //collects music after fadeouts have already occurred in next scene
                collectedMusic = GameObject.FindGameObjectsWithTag("MusicLoop");
                timer = 0;
            }

            //runs if there are songs already queued and transitioning
            if (transform.childCount != 0)
            {
                Transform cur = transform.GetChild(0);
                if (hasBecomeChild)
                {
                    //runs if there are no songs loaded yet
                    MusicTransitionSolo(oldLoop);
                }
                else
                {
                    if (collectedMusic.Length == 0)
                    {
                        //runs if the new scene has no music: the current track plays on
                        isTransitioning = false;
                    }
                    // Matches by the object's ToString, so only an object named exactly "FadeOut"
                    // starts a fade-out.
                    else if (collectedMusic[0] + "" == "FadeOut" + " (UnityEngine.GameObject)")
                    {
                        //runs if music is being faded out
                        MusicFadeOut(cur.GetComponent<AudioSource>());
                    }
                    else if(collectedMusic[0] + "" == cur.gameObject + "")
                    {
                        //runs if hitting the exact same music track
                        Destroy(collectedMusic[0]);
                        isTransitioning = false;
                    }
                    else if (collectedMusic[0].layer == 21)
                    {
                        //runs if music is being paused
                        oldLoop = transform.GetChild(0).gameObject.GetComponent<AudioSource>();
                        newLoop = collectedMusic[0].GetComponent<AudioSource>();
                        MusicTransitionPause(oldLoop, newLoop);
                    }
                    else
                    {
                        //default to transition between songs
                        oldLoop = transform.GetChild(0).gameObject.GetComponent<AudioSource>();
                        newLoop = collectedMusic[0].GetComponent<AudioSource>();
                        MusicTransition(oldLoop, newLoop);
                    }
                }
                
            }
            else
            {

                // Nothing to play, or a fade-out with nothing playing, ends the transition
                // straight away.
                if(collectedMusic.Length == 0 || collectedMusic[0] + "" == "FadeOut" + " (UnityEngine.GameObject)")
                {
                    isTransitioning = false;
                }
                else
                {
                    //runs if no songs are queued up yet
                    collectedMusic[0].tag = "MusicLoopChild";
                    collectedMusic[0].transform.SetParent(transform);
                    oldLoop = collectedMusic[0].GetComponent<AudioSource>();
                    hasBecomeChild = true;
                    MusicTransitionSolo(oldLoop);
                }
            }
        }

        if (oldLoop != null)
        {

            lastTime = oldLoop.time;

            // Counts loop restarts by seeing time drop under 0.1 s, once per wrap. Every fourth
            // wrap resets boxMuse to the main loop's position.
            if (oldLoop.time <= .1 && !notAgain)
            {
                repeatCounter++;
                notAgain = true;

                if (repeatCounter == 4)
                {
                    repeatCounter = 0;
                    // A scene may have no box music.
                    if (boxMuse != null)
                    {
                        boxMuse.time = oldLoop.time;
                    }
                }
            }
            else if(oldLoop.time > .1)
            {
                notAgain = false;
            }
        }
    }

    public void MusicTransition(AudioSource oldSong, AudioSource newSong)
    {
        //this runs if first world in the game is loaded but should be avoided if not the first world in the game is loaded
        if (justStarted)
        { 
            // Only the very first transition starts the new track silent; later ones keep its
            // current volume.
            newSong.volume = 0;
            justStarted = false;
        }

        if (newSong.isPlaying == false)
        {
            lastTime = oldSong.time;

            // When the new clip is shorter than the current position, the start moves back by half
            // the old clip's length to land inside it.
            if(newSong.clip.length < lastTime)
            {
                lastTime -= (oldSong.clip.length/2);
            }

            newSong.time = lastTime;
            newSong.Play();
        }

        if(oldSong.isPlaying == false)
        {
            //runs if a new song has been loaded in already
            //ensures songs are synced from transitioning
            oldSong.time = lastTime;
            oldSong.Play();
        }

        if (isDone)
        { 
            // The rate scales with target volume, so the fade takes about 1/transitionSpeed
            // seconds whatever the volume. Example: transitionSpeed 0.5 gives 2 s.
            oldSong.volume -= Time.deltaTime * (volume * transitionSpeed);
            newSong.volume += Time.deltaTime * (volume * transitionSpeed);   
        }
        else
        {
            oldSong.volume -= Time.deltaTime * (volume * .05f);
            newSong.volume += Time.deltaTime * (volume * .05f);
        }



        // Finishes only when the old track reaches exactly 0, which Unity's clamp provides.
        if (oldSong.volume == 0 && newSong.volume >= volume)
        {
            newSong.volume = volume;
            // oldLoop follows the newLoop field, which is the same object as newSong in every
            // caller shown.
            oldLoop = newLoop;
            Destroy(oldSong.gameObject);
            newSong.gameObject.tag = "MusicLoopChild";
            newSong.gameObject.transform.SetParent(transform);

            isTransitioning = false;
            // A slow transition (isDone false) is followed by a fade-out request.
            if (!isDone)
            {
                fadeSongOut = true;
            }
        }

    }

    public void MusicTransitionSolo(AudioSource solo)
    {
        //this runs if first world in the game is loaded but should be avoided if not the first world in the game is loaded
        if (justStarted)
        {
            solo.volume = 0;
            justStarted = false;
        }

        if (solo.isPlaying)
        {

            solo.volume += Time.deltaTime * (volume * transitionSpeed);

            if (solo.volume >= volume)
            {
                solo.volume = volume;
                hasBecomeChild = false;
                isTransitioning = false;
            }
            
        }
        else
        {
           
            if (!isPaused)
            {
                //ensures songs are synced from transitioning
                solo.time = lastTime;
                solo.Play();
            }
            
        }

    }

    public void MusicFadeOut(AudioSource oldSong)
    {

        if (!isPaused)
        {
            if(isDone)
            {
                if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("difficultySelect"))
                {
                    oldSong.volume -= Time.deltaTime * (volume * .2f);
                }
                else
                {
                    // Fades out at half the cross-fade rate, except in difficultySelect, where a
                    // fixed 0.2 rate is used.
                    oldSong.volume -= Time.deltaTime * (volume * (transitionSpeed / 2f));
                }
                
            }
            else
            {
                oldSong.volume -= Time.deltaTime * (volume * .035f);
            }
        }

        if (oldSong.volume == 0)
        {
            Destroy(oldSong.gameObject);
            isTransitioning = false;
            if (!isDone)
            {
                isDone = true;
                fadeSongOut = false;
            }
        }

    }

    public void MusicTransitionPause(AudioSource oldSong, AudioSource newSong)
    {
        //this runs if first world in the game is loaded but should be avoided if not the first world in the game is loaded
        if (justStarted)
        { 
            newSong.volume = 0;
            justStarted = false;
        }

        if (newSong.isPlaying == false && !isPaused)
        {
            lastTime = oldSong.time;

            if (newSong.clip.length < lastTime)
            {
                // Unlike MusicTransition, this halves the position to fit a shorter clip.
                lastTime /= 2;
            }

            newSong.time = lastTime;
            newSong.Play();
        }

        if (oldSong.isPlaying == false && !isPaused)
        {
            //runs if a new song has been loaded in already
            //ensures songs are synced from transitioning
            oldSong.time = lastTime;
            oldSong.Play();
        }

        if (!isPaused)
        {
            oldSong.volume -= Time.deltaTime * (volume * .2f); 
        }

        // The new track rises only after the old one reaches silence, so the two never overlap.
        if (oldSong.volume == 0) {

            newSong.volume += Time.deltaTime * (volume * .2f);
            if (newSong.volume >= volume)
            {
                newSong.volume = volume;
                oldLoop = newLoop;
                Destroy(oldSong.gameObject);
                newSong.gameObject.tag = "MusicLoopChild";
                newSong.gameObject.transform.SetParent(transform);

                isTransitioning = false;
            }
            
        }

    }

    public void BoxMuseOn()
    {
        if (boxMuse != null)
        {
            boxMuse.volume += Time.deltaTime * (volume * .8f);
            if (boxMuse.volume >= volume)
            {
                boxMuse.volume = volume;
            }
        }
    }

    public void BoxMuseOff()
    {
        if (boxMuse != null)
        {
            boxMuse.volume -= Time.deltaTime * (volume * .8f);
        }
    }

    public void PitchShiftDown()
    {
        // Pitch stays in 0.3..1 and is copied to the incoming track and to boxMuse, where there is
        // one, so all of them stay at the same speed.
        oldLoop.pitch -= (Time.deltaTime * .8f);

        if(oldLoop.pitch <= .3f)
        {
            oldLoop.pitch = .3f;
        }

        if (isTransitioning && newLoop != null)
        {
            newLoop.pitch = oldLoop.pitch;
        }

        if (boxMuse != null)
        {
            boxMuse.pitch = oldLoop.pitch;
        }
    }

    public void PitchShiftUp()
    {
        oldLoop.pitch += (Time.deltaTime * .8f);

        if (oldLoop.pitch >= 1)
        {
            oldLoop.pitch = 1;
        }

        if (isTransitioning && newLoop != null)
        {
            newLoop.pitch = oldLoop.pitch;
        }

        if (boxMuse != null)
        {
            boxMuse.pitch = oldLoop.pitch;
        }
    }
}
