/*
 * Plays three runs in one process: a main menu then a demo menu, a level with the mini-game box,
 * and the music manager alone. The menus and the level share the stubs' static state, so objects
 * and prefs from one stay in the next. Engine.Clear before the music run wipes both.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part for the scripts: builds each scene, sends the engine's messages, presses
/// a few buttons as the UI would, and prints what the scripts produce.
/// </summary>
public class Program
{
    static void Main()
    {
        Engine.Clear();
        // Slots 1 and 3 get 27 and 54 levels; slot 2 has no key, so gameQuitter.LoadFileData reads
        // it as 0, giving (27, 0, 54). File 3 makes slot 3 the loaded one, and
        // SceneManagerPro.Start then reads DifficultyFile3, so fileDiff is 1.
        PlayerPrefs.SetInt("LevelsUnlockedFile1", 27);
        PlayerPrefs.SetInt("LevelsUnlockedFile3", 54);
        PlayerPrefs.SetInt("File", 3);
        PlayerPrefs.SetInt("DifficultyFile3", 1);
        MenuScene main = new MenuScene("mainMenu");
        main.Load();
        Console.WriteLine("Main menu slots: " + main.file1.text + " | " + main.file2.text + " | " + main.file3.text);
        Console.WriteLine("Instructions: " + main.instructions.text);
        main.menu.IncreaseMusicVolume();
        main.menu.IncreaseMusicVolume();
        main.menu.DecreaseRotationSpeed();
        main.menu.TurnSymbolsOff();
        main.menu.CheckForRotIncrease();
        main.menu.IncreaseRotationCount();
        Console.WriteLine("After music up twice, rotation speed down, symbols off, one extra rotation: MusicVolume "
            + PlayerPrefs.GetInt("MusicVolume") + ", RotationSpeed " + PlayerPrefs.GetInt("RotationSpeed") + ", Symbols "
            + PlayerPrefs.GetInt("Symbols") + ", AdditionalRotsFile3 " + PlayerPrefs.GetInt("AdditionalRotsFile3")
            + ", extra rotations panel shown " + main.rotCountPanel.activeSelf);
        main.menu.CheckForLevelSelect();
        Console.WriteLine("Level select with 54 levels: " + main.menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("transToLevelSelect"));
        main.menu.NewGameCamSwitch();
        Console.WriteLine("New game: sub camera " + main.subCam.enabled + ", intro song from " + main.introSong.time + " s, first background shown " + main.background[0].activeSelf);
        main.menu.ChangeOptionSelectedButton();
        Engine.Run("Update", 1, main.menu);
        // Clearing the selection stands in for a click on empty space; the name read below throws
        // if the second Update leaves nothing selected.
        main.evsys.SetSelectedGameObject(null);
        Engine.Run("Update", 1, main.menu);
        Console.WriteLine("Focus after a click on empty space: " + main.evsys.currentSelectedGameObject.name);
        main.menu.ToMainMenuDemo();
        // No Clear before this, so the first menu's objects stay alive, and the new EventSystem's
        // constructor replaces EventSystem.current.
        MenuScene demo = new MenuScene(SceneManager.GetActiveScene().name);
        demo.Load();
        demo.menu.ToLevelOneDemo();
        Console.WriteLine("Demo menu: VCRVolume " + PlayerPrefs.GetInt("VCRVolume") + ", MusicVolume " + PlayerPrefs.GetInt("MusicVolume")
            + ", DifficultyFile1 " + PlayerPrefs.GetInt("DifficultyFile1") + "; then " + SceneManager.GetActiveScene().name + " with File " + PlayerPrefs.GetInt("File"));

        LevelScene level = new LevelScene();
        level.Load();
        string shown = "";
        // Thirteen calls against twelve messages, so the last shows what ChangeMessage does past
        // the end.
        for (int i = 0; i < 13; i++)
        {
            level.hints.ChangeMessage();
            shown += " " + level.hintText.text;
        }
        Console.WriteLine("Hints:" + shown);
        level.EnterBox();
        level.Frames(12);
        Console.WriteLine("Player entering the box: " + level.player.transform.position);
        level.Frames(21);
        Console.WriteLine("Player pulled in: " + level.player.transform.position + ", meld played "
            + level.miniGameAnim.GetCurrentAnimatorStateInfo(0).IsName("miniGame2PlayerMeld") + ", player shown " + level.player.activeSelf);
        level.box.BeginControl();
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -.5f;
        level.Frames(2);
        Console.WriteLine("Box velocity steered right and down: " + level.boxBody.velocity);
        level.HitWall(1);
        Console.WriteLine("After wall 1: " + level.boxBody.velocity);
        Input.axes.Clear();

        // Cancel is held for one frame only, since the stub's GetButtonDown stays true while the
        // name is in the set.
        level.sceneMan.keysCollected = 1;
        level.Frames(1);
        Input.buttonsDown.Add("Cancel");
        level.Frames(1);
        Input.buttonsDown.Clear();
        Console.WriteLine("Paused after the first key: cue 0 playing " + level.cues[0].isPlaying + ", box gravity " + level.boxBody.gravityScale);
        level.box.UnPauseGameMiniGameBox();
        Console.WriteLine("Unpaused: cue 0 playing " + level.cues[0].isPlaying + ", box gravity " + level.boxBody.gravityScale);
        // Ten frames per key count at the stub's 0.02 s frame: 40 counts take 400 frames, 8 s.
        for (int keys = 2; keys <= 41; keys++)
        {
            level.sceneMan.keysCollected = keys;
            level.Frames(10);
            if (keys == 6 || keys == 14 || keys == 22 || keys == 30 || keys == 41)
            {
                Console.WriteLine(keys + " keys: " + Volumes(level.cues) + " switchNum " + level.changeAnim.GetInteger("switchNum"));
            }
        }
        // 500 frames of 0.02 s are the ten seconds the line below names.
        level.Frames(500);
        Console.WriteLine("Ten seconds later: " + Volumes(level.cues) + " changing levels " + level.sceneMan.isChangingLevels);

        Engine.Clear();
        PlayerPrefs.SetInt("MusicVolume", 8);
        MusicScene music = new MusicScene();
        // AudioClip.Create here takes 120 × 1000 samples at 1000 Hz, so the clip is 120 s long;
        // worldTwo below is 60 s.
        AudioSource worldOne = music.AddLoop("worldOne", 120);
        // At most 1000 frames, 20 s at 0.02 s each; the count returned is below 1000 only if the
        // manager ended the transition.
        int frames = music.Transition(1000);
        Console.WriteLine("First track: worldOne at volume " + worldOne.volume + " after " + frames + " frames");
        // 70 s is past the end of the 60 s worldTwo, so the printed start time shows how the
        // manager carries the position over.
        worldOne.time = 70;
        AudioSource worldTwo = music.AddLoop("worldTwo", 60);
        frames = music.Transition(1000);
        Console.WriteLine("Cross-fade to the 60 s worldTwo from 70 s into worldOne: starts at " + worldTwo.time + " s, volume "
            + worldTwo.volume + " after " + frames + " frames, playing under the manager " + (music.manager.transform.GetChild(0) == worldTwo.transform));
        for (int i = 0; i < 100; i++)
        {
            music.manager.BoxMuseOn();
            music.manager.PitchShiftDown();
        }
        Console.WriteLine("Box music on: volume " + music.boxMusic.volume + "; pitch down: track " + worldTwo.pitch + ", box music " + music.boxMusic.pitch);
        frames = music.Transition(1000);
        Console.WriteLine("A scene with no music: over after " + frames + " frames, worldTwo plays on " + (music.manager.transform.GetChild(0) == worldTwo.transform));
    }

    static string Volumes(AudioSource[] cues)
    {
        // Each volume with two decimals in cue order, so volumes 1 and 0.5 give "cue volumes 1.00
        // 0.50".
        string text = "cue volumes";
        foreach (AudioSource cue in cues)
        {
            text += " " + cue.volume.ToString("0.00");
        }
        return text;
    }
}
