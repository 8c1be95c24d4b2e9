using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The camera follows the player on x and y but keeps its own z, so the scene stays in
        // view; it is clamped so it never shows below 0 on either axis.
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        if (transform.position.x < 0)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        if (transform.position.y < 0)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }
        
    }
}
