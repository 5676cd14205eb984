// Part of the Unity engine stand-in: the one live scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return "Main"; } }
        public GameObject[] GetRootGameObjects() { return new System.Collections.Generic.List<GameObject>(EngineHost.RootObjects).ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
