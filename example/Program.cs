// The host's part, as Unity plays it: the build's scenes (Menu, Level1) made in code from the real
// scripts, one input line a frame read from standard input, and the scene's state printed.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Set by the quitting event that Application.Quit raises; Line stops its frame loop and returns
/// false once it is true.
/// </summary>
public static class Game
{
    static bool quit;

    /// <summary>
    /// The handler is subscribed only once per process, so Start resets the flag for each new run
    /// instead of subscribing again.
    /// </summary>
    static Game() => Application.quitting += () => quit = true;

    public static void Main()
    {
        // Makes float.Parse in put lines and the numbers State formats use a dot as the decimal
        // separator, whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // Stops at the end of input or once a line leads to Application.Quit; the state is printed
        // after every line that returns true.
        while ((line = Console.ReadLine()) != null && Line(line))
            Console.Write(State());
    }

    /// <summary>Declares the input axes and loads the first scene of the build.</summary>
    public static void Start()
    {
        // Start can run many times in one process, and quit and timeScale are static, so each run
        // resets them; a pause left timeScale at 0.
        quit = false;
        Time.timeScale = 1;
        Input.DeclareAxis("Horizontal", new[] { "a", "left" }, new[] { "d", "right" });
        Input.DeclareAxis("Sprint", new string[0], new[] { "left shift" });
        // Position in the list is the build index: Menu is 0 and Level1 is 1, so a request for
        // index 2 finds no scene and LoadScene prints its error.
        Engine.scenes = new() { ("Menu", Menu), ("Level1", Level1) };
        Engine.Load(0);
    }

