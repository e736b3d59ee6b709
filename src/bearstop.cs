using UnityEngine;

public class bearstop : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Bear")
        {
            // Stops the bear, mirrors it horizontally and disables its Animator so it holds its
            // current pose.
            other.GetComponent<bearController>().stop();
            Vector3 scale = other.transform.localScale;
            scale.x *= -1;
            other.transform.localScale = scale;
            other.GetComponent<Animator>().enabled = false;
        }
    }
}
