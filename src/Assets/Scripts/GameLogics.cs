/*
 * Holds the shared hunger and score and drains hunger every frame while play continues. It draws
 * the hunger bar and shows a right-click reminder after four seconds, until the player
 * right-clicks. The game ends once hunger drops below 1. Other scripts feed it: eating raises
 * Score and Hunger, and GameOver resets both on restart. During game over it shows the stored high
 * score and saves the current score if it is at least as high.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLogics : MonoBehaviour {
    private static float hunger;
    private float currentHungerGUI;

    private float time;
    public GUIText scoreText;
    public GUIText highScoreText;

    private static int score;

    private int counter;
    private static bool isRightClicked;

    public Slider slider;
    public Image fill;

    public GameObject rightRemind;


    public static float Hunger
    {
        get
        {
            return hunger;
        }
        set
        {
            hunger = value;
        }
    }

    public static bool IsRightClicked {
        get {
            return isRightClicked;
        }
        set {
            isRightClicked = value;
        }
    }

    public static int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }
		

    void Start()
    {
        // Start resets only hunger; Score keeps its static value until GameOver's restart sets it
        // to 0.
        Hunger = 100;
        scoreText.text = string.Empty;
        highScoreText.text = string.Empty;
        fill.color = Color.green;
    }

    public void OnGUI()
    {
        currentHungerGUI = Hunger;
        // Below 35 the fill blinks on every tenth call. counter == 10 forces black for the first
        // toggle away from green; after that black and red alternate, so the switches happen at
        // counters 10, 20 and 30 (black, red, black).
        if (currentHungerGUI < 35)
        {
            if ((counter % 10) == 0)
            {
                if (fill.color == Color.red || counter == 10)
                {
                    fill.color = Color.black;
                }
                else if (fill.color == Color.black)
                {
                    fill.color = Color.red;
                }
            }
            counter++;
            // Below 1 the fill image is hidden. The slider is only written above 1, so it keeps
            // its last value.
            if (currentHungerGUI < 1)
                fill.enabled = false;
        }
        else if (currentHungerGUI > 34)
        {
            counter = 0;
            fill.color = Color.green;
        }
        if (currentHungerGUI > 1)
            slider.value = currentHungerGUI;
    }
   
  void Update()
  {
      time += Time.deltaTime;

      scoreText.text = string.Empty + score;

        // The reminder (child index 3) appears once four seconds have passed and stays until a
        // right-click sets IsRightClicked.
        if (time > 4f && isRightClicked == false)
        {
            this.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
        }
        if (GameOver.IsGameOver)
        {
            // The label is read before SetHighscore runs, so it shows the stored best. Both steps
            // repeat on every game-over frame.
            highScoreText.text = "High Score: " + PlayerPrefs.GetInt("highscore");
            SetHighscore(score);
        }
        // Clamp to 0–100 before draining; any value below 1 snaps to 0.
        if (Hunger > 100)
            Hunger = 100;
        else if (Hunger < 1)
            Hunger = 0;

        if(GameOver.IsGameOver == false){

            // The drain is per frame, not per second: 0.15 above 5 and 0.025 below. Starting from
            // 100, hunger needs about 634 frames to fall under 5, then about 160 more to fall
            // under 1.
            if (Hunger < 5)
            {
                Hunger -= 0.025f;
            }
            else
            {
                Hunger -= .15f;
            }
        }

        if (Hunger < 1)
        {
            GameOver.IsGameOver = true;
        }
    }

    /// <summary>
    /// Writes value when no score is stored or the stored one is less than or equal to it, then
    /// saves PlayerPrefs.
    /// </summary>
    private void SetHighscore(int value)
    {
        string key = "highscore";

        if (PlayerPrefs.HasKey(key))
        {
            if (PlayerPrefs.GetInt(key) <= value)
            {
                PlayerPrefs.SetInt(key, value);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key, value);
        }
        PlayerPrefs.Save();
    }


}
