/*
 * Keeps the player's score, loading it from the HightScore pref at Start and exposing it through a
 * lazy Instance that finds the scene's ScoreManager on first use. Every frame UpdateScore shows
 * the score in scoreText and saves it, so direct writes to score are stored too.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public int score;
    public Text scoreText;
    private static ScoreManager _Instance;
    public static ScoreManager Instance
    {
        get
        {
            // The lookup result is cached; the property stays null when no ScoreManager is in the
            // scene.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<ScoreManager>();
            }
            return _Instance;
        }
    }
    void Start()
    {
     score = PlayerPrefs.GetInt("HightScore");
    }

    void Update()
    {
        UpdateScore();
    }

    public void AddScore(int newScoreValue)
    {
        score += newScoreValue;
        UpdateScore();
    }

    public void MinusScore(int newvalue)
    {
        score -= newvalue;
        UpdateScore();
    }

    void UpdateScore()
    {
        scoreText.text = string.Empty + score;
        PlayerPrefs.SetInt("HightScore", score);
        PlayerPrefs.Save();
    }
}
