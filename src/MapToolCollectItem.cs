/*
 * Backs one row of the map tool's collect-goal list, tying a pooled UI item to one CollectObject
 * in MapToolManager.collectList. mapToolCollectObjectList holds the row transforms, and index is
 * the row's position in collectList. SetCollectCount copies an edited count into both the row's
 * object and the list, then rebuilds collectString. Right-click and Despawn remove the row, and
 * RenumberRows then realigns the index of each remaining row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PathologicalGames; 

public class MapToolCollectItem : MonoBehaviour, IPointerClickHandler {
	public int index;
	public CollectObject collectObject;
	public InputField collectInputField;
	
	[HideInInspector]
	public void OnPointerClick (PointerEventData eventData) {
		if(eventData.button == PointerEventData.InputButton.Left){
			
		}else if(eventData.button == PointerEventData.InputButton.Right){
			
			// Right-click removes by object reference, then the index of remaining rows is
			// renumbered, as in Despawn.
			Singleton<MapToolManager>.Instance.mapToolCollectObjectList.Remove(this.transform);
			Singleton<MapToolManager>.Instance.collectList.Remove(collectObject);
			// Both lists drop this row before renumbering, so the loop only matches the remaining
			// rows.
			RenumberRows();
			collectObject = null;
			
			// The item is returned under the pool's own transform, and only if the pool reports it
			// as spawned.
			if(PoolManager.Pools["MapTool_PoolManager"].IsSpawned(this.transform)){			
				PoolManager.Pools["MapTool_PoolManager"].Despawn(transform,PoolManager.Pools["MapTool_PoolManager"].transform);
			}
			
			Singleton<MapToolManager>.Instance.collectString = Singleton<DataParsingManager>.Instance.ConvertCollectListToText(Singleton<MapToolManager>.Instance.collectList);
		}
	}
	
	public void SetCollectCount() {
		if(collectObject == null)
			return;
		
		// short.Parse throws on empty, non-numeric or out-of-range text before either list is
		// changed.
		collectObject.collectCount = short.Parse(collectInputField.text);
		// Depends on index pointing at this row's entry in collectList, which RenumberRows keeps
		// true after removals.
		Singleton<MapToolManager>.Instance.collectList[index].collectCount = collectObject.collectCount;
		
		Singleton<MapToolManager>.Instance.collectString = Singleton<DataParsingManager>.Instance.ConvertCollectListToText(Singleton<MapToolManager>.Instance.collectList);
		
	}
	
	public void Despawn() {
		if(PoolManager.Pools["MapTool_PoolManager"].IsSpawned(this.transform)){			
			PoolManager.Pools["MapTool_PoolManager"].Despawn(transform,PoolManager.Pools["MapTool_PoolManager"].transform);
		}
		
		Singleton<MapToolManager>.Instance.mapToolCollectObjectList.Remove(this.transform);
		// Removal is by index here, so a stale index would delete another row's goal. Unlike the
		// right-click path, collectString is not rebuilt.
		Singleton<MapToolManager>.Instance.collectList.RemoveAt(index);
		RenumberRows();
		
		collectObject = null;
	}

	// Realigns every surviving row's index by matching its collectObject against the list.
	void RenumberRows() {
		for(int i=0; i<Singleton<MapToolManager>.Instance.mapToolCollectObjectList.Count; i++) {
			for(int j=0; j< Singleton<MapToolManager>.Instance.collectList.Count; j++) {
				// Matching uses Equals, so if two rows' objects compare equal, both take the later
				// position.
				if(Singleton<MapToolManager>.Instance.mapToolCollectObjectList[i].GetComponent<MapToolCollectItem>().collectObject.Equals(Singleton<MapToolManager>.Instance.collectList[j]))
				{
					Singleton<MapToolManager>.Instance.mapToolCollectObjectList[i].GetComponent<MapToolCollectItem>().index = j;
				}
			}
		}
	}
}
