using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
    //plays Unity's part: opens the scenes, runs the frames and turns the player's commands into input
    public static class Driver
    {
        public static void Start(string prefsPath, bool android, string scene)
        {
            Host.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
            PlayerPrefs.Open(prefsPath);
            Host.SceneBuilder = Scenes.Build;
            Host.LoadScene(scene);
            Host.Step();
        }

        //runs the frames of that many seconds, at least one
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Host.FrameSeconds - 0.001f));
            for (int i = 0; i < frames && !Host.QuitRequested; i++)
                Host.Step();
        }

        //presses the mouse (a finger on Android) on the active button named name for one frame
        public static bool Click(string name)
        {
            Button button = Host.Objects.Where(o => o.activeInHierarchy && o.name == name)
                .Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null && b.enabled);
            if (button == null)
            {
                Host.Print("no active button named " + name);
                return false;
            }
            Vector3 pos = button.transform.position;
            Vector3 size = button.transform.localScale;
            float x = (pos.x + (0.5f - button.Origin.x) * size.x) * Screen.width;
            float y = (pos.y + (0.5f - button.Origin.y) * size.y) * Screen.height;
            if (Application.platform == RuntimePlatform.Android)
            {
                Touch(x, y, 0);
            }
            else
            {
                Host.MousePosition = new Vector3(x, Screen.height - y, 0);
                Host.MouseButtonDown = true;
            }
            //the button takes the click, its menu answers in the next frame, and a new menu draws in the third
            Wait(3 * Host.FrameSeconds);
            return true;
        }

        //holds a key while the frames of that many seconds run (one frame at least)
        public static void Key(KeyCode key, float seconds)
        {
            Host.KeysHeld.Add(key);
            Wait(seconds);
            Host.KeysHeld.Remove(key);
            Wait(0);
        }

        //a finger at screen point x, y (pixels, y down as on the screen listing)
        public static void Touch(float x, float y, float seconds)
        {
            Host.Touches.Add(new Touch { position = new Vector2(x, Screen.height - y) });
            Wait(seconds);
            Host.Touches.Clear();
            Wait(0);
        }

        //what the last frame drew, back to front
        public static string ScreenText()
        {
            StringBuilder text = new StringBuilder();
            foreach (GUI.DrawItem item in GUI.Items.OrderByDescending(i => i.depth))
            {
                Rect r = item.rect;
                string what = item.text != null ? "label \"" + item.text + "\"" : "texture " + item.texture;
                Color c = item.color;
                string tint = c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? ""
                    : string.Format(CultureInfo.InvariantCulture, " color {0:0.##},{1:0.##},{2:0.##},{3:0.##}", c.r, c.g, c.b, c.a);
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0,3} {1} at {2:0},{3:0} size {4:0}x{5:0}{6}",
                    item.depth, what, r.x, r.y, r.width, r.height, tint));
            }
            return text.ToString();
        }

        //runs one command line; false once the game has ended
        public static bool Run(string line)
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                return true;
            try
            {
                switch (w[0])
                {
                    case "click": Click(w[1]); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w.Length > 2 ? Number(w[2]) : 0); break;
                    case "touch": Touch(Number(w[1]), Number(w[2]), w.Length > 3 ? Number(w[3]) : 0); break;
                    case "wait": Wait(Number(w[1])); break;
                    case "screen": Console.Write(ScreenText()); break;
                    case "load": Host.LoadScene(w[1]); Host.Step(); break;
                    case "quit": return false;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("cannot read: " + line);
            }
            return !Host.QuitRequested;
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
