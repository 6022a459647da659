/*
 * Drives the first player each frame from input: running, a timed dash with no gravity, jumps
 * limited by a count, facing and shooting, each with a sound at random volume. Update writes the
 * rigidbody velocity directly, and an Invoke of DashTimer ends the dash by restoring the gravity
 * scale saved in Start. A ground check at footPos refills the jumps and the air dash. Touching an
 * Enemy reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    Rigidbody2D rb;
    Animator anim;
    SpriteRenderer sr;

    [Header("Movement + Jump Stats")]
    float speed = 5f;
    public LayerMask whatIsGround;
    public Transform footPos;
    public bool grounded;
    float jumpForce = 1000f;
    int direction = 1;

    [Header("Dash Stats")]
    public float dashtime = 3f;
    bool dashing;
    /// <summary>
    /// Saved in Start so that DashTimer can restore it after a dash sets gravity to zero.
    /// </summary>
    float gravity;

    [Header("Jump Count")]
    public int jumpTotal = 1;
    int JumpCount = 1;

    [Header("Stuff")]
    public GameObject bullet;
    public bool CanAirDash = true;

    [Header("Sounds")]
    public AudioClip Dash;
    public AudioClip Jump;
    public AudioClip Shoot;
    public AudioClip EnemyHit;
    public AudioClip Die;

    private float volLowRange = .5f;
    private float volHighRange = .6f;

    AudioSource source;
    public GameObject DeathSprite;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        gravity = rb.gravityScale;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only landing resets CanAirDash, so the player gets one dash per stretch in the air.
        if (Input.GetButtonDown("Fire3") && !dashing && CanAirDash)
        {
            float vol = Random.Range(volLowRange, volHighRange);
            source.PlayOneShot(Dash, vol);
            dashing = true;
            rb.gravityScale = 0f;
            Invoke("DashTimer",dashtime);
            CanAirDash = false;

        }

        // Axis times speed 5, so move spans -5 to 5.
        float move = Input.GetAxis("Horizontal") * speed;
    if(dashing)
        {
            // While dashing, x velocity is forced to 10 toward the facing read from flipX, and y
            // velocity to 0.
            if(sr.flipX == true)
            {
                print("dashing");
                rb.velocity = new Vector2(speed * -2f, 0f);
            }
            else
            {
            rb.velocity = new Vector2(speed * 2f, 0f);            
            }
        }
        else{
            anim.SetFloat("Speed", Mathf.Abs(move));
            rb.velocity = new Vector2(move, rb.velocity.y); 
        }



        anim.SetFloat("Speed", Mathf.Abs(move));

        // Any whatIsGround collider within 0.5 units of footPos counts as ground.
        grounded = Physics2D.OverlapCircle(footPos.position, .5f, whatIsGround);

        anim.SetBool("jump", !grounded);


        if(grounded)
        {
            //reset
            JumpCount = jumpTotal;
            CanAirDash = true;
        }
        // With jumpTotal at 1, the player gets one jump per landing.
        if(Input.GetButtonDown("Jump") && JumpCount > 0)
        {
            float vol = Random.Range(volLowRange, volHighRange);
            source.PlayOneShot(Jump, vol);
            rb.AddForce(new Vector2(0f, jumpForce));
            // The force acts at the next physics step, so zeroing y velocity here first cancels
            // any fall speed.
            rb.velocity = new Vector2(rb.velocity.x, 0f); //resets velocity
            JumpCount--;
        }

        // When move is 0, the facing and direction keep their last values.
        if(move < 0)
        {
            sr.flipX = true;
            direction = -1;
        }
        else if(move > 0)
            {
            sr.flipX = false;
            direction = 1;
        }

        if(Input.GetButtonDown("Fire1"))
        {
            float vol = Random.Range(volLowRange, volHighRange);
            source.PlayOneShot(EnemyHit, vol);
            GameObject bulletClone = Instantiate(bullet, transform.position, Quaternion.identity);
            bulletClone.GetComponent<SpriteRenderer>().flipX = sr.flipX;
            // Pushes the bullet with force 500 along transform.right, signed by direction.
            bulletClone.GetComponent<Rigidbody2D>().AddForce(transform.right * 500 * direction);
        } 
    }

    void DashTimer()
    {
        rb.gravityScale = gravity;
        dashing = false;
    }

    void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Enemy")
        {
            float vol = Random.Range(volLowRange, volHighRange);
            source.PlayOneShot(Die, vol);
            Instantiate(DeathSprite, transform.position, Quaternion.identity);
            // Reloads the active scene by name, which restarts the level.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
