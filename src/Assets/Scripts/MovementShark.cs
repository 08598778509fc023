/*
 * Drives the shark. It starts off-screen at x -45 or 45 and chases the player at 5 units per
 * second, but only once the score is above 0, the light is on and the game is running. It eats any
 * small fish it touches and is sent off-screen again whenever the ultimate fires. An alert child
 * is placed at z 10 or -10 depending on the shark's Y rotation.
 */
using UnityEngine;

public class MovementShark : MonoBehaviour {
    public Transform flashy;
    private int side;
	private float speed;
    public GameObject SharkAlert;

	void Start () {
        RandomSpawn();
    }

    void Update () {
        if(this.transform.rotation.eulerAngles.y > 179)
        {
            SharkAlert.transform.localPosition = new Vector3(.75f, .35f, 10);
        }
        else
        {
           SharkAlert.transform.localPosition = new Vector3(.75f, .35f, -10);
        }

        // The shark consumes the ultimate flag: it respawns off-screen and clears IsUltimateOn so
        // the respawn happens once.
        if (Ultimate.IsUltimateOn)
        {
            RandomSpawn();
            Ultimate.IsUltimateOn = false;
        }

        // Speed stays 0 until the first fish is eaten, so the shark waits at its spawn point.
        if (GameLogics.Score > 0){
            
            speed = 5;
        }
        else{
                speed = 0;
        }

        // Same depth rule as the small fish: z 10 while dark or over, z 0 otherwise.
        if (TurnLightOnOff.IsLightOn == false || GameOver.IsGameOver == true)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 10);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
        }

		// diff points from the player to the shark, so negating it in Atan2 gives the angle toward
		// the player. A player at offset (3, 4) from the shark gives about 53°.
		Vector3 diff = this.gameObject.transform.position- flashy.position;

		// The zero check skips the angle when the shark sits exactly on the player.
		if(diff!=Vector3.zero && TurnLightOnOff.IsLightOn == true && GameOver.IsGameOver == false){
			float rot_z = Mathf.Atan2 (-diff.y, -diff.x) * Mathf.Rad2Deg;
			// The left/right split mirrors MovementFlashy's turning, so the sprite flips instead
			// of rotating upside down.
			if(this.transform.position.x>flashy.transform.position.x){

				Quaternion targetRotation = Quaternion.Euler(new Vector3(180, 0, -rot_z));
				this.transform.rotation=Quaternion.Slerp(transform.localRotation,targetRotation,Time.deltaTime*200);
			}
			else if(this.transform.position.x<flashy.transform.position.x){
				this.transform.rotation = Quaternion.Slerp(transform.localRotation, Quaternion.AngleAxis(rot_z, Vector3.forward), Time.deltaTime*200f);
			}
            this.transform.position = Vector3.MoveTowards(transform.position, flashy.position, Time.deltaTime*speed);
        }
	}

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.transform.tag == "SmallerFish")
        {
            Destroy(other.gameObject);
        }
    }

    private void RandomSpawn()
    {
        // Integer Random.Range excludes the maximum, so side is 1 or 2 with equal chance.
        side = Random.Range(1, 3);
        if (side == 1)
        {
            transform.position = new Vector3(-45, 0, 0);
        }
        else
        {
            transform.position = new Vector3(45, 0, 0);
        }
    }
}
