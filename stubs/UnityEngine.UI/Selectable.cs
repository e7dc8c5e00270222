// Stand-in for Unity's UnityEngine.UI.Selectable (headless): interactable state and automatic navigation by position.
namespace UnityEngine.UI {
    public class Selectable : MonoBehaviour {
        public bool interactable { get; set; } = true;

        // The nearest active, interactable Selectable to the right, scored as Unity's automatic navigation does:
        // the farther along the direction and the closer overall, the better.
        public Selectable FindSelectableOnRight() {
            Vector3 dir = transform.rotation * new Vector3(1f, 0f, 0f);
            Vector3 from = transform.position;
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (Selectable other in FindObjectsOfType<Selectable>()) {
                if (other == this || !other.isActiveAndEnabled || !other.interactable) continue;
                Vector3 v = other.transform.position - from;
                float along = dir.x * v.x + dir.y * v.y + dir.z * v.z;
                if (along <= 0f) continue;
                float score = along / (v.x * v.x + v.y * v.y + v.z * v.z);
                if (score > bestScore) {
                    bestScore = score;
                    best = other;
                }
            }
            return best;
        }
    }
}
