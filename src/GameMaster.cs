using UnityEngine;

/// <summary>
/// Sits on the GameManager object; totalEnemy is the count of enemies left, set by the scene and
/// counted down by each animal as it dies.
/// </summary>
public class GameMaster : MonoBehaviour {

    public int totalEnemy;
}
