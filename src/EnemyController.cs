using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Animator anim;
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The player is looked up by this exact object name once, at start.
        player = GameObject.Find("Charactor");
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = player.transform.position;
        Vector2 enemyPos = transform.position;
        
        // The enemy attacks when the player is within 2 units and the player's x is less than 1
        // unit past the enemy's. A player far to the left still triggers it.
        if(Vector2.Distance(playerPos,enemyPos) < 2&(playerPos.x-enemyPos.x)<1)
        {
            anim.SetTrigger("Attack");
        }
    }
}
