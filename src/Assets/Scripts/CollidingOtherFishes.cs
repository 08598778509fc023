/*
 * Handles the player fish's contacts while the light is on. Eating a smaller fish adds score and
 * 15 hunger, plays the bite sound and sets the shared IsBite flag that TurnLightOnOff reads.
 * Touching a shark swaps in the death animation and ends the game.
 */
using UnityEngine;

public class CollidingOtherFishes : MonoBehaviour {
    private static bool isBite;

    public AudioSource bite;
    public Animator anime;
    public RuntimeAnimatorController flashyDead;

    public static bool IsBite {
        get {
            return isBite;
        }
        set {
            isBite = value;
        }
    }

    /// <summary>
    /// Start clears the static flag so a value left over from before a scene reload does not carry
    /// into the new round.
    /// </summary>
    void Start () {
       isBite = false;
	}
	
	void OnTriggerStay2D(Collider2D other){
        if (other.transform.tag == "SmallerFish" && TurnLightOnOff.IsLightOn && GameOver.IsGameOver == false)
        {
            GameLogics.Score++;
            GameLogics.Hunger+=15;
            bite.Play();
            IsBite = true;
            Destroy(other.gameObject);
        }

        if (other.transform.tag == "Shark" && TurnLightOnOff.IsLightOn) {
            bite.Play ();
            anime.runtimeAnimatorController = flashyDead;
            GameOver.IsGameOver = true;
		}
	}
}
