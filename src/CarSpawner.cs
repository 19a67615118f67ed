/*
 * Spawns a random enemy car prefab at a random x on the spawner's row each time a countdown runs
 * out. Each spawn shortens the countdown by 0.08 seconds, down to 0.5; a delay of 2 becomes 1.92.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour
{

    public float delayTimer;
    private float subtractDelay = -0.08f;
    private float minDelay = 0.5f;

    public GameObject[] cars;
    public float maxPostSp = 2.2f;
    private float timer;
    private int carNo;


    void Start()
    {
        timer = delayTimer;
    }

    void Update()
    {

        timer -= Time.deltaTime;

        Debug.Log(timer);
        if (timer <= 0)
        {
            delayTimer += subtractDelay;
        }

        if (delayTimer <= minDelay)
        {
            delayTimer = minDelay;
        }
        if (timer <= 0)
        {
            Vector3 spawnPosition = new Vector3(Random.Range(-2.2f, 2.2f), this.transform.position.y, this.transform.position.z);
            // With int arguments the upper bound is excluded, so indices 0 to 5 are drawn and cars
            // needs at least six entries.
            carNo = Random.Range(0, 6);
            Instantiate(cars[carNo], spawnPosition, cars[carNo].transform.rotation);
            timer = delayTimer;

        }
    }

}
