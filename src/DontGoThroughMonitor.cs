using UnityEngine;

/// <summary>
/// Marks a wall around the mini-game box; only wall number 1 stops the box.
/// </summary>
public class DontGoThroughMonitor : MonoBehaviour
{
    public int wallNum;
}
