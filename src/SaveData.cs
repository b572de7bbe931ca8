/// <summary>
/// One save slot's progress.
/// </summary>
public class SaveData
{
    public int levelsUnlocked;
}
