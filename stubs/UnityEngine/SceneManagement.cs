// Stand-in for the Unity engine (not Unity's code): scene loading. A scene is built by the code that
// the host registered under its name with Host.AddScene, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName);
            return new AsyncOperation(sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine
{
    // Loading is done at once; held back, it stands at 0.9 until activation is allowed.
    public class AsyncOperation
    {
        readonly string scene;
        bool allow = true;

        internal AsyncOperation(string scene) { this.scene = scene; }

        public float progress => allow ? 1f : 0.9f;

        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (value) Host.pendingScene = scene;
                else if (Host.pendingScene == scene) Host.pendingScene = null;
            }
        }
    }
}
