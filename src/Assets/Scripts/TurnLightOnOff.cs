/*
 * Toggles the player's light with the right mouse button and owns the shared IsLightOn flag that
 * the fish, shark and collision scripts read. While lit, both lights are at intensity 5 and the
 * animator shows the lit or bite controller; when dark it shows the dark one. Game over forces
 * both lights to 0.
 */
using UnityEngine;

public class TurnLightOnOff : MonoBehaviour {
    public Light firstLight;
    public Light secondLight;

    private float time;
    private float lastClickedTime;
    private float currentTime;

    public static bool isLightOn = false;

    public static bool IsLightOn
    {
        get
        {
            return isLightOn;
        }
        set
        {
            isLightOn = value;
        }
    }

    public Sprite LightedFish;
    public SpriteRenderer sr;
    public Animator anime;
    public RuntimeAnimatorController flashyDark;
    public RuntimeAnimatorController flashyLight;
    public RuntimeAnimatorController flashyBite;
    public AudioSource audioSource;

    void Start () {
        firstLight.intensity = 0;
        secondLight.intensity = 0;
        lastClickedTime = 0;
	}
	

	void Update () {
        if (GameOver.IsGameOver == false)
        {
            // time runs at two thirds of real time and resets to 0 whenever the light is switched
            // off.
            time += Time.deltaTime/1.5f;
            // Lighting needs time above 0.2 (0.3 real seconds) and lastClickedTime at 0, which
            // holds at start and after each switch-off.
            if (Input.GetMouseButton(1) && time > 0.2f && lastClickedTime == 0)
            {
                GameLogics.IsRightClicked = true;
                audioSource.Play();
                isLightOn = true;
                lastClickedTime = time;
            }

            // When the ultimate flag is seen, lastClickedTime moves to now, restarting the window
            // below before a right click can switch the light off.
            if (Ultimate.IsUltimateOn == true)
                lastClickedTime = time;

            if (isLightOn == true)
            {
                firstLight.intensity = 5;
                secondLight.intensity = 5;

                if (CollidingOtherFishes.IsBite == true)
                {
                    currentTime = time;
                    anime.runtimeAnimatorController = flashyBite;
                    CollidingOtherFishes.IsBite = false;
                }
                else
                {
                    // After a bite, the bite controller stays for 0.2 timer units (0.3 real
                    // seconds) before the lit one returns.
                    if (time > (currentTime + .2f))
                    {
                        anime.runtimeAnimatorController = flashyLight;
                    }

                    // The button is read as held, not pressed. So a press held longer than 0.1
                    // timer units (0.15 real seconds) after lighting turns the light back off.
                    if (Input.GetMouseButton(1) && (time > lastClickedTime + .1f))
                    {
                        audioSource.Play();
                        firstLight.intensity = 0;
                        secondLight.intensity = 0;
                        isLightOn = false;
                        // Zeroing all three timers returns to the start state, so the 0.2 delay
                        // applies again before re-lighting.
                        time = 0;
                        currentTime = 0;
                        lastClickedTime = 0;
                    }
                }
            }
            else
            {
                anime.runtimeAnimatorController = flashyDark;
            }
        }
        else
        {
            firstLight.intensity = 0;
            secondLight.intensity = 0;
        }
	}
}
