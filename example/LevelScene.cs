/*
 * Builds a level's objects and fills its scripts' serialized fields by name, as a scene file
 * would. Most objects come from the field initialisers; the constructor then names the active
 * scene, adds animators and bodies, and wires the scripts. Load, Frames, EnterBox and HitWall then
 * stand in for the player loop and the physics engine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The objects of a level with the mini-game box, its layered music and the hint box, wired as the
/// scene wires them.
/// </summary>
public class LevelScene
{
    public SceneManagerPro sceneMan = Engine.Make<SceneManagerPro>("SceneManager");
    public Animator pauseMenu = Engine.Make<Animator>("PauseMenu");
    public MiniGameHandler handler = Engine.Make<MiniGameHandler>("MiniGameMusic");
    public Animator changeAnim;
    public AudioSource[] cues = new AudioSource[5];
    public MiniGameBoxControllerScript box = Engine.Make<MiniGameBoxControllerScript>("MiniGameBox");
    public Rigidbody2D boxBody;
    public Animator miniGameAnim;
    public GameObject player = new GameObject("Player");
    public MessageManagerScript hints = Engine.Make<MessageManagerScript>("Hints");
    public Text hintText = Engine.Make<Text>("HintText");

    public LevelScene()
    {
        // The stub's LoadScene only sets the active scene's name, so it is already level1 when
        // Load sends Awake and Start.
        SceneManager.LoadScene("level1");
        changeAnim = handler.gameObject.AddComponent<Animator>();
        for (int i = 0; i < cues.Length; i++)
        {
            cues[i] = Engine.Make<AudioSource>("Cue" + i);
            // Only the first cue is heard from the start; the handler fades the others in.
            cues[i].volume = i == 0 ? 1 : 0;
        }
        // Engine.Wire sets fields by exact name through reflection; a name the script lacks makes
        // GetField return null and the call throws.
        Engine.Wire(handler, "sceneMan", sceneMan);
        Engine.Wire(handler, "changeAnim", changeAnim);
        Engine.Wire(handler, "musicCues", cues);
        Engine.Wire(handler, "volumeSpeed", 1f);

        boxBody = box.gameObject.AddComponent<Rigidbody2D>();
        miniGameAnim = box.gameObject.AddComponent<Animator>();
        Engine.Wire(box, "sceneMan", sceneMan);
        Engine.Wire(box, "pauseMenu", pauseMenu);
        Engine.Wire(box, "miniGame", handler);
        Engine.Wire(box, "miniGameAnim", miniGameAnim);

        player.tag = "Player";
        player.transform.position = new Vector3(-4, 2, 0);
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<PlayerControllerCollide>();
        player.AddComponent<BoxCollider2D>();

        // Twelve hints, hint 0 to hint 11; Program asks for thirteen, one more than there are.
        string[] messages = new string[12];
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i] = "hint " + i;
        }
        Engine.Wire(hints, "messages", messages);
        Engine.Wire(hints, "messageBox", hintText);
    }

    public void Load()
    {
        Engine.Load(sceneMan, handler, box, hints);
    }

    // Frames of the game loop, with the physics tick in each.
    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // FixedUpdate goes before Update within a frame, and only the box gets it; the scene
            // manager and hints get neither message.
            Engine.Run("FixedUpdate", 1, box);
            Engine.Run("Update", 1, box, handler);
        }
    }

    public void EnterBox()
    {
        // The player's collider is the message's one argument, which the stub's SendMessage passes
        // to a method that takes a parameter.
        box.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
    }

    public void HitWall(int wallNum)
    {
        // Each call leaves a new Wall-tagged object in the scene, whose DontGoThroughMonitor holds
        // the number.
        GameObject wall = new GameObject("Wall" + wallNum);
        wall.tag = "Wall";
        wall.AddComponent<DontGoThroughMonitor>().wallNum = wallNum;
        Collision2D collision = new Collision2D();
        collision.gameObject = wall;
        box.gameObject.SendMessage("OnCollisionEnter2D", collision);
    }
}
