using UnityEngine;

/// <summary>
/// Save slots 1..3, kept in PlayerPrefs beside the other per-slot keys.
/// </summary>
public class SaveSystem
{
    // The slot that PlayerPrefs "File" names, read each time so a newly chosen slot is seen.
    public SaveData loadedSave
    {
        get { return Load(PlayerPrefs.GetInt("File")); }
    }

    public SaveData Load(int file)
    {
        SaveData data = new SaveData();
        data.levelsUnlocked = PlayerPrefs.GetInt("LevelsUnlockedFile" + file);
        return data;
    }
}
