/*
 * Moves the bear right 0.09 units each physics step until stop() is called, destroys it after it
 * falls below y -8, and lets triggers launch it upward.
 */
using UnityEngine;

public class bearController : MonoBehaviour
{

    Rigidbody2D rb;
    Animator anim;
    bool stopped;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        anim.Play("bear");
        stopped = false;
    }

    void FixedUpdate()
    {
        if (!stopped)
        rb.position = rb.position + new Vector2(0.09f, 0f);
        
        if (rb.position.y < -8)
        Destroy(gameObject);
    }

    public void jump()
    {
        rb.AddForce(Vector2.up * 600f);
    }

    public void stop()
    {
        stopped = true;
    }

}
