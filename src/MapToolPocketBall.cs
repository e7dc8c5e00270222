/*
 * Numbers a pocket ball by its 1-based position in the manager's pocketBallList, where an absent
 * ball reads 0 because FindIndex returns -1. It stores that number as modeIndex and shows the
 * list's total count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapToolPocketBall : MonoBehaviour
{
    public Text currentNumberText;
    
    private MapItem currentMapItem;

    public void SetText()
    {
        currentMapItem = GetComponent<MapItem>();
        currentNumberText.text = (MapToolManager.Instance.pocketBallList.FindIndex( pocketBall => pocketBall == this) + 1).ToString();
        currentMapItem.blockDataObject.modeIndex = short.Parse(currentNumberText.text);
        
        MapToolManager.Instance.currentPocketballCount.text = MapToolManager.Instance.pocketBallList.Count.ToString();
    }
}
