/*
 * Shows a pogo stick's tile sprite from tileSpriteList at idx minus 100, so idx 103 uses entry 3.
 * It numbers the stick by its 1-based place in pogoStickList and stores that number as tileIndex.
 */
using UnityEngine;
using UnityEngine.UI;


public class MapToolPogoStick : MonoBehaviour
{
    public Text currentNumberText;
    public Image tileImage;

    private MapItem currentMapItem;
    public int idx;

    public void SetText()
    {
        tileImage.sprite = MapToolManager.Instance.tileSpriteList[idx - 100];

        currentMapItem = GetComponent<MapItem>();
        currentNumberText.text = (MapToolManager.Instance.pogoStickList.FindIndex(pogoStick => pogoStick == this) + 1).ToString();
        currentMapItem.tileDataObject.tileIndex = short.Parse(currentNumberText.text);
    }
}
