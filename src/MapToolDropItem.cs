/*
 * Backs one row in the map tool's drop list for the selected column; a right-click despawns it.
 * Despawn returns the pooled item, removes the row from dropMainMenuItems and from
 * dropPointList[selectedColumn] at dropPointListIndex. It then has MapToolManager recompute rates,
 * the drop string and the layout width.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PathologicalGames;

public class MapToolDropItem : MonoBehaviour, IPointerClickHandler {
	public int dropPointListIndex;
	public DropObjectItem dropItem;
	public InputField dropInputField;
	
	[HideInInspector]
	public void OnPointerClick (PointerEventData eventData) {
		int column = Singleton<MapToolManager>.Instance.selectedColumn;
		
		if(eventData.button == PointerEventData.InputButton.Left){	
			
		}else if(eventData.button == PointerEventData.InputButton.Right){
			Despawn();
		}
	}
	
	public void Despawn() {
		if(PoolManager.Pools["MapTool_PoolManager"].IsSpawned(this.transform)){			
			PoolManager.Pools["MapTool_PoolManager"].Despawn(transform,PoolManager.Pools["MapTool_PoolManager"].transform);
		}
		Singleton<MapToolManager>.Instance.dropMainMenuItems.Remove(this.transform);
		// Uses selectedColumn at the time of the call, so this row must belong to the column
		// currently selected and its index must be current.
		Singleton<MapToolManager>.Instance.dropPointList[Singleton<MapToolManager>.Instance.selectedColumn].RemoveAt(dropPointListIndex);
		
		// Rates are recalculated only while rows remain, so removing the last row skips
		// CalculateTotalDropRateFrom100.
		if(Singleton<MapToolManager>.Instance.dropMainMenuItems.Count > 0) {
			Singleton<MapToolManager>.Instance.CalculateTotalDropRateFrom100();
		}
		
		
		dropItem = null;
		
		Singleton<MapToolManager>.Instance.SetDropString();
		Singleton<MapToolManager>.Instance.CalculateWidthOfLayoutDrop();
	}
}
