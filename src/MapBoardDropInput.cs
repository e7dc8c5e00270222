/*
 * Forwards mouse input on one drop-input cell to the shared MapToolManager. A left press, or
 * entering the cell with the left button held, calls ClickMapBoardDropInput with this object; the
 * right button calls DespawnChild instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapBoardDropInput : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler {
	//Map Position X,Y
	public int x;
	public int y;
	private bool isDrag;
	
	public void OnPointerDown(PointerEventData eventData) {
		if(eventData.button == PointerEventData.InputButton.Left){
			Singleton<MapToolManager>.Instance.ClickMapBoardDropInput(gameObject);
		}else if(eventData.button == PointerEventData.InputButton.Right){
			Singleton<MapToolManager>.Instance.DespawnChild(gameObject);
		}
	}

	public void OnPointerEnter (PointerEventData eventData) {
		// Pointer-enter events do not say which button is held, so the mouse is polled here. If
		// both buttons are down, left wins, so dragging repeats the call on each cell crossed.
		if(Input.GetMouseButton(0)){
			Singleton<MapToolManager>.Instance.ClickMapBoardDropInput(gameObject);
		}else if(Input.GetMouseButton(1)){
			Singleton<MapToolManager>.Instance.DespawnChild(gameObject);
		}
	}
}
