// Stand-in for the Unity engine: the UI Text and Image, and Resources.Load of sprites.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1);
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;

        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rect) rect.sizeDelta = sprite.size;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();

        /// <summary>Reads Resources/&lt;path&gt;.png beside the build as a Sprite named after the file; null where there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue(path, out var sprite)) return sprite;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            byte[] png = File.ReadAllBytes(file);
            sprite = new Sprite { name = Path.GetFileName(path), size = new Vector2(BigEndian(png, 16), BigEndian(png, 20)) };
            return loaded[path] = sprite;
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }
}
