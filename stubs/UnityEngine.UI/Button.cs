// Stand-in for Unity's UnityEngine.UI.Button (headless): a left click on an interactable button runs onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Button : Selectable, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }
}
