/*
 * Tracks collected bulbs and fires the ultimate on the fourth. Each change of the shared count
 * plays a sound, and each new count lights one more of four indicator sprites. At four it turns
 * the light on, shows player child 2 and raises IsUltimateOn. About 0.65 timer units later the
 * count resets to 0, which clears the indicators and hides the child.
 */
using UnityEngine;

public class Ultimate : MonoBehaviour {

    public GameObject firstLight;
    public GameObject secondLight;
    public GameObject thirdLight;
    public GameObject fourthLight;
    public GameObject player;

    private SpriteRenderer firstLightRenderer;
    private SpriteRenderer secondLightRenderer;
    private SpriteRenderer thirdLightRenderer;
    private SpriteRenderer fourthLightRenderer;

    public Sprite lightened;
    public Sprite unlightened;

    public AudioSource EatBulb;

    private static int bulbsCollected;
    private int previousBulbs;

    private float time;
    private float ultTime;
    private float previousUltTime;

    private static bool isUltimateOn;

    public static int BulbsCollected
    {
        get
        {
            return bulbsCollected;
        }
        set
        {
            bulbsCollected = value;
        }
    }

    public static bool IsUltimateOn
    {
        get
        {
            return isUltimateOn;
        }
        set
        {
            isUltimateOn = value;
        }
    }

	void Start () 
    {
        // Start zeroes the static count, which otherwise carries over a scene reload.
        bulbsCollected = 0;
        firstLightRenderer = firstLight.GetComponent<SpriteRenderer>();
        secondLightRenderer = secondLight.GetComponent<SpriteRenderer>();
        thirdLightRenderer = thirdLight.GetComponent<SpriteRenderer>();
        fourthLightRenderer = fourthLight.GetComponent<SpriteRenderer>();
	}
	

	void Update () {
        // time runs at two thirds of real time, so 0.65 units is about one real second.
        time += Time.deltaTime/1.5f;

        // Comparing with last frame's count plays the sound once per change. That includes the
        // jump to 5 and the reset to 0.
        if (bulbsCollected != previousBulbs)
        {
            EatBulb.Play();
        }
        previousBulbs = bulbsCollected;
        // Each case only lights the newly reached sprite; earlier ones stay lit from previous
        // frames, and case 0 clears all four.
        switch (bulbsCollected)
        {
            case 0:
                        firstLightRenderer.sprite = unlightened;
                        secondLightRenderer.sprite = unlightened;
                        thirdLightRenderer.sprite = unlightened;
                        fourthLightRenderer.sprite = unlightened;
                        break;
            case 1: 
                        firstLightRenderer.sprite = lightened;
                        break;
            case 2: 
                        secondLightRenderer.sprite = lightened;
                        break;
            case 3: 
                        thirdLightRenderer.sprite = lightened;
                        break;
            case 4: 
                        fourthLightRenderer.sprite = lightened;
                        UseUltimate();
                        // Moving to 5 sends later frames to default, so UseUltimate runs once per
                        // fourth bulb.
                        bulbsCollected = 5;
        break;

            default: break;

            
        }
		// ultTime > 1 skips the unset initial 0, and the previousUltTime check makes the reset
		// fire once per ultimate. An ultimate at time 10 resets at 10.65.
		if (time >= ultTime+0.65f && ultTime > 1 && ultTime != previousUltTime)
        {
                    Debug.Log("time:"+time+"uult:"+ultTime);
            // Any bulbs collected between the ultimate and this reset are discarded.
            bulbsCollected = 0;
            previousUltTime = ultTime;
            this.player.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Lights the player without going through the right-click path. IsUltimateOn is then read by
    /// MovementShark, which clears it, and by TurnLightOnOff.
    /// </summary>
    private void UseUltimate()
    {
        TurnLightOnOff.IsLightOn = true;
        this.player.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        ultTime = time;
        IsUltimateOn = true;
    }
}
