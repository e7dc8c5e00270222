/*
 * Holds the block and tile data shown on one map cell plus an overlay image. Reset drops both data
 * references and hides the overlay. SetLayerImage shows the overlay with a sprite taken from
 * MapToolManager's tickSprites or packSprites, chosen by obstacle layer type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItem : MonoBehaviour {
	public BlockDataObject blockDataObject;
	public TileDataObject tileDataObject;
	public int index = -1;
	public Image layerImage;
	
	public void Reset() {
		blockDataObject = null;
		tileDataObject = null;
		layerImage.sprite = null;
		layerImage.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tick_1 uses tickSprites[0], and Pack_1 to Pack_5 use packSprites[0] to [4], so packSprites
	/// needs five entries. Any other type leaves the overlay's sprite and visibility as they were,
	/// so call Reset first to clear an old layer.
	/// </summary>
	public void SetLayerImage(HexaObjectDefine.ObstacleLayerType type) {
		if(type == HexaObjectDefine.ObstacleLayerType.Tick_1) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.tickSprites[0];
		}
		else if(type == HexaObjectDefine.ObstacleLayerType.Pack_1) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.packSprites[0];
		}
		else if(type == HexaObjectDefine.ObstacleLayerType.Pack_2) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.packSprites[1];
		}
		else if(type == HexaObjectDefine.ObstacleLayerType.Pack_3) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.packSprites[2];
		}
		else if(type == HexaObjectDefine.ObstacleLayerType.Pack_4) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.packSprites[3];
		}
		else if(type == HexaObjectDefine.ObstacleLayerType.Pack_5) {
			layerImage.gameObject.SetActive(true);
			layerImage.sprite = Singleton<MapToolManager>.Instance.packSprites[4];
		}
	}
}
