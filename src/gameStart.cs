/*
 * Runs the title menu: start loads the next scene in build order, quit exits the application, and
 * help and back swap the main buttons for the help panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameStart : MonoBehaviour
{

    public Button start;
    public Button quit;
    public Button help;
    public Button back;

    public GameObject helpC;
    // Start is called before the first frame update
    void Start()
    {
        start.onClick.AddListener(nextLevel);
        quit.onClick.AddListener(quitLevel);
        help.onClick.AddListener(showHelp);
        back.onClick.AddListener(hideHelp);
    }

    /// <summary>
    /// Exact inverse of hideHelp: the same five objects are toggled to opposite states.
    /// </summary>
    void showHelp()
    {
        help.gameObject.SetActive(false);
        start.gameObject.SetActive(false);
        quit.gameObject.SetActive(false);
        helpC.SetActive(true);
        back.gameObject.SetActive(true);
    }

    public void hideHelp()
    {
        help.gameObject.SetActive(true);
        start.gameObject.SetActive(true);
        quit.gameObject.SetActive(true);
        helpC.SetActive(false);
        back.gameObject.SetActive(false);
    }

    void nextLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }

    void quitLevel()
    {
        Application.Quit();
    }
    void Update()
    {
        
    }
}
