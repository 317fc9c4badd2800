// Plain stand-in for Unity's input: keys, mouse and touches are set by the host (see Host).
namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch[] touches { get { return Host.Touches.ToArray(); } }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }

        public static bool GetKey(KeyCode key) { return Host.KeysHeld.Contains(key); }

        // held now but not in the previous frame
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Host.MouseButtonDown; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        A, C, M, N, V, X, Z, Space, Escape, F1, Keypad1, UpArrow, DownArrow, LeftArrow, RightArrow
    }
}
