using UnityEngine;

public class screenAdjust : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Forces a 0.6 width-to-height view, e.g. 600 by 1000, on every device.
        Camera.main.aspect = 0.6f;
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
