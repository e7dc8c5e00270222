// Stand-in for Unity's UnityEngine.UI.InputField (headless): text changes fire onValueChanged; the host types
// and submits through Submit, which ends the edit like Enter or leaving the field.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class InputField : Selectable, IPointerClickHandler {
        string value = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        public string text {
            get { return value; }
            set {
                string v = value ?? "";
                if (this.value == v) return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }

        // A left click focuses the field: it becomes the event system's selection.
        public void OnPointerClick(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left || !interactable) return;
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }

        // Host-facing (not Unity API): the user types value and ends the edit.
        public void Submit(string value) {
            if (!interactable) return;
            text = value;
            onEndEdit.Invoke(text);
        }
    }
}
