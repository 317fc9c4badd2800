// Plain stand-in for Unity's small services: Time, Screen, Application, Debug, RenderSettings, Gizmos, attributes and enums.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static bool showCursor { get; set; } = true;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always reports a local network connection, whatever the machine's state, while Unity
        /// reports the actual reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // the scene changes at the end of the frame
        public static void LoadLevel(string name) { Host.pendingLoad = name; }
        /// <summary>
        /// Only prints the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("open url: " + url); }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    // editor drawing: nothing to do here
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class HideInInspector : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum PlayMode { StopSameLayer, StopAll }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
