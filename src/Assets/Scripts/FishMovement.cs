/*
 * Moves a small fish horizontally at 1.5 units per second and destroys it after twenty seconds.
 */
using UnityEngine;

public class FishMovement : MonoBehaviour {


    void Start () {
        Destroy(this.gameObject, 20f);
	}

    void Update()
    {
        // While the light is off or the game is over, the fish is pushed back to z 10; otherwise
        // it sits at z 0.
        if (TurnLightOnOff.IsLightOn == false || GameOver.IsGameOver == true)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 10);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
        }

        // rotation.y is the raw quaternion component, not degrees. A fish spawned with a 180° Y
        // rotation has y = 1 and swims left toward x -15; one spawned at 0° has y = 0 and swims
        // right toward x 15.
        if (transform.rotation.y >= .8f)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(-15, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(15, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
        }
    }

}
