/*
 * Keeps the score for a run: while the Game object is active it counts elapsed time and shows
 * rounded seconds plus bonus points. When the game-over or side-ending panel is active it raises
 * the high score if beaten, and showing the menu resets time and bonus for the next run.
 */
using TMPro;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI HighscoreText; //score for game over OR high score for victory
    public TextMeshProUGUI HighscoreTextbis; //score for game over OR high score for victory
    public float GameTime;
    public int TimePoints;
    public int BonusPoints;
    public int Score;
    public int HighScore;
    public GameObject GameScene;
    public GameObject GameOver;
    public GameObject SideEnding;
    public GameObject Menu;
    private GameObject otherObject;
    public SpawnManager spawnManager; 
 
    void OnEnable()
    {
    
    }
 
    void Start()
    {
        GameTime = 0;
        BonusPoints = 0;
    }
    public void AddScore(int pts) {
        BonusPoints = BonusPoints + pts;
    }

    void Update()
    {
        if (GameScene.activeSelf == true)
        {
            GameTime += Time.deltaTime;
            // Mathf.RoundToInt rounds halves to even; 12.6 seconds gives 13, so with 5 bonus
            // points the score is 18.
            TimePoints = Mathf.RoundToInt(GameTime);
            Score = TimePoints + BonusPoints;
            scoreText.text = "Score : "+ Score.ToString();
        }
        if (GameOver.activeSelf == true || SideEnding.activeSelf == true)
        {
            if (Score > HighScore)
            {
                HighScore = Score;
                 HighscoreText.text =  "High Score : "+ Score.ToString();
                 HighscoreTextbis.text = "High Score : "+ Score.ToString();
            }
        }
        if (Menu.activeSelf == true)
        {
            GameTime = 0;
            BonusPoints = 0;
        }
        
    }
    
        
}
