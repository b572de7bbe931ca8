using UnityEngine;

/// <summary>
/// A scene's shared state: the loaded slot's difficulty, the keys collected and whether a level
/// change is under way.
/// </summary>
public class SceneManagerPro : MonoBehaviour
{
    public int fileDiff;
    public int keysCollected;
    public bool isChangingLevels;

    // Start is called before the first frame update
    void Start()
    {
        fileDiff = PlayerPrefs.GetInt("DifficultyFile" + PlayerPrefs.GetInt("File"));
    }
}
