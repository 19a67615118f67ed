/*
 * Scrolls the track texture, raising the scroll speed by 0.2 every 15 seconds, capped at 2.
 */
using UnityEngine;

public class TrackMove : MonoBehaviour
{
    public float speed;
    private float timer;
    private Vector2 offset;

    private float acceleration = 0.2f;
    private float maxSpeed = 2f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer >= 15)
        {
            timer = 0;
            speed += acceleration;

        }
        if (speed >= maxSpeed)
        {
            speed = maxSpeed;
        }
        // The offset builds up without wrapping; at speed 1 it grows by 1 each second.
        offset.y += Time.deltaTime * speed;
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
