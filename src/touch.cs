using UnityEngine;

public class touch : MonoBehaviour
{
    public Rigidbody2D rb;
    bool near_switch;
    // Start is called before the first frame update
    void Start()
    {
        rb.GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D()
    {
        Debug.Log("void");
        near_switch = true;
    }

    void OnTriggerExit2D()
    {
        Debug.Log("void");
        near_switch = false;
    }
    // Update is called once per frame
    void Update()

    { 
        // Holding E while any trigger overlaps turns on gravity for rb; the overlap is not
        // filtered by tag.
        if(Input.GetKey("e") && near_switch)
        {
            Debug.Log("if");
            rb.gravityScale = 1;
        }
    }
}
