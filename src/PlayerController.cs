/*
 * Controls a battery-powered 2D platform character: arrow keys or the public walk and jump methods
 * set a horizontal speed, which is applied to the Rigidbody2D each frame. Overlap checks track
 * ground and door contact, and the results drive the Animator. The battery count drains over time,
 * faster while moving or just after a jump, and drops on enemy contact. At 1 the head flashes and
 * an alarm plays; at 0 the player shuts down and GameManager.GameOver follows after a delay.
 * Spikes destroy the player at once, and stageComplete freezes movement and input.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{
    public float speedX;
    public float jumpSpeedY;
    public float speed;
    private bool facingRight = true;
    private bool jumping;
    private bool running;
    private bool stageComplete;
    private Animator anim;
    private Rigidbody2D rb;
    public Transform pointA;
    public Transform pointB; 
    public LayerMask whatIsGround;
    public bool isGrounded;
    public Transform doorCheck;
    public LayerMask whatIsDoor;
    public bool openDoor;
    public int curBattery;
    /// <summary>
    /// Seconds left on the current battery unit; BatterySaving counts it down from 10 and removes
    /// one unit each time it reaches 0.
    /// </summary>
    public float timer = 10f;
    private bool jumpTimer; 
    private bool playerIn = true;
    public GameObject headOff;
    private bool head;
    public GameObject damageParticle;
    public GameObject deathParticle;
    public bool turnedOff;
    private bool exploded;
    private bool idle;
    private bool alarmSound = true;
    private bool batteryEndSound = true;
    private GameManager gm;
    public AudioSource audio;
    public AudioClip jumpSfx;
    public AudioClip explosionSfx;
    public AudioClip alarmSfx;
    public AudioClip batteryEndSfx;
    public AudioClip drainerSfx;
    public AudioClip doorSfx;
    public AudioClip batterySfx;
    public AudioClip batteryGSfx;

    void Awake()
    {
        // Started here rather than in Start; the coroutine only touches anim after 1.2 seconds, by
        // which time Start has assigned it.
        StartCoroutine("PlayerIn"); 
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        // sharedMaterial is the physics material asset, so setting its friction to 0 also affects
        // every other body that shares it.
        gameObject.GetComponent<Rigidbody2D>().sharedMaterial.friction = 0;
        headOff.SetActive(false);
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    void FixedUpdate()
    {
        if (!stageComplete)
            openDoor = Physics2D.OverlapCircle(doorCheck.position, 0.03f, whatIsDoor);
    }

    void Update()
    {
        // Runs before the input checks below, so the velocity set this frame uses the speed left
        // by the previous frame's input.
        MovePlayer(speed);
        #region TestMovement
        //Move Left
        if (Input.GetKey(KeyCode.LeftArrow) && !stageComplete && !turnedOff && !playerIn)
        {
            speed = -speedX;
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            speed = 0;
        }
        //Move Right
        if (Input.GetKey(KeyCode.RightArrow) && !stageComplete && !turnedOff && !playerIn)
        {
            speed = speedX;
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            speed = 0;
        }
        //Jump
        if (Input.GetKeyDown(KeyCode.UpArrow) && isGrounded && !stageComplete && !turnedOff && !playerIn)
        {
            Jump();
        }
        #endregion
        if (!stageComplete)
            isGrounded = Physics2D.OverlapArea(pointA.position,pointB.position,whatIsGround);
        Flip();
        anim.SetBool("Jump", !isGrounded);
        if (transform.position.y < -8)
        {
            gm.GameOver(true);
            gameObject.SetActive(false);
        }
        if (!playerIn && !stageComplete)
            BatterySaving();
        TurnOff();
        if (transform.position.y < -8)
        {
            gm.gameOverUI.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    private void MovePlayer(float playerSpeed)
    {
        // The Speed parameter is only updated while grounded, so in the air the animator keeps the
        // last ground speed.
        if (playerSpeed < 0 && isGrounded || playerSpeed > 0 && isGrounded)
        {
            anim.SetFloat("Speed", Mathf.Abs(playerSpeed));
        }
        if (playerSpeed == 0 && isGrounded)
        {
            anim.SetFloat("Speed", Mathf.Abs(playerSpeed));
        }
        // Only x is replaced; keeping rb.velocity.y leaves gravity and jump motion untouched.
        rb.velocity = new Vector3(speed, rb.velocity.y, 0);
        if (stageComplete)
            speed = 0;
    }

    void Flip()
    {
        //Flip player sprite
        if (speed > 0 && !facingRight || speed < 0 && facingRight)
        {
            facingRight = !facingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }

    public void WalkLeft()
    {
        // These on-screen controls check stageComplete and turnedOff but not playerIn.
        if (!stageComplete && !turnedOff)
            speed = -speedX;
    }

    public void WalkRight()
    {
        if (!stageComplete && !turnedOff)
            speed = speedX;
    }

    public void StopMoving()
    {
        speed = 0;
    }

    public void Jump()
    {
        if (isGrounded && !stageComplete && !turnedOff)
        {
            // Cleared at once so a second call before the next ground check adds no extra force.
            isGrounded = false;
            rb.AddForce(new Vector2(rb.velocity.x, jumpSpeedY));
            audio.PlayOneShot(jumpSfx);
            // jumpTimer stays true for 0.8 seconds, during which BatterySaving drains at double
            // rate.
            jumpTimer = true;
            StartCoroutine("JumpTimer");
        }
    }

    IEnumerator JumpTimer()
    {
        yield return new WaitForSeconds(.8f);
        jumpTimer = false;
    }

    public void BatterySaving()
    {
        if (curBattery > 0)
        {
            // Worked rate: at rest the timer loses 1 per second, so a unit lasts 10 seconds;
            // moving faster than 0.1, or within 0.8 s of a jump, halves that to 5 seconds.
            if (speed > 0.1f || speed < -0.1f || jumpTimer)
            {
                timer -= Time.deltaTime * 2;
            }
            else
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0)
            {
                timer = 10f;
                curBattery--;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //Battery
        if (col.gameObject.tag == "Battery" && curBattery < 3 && !turnedOff)
        {
            curBattery++;
            audio.PlayOneShot(batterySfx, .2f);
        }
        if (col.gameObject.tag == "Battery" && curBattery == 3 && !turnedOff)
        {
            timer  = 10f;
            audio.PlayOneShot(batterySfx, .2f);
        }
        //BatteryG
        if (col.gameObject.tag == "BatteryG" && curBattery < 3 && !turnedOff)
        {
            curBattery++;
            audio.PlayOneShot(batteryGSfx, .2f);
            gm.StartCoroutine("BatteryGText");
        }
        if (col.gameObject.tag == "BatteryG" && curBattery == 3 && !turnedOff)
        {
            timer = 10f;
            audio.PlayOneShot(batteryGSfx, .2f);
            gm.StartCoroutine("BatteryGText");
        }
        //Drainer
        if (col.gameObject.tag == "Enemy" && curBattery > 0)
        {
            headOff.SetActive(true);
            StartCoroutine(HeadOff());
            StartCoroutine(Particle());
            audio.PlayOneShot(drainerSfx);
            curBattery--;
        }
        if (col.gameObject.tag == "Spike" && !exploded)
        {
            Instantiate(deathParticle, transform.position, transform.rotation);
            audio.PlayOneShot(explosionSfx, 1.5f);
            // Disabling this component stops Update, so no further input, drain or fall checks
            // run; a kinematic body with zero velocity stays where it exploded.
            gameObject.GetComponent<PlayerController>().enabled = false;
            gameObject.GetComponent<Renderer>().enabled = false;
            headOff.SetActive(false);
            turnedOff = true;
            StartCoroutine("CallGameOver");
            rb.velocity = new Vector3(0, 0, 0);
            rb.isKinematic = true;
            exploded = true;
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "MovingPlatform")
        {
            // Parenting to the platform makes the player move with it; leaving the platform
            // detaches it.
            transform.parent = col.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if(other.gameObject.tag == "MovingPlatform")
        {
            transform.parent = null;
        }
    }

    public void TurnOff()
    {
        //TurnOff Head
        if (curBattery == 1 && !head)
        {
            headOff.SetActive(true);
            StartCoroutine(HeadOff());
        }
        if (curBattery > 1 && head)
            head = false;
        //Batery Depleted 
        if (curBattery <= 0 && !turnedOff)
        {
            StopMoving();
            turnedOff = true;
            anim.SetBool("Off", true);
            StartCoroutine("BoxColliderGameOver");
            StartCoroutine("CallGameOver");
            if (batteryEndSound)
            {
                audio.PlayOneShot(batteryEndSfx);
                batteryEndSound = false;
            }
        }
        //Batery low alarm
        if (curBattery == 1 && alarmSound)
        {
            audio.PlayOneShot(alarmSfx);
            alarmSound = false;
        }
        if (curBattery > 1 && !alarmSound)
        {
            alarmSound = true;
        }
    }

    IEnumerator HeadOff()
    {
        yield return new WaitForSeconds(.45f);
        headOff.SetActive(false);
        head = true;
        yield return null;
    }

    IEnumerator Particle()
    {
        GameObject CloneDamageParticle = Instantiate(damageParticle, transform.position, transform.rotation);
        yield return new WaitForSeconds(.45f);
        Destroy(CloneDamageParticle);
        yield return null;
    }

    IEnumerator PlayerIn()
    {
        // Entrance period: keyboard input stays blocked until this sets playerIn false and
        // switches the animator to Idle.
        yield return new WaitForSeconds(1.2f);
        idle = true;
        playerIn = false;
        anim.SetBool("Idle", idle);
        yield return null;
    }

    IEnumerator CallGameOver()
    {
        yield return new WaitForSeconds(1.7f);
        gm.GameOver(true);
        yield return null;
    }

    IEnumerator BoxColliderGameOver()
    {
        yield return new WaitForSeconds(0.8f);
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-0.07f, -0.05511051f);
        yield return null;
    }

    public void OpenDoor()
    {
        // Only acts while grounded; stageComplete then freezes input, movement, door and ground
        // checks, and battery drain.
        if (isGrounded)
        {
            speed = 0;
            audio.PlayOneShot(doorSfx);
            stageComplete = true;
            anim.SetBool("StageComplete", stageComplete);
        }
    }
}
