using UnityEngine;

public class tileScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "Player")
        
        {
            Debug.Log("hah");
            // Anything tagged Player that touches the tile removes it two seconds later.
            Destroy(gameObject, 2);
        }
    }
}
