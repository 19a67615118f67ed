/*
 * Removes any object tagged EnemyCar that collides with this object.
 */
using UnityEngine;

public class DestroyerEnemy : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D( Collision2D col)
    {
        if(col.gameObject.tag=="EnemyCar"){
            Destroy(col.gameObject);
        }
    }
}
