// Stand-in for the Unity engine: the player loop the host drives, in Unity's order kept plain. No
// physics is simulated, nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build's scene list: by build index, a name and the host's builder of its objects.</summary>
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static double time;
        internal static int active, pending = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<Contact> contacts = new List<Contact>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; }

        class Contact { public Collider2D a, b; public bool entered, left; }

        /// <summary>Ends every object with its coroutines and contacts, and makes the scene's objects.</summary>
        public static void Load(int index)
        {
            foreach (IList list in new IList[] { objects, behaviours, routines, destroys, contacts })
                list.Clear();
            Physics2D.ignored.Clear();
            active = index;
            pending = -1;
            scenes[index].build();
        }

        internal static void LoadScene(int index, string description)
        {
            if (index >= 0 && index < scenes.Count)
                pending = index;
            else
                Console.WriteLine($"Scene {description} couldn't be loaded because it has not been added to the build settings");
        }

        /// <summary>Starts (touching true) or stops the contact of the two objects' colliders.</summary>
        public static void Touch(GameObject x, GameObject y, bool touching)
        {
            Collider2D a = x.GetComponent<Collider2D>(), b = y.GetComponent<Collider2D>();
            if (touching)
                contacts.Add(new Contact { a = a, b = b });
            else
                foreach (var contact in contacts.Where(c => c.a == a && c.b == b || c.a == b && c.b == a))
                    contact.left = true;
        }

        /// <summary>Runs Start once on each enabled behaviour of an active object, in the order they were added.</summary>
        public static void RunStarts()
        {
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        /// <summary>
        /// Runs one frame of 0.02 s scaled time with these keys held: the Starts, a physics step while
        /// timeScale > 0 (FixedUpdate, then the contacts), Update, coroutines, delayed destroys, a scene load.
        /// </summary>
        public static void Frame(IEnumerable<string> keys)
        {
            Input.heldBefore = Input.held;
            Input.held = new HashSet<string>(keys);
            RunStarts();
            if (Time.timeScale > 0)
            {
                foreach (var behaviour in Live())
                    Call(behaviour, "FixedUpdate");
                Contacts();
                time += Time.fixedDeltaTime * Time.timeScale;
            }
            foreach (var behaviour in Live())
                Call(behaviour, "Update");
            foreach (var routine in routines.ToArray().Where(r => Due(r.due)))
                Resume(routine);
            foreach (var (gameObject, due) in destroys.ToArray().Where(d => Due(d.due)))
            {
                objects.Remove(gameObject);
                behaviours.RemoveAll(b => b.gameObject == gameObject);
                routines.RemoveAll(r => r.owner.gameObject == gameObject);
            }
            destroys.RemoveAll(d => Due(d.due));
            if (pending >= 0)
                Load(pending);
        }

        static bool Due(double due) => time >= due - 1e-5;

        static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        /// <summary>Enter once, Stay on each step while touching, Exit once; ignored pairs get nothing.</summary>
        static void Contacts()
        {
            foreach (var contact in contacts.ToArray())
            {
                bool gone = !objects.Contains(contact.a.gameObject) || !objects.Contains(contact.b.gameObject);
                if (gone || contact.left)
                    contacts.Remove(contact);
                if (gone || Physics2D.GetIgnoreCollision(contact.a, contact.b))
                    continue;
                var kind = contact.a.isTrigger || contact.b.isTrigger ? "Trigger" : "Collision";
                if (!contact.entered)
                    Send(contact, kind, "Enter");
                Send(contact, kind, contact.left ? "Exit" : "Stay");
                contact.entered = true;
            }
        }

        static void Send(Contact contact, string kind, string phase)
        {
            var message = "On" + kind + phase + "2D";
            bool trigger = kind == "Trigger";
            contact.a.gameObject.SendMessage(message, trigger ? contact.b : new Collision2D(contact.b));
            contact.b.gameObject.SendMessage(message, trigger ? contact.a : new Collision2D(contact.a));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Resume(new Routine { owner = owner, body = body });

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.due = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        internal static void Destroy(Object obj, float t) => destroys.Add(((GameObject)obj, time + t));

        /// <summary>Calls a message method, private or not, with its argument or none.</summary>
        internal static void Call(MonoBehaviour behaviour, string message, object value = null)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}
