/*
 * Steers the player fish. A held left click sets a world-space target and a facing angle. The fish
 * turns and moves toward the target at 3.8 units per second until it is within 0.8 on both axes,
 * and its position is clamped to the play area every frame. After game over it drifts vertically
 * instead: up to y 5 if it starved, otherwise down to y -4.
 */
using UnityEngine;


public class MovementFlashy : MonoBehaviour
{
    private float speed;

    float rotationSpeed;
   
    private float mouseX;
    private float mouseY;
    private float angle;
    public Vector3 target;
    private Vector3 lookPos;
    public Vector3 _direction;
    public Vector3 down;

    public Quaternion _lookRotation;
    public Light lightSource;

    private GameObject rightClick;

    void Start()
    {
        speed = 3.8f;
        // Child index 3 is cached here; its Y rotation is set to 180 or 0 below, following the
        // direction of travel.
        rightClick = this.gameObject.transform.GetChild(3).gameObject;
    }

    void Update()
    {
        if (GameOver.IsGameOver == false)
        {
            if (Input.GetMouseButton(0)) //left mouse button click
            {
                target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Keeping the fish's own z makes the target a point in the fish's plane.
                target.z = transform.position.z;

                lookPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -0.5f));

                lookPos = lookPos - transform.position;

                // Angle in degrees from the fish to the cursor; for example, a cursor at offset
                // (-1, 1) gives 135.
                angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
            }
     
            // Turning and moving only run while the target is more than 0.8 away on x or y, so the
            // fish settles once it gets close.
            if (Mathf.Abs(transform.position.x - target.x) > .8f || Mathf.Abs(transform.position.y - target.y) > .8f)
            {
                // Heading left, the fish is flipped 180° about X and turned by -angle, which
                // mirrors the sprite instead of drawing it upside down. Slerp clamps t to 1, so
                // Time.deltaTime*200 snaps the rotation at any frame rate up to 200 fps.
                if (this.transform.position.x > target.x)
                {
                    Quaternion targetRotation = Quaternion.Euler(new Vector3(180,0,-angle));
                    transform.rotation=Quaternion.Slerp(transform.localRotation,targetRotation,Time.deltaTime*200);

                   rightClick.transform.localRotation  = Quaternion.Euler(rightClick.transform.localRotation.x, 180, rightClick.transform.localRotation.z);
                }
                else if(this.transform.position.x < target.x) 
                {
                        rightClick.transform.localRotation = Quaternion.Euler(rightClick.transform.localRotation.x, 0, rightClick.transform.localRotation.z);
                        transform.rotation = Quaternion.Slerp(transform.localRotation,Quaternion.AngleAxis(angle, Vector3.forward),Time.deltaTime*200);
                }
                this.transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
            // Clamp to x ±8.2 and y ±4.5 and force z to 0.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.2f, 8.2f), Mathf.Clamp(transform.position.y, -4.5f, 4.5f), 0);
        }
        //dying anim movement
        else
        {
            // Hunger below 1 means starvation and the fish floats up to y 5; any other death sinks
            // it to y -4, at half its normal speed.
            if (GameLogics.Hunger < 1)
            {
                down = new Vector3(transform.position.x, 5, 0);
            }
            else
            {
                down = new Vector3(transform.position.x, -4, 0);
            }
            transform.position = Vector3.MoveTowards(transform.position, down,Time.deltaTime*speed/2);
        }

    }
}
