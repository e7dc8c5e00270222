// Stand-in for Unity's UnityEngine.UI.Toggle (headless): isOn fires onValueChanged when it changes; a click flips it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Toggle : Selectable, IPointerClickHandler {
        bool on;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn {
            get { return on; }
            set {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }
}
