/*
 * Builds a menu scene and fills MenuManip's serialized fields from its own public fields, matching
 * them by name, as the scene file would. The constructor runs after the field initialisers, so
 * menu is made last and then wired. Load sends Awake and then Start to the scene manager and the
 * menu only.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The objects of a menu scene, wired to MenuManip as the scene wires them. The public fields
/// below the script carry the names of the fields they fill.
/// </summary>
public class MenuScene
{
    public MenuManip menu;
    public gameQuitter gameqit = Engine.Make<gameQuitter>("GameQuitter");
    public SceneManagerPro sceneMan = Engine.Make<SceneManagerPro>("SceneManager");
    public GameObject rotCountPanel = new GameObject("RotCountPanel");
    public Camera mainCam = Engine.Make<Camera>("MainCamera");
    public Camera subCam = Engine.Make<Camera>("SubCamera");
    public Canvas canvas = Engine.Make<Canvas>("Canvas");
    public AudioSource noise = Engine.Make<AudioSource>("Noise");
    public AudioSource introSong = Engine.Make<AudioSource>("IntroSong");
    public GameObject[] background = { new GameObject("Background1"), new GameObject("Background2") };
    public EventSystem evsys = Engine.Make<EventSystem>("EventSystem");
    public GameObject warningBox = new GameObject("WarningBox");
    public Text file1 = Engine.Make<Text>("File1");
    public Text file2 = Engine.Make<Text>("File2");
    public Text file3 = Engine.Make<Text>("File3");
    public Text instructions = Engine.Make<Text>("Instructions");

    public MenuScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        subCam.enabled = false;
        rotCountPanel.SetActive(false);
        warningBox.SetActive(false);
        // Made after every initialised object, so it follows them in GameObject.all.
        menu = Engine.Make<MenuManip>("Menu");
        menu.gameObject.AddComponent<Animator>();
        // GetFields gives public fields only; a new public field here needs a MenuManip field of
        // the same name and a fitting type, or Wire throws.
        foreach (FieldInfo field in GetType().GetFields())
        {
            if (field.Name != "menu")
            {
                Engine.Wire(menu, field.Name, field.GetValue(this));
            }
        }
        foreach (string button in new[] { "firstOptionButton", "firstMenuButton", "firstFileButton", "firstFileMenuButton", "firstDeleteButton", "firstDeleteCompleteButton", "firstLevelSelectButton", "firstNotAvailableButton" })
        {
            // Each button field gets its own object named after the field, and the GameObject, not
            // the Button, is wired.
            Engine.Wire(menu, button, Engine.Make<Button>(button).gameObject);
        }
    }

    public void Load()
    {
        Engine.Load(sceneMan, menu);
    }
}
