// Stand-in for Unity's UnityEngine.UI.Image (headless: holds the sprite and fill; the host dumps the sprite name).
namespace UnityEngine.UI {
    public class Image : Graphic {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        // Unity sizes the rect to the sprite's pixels; the stand-in's sprites carry no pixel size and nothing is
        // drawn, so the rect keeps its size.
        public void SetNativeSize() { }
    }
}
