// Stand-in for Unity's UnityEngine.EventSystems pointer handler interfaces.
namespace UnityEngine.EventSystems {
    /// <summary>
    /// Unlike Unity's, these interfaces don't extend IEventSystemHandler.
    /// </summary>
    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}
