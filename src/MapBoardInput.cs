/*
 * Forwards mouse input on one map board cell to the shared MapToolManager. A left press, or
 * entering with the left button held, calls ClickMapTile; the right button calls DespawnChild.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapBoardInput : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler {
	//Map Position X,Y
	public int x;
	public int y;
	private bool isDrag;
	
	public void OnPointerDown(PointerEventData eventData) {
		if(eventData.button == PointerEventData.InputButton.Left){
			Singleton<MapToolManager>.Instance.ClickMapTile(gameObject);
		}else if(eventData.button == PointerEventData.InputButton.Right){
			Singleton<MapToolManager>.Instance.DespawnChild(gameObject);
		}
	}

	public void OnPointerEnter (PointerEventData eventData) {
		if(Input.GetMouseButton(0)){
			Singleton<MapToolManager>.Instance.ClickMapTile(gameObject);
		}else if(Input.GetMouseButton(1)){
			// On a right drag this passes the object hit by the current raycast, which can be a
			// child of this cell, while a right press passes the cell itself.
			Singleton<MapToolManager>.Instance.DespawnChild(eventData.pointerCurrentRaycast.gameObject);

		}
	}
}
