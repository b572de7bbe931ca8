using UnityEngine;

/// <summary>
/// The player's controller; the mini-game box turns it off when the player enters.
/// </summary>
public class PlayerControllerCollide : MonoBehaviour
{
}