    /// <summary>
    /// Plays one line: the keys held for a frame, a leading number repeating it (a lone digit is that
    /// key); or a command and then one frame with no key held. False once Application.Quit is called.
    /// </summary>
    public static bool Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        // Behaviours made by a scene load at the end of the previous frame are started before a
        // command acts on them.
        Engine.RunStarts();
        if (command is "click" or "touch" or "leave" or "put")
        {
            // Looks up the next two words as active objects by name; click needs only the first,
            // and for put the second lookup uses the x coordinate and is never read.
            var objects = words.Skip(1).Take(2).Select(GameObject.Find).ToArray();
            // A Button gets its onClick listeners; any other object gets OnMouseUp on each of its
            // MonoBehaviours.
            if (command == "click" && objects[0].GetComponent<Button>() is Button button)
                button.onClick.Invoke();
            else if (command == "click")
                objects[0].SendMessage("OnMouseUp");
            else if (command == "put")
                objects[0].transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), objects[0].transform.position.z);
            else
                Engine.Touch(objects[0], objects[1], command == "touch");
            // Clearing the words makes the command's own frame run with no key held and no repeat
            // count.
            words = new string[0];
        }
        int frames = 1;
        // The first word is a repeat count only when it is numeric and more words follow or it has
        // two or more characters: "10 d" runs ten frames of d, "98" runs 98 empty frames, and "2"
        // holds the key 2 for one frame.
        if ((words.Length > 1 || words.Length == 1 && words[0].Length > 1) && int.TryParse(words[0], out var count))
        {
            frames = count;
            words = words[1..];
        }
        for (int i = 0; i < frames && !quit; i++)
            Engine.Frame(words.Select(key => key == "shift" ? "left shift" : key));
        return !quit;
    }

    /// <summary>The scene, time, the GameController's flags and every active object.</summary>
    public static string State()
    {
        var state = new StringBuilder($"{SceneManager.GetActiveScene().name} time {Time.time:0.##} timeScale {Time.timeScale}\n");
        // Null when the scene has no GameController, as in Menu, so the flags line is skipped.
        var control = GameObject.Find("GameController")?.GetComponent<GameController>();
        if (control != null)
            state.Append($"selectedPlayer {control.selectedPlayer} life {GameController.life} fatherReached {control.fatherReached} motherReached {control.motherReached} childReached {control.childReached}\n");
        // Objects print in creation order; one under an inactive parent is left out, such as the
        // pause menu's buttons until it is shown.
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var position = o.transform.position;
            state.Append($"  {o.name} ({position.x:0.###}, {position.y:0.###})");
            // Only a mirrored object prints its scale.
            if (o.transform.localScale.x < 0)
                state.Append($" scale.x {o.transform.localScale.x}");
            if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body2D)
                state.Append($" velocity ({body2D.velocity.x:0.###}, {body2D.velocity.y:0.###}) gravityScale {body2D.gravityScale}");
            if (o.GetComponent<Rigidbody>() is Rigidbody body)
                state.Append($" velocity ({body.velocity.x:0.###}, {body.velocity.y:0.###})");
            if (o.GetComponent<Animator>() is Animator animator)
                state.Append($" animator {animator.state}{(animator.enabled ? "" : " (disabled)")}");
            if (o.GetComponent<AudioSource>() is AudioSource audio)
                state.Append($" audio {audio.clip?.name} {(audio.isPlaying ? "playing" : "not playing")}");
            state.Append('\n');
        }
        return state.ToString();
    }

    /// <summary>Makes an object with a name, position, tag and parent; its components are added to it.</summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        // The parent is set before the position because the position setter stores the offset from
        // the parent: FatherFeet placed at (2, -0.5) under Father at (2, 0) keeps a local (0,
        // -0.5).
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// Returns the same object so more components can be added to it in one expression.
    /// </summary>
    static GameObject Collider(GameObject o, bool isTrigger = false)
    {
        o.AddComponent<Collider2D>().isTrigger = isTrigger;
        return o;
    }

    /// <summary>
    /// Each named state gets a one-second clip, and GetCurrentAnimatorClipInfo looks up the current
    /// state in clips, so every state the scripts play must be listed here.
    /// </summary>
    static Animator Animator(GameObject o, params string[] states)
    {
        var animator = o.AddComponent<Animator>();
        foreach (var state in states)
            animator.clips[state] = new AnimationClip(state, 1);
        return animator;
    }

    /// <summary>
    /// Back and HelpPanel start hidden; MenuTests expect Help to swap them in for Start, Help and
    /// Quit, and Back to swap them back out.
    /// </summary>
    static void Menu()
    {
        var menu = Make("Menu", 0, 0).AddComponent<gameStart>();
        menu.start = Make("Start", 0, 1).AddComponent<Button>();
        menu.help = Make("Help", 0, 0).AddComponent<Button>();
        menu.quit = Make("Quit", 0, -1).AddComponent<Button>();
        menu.back = Make("Back", 0, -2).AddComponent<Button>();
        menu.helpC = Make("HelpPanel", 0, 0);
        menu.back.gameObject.SetActive(false);
        menu.helpC.SetActive(false);
    }

    /// <summary>A family member with its feet; made before the GameController, so its Start runs first.</summary>
    static PlayerController Member(string name, float x)
    {
        var o = Collider(Make(name, x, 0, "Player"));
        o.AddComponent<Rigidbody2D>();
        Animator(o, "idle", "run", "sprint", "jump");
        var player = o.AddComponent<PlayerController>();
        player.audsource = o.AddComponent<AudioSource>();
        player.run_sfx = new AudioClip("run_sfx", 1);
        // The feet are a trigger child half a unit below the body; their checkGround points back
        // to the member, and the member holds their transform.
        var feet = Collider(Make(name + "Feet", x, -0.5f, parent: o.transform), true);
        feet.AddComponent<checkGround>().pl = player;
        player.checkGround = feet.transform;
        return player;
    }

    static void Level1()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // This order fixes the roles below: index 0 becomes player1, 1 player2 and 2 player3, with
        // Father at x 2, Mother at 1 and Child at 0.
        var members = new[] { Member("Father", 2), Member("Mother", 1), Member("Child", 0) };
        var bear = Collider(Make("Bear", -10, 0));
        bear.AddComponent<Rigidbody2D>();
        Animator(bear, "bear");
        bear.AddComponent<bearController>();

        // Its fields are wired after it is made but before any Start, because Starts run only at
        // the next RunStarts.
        var control = Make("GameController", 0, 0).AddComponent<GameController>();
        foreach (var member in members)
        {
            member.control = control;
            member.checkGround.GetComponent<checkGround>().control = control;
        }
        control.player1 = members[0].gameObject;
        control.player2 = members[1].gameObject;
        control.player3 = members[2].gameObject;
        control.bear = bear;
        control.menu1 = new AudioClip("menu1", 2);
        control.menu1_loop = new AudioClip("menu1_loop", 8);
        control.bgmsource = control.gameObject.AddComponent<AudioSource>();
        control.anim = Animator(Make("LevelPass", 0, 0), "levelpass");
        control.death = Animator(Make("LevelFail", 0, 0), "levelfail");
        var pauseMenu = Make("PauseMenu", 0, 0);
        control.pausedMenu = pauseMenu.AddComponent<Canvas>();
        control.restartBtn = Make("Restart", 0, 1, parent: pauseMenu.transform).AddComponent<Button>();
        control.continueBtn = Make("Continue", 0, 0, parent: pauseMenu.transform).AddComponent<Button>();
        control.quitBtn = Make("Quit", 0, -1, parent: pauseMenu.transform).AddComponent<Button>();
        // Hidden at load, which also hides its three buttons from Find and State through
        // activeInHierarchy.
        pauseMenu.SetActive(false);

        // The course runs along x: ground, a ladder at 5, spikes at 10, a tile at 15, a switch at
        // 20 holding the bridge at 22, the exit trigger at 30 and the bear's stop at 40.
        Collider(Make("Ground", 0, -1));
        Collider(Make("Ladder", 5, 0, "ladder"), true);
        Collider(Make("Spikes", 10, -1, "obstacle"), true);
        Collider(Make("Gamewon", 30, 0), true);
        Collider(Make("Tile", 15, -1)).AddComponent<tileScript>();
        var bridge = Make("Bridge", 22, 0).AddComponent<Rigidbody2D>();
        bridge.gravityScale = 0;
        Collider(Make("Switch", 20, 0), true).AddComponent<touch>().rb = bridge;
        var box = Make("Box", 3, 0);
        // The box uses the 3D Rigidbody, so State prints its velocity without a gravityScale.
        box.AddComponent<Movement>().rb = box.AddComponent<Rigidbody>();
        // BearJump gets the controller and Father's transform; LevelTests expect a bear touching
        // it far ahead of the family to kill.
        var jump = Collider(Make("BearJump", 8, 0), true).AddComponent<bearjump>();
        jump.control = control;
        jump.pl = members[0].transform;
        Collider(Make("BearStop", 40, 0), true).AddComponent<bearstop>();
    }
}
