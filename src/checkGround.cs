/*
 * Clears the linked player's is_on_air while this trigger overlaps something, based on the
 * selected character. For player1, Player-tagged objects don't count; for player2, player3 doesn't
 * count; for anything else, every overlap counts.
 */
using UnityEngine;

public class checkGround : MonoBehaviour
{

    public PlayerController pl;
    public GameController control;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (control.selectedPlayer == control.player1.name)
        {
            if (other.tag != "Player")
            {
                pl.is_on_air = false;
                
            }
        }
        else if (control.selectedPlayer == control.player2.name)
        {
            if (other.name != control.player3.name)
                pl.is_on_air = false;
        }
        else {
            pl.is_on_air = false;
        }
    }


}
