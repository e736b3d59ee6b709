using UnityEngine;

public class bearjump : MonoBehaviour
{

    public GameController control;
    public Transform pl;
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
            // A bear left of pl plus 3 units jumps here; one already farther ahead ends the
            // attempt as a bear death.
            if (other.transform.position.x < pl.position.x + 3)
            {
                other.GetComponent<bearController>().jump();
            }
            else 
            {
                control.die(true);
            }
        }
    }
}
