// Stand-in for the Unity engine, not the engine: the immediate-mode GUI, resources, screen and
// random numbers that the table's scripts call. Nothing is drawn; buttons are recorded and pressed
// through Host.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    public class Font : Object
    {
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public enum FontStyle
    {
        Bold
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public bool stretchHeight { get; set; }
        public bool stretchWidth { get; set; }
        public TextAnchor alignment { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public static class GUI
    {
        public static bool enabled { get; set; } = true;

        public static void Box(Rect position, string text)
        {
        }

        /// <summary>
        /// Records the button for Host.DrawnButtons; true once for the button that Host.Press named,
        /// while GUI.enabled.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.DrawnButtons.Add((text, enabled));
            bool pressed = enabled && string.Equals(text, Host.Pressed, StringComparison.OrdinalIgnoreCase);
            if (pressed)
            {
                Host.Pressed = null;
            }
            return pressed;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The file of that path, with any extension, under the program's Resources folder, as a
        /// Texture2D; null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
            {
                return null;
            }
            return new Texture2D { name = Path.GetFileName(path) };
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// An int from minInclusive up to but not including maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return _random.Next(minInclusive, maxExclusive);
        }
    }
}
