/*
 * Holds the shared game-over flag. While it is set, the restart prompt is shown, and if hunger ran
 * out the animation freezes on the starving sprite. Pressing R resets the shared statics and
 * reloads the current scene.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    private static bool isGameOver;
    public SpriteRenderer sr;
    public SpriteRenderer RestartRenderer;
    public Sprite hungryDead;
    public Animator animator;

    public static bool IsGameOver
    {
        get
        {
            return isGameOver;
        }
        set
        {
            isGameOver = value;
        }
    }
        
void Update () {
        if(IsGameOver && GameLogics.Hunger < 2)
        {
            animator.enabled = false;
            sr.sprite = hungryDead;
        }

        if(IsGameOver == true)
        {
            this.RestartRenderer.enabled = true;
            if (Input.GetKeyDown(KeyCode.R)){
                // Statics survive the scene reload, so they are reset here before LoadLevel;
                // otherwise the new scene would start already over.
                GameLogics.IsRightClicked = false;
                GameLogics.Score = 0;
                GameLogics.Hunger = 100;
                IsGameOver = false;
                TurnLightOnOff.IsLightOn = false;
                Application.LoadLevel(Application.loadedLevel);
            }
        }

    }
}
