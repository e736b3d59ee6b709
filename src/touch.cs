using UnityEngine;

public class touch : MonoBehaviour
{
    public Rigidbody2D rb;
    int near_switch;
    // Start is called before the first frame update
    void Start()
    {
        rb.GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D()
    {
        Debug.Log("void");
        near_switch++;
    }

    void OnTriggerExit2D()
    {
        Debug.Log("void");
        near_switch--;
    }
    // Update is called once per frame
    void Update()

    { 
        // Holding E while any trigger overlaps turns on gravity for rb; the overlap is not
        // filtered by tag.
        if(Input.GetKey("e") && near_switch > 0)
        {
            Debug.Log("if");
            rb.gravityScale = 1;
        }
    }
}
