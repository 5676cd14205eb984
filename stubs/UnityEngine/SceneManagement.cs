// Part of the Unity engine stand-in: scene management (the one scene is never switched; the namespace is named by a using line).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
