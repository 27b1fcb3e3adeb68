using UnityEngine;

/// <summary>
/// Marks the pain-effect object, whose Animation plays when a dino bites the player.
/// </summary>
public class bloodFind : MonoBehaviour {
}
