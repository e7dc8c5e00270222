// Stand-in for Unity's UnityEngine.UI.Graphic (headless: holds the colour, draws nothing).
namespace UnityEngine.UI {
    public abstract class Graphic : MonoBehaviour {
        public Color color { get; set; } = Color.white;
    }
}
