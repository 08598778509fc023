/*
 * A falling bonus bulb that is removed after nine seconds. On ground contact it breaks and stops.
 * When the player touches it, it raises the shared bulb count and sets the bite flag, then
 * vanishes.
 */
using UnityEngine;

public class BonusLights : MonoBehaviour {
    public SpriteRenderer sr;
    public Sprite broken;
    public Rigidbody2D rb;


    void Start () {
        Destroy (this.gameObject, 9f);
    }

    void OnTriggerStay2D(Collider2D other){
        if (other.transform.tag == "Ground") {
            sr.sprite = broken;
            rb.isKinematic = true;
            this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
            // Disabling the collider ends further trigger calls, so a grounded bulb can no longer
            // be collected.
            this.gameObject.transform.collider2D.enabled = false;
        }

        if(other.transform.tag == "Player"){
            Ultimate.BulbsCollected++;
            CollidingOtherFishes.IsBite = true;
            Destroy (this.gameObject);
        }
    }
	}
