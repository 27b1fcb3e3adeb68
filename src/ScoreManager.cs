using UnityEngine;

/// <summary>
/// Sits on the GameManager object and keeps the player's score.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public int score;

    public void AddScore(int points)
    {
        score += points;
    }
}
