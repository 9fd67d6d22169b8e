/*
 * Deletes the stored high score, so later reads fall back to their default of 0.
 */
using UnityEngine;

public class ScoreReset : MonoBehaviour
{
    public void ResetHighScore()
    {
        PlayerPrefs.DeleteKey("HighScore");
    }
}
