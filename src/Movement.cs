/*
 * Pushes a 3D Rigidbody with fixed forces: holding D or A pushes it sideways every frame, and each
 * space press gives one upward push.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Rigidbody rb;

    // Update is called once per frame
    void Update()
    {
     if (Input.GetKey("d"))
     {
         
        rb.AddForce(10, 0, 0);
     }
     if (Input.GetKey("a"))
     {
         rb.AddForce(-10, 0, 0);
     }
	 if (Input.GetKeyDown("space"))
	 {
        
		rb.AddForce(0, 110, 0);
	 }
    }
}
