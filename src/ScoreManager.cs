/*
 * Adds amounts, negative ones included, to a running total and refreshes the label when one is
 * set.
 */
using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public int totalScore;
    public TextMeshProUGUI scoreText;

    public void AddScore(int amount)
    {
        totalScore += amount;

        if (scoreText != null)
            scoreText.text = "itibar: " + totalScore.ToString();
    }
}
