/*
 * Moves one of the three characters while GameController marks it active. It moves the character
 * by setting rb.position directly: movement is halved in the air, player2 can sprint, and player1
 * jumps higher. On ladders, gravity is turned off so the character can climb. Jumping and ladder
 * contact set is_on_air, and checkGround clears it. Triggers and collisions report deaths and goal
 * arrivals back to GameController.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameController control;
    bool on_ladder;
    bool facing_right;
    bool sprinting;
    public bool is_activated;
    /// <summary>
    /// Set by jumping or touching a ladder, and cleared by checkGround's trigger. While it is set,
    /// further jumps are blocked.
    /// </summary>
    public bool is_on_air;
    Rigidbody2D rb;
    Animator anim;
    public AudioClip run_sfx;
    public AudioSource audsource;

    public float speed;


    public Transform checkGround;

    /// <summary>
    /// Climbing step per physics update while on a ladder, not the jump strength.
    /// </summary>
    public float jump = 0.2f;

    public float lastDistance = -1;
    void Start()
    {
        on_ladder = false;
        is_on_air = false;
        is_activated = false;
        facing_right = true;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Play followed by Pause means a later UnPause resumes the run sound instead of restarting
        // it.
        audsource.clip = run_sfx;
        audsource.Play();
        audsource.Pause();
        sprinting = false;
    }

    void FixedUpdate()
    {
        // Checked before is_activated, so an inactive character that falls also triggers a death.
        if (rb.position.y < -8)
        {
            control.die();
        }
        if (is_activated)
        {
            float movement = Input.GetAxis("Horizontal");
            if (is_on_air)
            {
                movement /= 2;
            }
            // Worked values with a full axis of 1: 0.1 units per step on the ground, 0.05 in the
            // air. For a sprinting player2: 0.175 on the ground and 0.075 in the air.
            speed = movement * 0.1f;
            if (control.selectedPlayer == control.player2.name)
            {
                if (Input.GetAxis("Sprint") != 0)
                {
                    if (!is_on_air)
                    {
                        speed *= 1.75f;
                    }
                    else
                    {
                        speed *= 1.5f;
                    }

                    sprinting = true;
                }
                else
                {
                    sprinting = false;
                }
            }
            rb.position = rb.position + new Vector2(speed, 0f);
            if (movement != 0) {
            if (sprinting && !is_on_air)
            {
                     audsource.UnPause();
                anim.Play("sprint");
            }
            else if (!is_on_air)
            {
                audsource.UnPause();
                anim.Play("run");
            }
			else  {
                audsource.Pause();
                anim.Play("jump");
            }
			}
			else {
                audsource.Pause();
                anim.Play("idle");
            }
            // Flips only when the input direction is opposite to the way the character faces.
            if (movement > 0 && !facing_right || movement < 0 && facing_right)
                flip();

            if (on_ladder)
            {
                if (Input.GetKey("up") || Input.GetKey("w") || Input.GetKey("space"))
                {
                    rb.position = rb.position + new Vector2(0f, jump);
                }
                else if (Input.GetKey("down") || Input.GetKey("s"))
                {
                    rb.position = rb.position - new Vector2(0f, 0.1f);
                }
            }
            else if (Input.GetKey("up") || Input.GetKey("w") || Input.GetKey("space"))
            {
                if (!is_on_air)
                {
                    // Upward speed is 5, or 7 for player1. It applies only when grounded, and
                    // setting is_on_air blocks another jump until checkGround clears it.
                    float j = 5;
                    if (control.selectedPlayer == control.player1.name)
                    {
                        j = 7;
                    }
                    rb.velocity = new Vector2(rb.velocity.x, Vector2.up.y * j);
                    is_on_air = true;
                }

            }

            // With gravity off on a ladder, the character stays where the climb keys leave it.
            if (on_ladder) 
            {
                rb.gravityScale = 0;
            }
            else 
            {
                rb.gravityScale = 1;
            }
        }   
        else {
                anim.Play("idle");           
        }
    }

    void flip()
    {
        facing_right = !facing_right;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }


    void OnMouseUp()
    {
        // Clicking a character selects it through GameController.enable.
        control.enable(rb.transform.name);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "ladder")
        {
            on_ladder = true;
            is_on_air = true;
        }
        else if (other.tag == "obstacle")
        {
            control.die();
        }
        else if (other.name == "Gamewon")
        {
            // Credits the currently selected character, not necessarily the one whose collider
            // entered the goal.
            if (control.selectedPlayer == control.player1.name)
            {
                control.fatherReached = true;
            }
            else if (control.selectedPlayer == control.player2.name)
            {
                control.motherReached = true;
            }
            else if (control.selectedPlayer == control.player3.name)
            {
                control.childReached = true;
            }
            Debug.Log(control.selectedPlayer);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "ladder")
        {
            on_ladder = true;
            is_on_air = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "ladder")
        {
            // is_on_air stays set after leaving the ladder until checkGround detects ground.
            on_ladder = false;
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "obstacle")
        {
            control.die();
        }

    }
}
