/*
 * Records the game's outcome: Awake publishes the latest awakened instance in a static field, and
 * GameOver or LevelComplete set their flag and log it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    // The outcome the game reads
    public bool gameOver;
    public bool levelComplete;

    void Awake()
    {
        instance = this;
    }

    public void GameOver()
    {
        gameOver = true;
        Debug.Log("Game over");
    }

    public void LevelComplete()
    {
        levelComplete = true;
        Debug.Log("Level complete");
    }
}
