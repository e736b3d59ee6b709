/*
 * Runs a level with three playable characters: it decides which one takes input, keeps the main
 * camera at a fixed offset from it, and handles pausing, death, winning and menu music.
 * PlayerController objects report deaths through die() and goal arrivals by setting the three
 * reached flags, which Update checks each frame. enable() is the one place that sets is_activated
 * on all three PlayerControllers, so at most one of them moves at a time. Death, winning and
 * restarting all end by loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    IEnumerator coroutine;
    /// <summary>
    /// Static, so it keeps its value across the scene reloads done by restart and die_sleep; each
    /// death lowers it by one, and Start only logs when it is zero or below.
    /// </summary>
    public static int life = 3;
    public LayerMask gl;

    public GameObject player1;
    public GameObject player2;
    public GameObject player3;

    public GameObject bear;

     public AudioClip menu1;
   public AudioClip menu1_loop;

    public AudioSource bgmsource;

    /// <summary>
    /// Name of the character that takes input, or "none" after a death; PlayerController and
    /// checkGround compare it with the three players' names.
    /// </summary>
    public string selectedPlayer;
    public bool motherReached;
    public bool fatherReached;
    public bool childReached;

    public Animator anim;
    public Animator death;

    bool is_ded;

    bool is_paused;
    
    bool followBear;

    public Button restartBtn;
    public Button continueBtn;
    public Button quitBtn;

    public Canvas pausedMenu;

    private Vector3 offset;
    
    void Start()
    {
        restartBtn.onClick.AddListener(restart);
        quitBtn.onClick.AddListener(quit);
        continueBtn.onClick.AddListener(continueFunc);
        // The three characters pass through one another, because collisions are ignored for each
        // of the three pairs.
        Physics2D.IgnoreCollision(player1.GetComponent<Collider2D>(), player2.GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(player1.GetComponent<Collider2D>(), player3.GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(player3.GetComponent<Collider2D>(), player2.GetComponent<Collider2D>());
        if (life <= 0)
        {
            Debug.Log("Game Over");
        }

        Debug.Log("restart");
        // Takes the first active object in the order player1, player2, player3; if none is active,
        // selectedPlayer keeps its inspector value.
        if (player1.activeSelf)
        {
            selectedPlayer = player1.name;
        }
        else if (player2.activeSelf)
        {
            selectedPlayer = player2.name;
        }
        else if (player3.activeSelf)
        {
            selectedPlayer = player3.name;
        }

        enable(selectedPlayer);
        
        // Always measured from player1, then reused for whichever character is followed.
        offset = Camera.main.transform.position - player1.transform.position;
           
        StartCoroutine(PlayMenu1());
       
    }

    void restart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    void continueFunc()
    {
        is_paused = false;
    }

    void quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a pause that sets timeScale to 0 also holds back the
    /// switch from the intro clip to the loop clip.
    /// </summary>
    IEnumerator PlayMenu1()
    {
        bgmsource.clip = menu1;
        bgmsource.Play();

         yield return new WaitForSeconds(bgmsource.clip.length);
         bgmsource.clip = menu1_loop;

        bgmsource.Play();
    }

    IEnumerator win()
    {
        anim.Play("levelpass");
        // The state changes at the next animator update, so the clip is read a frame later.
        yield return null;
         // Waits for the length of the first clip playing on layer 0, then loads the next scene in
         // build order.
         yield return new WaitForSeconds(anim.GetCurrentAnimatorClipInfo(0)[0].clip.length);
         UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }

    // Update is called once per frame
    void Update()
    {
        // A timeScale of 0 stops FixedUpdate and scaled waits. Escape is read only in the unpaused
        // branch, so once paused only continueFunc clears the flag.
        if (is_paused)
        {
            Time.timeScale = 0;
            pausedMenu.gameObject.SetActive(true);
        }
        else {
            pausedMenu.gameObject.SetActive(false);
            Time.timeScale = 1;
            if (motherReached && fatherReached && childReached)
            {
                Debug.Log("gamewon");
                StartCoroutine(win());
            }
            // After a death the camera follows the bear if followBear is set; otherwise it stays
            // where it is.
            if (!is_ded)
            {
            if (selectedPlayer == player1.name)
            {
                Camera.main.transform.position = offset + player1.transform.position;
            }
            else if (selectedPlayer == player2.name)
            {
                Camera.main.transform.position = offset + player2.transform.position;
            }
            else if (selectedPlayer == player3.name)
            {
                Camera.main.transform.position = offset + player3.transform.position;
            }
            }
            else if (followBear)
            {
                Camera.main.transform.position = bear.transform.position + offset;
            }
            
            // If the chosen object is inactive, enable clears every is_activated flag, but
            // selectedPlayer still takes that name, so the camera follows it.
            if (Input.GetKey("1") ) {
            
                enable(player1.name);
            
        }
        if (Input.GetKey("2"))
        {
            enable(player2.name);
        }
        if (Input.GetKey("3"))
        {
            enable(player3.name);
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            is_paused = !is_paused;
        }
        }
    }

    /// <summary>
    /// The is_ded guard makes a second report count only once, for example falling below y -8 and
    /// touching an obstacle in the same physics step.
    /// </summary>
    public void die(bool byBear = false)
    {
        if (is_ded)
            return;
        is_ded = true;
        // No player name matches "none", so enable reaches its last branch and clears all three
        // flags.
        enable("none");
        if (byBear)
        {
            followBear = true;
        }
        coroutine = die_sleep(byBear);
        life--;
        StartCoroutine(coroutine);   
    }

    /// <summary>
    /// A bear death waits 5 seconds while Update keeps the camera on the bear. Any other death
    /// plays "levelfail" and waits 1.2 seconds. Both cases then reload the current scene, which
    /// keeps the static life count.
    /// </summary>
    public IEnumerator die_sleep(bool byBear = false)
    {
        if (byBear)
              yield return new WaitForSeconds(5);
        else
        {
              death.Play("levelfail");
              offset = Vector3.zero;
              yield return new WaitForSeconds(1.2f);
              
        }

        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void enable(string name)
    {
        // Set before the checks, so an unmatched or inactive name still becomes the selection.
        selectedPlayer = name;
        if (name == player1.name && player1.activeSelf)
        {
            player1.GetComponent<PlayerController>().is_activated = true;
            player2.GetComponent<PlayerController>().is_activated = false;
            player3.GetComponent<PlayerController>().is_activated = false;
        }
        else if (name == player2.name && player2.activeSelf)
        {
            player1.GetComponent<PlayerController>().is_activated = false;
            player2.GetComponent<PlayerController>().is_activated = true;
            player3.GetComponent<PlayerController>().is_activated = false;
        }
        else if (name == player3.name && player3.activeSelf)
        {
            player1.GetComponent<PlayerController>().is_activated = false;
            player2.GetComponent<PlayerController>().is_activated = false;
            player3.GetComponent<PlayerController>().is_activated = true;
        }
        else {
            player1.GetComponent<PlayerController>().is_activated = false;
            player2.GetComponent<PlayerController>().is_activated = false;
            player3.GetComponent<PlayerController>().is_activated = false;
        }
    }
}
