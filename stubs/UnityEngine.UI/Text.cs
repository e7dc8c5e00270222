// Stand-in for Unity's UnityEngine.UI.Text (headless: holds the string, font and size; the host dumps them).
namespace UnityEngine.UI {
    public class Text : Graphic {
        string value = "";

        public string text {
            get { return value; }
            set { this.value = value ?? ""; }
        }

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;
    }
}
