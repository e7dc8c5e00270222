// Stand-in for Unity's asset types (Sprite, Texture2D, TextAsset, Font, ScriptableObject): named placeholders, no pixels.
using System.Text;

namespace UnityEngine {
    public class Sprite : Object {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object { }

    /// <summary>
    /// Holds no size or pixels; Unity's Texture2D has width, height and pixel access.
    /// </summary>
    public class Texture2D : Texture { }

    public class Font : Object {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class TextAsset : Object {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class ScriptableObject : Object { }
}
