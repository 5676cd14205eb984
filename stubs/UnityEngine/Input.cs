// Part of the Unity engine stand-in: keyboard/mouse input (keys come from EngineHost.PressKey; no pointer).
namespace UnityEngine
{
    /// <summary>The keys the game reads.</summary>
    public enum KeyCode { Alpha1, Alpha2, Alpha9, A, D, J, S }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.s_KeysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
