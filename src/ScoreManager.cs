/*
 * Keeps the shared score, which grows by scorePerSecond each second until isGameOver is set. It
 * takes bonuses through AddScore and shows the floored value in scoreText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance { get; private set; }

    [SerializeField]
    private float scorePerSecond = 10;
    [SerializeField]
    private Text scoreText;
    public bool isGameOver = false;
    private float score;

    private void Awake()
    {
        // Unity treats a destroyed instance as equal to null, so a new scene's manager takes over;
        // a second live manager destroys its own object.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    private void Start()
    {
        UpdateScoreText();
    }

    private void Update()
    {
        if (isGameOver)
        {
            return;
        }

        score += scorePerSecond * Time.deltaTime;
        UpdateScoreText();
    }

    public void AddScore(float amount)
    {
        score += amount;
    }

    private void UpdateScoreText()
    {
        if (scoreText != null)
        {
            scoreText.text = "Score: " + Mathf.FloorToInt(score);
        }
    }
    public int GetScore()
    {
        return (int)score;
    }
}
