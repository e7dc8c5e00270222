/*
 * Labels a warp hole with the tileIndex of the MapItem on its sibling named Tile. It then pairs
 * each start hole and end hole whose label texts match, linking each to the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapToolWarpHole : MonoBehaviour
{
    public Text currentNumberText;
    public MapToolWarpHole pairWarpHole;

    public MapItem currentMapItem;
    public void SetText()
    {
        Transform tileObject = transform.parent.Find("Tile");
        currentMapItem = tileObject.GetComponent<MapItem>();
        if (currentMapItem != null)
        {
            currentNumberText.text = currentMapItem.tileDataObject.tileIndex.ToString();
        }

        // The full start-by-end scan relinks every pair on each call; if several end holes share a
        // label, the last match in the list wins.
        for (int i = 0; i < MapToolManager.Instance.warpHoleStartList.Count; i++)
        {
            for (int j = 0; j < MapToolManager.Instance.warpHoleEndList.Count; j++)
            {
                if (MapToolManager.Instance.warpHoleStartList[i].currentNumberText.text.Equals(MapToolManager.Instance.warpHoleEndList[j].currentNumberText.text))
                {
                    MapToolManager.Instance.warpHoleStartList[i].pairWarpHole = MapToolManager.Instance.warpHoleEndList[j];
                    MapToolManager.Instance.warpHoleEndList[j].pairWarpHole = MapToolManager.Instance.warpHoleStartList[i];
                }
            }
        }
    }
}
