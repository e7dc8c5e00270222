/*
 * Keeps a UI cursor under the mouse on the map tool canvas and holds the palette item currently
 * picked for placing. Awake takes the sprite lists from MapToolManager and starts a per-frame
 * subscription that moves the cursor. SetCursorItem handles a palette click by ID: Shift toggles
 * that item on the drop board and Alt toggles it on the collect board. A plain click returns the
 * old cursor item to the pool, then either clears the pick when the same ID is clicked again or
 * spawns a new item drawn and sized by its ID range. MapToolManager must be available before Awake
 * runs, because its lists are read there.
 */
using System;
using PathologicalGames;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class MouseManager : Singleton<MouseManager>
{
    public RectTransform currentCursor;
    /// <summary>
    /// Small preview window beside the cursor; it is hidden while nothing is picked and resized per
    /// ID range.
    /// </summary>
    public RectTransform currentCursorMainWindow;
    /// <summary>
    /// -10 means nothing is picked. SetCursorItem compares each click with this, so clicking the
    /// picked ID again toggles it off; otherwise the new ID is stored.
    /// </summary>
    public int currentCursorID = -10;
    private Image currentCursorMainWindowImage;
    
    public Canvas mapToolCanvas;

    private System.Collections.Generic.List<Sprite> currentSelectedSprites;
    private System.Collections.Generic.List<Sprite> tileSpriteList;
    private System.Collections.Generic.List<Sprite> blockSpriteList;
    private System.Collections.Generic.List<Sprite> pocketBallSpriteList;
    private System.Collections.Generic.List<Sprite> jackInTheBoxSpriteList;
    private System.Collections.Generic.List<Sprite> topSpinSpriteList;
    private System.Collections.Generic.List<Sprite> legoSpriteList;
    private System.Collections.Generic.List<Sprite> tickSpriteList;
    private System.Collections.Generic.List<Sprite> packSpriteList;
    private System.Collections.Generic.List<Sprite> warpHoleSpriteList;
    public Sprite tempSprite;

    protected MouseManager()
    {
    }

    /// <summary>
    /// MapToolManager.Instance must already resolve when this runs. The fields refer to the
    /// manager's own List objects, so sprites added to those lists later are seen here too.
    /// </summary>
    public void Awake()
    {
        tileSpriteList = MapToolManager.Instance.tileSpriteList;
        blockSpriteList = MapToolManager.Instance.blockSpriteList;
        pocketBallSpriteList = MapToolManager.Instance.pocketBallSpriteList;
        jackInTheBoxSpriteList = MapToolManager.Instance.jackInTheBoxSpriteList;
        topSpinSpriteList = MapToolManager.Instance.topSpinSpriteList;
        legoSpriteList = MapToolManager.Instance.legoSpriteList;
        tickSpriteList = MapToolManager.Instance.tickSprites;
        packSpriteList = MapToolManager.Instance.packSprites;
        warpHoleSpriteList = MapToolManager.Instance.warpHoleSpriteList;

        currentCursorMainWindowImage = currentCursorMainWindow.GetComponent<Image>();
        // Each frame, the mouse's screen position is turned into a local point in the canvas
        // rectangle using the main camera, then back into world space, so the cursor lands under
        // the pointer. The subscription is kept in PositionChecker.
        PositionChecker = Observable.EveryUpdate().Select(_ => Input.mousePosition).Subscribe(mousePosition =>
        {
            Vector2 anchoredPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(mapToolCanvas.transform as RectTransform, (Vector2)mousePosition, Camera.main, out anchoredPosition);
            currentCursor.position = mapToolCanvas.transform.TransformPoint(anchoredPosition);
        });
    }

    /// <summary>
    /// ID ranges are tested in this order: -200 dummy; -1 tile sprite 0; 100–124 tile sprites at
    /// ID-100; 0–99 block sprites; 300s pocket balls; 400s jack-in-the-box, 500s top spin, 600s
    /// lego, 700s tick and 800s pack sprites, each offset by its hundred; 900–999 pack sprite 5;
    /// 202–203 warp holes. Any other ID spawns a plain MapItem with no range-specific setup.
    /// </summary>
    public void SetCursorItem(int ID)
    {
        MapToolDropItem tempMapToolDropItem = null;
        MapToolCollectItem tempMapToolCollectItem = null;
        // Shift-click toggles this ID on the drop board: an item already there is despawned,
        // otherwise a new one is created. The method returns early, so the cursor pick and
        // currentCursorID stay as they were.
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (MapToolManager.Instance.HasDropItemOnDropBoard(ID, out tempMapToolDropItem))
            {
                tempMapToolDropItem.Despawn();
            }
            else
            {
                MapToolManager.Instance.CreateNewDropItem(ID);
            }

            return;
        }
        else if(Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            // Alt-click does the same on the collect board, but it creates a new object only while
            // fewer than four are listed. Shift is tested first, so Shift with Alt acts as Shift.
            if (MapToolManager.Instance.HasMapCollectItemOnCollectBoard(ID, out tempMapToolCollectItem))
            {
                tempMapToolCollectItem.Despawn();
            }
            else if(MapToolManager.Instance.mapToolCollectObjectList.Count < 4)
            {
                MapToolManager.Instance.CreateNewCollectObject(ID);
            }
            return;
        }

        
        MapItem mapItem = null;
        // A plain click first hides the preview. Each pool-spawned child of the cursor is then
        // Reset and despawned under the pool's own transform. Children the pool did not spawn stay
        // attached.
        currentCursorMainWindow.gameObject.SetActive(false);
        
        foreach (Transform tempMapItem in currentCursor.transform)
        {

            if (tempMapItem != null)
            {
                mapItem = tempMapItem.GetComponent<MapItem>();

                if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(tempMapItem))
                {
                    mapItem.Reset();

                    PoolManager.Pools["MapTool_PoolManager"].Despawn(
                        tempMapItem,
                        PoolManager.Pools["MapTool_PoolManager"].transform);
                }
                
            }
           
        }


        // Clicking the picked ID again ends the pick: -10 is stored, nothing is spawned, and the
        // preview stays hidden from the step above.
        if (ID == currentCursorID)
        {
            currentCursorID = -10;
        }
        else
        {
            Transform newObject = null;
            MapToolPocketBall thisMapToolPocketBall = null;
            // Pocket balls spawn from the PocketBall prefab, which carries MapToolPocketBall.
            // Every other ID spawns the generic MapItem prefab, which the branches below set up.
            if (ID >= 300 && ID < 400)
            {
                newObject = PoolManager.Pools["MapTool_PoolManager"].Spawn("PocketBall");
                thisMapToolPocketBall = newObject.GetComponent<MapToolPocketBall>();
            }
            else
            {
                newObject = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
            }
            
            RectTransform currentObjectTransform = newObject.GetComponent<RectTransform>();
            // The item is parented with worldPositionStays false and its local position is zeroed,
            // so it sits on the cursor and follows it each frame.
            newObject.SetParent(currentCursor, false);
            newObject.localPosition = Vector3.zero;
            newObject.gameObject.SetActive(true);
            
            currentCursorMainWindow.gameObject.SetActive(true);

            Image currentObjectImage = newObject.GetComponent<Image>();

            this.currentCursorID = ID;

            // Branches are tested in order, so -1 stops at its own tile branch and never reaches
            // the block range below, which also starts at -1. The -200 branch leaves the item's
            // own size unchanged.
            if (ID == -200)
            {
                currentObjectImage.sprite = MapToolManager.Instance.dummySprite;
                currentCursorMainWindowImage.sprite = MapToolManager.Instance.dummySprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if(ID == -1)
            {
                currentObjectImage.sprite = tileSpriteList[0];
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 70.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46f);
            }
            else if (ID >= 100 && ID < 125)
            {
                // The tile sprite is at ID-100, e.g. 103 uses tileSpriteList[3]. An index past the
                // list sets no sprite here and leaves whatever the pooled image had; a null sprite
                // gets the dummy further down.
                if (ID - 100 < tileSpriteList.Count)
                {
                    currentObjectImage.sprite = tileSpriteList[ID - 100];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 70.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46f);
            }
            else if (ID >= -1 && ID < 100)
            {
                // Block IDs index the list directly, e.g. 4 uses blockSpriteList[4]. Block-type
                // items are 60×60 with a 50×50 preview.
                if (ID < blockSpriteList.Count)
                {
                    currentObjectImage.sprite = blockSpriteList[ID];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 300 && ID < 400)
            {
                if (ID - 300 < pocketBallSpriteList.Count)
                {
                    currentObjectImage.sprite = pocketBallSpriteList[ID - 300];
                }

                thisMapToolPocketBall = currentObjectTransform.GetComponent<MapToolPocketBall>();
                // Shows the number the new ball would get, one past the balls already listed; with
                // two listed it reads 3.
                thisMapToolPocketBall.currentNumberText.text = (MapToolManager.Instance.pocketBallList.Count + 1).ToString();
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 400 && ID < 500)
            {
                if (ID - 400 < jackInTheBoxSpriteList.Count)
                {
                    currentObjectImage.sprite = jackInTheBoxSpriteList[ID - 400];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                // From this range on, the preview also copies the item's color. The copy is taken
                // before the item gets its alpha 128 tint at the end. Earlier ranges leave the
                // preview color as a previous pick set it.
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 500 && ID < 600)
            {
                if (ID - 500 < topSpinSpriteList.Count)
                {
                    currentObjectImage.sprite = topSpinSpriteList[ID - 500];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 600 && ID < 700)
            {
                if (ID - 600 < legoSpriteList.Count)
                {
                    currentObjectImage.sprite = legoSpriteList[ID - 600];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 700 && ID < 800)
            {

                if (ID - 700 < tickSpriteList.Count)
                {
                    currentObjectImage.sprite = tickSpriteList[ID - 700];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 800 && ID < 900)
            {
                if (ID - 800 < packSpriteList.Count)
                {
                    currentObjectImage.sprite = packSpriteList[ID - 800];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }
            else if (ID >= 900 && ID < 1000)
            {
                // Every 900–999 ID shows pack sprite 5, whatever its offset, with no count check,
                // so packSpriteList needs at least six entries here.
                currentObjectImage.sprite = packSpriteList[5];

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindowImage.color = currentObjectImage.color;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 50f);
            }else if (ID == 202 || ID == 203)
            {
                // Warp holes use ID-202, so 202 and 203 take entries 0 and 1 and are sized like
                // tiles. Although tested last, they still match, because no earlier range covers
                // 202 or 203.
                if (ID - 202 < warpHoleSpriteList.Count)
                {
                    currentObjectImage.sprite = warpHoleSpriteList[ID - 202];
                }

                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 70.0f);
                currentObjectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64.0f);
                currentCursorMainWindowImage.sprite = currentObjectImage.sprite;
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 50f);
                currentCursorMainWindow.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46f);
            }

            // Covers unlisted IDs such as 150 or 1000, and indexes past a list's end, whenever the
            // image still has no sprite.
            if (currentObjectImage.sprite == null)
                currentObjectImage.sprite = MapToolManager.Instance.dummySprite;
            
            // The cursor item, not the preview window, is tinted to alpha 128 of 255, about half
            // opacity.
            currentObjectImage.color = new Color32(255, 255, 255, 128);
        }
    }

    /// <summary>
    /// Handle to the per-frame mouse-tracking subscription made in Awake; disposing it stops the
    /// cursor from following the mouse.
    /// </summary>
    public IDisposable PositionChecker;
}
