// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (headless): selection, pointer-over state and
// pointer event delivery, fed by the host instead of a raycasting input module.
namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        // Host-facing (not Unity API): the UI object under the pointer, set by the host; null when over nothing.
        public GameObject pointerOverObject;

        void OnEnable() {
            if (current == null) current = this;
        }

        void OnDisable() {
            if (current == this) current = null;
        }

        public bool IsPointerOverGameObject() {
            return pointerOverObject != null && pointerOverObject.activeInHierarchy;
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
            currentSelectedGameObject = selected;
        }

        // Host-facing (not Unity API): what the input module does when the pointer enters, presses or clicks target.
        // "enter" reaches every handler from target up to the root; "down" and "click" reach the handlers of the
        // nearest object (target or a parent) that has one. A press also selects the nearest Selectable or clears
        // the selection.
        public void SendPointer(GameObject target, string kind, PointerEventData.InputButton button) {
            if (target == null || !target.activeInHierarchy) return;
            PointerEventData data = new PointerEventData(this);
            data.button = button;
            data.pointerCurrentRaycast.gameObject = target;
            pointerOverObject = target;
            if (kind == "down") {
                UI.Selectable sel = target.GetComponentInParent<UI.Selectable>();
                SetSelectedGameObject(sel != null ? sel.gameObject : null, data);
            }
            for (Transform t = target.transform; t != null; t = t.parent) {
                bool handled = false;
                foreach (Component c in t.gameObject.GetComponents<Component>()) {
                    if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                    if (kind == "enter" && c is IPointerEnterHandler enter) {
                        enter.OnPointerEnter(data);
                    } else if (kind == "down" && c is IPointerDownHandler down) {
                        down.OnPointerDown(data);
                        handled = true;
                    } else if (kind == "click" && c is IPointerClickHandler click) {
                        click.OnPointerClick(data);
                        handled = true;
                    }
                }
                if (handled) return;
            }
        }
    }
}
