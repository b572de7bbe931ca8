/*
 * Tests the menu's MenuManip through a MenuScene, with PlayerPrefs as the store the menu reads and
 * writes. Each test loads a named scene, mainMenu or mainMenuDemo, calls menu actions directly,
 * then checks saved values, labels, the event system's selected button, cameras, panels and the
 * active scene. The main menu seeds its defaults only on a first play, while the demo menu
 * overwrites them on every load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// A new instance per test, so Engine.Clear runs before each one; several tests rely on
    /// PlayerPrefs starting without the keys they check.
    /// </summary>
    public MenuTests()
    {
        Engine.Clear();
    }

    /// <summary>
    /// Reads each key with PlayerPrefs.GetInt in the order given, so results line up with the
    /// expected arrays position by position.
    /// </summary>
    static int[] Settings(params string[] keys)
    {
        return keys.Select(PlayerPrefs.GetInt).ToArray();
    }

    static MenuScene Loaded(string sceneName)
    {
        MenuScene scene = new MenuScene(sceneName);
        scene.Load();
        return scene;
    }

    [Fact]
    public void MainMenuSeedsFirstPlayOnlyAndLabelsTheSlots()
    {
        PlayerPrefs.SetInt("LevelsUnlockedFile1", 27);
        PlayerPrefs.SetInt("LevelsUnlockedFile3", 1);
        MenuScene scene = Loaded("mainMenu");
        // The labels fit a share of 54 levels, the count that unlocks level select below: 27 gives
        // 50%, 1 gives 1.85%, shown as 2%, and a slot with no value reads EMPTY.
        Assert.Equal(new[] { "50% COMPLETE", "EMPTY", "2% COMPLETE" }, new[] { scene.file1.text, scene.file2.text, scene.file3.text });
        Assert.Equal("R", PlayerPrefs.GetString("AssignedRetry"));
        // First-play defaults, with FirstTimePlaying itself now at 1.
        Assert.Equal(new[] { 9, 9, 3, 1, 1 }, Settings("VCRVolume", "MusicVolume", "RotationSpeed", "Symbols", "FirstTimePlaying"));

        // A later visit keeps what the player chose.
        PlayerPrefs.SetString("AssignedRetry", "T");
        PlayerPrefs.SetInt("VCRVolume", 4);
        // PlayerPrefs is not cleared between the two loads, so this load sees what the first one
        // wrote.
        Loaded("mainMenu");
        Assert.Equal("T", PlayerPrefs.GetString("AssignedRetry"));
        Assert.Equal(4, PlayerPrefs.GetInt("VCRVolume"));
    }

    [Fact]
    public void DemoMenuResetsItsSettingsOnEveryLoad()
    {
        PlayerPrefs.SetInt("FirstTimePlaying", 1);
        PlayerPrefs.SetString("AssignedRetry", "T");
        PlayerPrefs.SetInt("VCRVolume", 4);
        PlayerPrefs.SetInt("DifficultyFile2", 1);
        PlayerPrefs.SetInt("RotationSpeed", 4);
        // FirstTimePlaying is already 1 and every value was changed, yet the demo load puts back
        // R, volumes of 9, difficulty 2 in all three slots and rotation speed 3.
        Loaded("mainMenuDemo");
        Assert.Equal("R", PlayerPrefs.GetString("AssignedRetry"));
        Assert.Equal(new[] { 9, 9, 2, 2, 2, 3 }, Settings("VCRVolume", "MusicVolume", "DifficultyFile1", "DifficultyFile2", "DifficultyFile3", "RotationSpeed"));
    }

    [Fact]
    public void InstructionsFollowTheControllerSetting()
    {
        Assert.Equal("SPACE: SELECT    ESC: BACK", Loaded("mainMenu").instructions.text);
        // Set to 1, the controller wording replaces the keyboard one on the next load.
        PlayerPrefs.SetInt("ControllerActive", 1);
        Assert.Equal("A: SELECT    B: BACK", Loaded("mainMenu").instructions.text);

        // A menu without an instructions text still opens.
        MenuScene scene = new MenuScene("mainMenu");
        // The menu's instructions field is set to null before Load; the test passes as long as
        // Load does not throw.
        Engine.Wire(scene.menu, "instructions", null);
        scene.Load();
    }

    [Fact]
    public void LostFocusReturnsToTheLastSelected()
    {
        MenuScene scene = Loaded("mainMenu");
        scene.menu.ChangeMenuSelectedButton();
        // The first Update runs while firstMenuButton is selected; once the selection is cleared,
        // the second Update puts it back.
        Engine.Run("Update", 1, scene.menu);
        scene.evsys.SetSelectedGameObject(null);
        Engine.Run("Update", 1, scene.menu);
        Assert.Equal("firstMenuButton", scene.evsys.currentSelectedGameObject.name);
    }

    [Fact]
    public void NewGameSwitchesCamerasAndStartsTheIntro()
    {
        MenuScene scene = Loaded("mainMenu");
        scene.menu.NewGameCamSwitch();
        Assert.False(scene.mainCam.enabled);
        Assert.True(scene.subCam.enabled);
        Assert.Same(scene.subCam, scene.canvas.worldCamera);
        Assert.True(scene.noise.isPlaying);
        Assert.True(scene.introSong.isPlaying);
        // The intro song starts 23 seconds in, not at the beginning.
        Assert.Equal(23, scene.introSong.time);
        Assert.All(scene.background, background => Assert.False(background.activeSelf));
        // The canvas stays on after the camera switch until TurnOffCanvas is called.
        scene.menu.TurnOffCanvas();
        Assert.False(scene.canvas.enabled);
    }

    [Fact]
    public void ButtonsChangeTheScene()
    {
        MenuManip menu = Loaded("mainMenu").menu;
        // The demo's level one entry also saves File as 1.
        menu.ToLevelOneDemo();
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("File"));
        menu.ToMainMenuDemo();
        Assert.Equal("mainMenuDemo", SceneManager.GetActiveScene().name);
        menu.ToMainMenu();
        Assert.Equal("mainMenu", SceneManager.GetActiveScene().name);
        menu.ToLevelOne();
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OptionsStayWithinTheirBounds()
    {
        MenuManip menu = Loaded("mainMenu").menu;
        for (int i = 0; i < 3; i++)
        {
            menu.IncreaseVCRVolume();
            menu.IncreaseMusicVolume();
            menu.IncreaseRotationSpeed();
        }
        // Worked: from the defaults 9, 9 and 3, three increases stop at the caps 10, 10 and 4.
        Assert.Equal(new[] { 10, 10, 4 }, Settings("VCRVolume", "MusicVolume", "RotationSpeed"));
        for (int i = 0; i < 12; i++)
        {
            menu.DecreaseVCRVolume();
            menu.DecreaseMusicVolume();
            menu.DecreaseRotationSpeed();
        }
        // Twelve decreases, more than any range needs, stop at the floors 0, 0 and 2.
        Assert.Equal(new[] { 0, 0, 2 }, Settings("VCRVolume", "MusicVolume", "RotationSpeed"));
        menu.TurnSymbolsOff();
        Assert.Equal(0, PlayerPrefs.GetInt("Symbols"));
        menu.TurnSymbolsOn();
        Assert.Equal(1, PlayerPrefs.GetInt("Symbols"));
    }

    [Fact]
    public void EachPanelFocusesItsFirstButton()
    {
        MenuScene scene = Loaded("mainMenu");
        MenuManip menu = scene.menu;
        (Action press, string button)[] panels =
        {
            (menu.ChangeOptionSelectedButton, "firstOptionButton"),
            (menu.ChangeFileSelectedButton, "firstFileButton"),
            (menu.ChangeMenuSelectedButton, "firstMenuButton"),
            (menu.ChangeFileMenuSelectedButton, "firstFileMenuButton"),
            (menu.ChangeDeleteSelectedButton, "firstDeleteButton"),
            (menu.ChangeDeleteCompleteSelectedButton, "firstDeleteCompleteButton"),
            (menu.ChangeLevelSelectSelectedButton, "firstLevelSelectButton"),
            (menu.ChangeNotAvailableButton, "firstNotAvailableButton"),
        };
        foreach ((Action press, string button) in panels)
        {
            press();
            Assert.Equal(button, scene.evsys.currentSelectedGameObject.name);
        }
    }

    [Fact]
    public void RotationsPanelShowsOnlyForTheLoadedSlotsDifficultyOne()
    {
        PlayerPrefs.SetInt("File", 2);
        PlayerPrefs.SetInt("DifficultyFile2", 1);
        MenuScene scene = Loaded("mainMenu");
        // Shown because the loaded slot, 2, has DifficultyFile2 at 1.
        scene.menu.CheckForRotIncrease();
        Assert.True(scene.rotCountPanel.activeSelf);
        scene.menu.RidOfRotPanel();
        Assert.False(scene.rotCountPanel.activeSelf);

        scene.rotCountPanel.SetActive(true);
        // Changing only the scene manager's fileDiff, not PlayerPrefs, is enough to hide the
        // panel.
        scene.sceneMan.fileDiff = 2;
        scene.menu.CheckForRotIncrease();
        Assert.False(scene.rotCountPanel.activeSelf);

        // Without a scene manager the panel is left as it is.
        scene.rotCountPanel.SetActive(true);
        Engine.Wire(scene.menu, "sceneMan", null);
        scene.menu.CheckForRotIncrease();
        Assert.True(scene.rotCountPanel.activeSelf);
    }

    [Fact]
    public void ExtraRotationsAreCountedPerSlotWithinZeroToThree()
    {
        MenuManip menu = Loaded("mainMenu").menu;
        string[] slots = { "AdditionalRotsFile1", "AdditionalRotsFile2", "AdditionalRotsFile3" };
        for (int file = 1; file <= 3; file++)
        {
            PlayerPrefs.SetInt("File", file);
            // Five presses each way against a range of 0 to 3: only the slot named by File moves,
            // stopping at 3 and then at 0.
            for (int i = 0; i < 5; i++)
            {
                menu.IncreaseRotationCount();
            }
            Assert.Equal(Enumerable.Range(1, 3).Select(slot => slot == file ? 3 : 0), Settings(slots));
            for (int i = 0; i < 5; i++)
            {
                menu.DecreaseRotationCount();
            }
            Assert.Equal(new[] { 0, 0, 0 }, Settings(slots));
        }
        PlayerPrefs.SetInt("File", 4);
        // File 4 names no slot, so no counter moves.
        menu.IncreaseRotationCount();
        Assert.Equal(new[] { 0, 0, 0 }, Settings(slots));
    }

    [Fact]
    public void LevelSelectNeedsEveryLevelOfTheLoadedSlot()
    {
        PlayerPrefs.SetInt("File", 2);
        // Slot 2 has all 54 levels and slot 3 one fewer; only the slot chosen by File decides.
        PlayerPrefs.SetInt("LevelsUnlockedFile2", 54);
        PlayerPrefs.SetInt("LevelsUnlockedFile3", 53);
        MenuScene scene = Loaded("mainMenu");
        Animator animator = scene.menu.GetComponent<Animator>();
        scene.menu.CheckForLevelSelect();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("transToLevelSelect"));
        Assert.False(scene.warningBox.activeSelf);

        // Reset the animator so the second check cannot see the transition left by the first.
        animator.Play("mainMenu");
        PlayerPrefs.SetInt("File", 3);
        scene.menu.CheckForLevelSelect();
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("transToLevelSelect"));
        // Refused: instead of the transition, the warning box opens with its first button focused.
        Assert.True(scene.warningBox.activeSelf);
        Assert.Equal("firstNotAvailableButton", scene.evsys.currentSelectedGameObject.name);
    }
}
