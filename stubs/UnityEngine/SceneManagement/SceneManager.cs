// Part of the plain stand-in for the Unity engine: scenes are not modelled, so loading one only makes
// it the active scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active;

        static SceneManager()
        {
            Host.Resetting += () => _active = default;
        }

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => _active = new Scene { name = sceneName };
    }
}
