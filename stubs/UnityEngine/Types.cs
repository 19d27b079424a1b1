// Stand-in for the Unity engine, not the engine: its values, assets, components, settings and UI,
// holding only what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This gives all-zero components here, while Unity's identity has w equal to one.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material
    {
        public Color color;
    }

    public class Collider : Component { }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>No sound card: a clip played is printed.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>The project's quality levels; a level outside names is refused.</summary>
    public static class QualitySettings
    {
        private static int level;
        /// <summary>
        /// Settable here so a scene can name its levels; in Unity, names is read-only and comes
        /// from the project's settings.
        /// </summary>
        public static string[] names = new string[0];
        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            if (index >= 0 && index < names.Length) level = index;
        }
    }

    /// <summary>Kept in a file beside the program, so saves last from run to run.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt writes the file at once here, while Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        private static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();
            public void Invoke() => listeners.ToList().ForEach(call => call());
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Every copy gets its own click event.</summary>
        internal override Component Copy()
        {
            Button copy = (Button)base.Copy();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class GridLayoutGroup : Component
    {
        public Vector2 cellSize, spacing;
    }

    public class ScrollRect : Component
    {
        public bool vertical;
    }
}
