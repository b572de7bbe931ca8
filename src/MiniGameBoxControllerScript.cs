/*
 * Takes control of a Player-tagged object that enters the trigger and then lets input steer this
 * box. The player is frozen, parented to the box and eased toward the origin over a few dozen
 * physics steps. Then a meld animation plays and the player is hidden. After BeginControl,
 * FixedUpdate drives the box's Rigidbody2D from the movement axes. Update opens the pause menu on
 * Cancel, and UnPauseGameMiniGameBox undoes the pause. Both also pause or resume MiniGameHandler's
 * music once it has started.
 */
using UnityEngine;

public class MiniGameBoxControllerScript : MonoBehaviour
{

    public bool isBeingControlled;
    public bool isPausedMini;
    public Vector2 movement;
    Rigidbody2D rigBigBox;
    [SerializeField]
    SceneManagerPro sceneMan;
    [SerializeField]
    Animator pauseMenu;
    [SerializeField]
    MiniGameHandler miniGame;
    [SerializeField]
    Animator miniGameAnim;
    [SerializeField]
    BoxCollider2D secondCollider;
    bool changed;
    Collider2D playa;
    float timeToCenter;
    bool playedAnim;
    Vector3 enterPosition;
    float timeToAdd;
    bool isNowControlling;

    Vector2 refVelocity = Vector2.zero;
    [SerializeField]
    GameObject[] monitorWalls;
    [SerializeField]
    BoxCollider2D[] floorColliders;

    // Start is called before the first frame update
    void Start()
    {
        isBeingControlled = false;
        isPausedMini = false;
        changed = false;
        rigBigBox = gameObject.GetComponent<Rigidbody2D>();
        timeToCenter = 0;
        timeToAdd = .05f;
        playedAnim = false;
        enterPosition = Vector3.zero;
        isNowControlling = false;
    }

    private void FixedUpdate()
    {
        if (isBeingControlled)
        {
            if (timeToCenter < 1)
            {
                // The step starts at 0.05 and shrinks by 0.0012 each step, so the motion eases
                // out. After n steps t = 0.05n - 0.0006n(n-1), which is about 0.992 at n = 31 and
                // 1.005 at n = 32; t is then clamped to 1. Lerp uses t from before the increment.
                playa.transform.position = Vector3.Lerp(enterPosition, new Vector3(0,0,11.07f), timeToCenter);
                timeToCenter += timeToAdd;
                timeToAdd -= .0012f;

                if(timeToCenter >= 1)
                {
                    timeToCenter = 1;
                }
            }
            else
            {
                // Because of playedAnim, the meld animation and hiding of the player happen on one
                // physics step only.
                if (!playedAnim)
                {
                    miniGameAnim.Play("miniGame2PlayerMeld");
                    playa.gameObject.SetActive(false);
                    playedAnim = true;
                }
                else
                {
                    if (isNowControlling && !isPausedMini)
                    {
                        // The velocity applied here is the movement computed on the previous step,
                        // so input takes effect one physics step late.
                        rigBigBox.velocity = movement;
                        movement = rigBigBox.velocity;

                        // The keyboard Horizontal axis takes priority over HorizontalJoy, and with
                        // neither pressed x is zero. A full axis gives 20 units per second; y
                        // comes only from Vertical.
                        if (Input.GetAxis("Horizontal") != 0)
                        {
                            movement.x = Input.GetAxis("Horizontal") * 20;
                        }
                        else if (Input.GetAxis("HorizontalJoy") != 0)
                        {
                            movement.x = Input.GetAxis("HorizontalJoy") * 20;
                        }
                        else 
                        {
                            movement.x = 0;
                        }
                        movement.y = Input.GetAxis("Vertical") * 20;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pausing is possible only while the box is being steered, no level change is under way,
        // the game is not already paused, and the pause animator is in neither listed state.
        if (isNowControlling && Input.GetButtonDown("Cancel") && sceneMan.isChangingLevels == false && isPausedMini == false)
        {
            if (!pauseMenu.GetCurrentAnimatorStateInfo(0).IsName("PauseManager"))
            {
                if (!pauseMenu.GetCurrentAnimatorStateInfo(0).IsName("pauseToMenuFromOptions"))
                {
                    isPausedMini = true;
                    pauseMenu.SetTrigger("pause");
                    // Sleeping the body and zeroing its gravity keep the box still while the menu
                    // is open.
                    rigBigBox.Sleep();
                    rigBigBox.gravityScale = 0;
                    // The handler's flag: the songs are paused only once the first key has
                    // started them.
                    if (miniGame.changed)
                    {
                        miniGame.PauseSongs();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any collider tagged Player takes this path, and it must carry a Rigidbody2D,
    /// PlayerControllerCollide and BoxCollider2D. Making the body kinematic and disabling its
    /// controller and collider leave its movement to FixedUpdate alone.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D player)
    {
        if (player.tag == "Player")
        {
            enterPosition = player.transform.position;
            playa = player;
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            player.GetComponent<Rigidbody2D>().gravityScale = 0;
            player.transform.SetParent(transform);
            player.GetComponent<PlayerControllerCollide>().enabled = false;
            player.GetComponent<BoxCollider2D>().enabled = false;
            isBeingControlled = true;
        }
    }

    public void BeginControl()
    {
        isNowControlling = true;
    }

    public void UnPauseGameMiniGameBox()
    {
        pauseMenu.SetTrigger("unpause");
        rigBigBox.WakeUp();
        // Gravity is set to 3 no matter what it was before the pause.
        rigBigBox.gravityScale = 3;
        isPausedMini = false;
        if (miniGame.changed)
        {
            miniGame.ResumeSongs();
        }
    }

    private void OnCollisionEnter2D(Collision2D wall)
    {
        // Every Wall-tagged object the box collides with must carry DontGoThroughMonitor. Only
        // walls numbered 1 stop the box outright.
        if(wall.gameObject.tag == "Wall" && wall.gameObject.GetComponent<DontGoThroughMonitor>().wallNum == 1)
        {
            rigBigBox.velocity = Vector2.zero;
        }
    }
}
