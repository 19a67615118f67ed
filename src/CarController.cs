/*
 * Moves the player car sideways by touch and ends the run when it hits an enemy car. A new touch
 * on the left or right half of the screen sets a matching horizontal velocity on the Rigidbody2D,
 * and lifting every finger zeroes it. Each frame the x position is clamped to the minPost..maxPost
 * range. Hitting an object tagged EnemyCar destroys the car, shows game over through UIManager and
 * swaps the engine sound for the crash sound.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public float carSpeed;
    public float minPost = -2.1f;
    public float maxPost = 2.1f;
    private Vector3 position;

    public UIManager uiInstanciate;
    public AudioManager Am;

    private bool currentPlatform;

    private Rigidbody2D rb;
    void Awake()
    {
        this.rb = this.GetComponent<Rigidbody2D>();

        currentPlatform = true;


        Am.GameSound.Play();
    }

    void Start()
    {
        if (currentPlatform)
        {
            Debug.Log("Iphone");

        }
        else
        {
            Debug.Log("Mac");
        }
        position = transform.position;
        Am.CarSound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (currentPlatform)
        {
            Debug.Log("Android");
            TouchMove();
        }
        else
            position.x = position.x + Input.GetAxis("Horizontal") * carSpeed * Time.deltaTime;
        position = transform.position;
        // Clamping after the physics move keeps the car on the road; for example, x of 2.5 becomes
        // 2.1.
        position.x = Mathf.Clamp(position.x, minPost, maxPost);
        transform.position = position;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "EnemyCar")
        {
            Destroy(this.gameObject);
            uiInstanciate.GameOver();
            Am.CarSound.Stop();
            Am.CarCrash.Play();
        }
    }
    void TouchMove()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // Screen.width is an int, so this is integer division, and a touch exactly on the
            // middle matches neither branch.
            float middle = Screen.width / 2;


            //no movimento da esquerda
            if (touch.position.x < middle && touch.phase == TouchPhase.Began)
            {
                MoveLeft();
            }

            //no movimento da direita
            else if (touch.position.x > middle && touch.phase == TouchPhase.Began)
            {
                MoveRight();
            }
        }
        else
        {
            SetVelocityZero();
        }
    }
    public void MoveLeft()
    {
        rb.velocity = new Vector2(-carSpeed, 0);
    }

    public void MoveRight()
    {
        rb.velocity = new Vector2(carSpeed, 0);
    }

    public void SetVelocityZero()
    {
        rb.velocity = Vector2.zero;
    }

}
