// Stand-in for the Unity engine: UI buttons and canvas, events and scene loading. Nothing is drawn;
// the host presses a Button by invoking its onClick. Scenes are the host's build list.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame; one not in the build list gives an error.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName), "'" + sceneName + "'");

        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, "with build index " + sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.active].name, buildIndex = Engine.active };
    }
}
