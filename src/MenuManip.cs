/*
 * Runs the main menu and its demo variant, keeping every setting in PlayerPrefs. Start seeds
 * default values and fills the three save-file labels. Update stops the EventSystem from losing
 * its selection. The public methods are entry points with no callers in this class; they switch
 * cameras, load scenes, move focus between menu pages and step settings. Settings steps are
 * clamped: volumes to 0..10, rotation speed to 2..4, and extra rotations per file to 0..3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManip : MonoBehaviour
{
    [SerializeField]
    gameQuitter gameqit;
    [SerializeField]
    SceneManagerPro sceneMan;
    [SerializeField]
    GameObject rotCountPanel;
    [SerializeField]
    Camera mainCam;
    [SerializeField]
    Camera subCam;
    [SerializeField]
    Canvas canvas;
    [SerializeField]
    AudioSource noise;
    [SerializeField]
    AudioSource introSong;
    [SerializeField]
    GameObject[] background;
    [SerializeField]
    UnityEngine.EventSystems.EventSystem evsys;
    [SerializeField]
    GameObject firstOptionButton;
    [SerializeField]
    GameObject firstMenuButton;
    [SerializeField]
    GameObject firstFileButton;
    [SerializeField]
    GameObject firstFileMenuButton;
    [SerializeField]
    GameObject firstDeleteButton;
    [SerializeField]
    GameObject firstDeleteCompleteButton;
    [SerializeField]
    GameObject firstLevelSelectButton;
    [SerializeField]
    GameObject firstNotAvailableButton;
    [SerializeField]
    GameObject warningBox;
    [SerializeField]
    Text file1;
    [SerializeField]
    Text file2;
    [SerializeField]
    Text file3;
    [SerializeField]
    Text instructions;

    /// <summary>
    /// Holds the selection from the previous frame, which Update restores when the EventSystem has
    /// none.
    /// </summary>
    GameObject lastSelected;

    // Start is called before the first frame update
    void Start()
    {

        Scene currentScene = SceneManager.GetActiveScene();

        // PlayerPrefs.GetString returns an empty string for a missing key, so the retry binding
        // gets seeded only when it has never been stored.
        if (currentScene.name == "mainMenu")
        {
            if (PlayerPrefs.GetString("AssignedRetry") == null || PlayerPrefs.GetString("AssignedRetry") == "")
            {
                PlayerPrefs.SetString("AssignedRetry", "R");
            }

            LoadDataAgain();
            // A missing key reads as 0, so this block runs only until FirstTimePlaying is stored
            // as 1. It writes volumes of 9 out of 10 and a rotation speed of 3, the middle of its
            // 2..4 range.
            if (PlayerPrefs.GetInt("FirstTimePlaying") == 0)
            {
                PlayerPrefs.SetInt("VCRVolume", 9);
                PlayerPrefs.SetInt("MusicVolume", 9);
                PlayerPrefs.SetInt("RotationSpeed", 3);
                PlayerPrefs.SetInt("Symbols", 1);
                PlayerPrefs.SetInt("FirstTimePlaying", 1);
            }
        }

        // The demo menu overwrites the settings and sets difficulty 2 on all three files each time
        // this scene starts, so changes made in the demo are reset on the next visit.
        if(currentScene.name == "mainMenuDemo")
        {
            PlayerPrefs.SetString("AssignedRetry", "R");
            PlayerPrefs.SetInt("VCRVolume", 9);
            PlayerPrefs.SetInt("MusicVolume", 9);
            PlayerPrefs.SetInt("DifficultyFile1", 2);
            PlayerPrefs.SetInt("DifficultyFile2", 2);
            PlayerPrefs.SetInt("DifficultyFile3", 2);
            PlayerPrefs.SetInt("RotationSpeed", 3);
        }

        // A ControllerActive value other than 0 or 1 leaves the instructions text as it was
        // authored in the scene.
        if (PlayerPrefs.GetInt("ControllerActive") == 1 && instructions != null)
        {
            instructions.text = "A: SELECT    B: BACK";
        }
        else if (PlayerPrefs.GetInt("ControllerActive") == 0 && instructions != null)
        {
            instructions.text = "SPACE: SELECT    ESC: BACK";
        }

        // new GameObject() adds an empty object to the scene, so Update has a non-null fallback
        // before the player has selected anything.
        lastSelected = new GameObject();

    }

    // Update is called once per frame
    void Update()
    {
        // When something clears the selection, for example a mouse click on empty space, focus
        // goes back to the last selected object so keyboard and controller navigation keep
        // working.
        if (evsys.IsActive())
        {
            if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
            {
                // Set the last selected item as selected again.
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(lastSelected);
            }
            else
            {
                // Keep track of the currently selected gameObject (from last Update() call)
                lastSelected = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            }
        }
      
    }

    /// <summary>
    /// The canvas is pointed at subCam so it renders through the camera that is now enabled. The
    /// intro song starts 23 seconds into its clip.
    /// </summary>
    public void NewGameCamSwitch()
    {
        mainCam.enabled = false;
        subCam.enabled = true;
        canvas.worldCamera = subCam;
        noise.Play();
        introSong.time = 23;
        introSong.Play();
        foreach (GameObject background in background)
        {
            background.SetActive(false);
        }
    }

    public void TurnOffCanvas()
    {
        canvas.enabled = false;
    }

    public void ToLevelOne()
    {
        SceneManager.LoadScene("level1");
    }

    public void ToLevelOneDemo()
    {
        // SceneManager.LoadScene finishes on the next frame, so setting File after the call still
        // takes effect before level1 runs. The demo always plays as file 1.
        SceneManager.LoadScene("level1");
        PlayerPrefs.SetInt("File", 1);
    }

    public void ToMainMenu()
    {
        SceneManager.LoadScene("mainMenu");
    }

    public void ToMainMenuDemo()
    {
        SceneManager.LoadScene("mainMenuDemo");
    }

    public void TurnSymbolsOn()
    {
        PlayerPrefs.SetInt("Symbols", 1);
    }

    public void TurnSymbolsOff()
    {
        PlayerPrefs.SetInt("Symbols", 0);
    }

    /// <summary>
    /// Volumes are stored as whole steps from 0 to 10. MusicManager multiplies MusicVolume by 0.1,
    /// so 10 plays at full volume and the default of 9 plays at 0.9. At 10 this call does nothing,
    /// and the decrease below stops at 0.
    /// </summary>
    public void IncreaseVCRVolume()
    {
        int tempVolume = PlayerPrefs.GetInt("VCRVolume");

        if(tempVolume < 10)
        {
            tempVolume++;
            PlayerPrefs.SetInt("VCRVolume", tempVolume);
        }

    }

    public void DecreaseVCRVolume()
    {
        int tempVolume = PlayerPrefs.GetInt("VCRVolume");

        if (tempVolume > 0)
        {
            tempVolume--;
            PlayerPrefs.SetInt("VCRVolume", tempVolume);
        }
    }

    public void IncreaseMusicVolume()
    {
        int tempVolume = PlayerPrefs.GetInt("MusicVolume");

        if (tempVolume < 10)
        {
            tempVolume++;
            PlayerPrefs.SetInt("MusicVolume", tempVolume);
        }

    }

    public void DecreaseMusicVolume()
    {
        int tempVolume = PlayerPrefs.GetInt("MusicVolume");

        if (tempVolume > 0)
        {
            tempVolume--;
            PlayerPrefs.SetInt("MusicVolume", tempVolume);
        }
    }

    /// <summary>
    /// These helpers move keyboard and controller focus to the first button of a menu page.
    /// </summary>
    public void ChangeOptionSelectedButton()
    {
        evsys.SetSelectedGameObject(firstOptionButton);
    }

    public void ChangeFileSelectedButton()
    {
        evsys.SetSelectedGameObject(firstFileButton);
    }

    public void ChangeMenuSelectedButton()
    {
        evsys.SetSelectedGameObject(firstMenuButton);
    }

    public void ChangeFileMenuSelectedButton()
    {
        evsys.SetSelectedGameObject(firstFileMenuButton);
    }

    /// <summary>
    /// After SetSelectedGameObject, calling Select and OnSelect(null) also runs the button's own
    /// select handling, so its selected transition is applied directly.
    /// </summary>
    public void ChangeDeleteSelectedButton()
    {
        evsys.SetSelectedGameObject(firstDeleteButton);
        Button tempButt = firstDeleteButton.GetComponent<Button>();
        tempButt.Select();
        tempButt.OnSelect(null);
    }

    public void ChangeDeleteCompleteSelectedButton()
    {
        evsys.SetSelectedGameObject(firstDeleteCompleteButton);
        Button tempButt = firstDeleteCompleteButton.GetComponent<Button>();
        tempButt.Select();
        tempButt.OnSelect(null);
    }

    public void ChangeLevelSelectSelectedButton()
    {
        evsys.SetSelectedGameObject(firstLevelSelectButton);
        Button tempButt = firstLevelSelectButton.GetComponent<Button>();
        tempButt.Select();
        tempButt.OnSelect(null);
    }

    public void ChangeNotAvailableButton()
    {
        evsys.SetSelectedGameObject(firstNotAvailableButton);
    }

    public void LoadDataAgain()
    {

        // LoadFileData returns the progress of files 1, 2 and 3 in x, y and z, out of 54. For
        // example, 27 gives round(27/54*100) = 50, shown as "50% COMPLETE", and 53 gives 98%. A
        // value of 0 replaces the percentage with EMPTY.
        Vector3 tempVec = gameqit.LoadFileData();
        file1.text = (Mathf.Round(((tempVec.x / 54) * 100)) + "% COMPLETE");
        if(tempVec.x == 0)
        {
            file1.text = "EMPTY";
        }
        file2.text = (Mathf.Round(((tempVec.y / 54) * 100)) + "% COMPLETE");
        if (tempVec.y == 0)
        {
            file2.text = "EMPTY";
        }
        file3.text = (Mathf.Round(((tempVec.z / 54) * 100)) + "% COMPLETE");
        if (tempVec.z == 0)
        {
            file3.text = "EMPTY";
        }
    }

    /// <summary>
    /// Rotation speed stays between 2 and 4: increases stop at 4 and decreases stop at 2.
    /// </summary>
    public void IncreaseRotationSpeed()
    {

        int tempRotations = PlayerPrefs.GetInt("RotationSpeed");

        if (tempRotations < 4)
        {
            tempRotations++;
            PlayerPrefs.SetInt("RotationSpeed", tempRotations);
        }

    }

    public void DecreaseRotationSpeed()
    {
        int tempRotations = PlayerPrefs.GetInt("RotationSpeed");

        if (tempRotations > 2)
        {
            tempRotations--;
            PlayerPrefs.SetInt("RotationSpeed", tempRotations);
        }
    }

    /// <summary>
    /// The rotation panel is shown only when the file difficulty is 1. If no SceneManagerPro is
    /// assigned, the panel is left as it is.
    /// </summary>
    public void CheckForRotIncrease()
    {
        if(sceneMan != null)
        {
            if (sceneMan.fileDiff == 1)
            {
                rotCountPanel.SetActive(true);
            }
            else
            {
                rotCountPanel.SetActive(false);
            }
        }
    }

    public void RidOfRotPanel()
    {
        rotCountPanel.SetActive(false);
    }

    /// <summary>
    /// The extra-rotation count belongs to the file named by the File key and stays between 0 and
    /// 3. A File value outside 1..3 changes nothing.
    /// </summary>
    public void IncreaseRotationCount()
    {
        int tempRotations = 0;

        if (PlayerPrefs.GetInt("File") == 1)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile1");
            if (tempRotations < 3)
            {
                tempRotations++;
                PlayerPrefs.SetInt("AdditionalRotsFile1", tempRotations);
            }
        }
        else if (PlayerPrefs.GetInt("File") == 2)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile2");
            if (tempRotations < 3)
            {
                tempRotations++;
                PlayerPrefs.SetInt("AdditionalRotsFile2", tempRotations);
            }
        }
        else if (PlayerPrefs.GetInt("File") == 3)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile3");
            if (tempRotations < 3)
            {
                tempRotations++;
                PlayerPrefs.SetInt("AdditionalRotsFile3", tempRotations);
            }
        }
    }

    /// <summary>
    /// Works like IncreaseRotationCount but steps down, stopping at 0.
    /// </summary>
    public void DecreaseRotationCount()
    {
        int tempRotations = 0;

        if (PlayerPrefs.GetInt("File") == 1)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile1");
            if (tempRotations > 0)
            {
                tempRotations--;
                PlayerPrefs.SetInt("AdditionalRotsFile1", tempRotations);
            }
        }
        else if (PlayerPrefs.GetInt("File") == 2)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile2");
            if (tempRotations > 0)
            {
                tempRotations--;
                PlayerPrefs.SetInt("AdditionalRotsFile2", tempRotations);
            }
        }
        else if (PlayerPrefs.GetInt("File") == 3)
        {
            tempRotations = PlayerPrefs.GetInt("AdditionalRotsFile3");
            if (tempRotations > 0)
            {
                tempRotations--;
                PlayerPrefs.SetInt("AdditionalRotsFile3", tempRotations);
            }
        }
    }

    /// <summary>
    /// Level select opens only when levelsUnlocked is 54, the same total that LoadDataAgain divides
    /// by. Otherwise the warning box appears and focus moves to its button.
    /// </summary>
    public void CheckForLevelSelect()
    {
        if(gameqit.save.loadedSave.levelsUnlocked == 54)
        {
            GetComponent<Animator>().Play("transToLevelSelect");
        }
        else
        {
            warningBox.SetActive(true);
            ChangeNotAvailableButton();
        }
    }
}
