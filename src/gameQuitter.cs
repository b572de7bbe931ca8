using UnityEngine;

/// <summary>
/// Reads the save slots for the menus.
/// </summary>
public class gameQuitter : MonoBehaviour
{
    public SaveSystem save = new SaveSystem();

    // Levels unlocked of slots 1, 2 and 3 as x, y and z.
    public Vector3 LoadFileData()
    {
        return new Vector3(save.Load(1).levelsUnlocked, save.Load(2).levelsUnlocked, save.Load(3).levelsUnlocked);
    }
}
