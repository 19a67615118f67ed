using UnityEngine;

public class EnemyCarMove : MonoBehaviour
{
    public float carSpeedEnemy = 5;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local up; prefab rotation decides the real direction.
        transform.Translate(new Vector3(0, 1, 0) * Time.deltaTime * carSpeedEnemy);
    }
}
