/*
 * Runs a 2D platformer character. Update reads the horizontal axis and the jump button, pushes the
 * Rigidbody2D with forces, caps horizontal speed at 5 and sets animator flags. FixedUpdate counts
 * down the time limit shown in txt and checks for ground under the feet. isGround is written by
 * FixedUpdate and read by Update to allow jumps. Falling below y -5, running out of time or
 * touching Goal loads another scene, and an Enemy trigger knocks the player back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PlayerController : MonoBehaviour
{
    public float speed = 30f;
    public float jumpForce = 400f;
    public float LimitTime = 60f;
    /// <summary>
    /// countTime grows in FixedUpdate, and timeLeft is LimitTime minus it. For example, 60 - 12.5 =
    /// 47.5, which is shown as "47.50".
    /// </summary>
    float countTime;
    float timeLeft;

    private bool isGround;
    public LayerMask groundLayer;
    private Rigidbody2D rb2d;
    private BoxCollider2D bc2D;
    private Animator anim;
    private SpriteRenderer spRenderer;
    public Text txt;

    /// <summary>
    /// These flags remember the last direction, so the half-unit nudge happens once per change of
    /// direction, not every frame the key is held.
    /// </summary>
    private bool isMovingLeft;
    private bool isMovingRight;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spRenderer = GetComponent<SpriteRenderer>();
        bc2D = GetComponent<BoxCollider2D>();

        isMovingLeft = false;
        isMovingRight = false;
    }

    // Update is called once per frame
    void Update()
    {
        float Horizontal = Input.GetAxisRaw("Horizontal");

        float velocityX = rb2d.velocity.x;
        float velocityY = rb2d.velocity.y;

        anim.SetFloat("Speed", Mathf.Abs(Horizontal*speed));
       
        if (Horizontal < 0)
        {
            spRenderer.flipX = true;
            if (isMovingLeft == false)
            {
                isMovingLeft = true;
                // The 0.5-unit shift happens only on the first frame of a turn left, and it also
                // clears the right flag so that turning back repeats it.
                this.transform.position = new Vector2(this.transform.position.x - 0.5f, this.transform.position.y);
                isMovingRight = false;
            }
            bc2D.offset = new Vector2(0.1f, -0.1f);
        }
        else if (Horizontal > 0)
        {
            spRenderer.flipX = false;
            if (isMovingRight == false)
            {
                isMovingRight = true;
                this.transform.position = new Vector2(this.transform.position.x + 0.5f, this.transform.position.y);
                isMovingLeft = false;
            }
            bc2D.offset = new Vector2(-0.1f, -0.1f);
        }

        if(bc2D.transform.position.y < -5)
        {
            Death();
        }

        rb2d.AddForce(Vector2.right * Horizontal * speed *(1+ Time.deltaTime));
        // A jump needs ground contact from the last physics step and upward speed below 2.
        if (Input.GetButtonDown("Jump") & isGround&& velocityY<2)
        {
            anim.SetBool("isjump", true);
            rb2d.AddForce(Vector2.up * jumpForce *(1+Time.deltaTime));
        }

        if (isGround == true)
        {
            anim.SetBool("isjump", false);
            anim.SetBool("isFall", false);
        }

        //スピード制御
        if(Mathf.Abs(velocityX) > 5)
        {
            // The clamp uses velocityX read at the top of Update, before this frame's force is
            // added. For example, 6.2 becomes 5 while velocityY is kept.
            if (velocityX > 5)
            {
                rb2d.velocity = new Vector2(5, velocityY);
            }
            if (velocityX < -5)
            {
                rb2d.velocity = new Vector2(-5, velocityY);
            }
        }

        // The jump animation shows when rising faster than 0.5 and the fall animation when falling
        // faster than 0.1. Both are cleared above only while grounded.
        if(velocityY > 0.5)
        {
            anim.SetBool("isjump", true);
           

        }
        if (velocityY < -0.1)
        {
            anim.SetBool("isFall", true);
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer advances
        // once per physics step.
        countTime += Time.deltaTime;
        timeLeft = LimitTime - countTime;
        txt.text = timeLeft.ToString("f2");
        if (countTime > LimitTime)
        {
            Death();
         
        }

        //接地
        isGround = false;
        // The ground box is centred 0.2 left of and 0.5 below the pivot and reaches 0.25 in each
        // direction. Any groundLayer collider inside it counts as ground.
        Vector2 groundPos = new Vector2(transform.position.x - 0.2f,transform.position.y - 0.5f);
        Vector2 boxSize = new Vector2(0.25f, 0.25f);
        isGround = Physics2D.OverlapArea(groundPos + boxSize, groundPos - boxSize, groundLayer);
        Debug.Log(isGround);
       
    }

    private void Death()
    {
        SceneManager.LoadScene("gameover");
        Debug.Log("Death");
        countTime = 0;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Goal")
        {
            SceneManager.LoadScene("clear");
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            Debug.Log("aiueo");
            // The push is always left and up, whichever side the enemy is on. Zeroing speed and
            // jumpForce makes input do nothing until Invoke calls Resetmath by name one second
            // later.
            rb2d.AddForce(new Vector2(-500, 250));

            jumpForce = 0;
            speed = 0;
            Invoke("Resetmath", 1);
        }
    }
    /// <summary>
    /// This restores the fixed values 30 and 400, not any values set in the inspector.
    /// </summary>
    private void Resetmath()
    {
        speed = 30;
        jumpForce = 400;
        Debug.Log("aaaa");
    }
}
