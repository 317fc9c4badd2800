// Plain stand-in for Unity's immediate-mode GUI: nothing is drawn, each frame's draw calls are recorded as items.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public class DrawItem
        {
            public int depth;
            public Rect rect;
            public string text;
            public string texture;
            public Color color;
        }

        // the draw calls of the last completed frame
        public static List<DrawItem> Items = new List<DrawItem>();

        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin = defaultSkin;

        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }

        public static void Label(Rect position, string text)
        {
            Items.Add(new DrawItem { depth = depth, rect = position, text = text, color = color });
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image != null)
                Items.Add(new DrawItem { depth = depth, rect = position, texture = image.name, color = color });
        }

        /// <summary>
        /// texCoords is ignored and the whole texture is recorded, where Unity draws only the part
        /// that texCoords picks out
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }
}
