/*
 * Each frame, shows the player's z divided by dividerScore as the score. The best rounded score is
 * stored in PlayerPrefs under HighScore.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text scoreText;
    float score;
    public Text highScoreText;
    public Transform player;
    public float dividerScore;

    // Start is called before the first frame update
    void Start()
    {
        highScoreText.text = "HighScore: " + PlayerPrefs.GetInt("HighScore", 0).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // A dividerScore of 0 gives infinity or NaN, which Convert.ToInt32 rejects with an
        // overflow exception.
        score = (player.position.z)/ dividerScore;
        scoreText.text = score.ToString("0");

        // Convert rounds halves to the nearest even number, so 2.5 becomes 2 and 3.5 becomes 4.
        int roundedScore = Convert.ToInt32(score);
        if( roundedScore > PlayerPrefs.GetInt("HighScore", 0)){
            PlayerPrefs.SetInt("HighScore", roundedScore);
            highScoreText.text = "HighScore: " + roundedScore.ToString();
        } 
    }
}
