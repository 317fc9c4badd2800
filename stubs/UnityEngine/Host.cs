// Plain stand-in for Unity's player loop: scene loading, the frame, script messages, and the controls the host program uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Func<string, bool> SceneBuilder;
        public static float FrameSeconds = 1f / 60f;
        public static bool QuitRequested;
        public static List<string> Printed = new List<string>();

        // input, set by the host before Step
        public static HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static Vector3 MousePosition;
        public static bool MouseButtonDown;
        public static List<Touch> Touches = new List<Touch>();

        // live scene objects in creation order, inactive ones included
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.asset).ToList(); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingLoad;
        static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        public static void MarkAsset(GameObject go)
        {
            go.asset = true;
            foreach (Transform child in go.transform.children)
                MarkAsset(child.gameObject);
        }

        public static void LoadScene(string name)
        {
            DestroyAll();
            Application.loadedLevelName = name;
            loading = true;
            bool built = SceneBuilder != null && SceneBuilder(name);
            loading = false;
            Print(built ? "scene loaded: " + name : "scene " + name + " is not built");
            foreach (MonoBehaviour b in behaviours.ToArray())
                Awake(b);
        }

        public static void Step()
        {
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown = new HashSet<KeyCode>(KeysHeld.Except(keysBefore));
            keysBefore = new HashSet<KeyCode>(KeysHeld);
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.Runs)
                    {
                        b.started = again = true;
                        Call(b, "Start");
                    }
            }
            // Physics runs once per frame with the frame's deltaTime and no FixedUpdate is sent,
            // unlike Unity, which steps physics and sends FixedUpdate on a fixed timestep, zero or
            // more times per frame.
            Physics.Simulate(Time.deltaTime);
            Send("Update");
            Send("LateUpdate");
            GUI.Items.Clear();
            GUI.color = Color.white;
            GUI.depth = 0;
            // OnGUI is sent once per frame here, while Unity calls it at least twice a frame, once
            // for each GUI event such as layout and repaint.
            Send("OnGUI");
            var due = destroys.Where(d => d.time <= Time.time).ToList();
            destroys.RemoveAll(d => d.time <= Time.time);
            foreach ((Object obj, float time) in due)
                DestroyNow(obj);
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
            MouseButtonDown = false;
        }

        public static void Reset()
        {
            DestroyAll();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            KeysHeld.Clear();
            keysDown.Clear();
            keysBefore.Clear();
            MousePosition = Vector3.zero;
            MouseButtonDown = false;
            Touches.Clear();
            GUI.Items.Clear();
            GUI.color = Color.white;
            GUI.depth = 0;
            GUI.skin = null;
            QuitRequested = false;
            Printed.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = "";
            pendingLoad = null;
            loading = false;
        }

        // Awake for the components of an active object (and its children) that never woke; deferred while a scene loads
        internal static void Wake(GameObject g)
        {
            if (loading || g.asset || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                Awake(b);
            foreach (Transform child in g.transform.children.ToArray())
                Wake(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || b.gameObject.asset || !b.gameObject.activeInHierarchy)
                return;
            b.awoken = true;
            Call(b, "Awake");
        }

        // one frame phase: every started script that is active and enabled, in creation order
        internal static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.Runs)
                    Call(b, message);
        }

        // a physics message to the scripts of one object
        internal static void Message(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (b.Runs)
                    Call(b, message, arg);
        }

        // as in Unity, an exception in a script is logged and the frame goes on
        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), message, arg == null ? 0 : 1);
            try
            {
                m?.Invoke(b, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Exception x = e.InnerException;
                Print(x.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + x.Message + " " + x.StackTrace?.Split('\n')[0].Trim());
            }
        }

        // the method on the most-derived class that declares it, private ones included (cached per type)
        internal static MethodInfo Method(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
                return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            return methods[(type, name)] = m;
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, while Unity refuses it with an
            // error message.
            if (obj.destroyed || obj is Transform)
                return;
            // No OnDisable or OnDestroy is sent to destroyed scripts here, unlike Unity.
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                g.transform.parentTransform?.children.Remove(g.transform);
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b)
                        behaviours.Remove(b);
                    if (c is Collider collider)
                        Physics.all.Remove(collider);
                    c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b)
                    behaviours.Remove(b);
                if (c is Collider collider)
                    Physics.all.Remove(collider);
            }
            obj.destroyed = true;
        }

        static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
                DestroyNow(g);
            destroys.Clear();
            Physics.Clear();
        }
    }
}
