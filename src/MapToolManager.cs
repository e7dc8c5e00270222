/*
 * Runs a Unity level editor for a tile board. A click on a board cell reads the id held by
 * MouseManager's cursor, spawns pooled tiles, blocks and obstacles for that id, and records their
 * data objects in slot-indexed lists. Per-column drop tables and a list of collect goals are
 * edited through pooled menu items and turned into strings. Levels are read from and saved to a
 * server as JSON posted through BestHTTP, and replies are drawn back onto the board by DrawTile,
 * DrawBlock and DrawExtraBlock. Extra rows below the board keep their own row-by-column block
 * data, and GameStart hands the serialized map to the play scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PathologicalGames;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Shared editor state lives in public fields on this one instance, which other components reach
/// through Instance. Every object is spawned from and returned to the pool named
/// MapTool_PoolManager, so board and menu objects are reused rather than created and destroyed.
/// </summary>
public class MapToolManager : Singleton<MapToolManager>
{
    /// <summary>
    /// Parents of the generated palette buttons. Start zeroes all three anchored positions so each
    /// menu opens scrolled to its first buttons.
    /// </summary>
    [Header("Tile & Block Tool")]
    public GameObject tileMenuGridContent;
    public GameObject blockMenuGridContent;
    public GameObject obstacleMenuGridContent;

    /// <summary>
    /// Clicks and SpawnNormalTile size tiles to tileWidth by tileHeight, and tileHeight is the
    /// divisor in CalculateTileCoordinate, so it must match the vertical spacing of the board
    /// cells. DrawTile and CreateNewLevel use the literal 70 by 64 instead.
    /// </summary>
    [SerializeField] public float tileWidth = 70f;
    [SerializeField] public float tileHeight = 64f;

    /// <summary>
    /// Indexed by tile id minus 100: type 101 uses entry 1, as in SpawnNormalTile and DrawTile.
    /// Entry 0 only pictures the eraser button built first in SetMenuTileButtons.
    /// </summary>
    [SerializeField] public List<Sprite> tileSpriteList;
    /// <summary>
    /// Indexed by (blockType + 1) * 8 + colorType, the same number a block palette button carries
    /// as its id. blockType 6 is drawn from a fixed slot instead: the last entry in DrawBlock,
    /// entry 56 in DrawExtraBlock.
    /// </summary>
    [SerializeField] public List<Sprite> blockSpriteList;
    /// <summary>
    /// Shown wherever a sprite list has no entry, or a null entry, for the index asked for.
    /// </summary>
    [SerializeField] public Sprite dummySprite;

    /// <summary>
    /// Entry 0 is the block laid under tile id 102 (obstacleType 5) and entry 1 the block under id
    /// 104 (obstacleType 6); DrawBlock picks them back by those obstacle types.
    /// </summary>
    [SerializeField] public Sprite[] pogoSprites;
    [SerializeField] public List<Sprite> tickSprites;
    [SerializeField] public List<Sprite> packSprites;

	/// <summary>
	/// While true, each edit moves the clicked cell's TextCoordinate child to last sibling so the
	/// label stays drawn above tiles and blocks.
	/// </summary>
	[SerializeField] private bool isShowingCoordTexts = true;

    /// <summary>
    /// Filled by ReloadCoordTexts during Start; ToggleCoordinate switches only the labels gathered
    /// there.
    /// </summary>
    private List<Text> coordTexts;

    /// <summary>
    /// 78 slots, one per board position as numbered by CalculateIndexFromCoordinate; null means no
    /// tile there. Start and ClearAllMapBoard refill it with nulls, and SaveMap sends only the
    /// non-null entries, in slot order.
    /// </summary>
    public List<TileDataObject> mapTileDataList = new List<TileDataObject>();
    /// <summary>
    /// Block data for the same 78 slots as mapTileDataList, so a cell's tile and block share a slot
    /// number. DespawnChild and DespawnBlock null a slot when its block is removed.
    /// </summary>
    public List<BlockDataObject> mapBlockDataList = new List<BlockDataObject>();
    // add line Datas
    public List<List<BlockDataObject>> mapBlockExtraDataList = new List<List<BlockDataObject>>();
    /// <summary>
    /// Every cell under mapViewContent that has a MapBoardInput, collected by ReloadMapBoardList.
    /// DrawTile and DrawBlock search it for the cell whose x and y match saved data, and
    /// CreateNewLevel fills each of its cells.
    /// </summary>
    public List<Transform> mapBoardList;

    /// <summary>
    /// Parent of the board lines and of every extra line. Each added extra line moves it down 64
    /// units, and RemoveExtraLine moves it back up.
    /// </summary>
    [Header("Add Line")]
    [SerializeField] public Transform mapViewContent;
    /// <summary>
    /// One entry per extra line, listing that line's cells. It runs parallel to
    /// mapBlockExtraDataList, so row r of one matches row r of the other; every method that adds or
    /// removes a line changes both together.
    /// </summary>
    [SerializeField] public List<List<MapBoardDropInput>> extraLineMapBoard = new List<List<MapBoardDropInput>>();
    // menu check
    public int currentLevel = 0; // no level loaded yet, so LoadMap(1) at start is not skipped
    /// <summary>
    /// Chooses the server table and level-list command used for loading and saving, and which label
    /// Start shows.
    /// </summary>
    public bool isDB_A;
    public Text maptoolVersionText;

    [Header("Drop Tool")]
    private readonly char[] SEPARATOR_OF_DROPPOINT = { '&' };
    private readonly char[] SEPARATOR_WITH_DROPBLOCKS = { '_' };
    private readonly char[] SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE = { ':' };
    private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = { '^' };
    // drop data
    public List<List<DropObjectItem>> dropPointList = new List<List<DropObjectItem>>();
    // current column
    public int selectedColumn = 0;
    // drop rate menu
    public Transform layoutDrop;
    /// <summary>
    /// Holds the column toggles; each toggle's label text is the 1-based column number that
    /// SelectDropColumn parses.
    /// </summary>
    public Transform layoutColumnButtons;
    // drop star point menu
    public Transform layoutColumnCanDrop;
    /// <summary>
    /// Rebuilt by SetDropTable from layoutColumnCanDrop's children in child order, so toggle i
    /// stands for column i.
    /// </summary>
    public List<Toggle> toggleCanDropList = new List<Toggle>();
    /// <summary>
    /// LoadMapDataToShow switches this off after every level load.
    /// </summary>
    public Toggle toggleSetupAll;

    /// <summary>
    /// Saved as is_drop, "1" when on and "0" when off, and set back from that field when a saved
    /// level is loaded.
    /// </summary>
    public Toggle toggleIsDrop;

    /// <summary>
    /// Drop menu items of the selected column, in the order their rates are written back into
    /// dropPointList. RefreshMapToolDropItemList rebuilds it from what is actually active under
    /// layoutDrop.
    /// </summary>
    public List<Transform> dropMainMenuItems = new List<Transform>();
    /// <summary>
    /// Index of the extra line RemoveExtraLine removes next. Adding a line points it at the newest
    /// one and each removal decrements it, so lines are removed from the last upward.
    /// </summary>
    public int currentExtraRow = 0;
    /// <summary>
    /// Column given by the last ToggleIndex call; ToggleCanDrop acts on it.
    /// </summary>
    int toggleIndex = 0;
    /// <summary>
    /// Set by any edit in a drop-rate field and cleared after a rebalance, so pressing Enter in a
    /// field that was not edited changes nothing.
    /// </summary>
    bool inputChanged;

    /// <summary>
    /// Its value is saved as game_mode and restored from that field on load.
    /// </summary>
    public Dropdown dropDownGameMode;
    /// <summary>
    /// These texts are saved and loaded as they stand, as star_point_1 to star_point_3 and moves;
    /// nothing here checks that they are numeric.
    /// </summary>
    public InputField starFirstInputField;
    public InputField starSecondInputField;
    public InputField starThirdInputField;
    public InputField movesInputField;

    [Header("Collect Tool")]
    public Transform panelCollect;
    /// <summary>
    /// Collect goals in order; each spawned MapToolCollectItem stores its goal's position in this
    /// list as index.
    /// </summary>
    public List<CollectObject> collectList = new List<CollectObject>();
    /// <summary>
    /// Spawned collect menu items, returned to the pool by ClearCollectPanel.
    /// </summary>
    public List<Transform> mapToolCollectObjectList = new List<Transform>();

    /// <summary>
    /// Option i of levelDropdown stands for level i + 1; the level navigation methods convert with
    /// value + 1.
    /// </summary>
    [Header("Log")]
    public Dropdown levelDropdown;
    public Text stageText;
    /// <summary>
    /// Shows the newest message under at most two earlier lines, as kept by Log.
    /// </summary>
    public Text logText;

    /// <summary>
    /// Whitelisted fields of the last level reply, filled by AccessData and recreated on each load.
    /// </summary>
    Dictionary<string, string> gameData;
    /// <summary>
    /// The gid string of every level in the level-list reply; its count becomes maxLevel.
    /// </summary>
    List<string> levelInfo;

    /// <summary>
    /// Endpoint that receives every command as a POST form carrying one commands field.
    /// </summary>
    string serverURL = "http://levels.example/toyparty/api.php";
    /// <summary>
    /// Text form of dropPointList, written by SetDropString and sent as drop_rate when saving;
    /// loading a level sets it straight from the reply.
    /// </summary>
    public string dropString = string.Empty;
    /// <summary>
    /// Text form of collectList, sent as collect_data; loading sets it from the reply and
    /// CreateNewCollectObject rebuilds it.
    /// </summary>
    public string collectString = string.Empty;

    /// <summary>
    /// Chooses between an update and an insert payload in ParseMapDataToString.
    /// </summary>
    bool isMapExist = false;

    /// <summary>
    /// maxLevel is the number of options SetLevelDropDown builds; both values are recalculated from
    /// the level-list reply.
    /// </summary>
    int maxStage = 1;
    int maxLevel = 15;

    /// <summary>
    /// pocketBallSpriteList is indexed by colorType, legoSpriteList by modeIndex and
    /// topSpinSpriteList by modeIndex 0 or 1; jackInTheBoxSpriteList is read at entry 0 and
    /// warpHoleSpriteList at topLayerType minus 202.
    /// </summary>
    [Header("List for spawning pool item")]
    public List<Sprite> pocketBallSpriteList;
    public List<Sprite> jackInTheBoxSpriteList;
    public List<Sprite> topSpinSpriteList;
    public List<Sprite> legoSpriteList;
    public List<Sprite> warpHoleSpriteList;
    /// <summary>
    /// Pocket balls on the board. After a ball is added or removed, SetText is called again on the
    /// remaining balls, and PocketballSortByText orders the list by the numbers shown.
    /// </summary>
    public List<MapToolPocketBall> pocketBallList;
    /// <summary>
    /// Pogo stick tiles. DespawnChild compares their shown numbers with a removed stick's list
    /// position, and PogoStickSortByIndex orders them by tileIndex after a load.
    /// </summary>
    public List<MapToolPogoStick> pogoStickList;

    /// <summary>
    /// Start holes (id 202) and end holes (id 203) in placement order. A hole's list count at
    /// placement becomes its tile's tileIndex, so the nth start and the nth end carry the same
    /// tileIndex.
    /// </summary>
    public List<MapToolWarpHole> warpHoleStartList;
    public List<MapToolWarpHole> warpHoleEndList;
    public InputField currentPocketballCount;
    

    /// <summary>
    /// A protected constructor keeps other code from creating instances with new; the shared one is
    /// reached through Instance, as ClickMapTile itself does.
    /// </summary>
    protected MapToolManager() { }

    /// <summary>
    /// The order here matters: labels and board cells are collected before anything reads them, the
    /// level-list request is sent, palette buttons are built, and the 78-slot data lists are filled
    /// with nulls before SetDropTable indexes them.
    /// </summary>
    void Start()
    {
        pocketBallList = new List<MapToolPocketBall>();
        pogoStickList = new List<MapToolPogoStick>();
        warpHoleStartList = new List<MapToolWarpHole>();
        warpHoleEndList = new List<MapToolWarpHole>();
        coordTexts = new List<Text>();

        // Replaces any rows set in the Inspector so extra lines start empty, matching
        // mapBlockExtraDataList, which is recreated below.
        extraLineMapBoard = new List<List<MapBoardDropInput>>();

        ReloadCoordTexts();
        ReloadMapBoardList();
        GetAllMapData();
        ToggleCoordinate(false);
        SetMenuTileButtons();
        SetMenuBlockButtons();
 
        // Recreated after GetAllMapData has sent its request; the reply is handled in its
        // callback, not within this call, so these lists are in place before any level is drawn.
        mapTileDataList = new List<TileDataObject>();
        mapBlockDataList = new List<BlockDataObject>();
        mapBlockExtraDataList = new List<List<BlockDataObject>>();

        // 78 is the slot range both lists are addressed with by CalculateIndexFromCoordinate and
        // by DrawTile and DrawBlock; a slot stays null until something is placed there.
        for (int i = 0; i < 78; i++)
        {
            mapBlockDataList.Add(null);
            mapTileDataList.Add(null);
        }

        // check initial datas
        SetDropTable();

        // Returns the three palette scroll contents to their starting position.
        tileMenuGridContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        blockMenuGridContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        obstacleMenuGridContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        if (isDB_A)
        {
            maptoolVersionText.text = "Map Tool : A";
        }
        else
        {
            maptoolVersionText.text = "Map Tool : B";
        }
    }

    #region MapTool Action Methods 
    /// <summary>
    /// Collects every active Text in the scene named TextCoordinate. The list is appended to, so
    /// calling this again adds the same labels a second time.
    /// </summary>
    public void ReloadCoordTexts()
    {
        Text[] objs = FindObjectsOfType<Text>();
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].transform.name.Equals("TextCoordinate"))
            {
                coordTexts.Add(objs[i]);
            }
        }
    }

    /// <summary>
    /// Looks two levels under mapViewContent: its children are the lines and their children the
    /// cells, and only cells carrying a MapBoardInput are kept. The list is appended to and never
    /// cleared here.
    /// </summary>
    public void ReloadMapBoardList()
    {
        for (int i = 0; i < mapViewContent.childCount; i++)
        {
            for (int j = 0; j < mapViewContent.GetChild(i).childCount; j++)
            {
                if (mapViewContent.GetChild(i).GetChild(j).GetComponent<MapBoardInput>() != null)
                {
                    mapBoardList.Add(mapViewContent.GetChild(i).GetChild(j));
                }
            }
        }
    }

    /// <summary>
    /// Switches every collected label; turning them on also moves each label to last sibling so it
    /// draws above the tile and block. The flag is only set inside the loops, so with no labels
    /// collected it keeps its old value.
    /// </summary>
    public void ToggleCoordinate(bool active)
    {
        if (active.Equals(false))
        {
            for (int i = 0; i < coordTexts.Count; i++)
            {
                coordTexts[i].enabled = false;
                isShowingCoordTexts = false;
            }
        }
        else
        {
            for (int i = 0; i < coordTexts.Count; i++)
            {
                coordTexts[i].enabled = true;
                isShowingCoordTexts = true;
                coordTexts[i].transform.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// Builds the tile palette: one eraser button carrying id -1, then one button for each tile id
    /// from 101 to 124. Each button's click puts its id on the cursor through AddListener.
    /// </summary>
    public void SetMenuTileButtons()
    {
        Transform item = null;
        Image image = null;
        Button button = null;

        // unknown tile

        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MenuTileButton");
        image = item.GetComponent<Image>();
        button = item.GetComponent<Button>();
        item.SetParent(tileMenuGridContent.transform, false);
        // Entry 0 only supplies the eraser's picture; the button's id is -1, which ClickMapTile
        // treats as emptying a cell.
        image.sprite = tileSpriteList[0];
        if (image.sprite == null)
        { 
            image.sprite = dummySprite;
        }
        AddListener(button, -1);
        item.localScale = Vector3.one;
        item.gameObject.SetActive(true);


        for (int i = 101; i < 125; i++)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MenuTileButton");
            image = item.GetComponent<Image>();
            button = item.GetComponent<Button>();
            item.SetParent(tileMenuGridContent.transform, false);
            // With fewer sprites than ids, the remaining buttons show dummySprite and carry id i -
            // 1. Example: a list of 10 sprites covers 101 to 109; the button for 110 shows
            // dummySprite and sets id 109.
            if (i - 100 < tileSpriteList.Count)
            {
                image.sprite = tileSpriteList[i - 100];
                if (image.sprite == null)
                {
                    image.sprite = dummySprite;
                }
                AddListener(button, i);

            }
            else
            {
                image.sprite = dummySprite;
                AddListener(button, i - 1);
            }
            item.localScale = Vector3.one;
            item.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the block palette in rows of 8. A button's id is (row + 1) * 8 + column for rows -1
    /// to 6, and ClickMapTile turns an id back into blockType id / 8 - 1 and colorType id % 8.
    /// Example: id 19 is row 1, column 3, giving blockType 1 and colorType 3.
    /// </summary>
    public void SetMenuBlockButtons()
    {
        Transform item = null;
        Image image = null;
        Button button = null;

        int index = 0;
        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MenuBlockButton");
        image = item.GetComponent<Image>();
        button = item.GetComponent<Button>();
        item.SetParent(blockMenuGridContent.transform, false);
        // The first button carries -200, which ClickMapTile treats as removing the block from a
        // cell.
        AddListener(button, -200);
        item.localScale = Vector3.one;
        image.sprite = dummySprite;

        for (int i=-1; i < 7; i++)
        {
            for (int j=0; j < 8; j++)
            {
                item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MenuBlockButton");
                image = item.GetComponent<Image>();
                button = item.GetComponent<Button>();
                item.SetParent(blockMenuGridContent.transform, false);
                index = (i + 1) * 8 + j;
                if (index < 0 || index >= blockSpriteList.Count)
                {
                    image.sprite = dummySprite;
                }
                else
                {
                    // Row 6 has one button: when its first index, 56, is within the list it shows
                    // the last sprite, carries id 56, and the break skips the other seven columns.
                    // blockType 6 gets colorType -1 in ClickMapTile, and DrawBlock draws it with
                    // the last sprite too.
                    if (i == 6)
                    {
                        image.sprite = blockSpriteList[blockSpriteList.Count - 1];
                        AddListener(button, index);
                        item.localScale = Vector3.one;
                        item.gameObject.SetActive(true);
                        break;
                    }
                    else
                    {
                        image.sprite = blockSpriteList[index];
                    }
                }

                if (image.sprite == null)
                {
                    image.sprite = dummySprite;
                }

                AddListener(button, index);
                item.localScale = Vector3.one;
                item.gameObject.SetActive(true);
            }
        }
        // Fixed height of 580 units for the block palette's scroll content.
        blockMenuGridContent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 580);
    }

    /// <summary>
    /// Applies the cursor id to a clicked main-board cell. Ranges choose the action: -200 removes
    /// the block, 0-99 a normal block, 100-124 a tile, 202 and 203 warp holes, 300-309 pocket
    /// balls, 400-499, 500-599, 600-699 and 900-999 obstacle blocks, 700-799 and 800-899 layers
    /// over a block, -1 empties the cell. Placed data goes into mapTileDataList or mapBlockDataList
    /// at the cell's CalculateIndexFromCoordinate slot.
    /// </summary>
    public void ClickMapTile(GameObject clickedObject)
    {
        // Id -10 counts as an empty cursor as well.
        if (MouseManager.Instance.currentCursor.childCount < 1 || MouseManager.Instance.currentCursorID == -10) // cursor is empty 
        {
            return;
        }
        Transform item = null;

        RectTransform newItem_RectTransform;
        Image newItem_Image;
        MapItem newItem_MapItem;

        Image selectedItem_Image = MouseManager.Instance.currentCursor.GetChild(0).GetComponent<Image>();
        RectTransform selectedItem_Rect = selectedItem_Image.GetComponent<RectTransform>();

        bool isExistingMapItem = false;
        bool isSpawned = false;

        // The prefab depends on the id: pocket-ball ids get PocketBall, 202 and 203 WarpHole,
        // pogo-stick tiles 103, 109 and 110 PogoStickTile, and layer ids 700-899 reuse the cell's
        // existing Block when there is one.
        if (MouseManager.Instance.currentCursorID >= 300 && MouseManager.Instance.currentCursorID < 400) // if pocket ball sprite existing object is cursor state, use existin gpocket ball
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PocketBall");
        }
        else if (MouseManager.Instance.currentCursorID >= 202 && MouseManager.Instance.currentCursorID <= 203)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("WarpHole");
        }
        else if (MouseManager.Instance.currentCursorID == 103)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
        }
        else if (MouseManager.Instance.currentCursorID == 109)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
        }
        else if (MouseManager.Instance.currentCursorID == 110)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
        }
        else if (MouseManager.Instance.currentCursorID >= 700 && MouseManager.Instance.currentCursorID < 800)
        {
            // A tick layer goes onto the cell's existing Block if there is one, so that block
            // keeps its type and only gains a layer; without one a new block is spawned to carry
            // it.
            Transform existingObject =  clickedObject.transform.Find("Block");
            if(existingObject == null)
            {
                isExistingMapItem = false;
                item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
            }
            else
            {
                isExistingMapItem = true;
                item = existingObject.transform;
            }
            // isSpawned keeps the cursor's picture off the object: a reused block keeps its own
            // sprite, and a new one gets blockSpriteList[0] in the layer branch below.
            isSpawned = true;
        }
        else if (MouseManager.Instance.currentCursorID >= 800 && MouseManager.Instance.currentCursorID < 900)
        {
            Transform existingObject = clickedObject.transform.Find("Block");
            if (existingObject == null)
            {
                isExistingMapItem = false;
                item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
            }
            else
            {
                isExistingMapItem = true;
                item = existingObject.transform;
            }
            isSpawned = true;
        }
        else
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
        }

        newItem_RectTransform = item.GetComponent<RectTransform>();
        newItem_Image = item.GetComponent<Image>();

        if (isSpawned)
        {
            // no need to change sprites
        }
        else
        {
            newItem_Image.sprite = selectedItem_Image.sprite;
        }

        // need to change scale , becuase object pooled can have different size. 
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, selectedItem_Rect.rect.width);
        // Most branches below resize again, to 60 by 60 for blocks or tileWidth by tileHeight for
        // tiles, so this cursor-based size only remains where no branch changes it.
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, selectedItem_Rect.rect.height);

        newItem_MapItem = item.GetComponent<MapItem>();
        // 1. block remove
        if (MouseManager.Instance.currentCursorID == -200)
        {
            DespawnBlock(clickedObject);
        }
        // 2. visible map tile spaw
        else if (MouseManager.Instance.currentCursorID < 100 && MouseManager.Instance.currentCursorID >= 0)
        {
            // A block first makes sure the cell has a tile, creating a default type 101 tile if
            // needed, and then removes any old block so a cell holds one Block.
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);

            DespawnBlock(clickedObject);
            
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            // blockType and colorType are decoded as in SetMenuBlockButtons. Example: id 19 gives
            // 19 / 8 - 1 = 1 and 19 % 8 = 3; id 56 gives blockType 6, which takes colorType -1.
            newItem_MapItem.blockDataObject.blockType = (short)((MouseManager.Instance.currentCursorID / 8) - 1);
            if (newItem_MapItem.blockDataObject.blockType == 6)
                newItem_MapItem.blockDataObject.colorType = -1;
            else
                newItem_MapItem.blockDataObject.colorType = (short)(MouseManager.Instance.currentCursorID % 8);
            newItem_MapItem.blockDataObject.obstacleType = -1;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;
            newItem_MapItem.blockDataObject.isObstacle = false;
            newItem_MapItem.blockDataObject.isSwappable = true;
            newItem_MapItem.blockDataObject.isShufflable = true;
            newItem_MapItem.blockDataObject.isDroppable = true;

            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;

            // The block is stored under its tile's coordinates, so tile and block of one cell
            // share a slot. Example: x 1, y 3 is slot 17 + 8 + 2 = 27.
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";

            item.gameObject.SetActive(true);
        }
        // 3. skin sprite spawn
        else if (MouseManager.Instance.currentCursorID >= 100 && MouseManager.Instance.currentCursorID < 125)   // also set tileDataObject
        {
            // Id 100 first empties the cell; the steps after it still place a tile, recording
            // tileType 100, on the emptied cell.
            Debug.Log("cccc : " + MouseManager.Instance.currentCursorID);
            // invisible tile spawn
            if (MouseManager.Instance.currentCursorID == 100)
            {
                // delete current object
                DespawnChild(clickedObject);
            }
            else  // visible tile spawn
            {
                // A visible tile despawns only the old Tile child and leaves any block; the tile's
                // slot in mapTileDataList is overwritten below by the new tile's data.
                Transform existingTile = clickedObject.transform.Find("Tile");
                // despawn current tile if spawned
                if (existingTile != null)
                { 
                    MapItem exMapItem = existingTile.GetComponent<MapItem>();
                    TileDataObject exTile = null;
                    if (exMapItem != null)
                        exTile = exMapItem.tileDataObject;

                    if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(existingTile))
                    { 
                        PoolManager.Pools["MapTool_PoolManager"].Despawn(existingTile, PoolManager.Pools["MapTool_PoolManager"].transform);
                    }
                }
            }
            // set child object
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tileWidth);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tileHeight);
            
            newItem_MapItem.tileDataObject = new TileDataObject();
            int x = -1;
            int y = -1;
            // The item was parented to the cell just above; CalculateTileCoordinate reads the cell
            // and its line from the item's parent and grandparent, so it must come after that
            // step.
            CalculateTileCoordinate(newItem_RectTransform, out x, out y);
            newItem_MapItem.index = CalculateIndexFromCoordinate(x, y);

            newItem_MapItem.tileDataObject.positionX = (short)x;
            newItem_MapItem.tileDataObject.positionY = (short)y;
            newItem_MapItem.tileDataObject.tileType = (short)MouseManager.Instance.currentCursorID;
            // 200 is the topLayerType every new tile gets here and in SpawnNormalTile, and the
            // value DespawnChild puts back when a warp hole is removed.
            newItem_MapItem.tileDataObject.topLayerType = 200;
            newItem_MapItem.tileDataObject.isDropStartPoint = false;
            
            // Pogo stick tiles 103, 109 and 110 record their id in idx, join pogoStickList and get
            // their label from SetText.
            if (MouseManager.Instance.currentCursorID == 103)
            {
                MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                pogoStick.idx = 103;
                pogoStickList.Add(pogoStick);
                pogoStick.SetText();
            }
            if (MouseManager.Instance.currentCursorID == 109)
            {
                MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                pogoStick.idx = 109;
                pogoStickList.Add(pogoStick);
                pogoStick.SetText();
            }
            if (MouseManager.Instance.currentCursorID == 110)
            {
                MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                pogoStick.idx = 110;
                pogoStickList.Add(pogoStick);
                pogoStick.SetText();
            }

            // Tile id 102 also lays a block with obstacleType 5 and pogoSprites[0] on the same
            // cell; id 104 below does the same with obstacleType 6 and pogoSprites[1]. Any block
            // already there is removed first.
            if (MouseManager.Instance.currentCursorID == 102)
            {
                DespawnBlock(clickedObject);
                Transform pogo = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                RectTransform pogoderectTransform = pogo.GetComponent<RectTransform>();
                Image pogoImage = pogo.GetComponent<Image>();
                MapItem pogoMapItem = pogo.GetComponent<MapItem>();

                pogoImage.sprite = pogoSprites[0];
                pogo.SetParent(clickedObject.transform, false);
                pogoderectTransform.anchoredPosition = Vector2.zero;
                pogoderectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                pogoderectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                newItem_RectTransform.transform.SetAsLastSibling();

                pogoMapItem.blockDataObject = new BlockDataObject();
                pogoMapItem.blockDataObject.blockType = -2;
                pogoMapItem.blockDataObject.colorType = -1;
                pogoMapItem.blockDataObject.obstacleType = 5;
                pogoMapItem.blockDataObject.obstacleLayerType = -1;
                pogoMapItem.blockDataObject.isObstacle = false;
                pogoMapItem.blockDataObject.isSwappable = true;
                pogoMapItem.blockDataObject.isShufflable = true;
                pogoMapItem.blockDataObject.isDroppable = true;

                pogoMapItem.blockDataObject.positionX = (short)x;
                pogoMapItem.blockDataObject.positionY = (short)y;
                pogoMapItem.index = CalculateIndexFromCoordinate((short)x, (short)y);
                mapBlockDataList[pogoMapItem.index] = pogoMapItem.blockDataObject;

                // set image color white
                newItem_Image.color = Color.white;
                pogo.name = "Block";

                pogo.gameObject.SetActive(true);
            }

            if (MouseManager.Instance.currentCursorID == 104)
            {
                DespawnBlock(clickedObject);
                Transform pogo = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                RectTransform pogoderectTransform = pogo.GetComponent<RectTransform>();
                Image pogoImage = pogo.GetComponent<Image>();
                MapItem pogoMapItem = pogo.GetComponent<MapItem>();

                pogoImage.sprite = pogoSprites[1];
                pogo.SetParent(clickedObject.transform, false);
                pogoderectTransform.anchoredPosition = Vector2.zero;
                pogoderectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                pogoderectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                newItem_RectTransform.transform.SetAsLastSibling();

                pogoMapItem.blockDataObject = new BlockDataObject();
                pogoMapItem.blockDataObject.blockType = -2;
                pogoMapItem.blockDataObject.colorType = -1;
                pogoMapItem.blockDataObject.obstacleType = 6;
                pogoMapItem.blockDataObject.obstacleLayerType = -1;
                pogoMapItem.blockDataObject.isObstacle = false;
                pogoMapItem.blockDataObject.isSwappable = true;
                pogoMapItem.blockDataObject.isShufflable = true;
                pogoMapItem.blockDataObject.isDroppable = true;

                pogoMapItem.blockDataObject.positionX = (short)x;
                pogoMapItem.blockDataObject.positionY = (short)y;
                pogoMapItem.index = CalculateIndexFromCoordinate((short)x, (short)y);
                mapBlockDataList[pogoMapItem.index] = pogoMapItem.blockDataObject;

                // set image color white
                newItem_Image.color = Color.white;
                pogo.name = "Block";

                pogo.gameObject.SetActive(true);
            }
            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Tile";

            // The tile's data goes into its slot, and the tile is then sent to first sibling so
            // blocks and labels draw over it.
            mapTileDataList[newItem_MapItem.index] = newItem_MapItem.tileDataObject;

            item.gameObject.SetActive(true);
            
            // keep tile at the bottom
            newItem_RectTransform.SetAsFirstSibling();
            
        }
        // 4. pocketball block spawn & select pocketball number
        else if (MouseManager.Instance.currentCursorID < 310 && MouseManager.Instance.currentCursorID >= 300)
        {
            // Pocket balls replace any block on the cell. colorType is (id - 300) % 8, so 300 is
            // colour 0 and 309 colour 1.
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);

            DespawnBlock(clickedObject);
            MapToolPocketBall newPocketBall = null;

            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = (short)((MouseManager.Instance.currentCursorID - 300) % 8);
            newItem_MapItem.blockDataObject.obstacleType = 2;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;
            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);

            // A pocket ball is an obstacle that can drop but is neither swapped nor shuffled; it
            // joins pocketBallList and SetText gives it a label.
            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = true;

            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            newPocketBall = item.GetComponent<MapToolPocketBall>();
            pocketBallList.Add(newPocketBall);
            newPocketBall.SetText();

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";

            item.gameObject.SetActive(true);
            
        }
        // 5. invisible block spawn
        else if (MouseManager.Instance.currentCursorID < 500 && MouseManager.Instance.currentCursorID >= 400)
        {
            // Ids 400-499 add an obstacleType 3 block over the cell's tile, which DrawBlock later
            // draws from jackInTheBoxSpriteList; this branch removes no existing block first.
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            if (MouseManager.Instance.currentCursorID == 500)
                newItem_MapItem.blockDataObject.colorType = -1;
            else
                newItem_MapItem.blockDataObject.colorType = (short)((MouseManager.Instance.currentCursorID - 500) % 8);
            newItem_MapItem.blockDataObject.obstacleType = 3;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // 6. top spin
        else if (MouseManager.Instance.currentCursorID < 600 && MouseManager.Instance.currentCursorID >= 500)
        {
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);

            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = -1;
            newItem_MapItem.blockDataObject.obstacleType = 4;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;

            // modeIndex keeps the id's offset from 500, and DrawBlock picks topSpinSpriteList[0]
            // or [1] from modeIndex 0 or 1. Example: id 501 stores modeIndex 1.
            newItem_MapItem.blockDataObject.modeIndex = (short)(MouseManager.Instance.currentCursorID - 500);

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = true;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = true;

            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // 7. lego
        else if (MouseManager.Instance.currentCursorID < 700 && MouseManager.Instance.currentCursorID >= 600)
        {
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);

            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = -1;
            newItem_MapItem.blockDataObject.obstacleType = 0;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;
            // Ids 600-699 store their offset from 600 in modeIndex, which DrawBlock uses to index
            // legoSpriteList.
            newItem_MapItem.blockDataObject.modeIndex = (short)(MouseManager.Instance.currentCursorID - 600);

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // 8. tick
        else if (MouseManager.Instance.currentCursorID < 800 && MouseManager.Instance.currentCursorID >= 700)
        {
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);

            // On a reused block only obstacleLayerType changes, to 1, and the overlay is set; the
            // block keeps its slot and other data. Without a block, a plain one (blockType -1,
            // colorType 0, blockSpriteList[0]) is created to carry the layer.
            if (isExistingMapItem)
            {
                // change exist block obstacleLayerType
                newItem_MapItem.blockDataObject.obstacleLayerType = 1;
                newItem_MapItem.SetLayerImage(HexaObjectDefine.ObstacleLayerType.Tick_1);
            }
            else
            {
                // set new block
                Image newItemImage = item.GetComponent<Image>();
                newItemImage.sprite = MapToolManager.Instance.blockSpriteList[0];

                item.SetParent(clickedObject.transform, false);
                newItem_RectTransform.anchoredPosition = Vector2.zero;
                newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                newItem_RectTransform.transform.SetAsLastSibling();

                newItem_MapItem.blockDataObject = new BlockDataObject();
                newItem_MapItem.blockDataObject.blockType = -1;
                newItem_MapItem.blockDataObject.colorType = 0;
                newItem_MapItem.blockDataObject.obstacleType = -1;
                newItem_MapItem.blockDataObject.modeIndex = 0;
                newItem_MapItem.blockDataObject.obstacleLayerType = 1;

                newItem_MapItem.SetLayerImage(HexaObjectDefine.ObstacleLayerType.Tick_1);

                newItem_MapItem.blockDataObject.isObstacle = true;
                newItem_MapItem.blockDataObject.isSwappable = false;
                newItem_MapItem.blockDataObject.isShufflable = false;
                newItem_MapItem.blockDataObject.isDroppable = false;

                newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
                newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
                newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
                mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

                // set image color white
                newItem_Image.color = Color.white;
                item.name = "Block";
                item.gameObject.SetActive(true);
            }
        }
        // 9. pack
        else if (MouseManager.Instance.currentCursorID < 900 && MouseManager.Instance.currentCursorID >= 800)
        {
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);


            // The id's offset from 800 picks the layer: 800 is Pack_1 up to 804 Pack_5, and higher
            // ids keep None. The enum's numeric value is what is stored in obstacleLayerType, on a
            // reused block or a new one.
            HexaObjectDefine.ObstacleLayerType newLayerType = HexaObjectDefine.ObstacleLayerType.None;

            if (MouseManager.Instance.currentCursorID - 800 == 0)
            {
                newLayerType = HexaObjectDefine.ObstacleLayerType.Pack_1;
            }
            else if (MouseManager.Instance.currentCursorID - 800 == 1)
            {
                newLayerType = HexaObjectDefine.ObstacleLayerType.Pack_2;
            }
            else if (MouseManager.Instance.currentCursorID - 800 == 2)
            {
                newLayerType = HexaObjectDefine.ObstacleLayerType.Pack_3;
            }
            else if (MouseManager.Instance.currentCursorID - 800 == 3)
            {
                newLayerType = HexaObjectDefine.ObstacleLayerType.Pack_4;
            }
            else if (MouseManager.Instance.currentCursorID - 800 == 4)
            {
                newLayerType = HexaObjectDefine.ObstacleLayerType.Pack_5;
            }

            if (isExistingMapItem)
            {
                // change exist block obstacleLayerType
                newItem_MapItem.blockDataObject.obstacleLayerType = (short)newLayerType;
                newItem_MapItem.SetLayerImage(newLayerType);
            }
            else
            {
                // set new block
                Image newItemImage = item.GetComponent<Image>();
                newItemImage.sprite = MapToolManager.Instance.blockSpriteList[0];

                item.SetParent(clickedObject.transform, false);
                newItem_RectTransform.anchoredPosition = Vector2.zero;
                newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                newItem_RectTransform.transform.SetAsLastSibling();

                newItem_MapItem.blockDataObject = new BlockDataObject();
                newItem_MapItem.blockDataObject.blockType = -1;
                newItem_MapItem.blockDataObject.colorType = 0;
                newItem_MapItem.blockDataObject.obstacleType = -1;
                newItem_MapItem.blockDataObject.modeIndex = 0;
                newItem_MapItem.blockDataObject.obstacleLayerType = (short)newLayerType;

                newItem_MapItem.SetLayerImage(newLayerType);

                newItem_MapItem.blockDataObject.isObstacle = true;
                newItem_MapItem.blockDataObject.isSwappable = false;
                newItem_MapItem.blockDataObject.isShufflable = false;
                newItem_MapItem.blockDataObject.isDroppable = false;

                newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
                newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
                newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
                mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

                // set image color white
                newItem_Image.color = Color.white;
                item.name = "Block";
                item.gameObject.SetActive(true);
            }
        }
        // 10. jackinthebox
        else if (MouseManager.Instance.currentCursorID < 1000 && MouseManager.Instance.currentCursorID >= 900)
        {
            // Ids 900-999 replace any block with an obstacleType 8 block, which DrawBlock draws
            // with packSprites[5].
            TileDataObject tileSpawned = SpawnNormalTile(clickedObject);
            DespawnBlock(clickedObject);

            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = -1;
            newItem_MapItem.blockDataObject.obstacleType = 8;
            newItem_MapItem.blockDataObject.obstacleLayerType = -1;

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = tileSpawned.positionX;
            newItem_MapItem.blockDataObject.positionY = tileSpawned.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(tileSpawned.positionX, tileSpawned.positionY);
            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // 11. warp hole
        else if (MouseManager.Instance.currentCursorID == 202 || MouseManager.Instance.currentCursorID == 203)
        {
            // A warp hole needs a tile in the cell and no TopLayer already there, or the click
            // stops here. It edits the existing tile's data rather than creating new data.
            TileDataObject tileData = null;
            Transform clickedTile = clickedObject.transform.Find("Tile");
            if (clickedTile == null)
            {
                return;
            }
            Transform existWarp = clickedObject.transform.Find("TopLayer");
            if (existWarp != null)
            {
                return;
            }

            newItem_MapItem = clickedTile.GetComponent<MapItem>();
            if (newItem_MapItem == null)
            {
                return;
            }

            tileData = newItem_MapItem.tileDataObject;
            MapToolWarpHole warpHole = item.GetComponent<MapToolWarpHole>();
            bool isStart = true;

            // A start hole is numbered by the size of the start list after adding it, so the third
            // start gets tileIndex 3; an end hole is numbered from the end list the same way.
            if (MouseManager.Instance.currentCursorID == 202)
            {
                isStart = true;
                warpHoleStartList.Add(warpHole);
                tileData.tileIndex = (short)warpHoleStartList.Count;
            }
            else
            {
                isStart = false;
                warpHoleEndList.Add(warpHole);
                tileData.tileIndex = (short)warpHoleEndList.Count;
            }

            item.SetParent(clickedObject.transform, false);

            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tileWidth);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tileHeight);


            // The tile records 202 or 203 as its topLayerType, which DrawTile reads back to
            // respawn the hole on load.
            tileData.topLayerType = (short)MouseManager.Instance.currentCursorID;
            mapTileDataList[newItem_MapItem.index] = tileData;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "TopLayer";

            item.gameObject.SetActive(true);

            warpHole.SetText();
            // After a start the cursor switches to 203 and after an end to 202, so repeated clicks
            // lay start and end holes in turn.
            if (isStart)
            {
                MouseManager.Instance.SetCursorItem(203);
            }
            else
            {
                MouseManager.Instance.SetCursorItem(202);
            }
        }
        else if (MouseManager.Instance.currentCursorID == -1)
        {
            // Id -1 empties the cell of its tile, block and top layer through DespawnChild.
            DespawnChild(clickedObject);
        }

        if (isShowingCoordTexts)
        {
            // Keeps the coordinate label above whatever was just added to the cell.
            Transform coordinateText = clickedObject.transform.Find("TextCoordinate");
            coordinateText.SetAsLastSibling();
        }
    }

    /// <summary>
    /// The id arrives as a parameter, so each listener captures its own copy; a lambda written
    /// directly inside the for loops would capture the shared loop variable instead.
    /// </summary>
    void AddListener(Button button, int index)
    {
        button.onClick.AddListener(delegate () {
            MouseManager.Instance.SetCursorItem(index);
        });
    }

    /// <summary>
    /// Derives board coordinates from the layout: the item's grandparent is a line named Line1 to
    /// Line9 and its parent the cell. Lines pair into columns, x = (line number - 1) / 2;
    /// odd-numbered lines give even y and even-numbered lines odd y, from the cell's vertical
    /// offset. Example: a cell at anchored y -128 on Line4 gives 128 / 64 * 2 + 1 = 5, so x 1, y 5.
    /// Other names fall to the default case and count as Line1.
    /// </summary>
    void CalculateTileCoordinate(RectTransform selectedMapItem, out int x, out int y)
    {
        x = -1;
        y = -1;
        float tempY = 0;
        Transform line = selectedMapItem.parent.parent; // transform of linex gameObject
        RectTransform tile = selectedMapItem.parent.GetComponent<RectTransform>();
        if (line != null)
        switch (line.name)
            {
                case "Line1":
                default:
                    x = 0;
                    tempY = -1 * tile.anchoredPosition.y / tileHeight * 2;
                    break;
                case "Line2":
                    x = 0;
                    tempY = (-1 * tile.anchoredPosition.y / tileHeight * 2) + 1;
                    break;
                case "Line3":
                    x = 1;
                    tempY = -1 * tile.anchoredPosition.y / tileHeight * 2;
                    break;
                case "Line4":
                    x = 1;
                    tempY = (-1 * tile.anchoredPosition.y / tileHeight * 2) + 1;
                    break;
                case "Line5":
                    x = 2;
                    tempY = -1 * tile.anchoredPosition.y / tileHeight * 2;
                    break;
                case "Line6":
                    x = 2;
                    tempY = (-1 * tile.anchoredPosition.y / tileHeight * 2) + 1;
                    break;
                case "Line7":
                    x = 3;
                    tempY = -1 * tile.anchoredPosition.y / tileHeight * 2;
                    break;
                case "Line8":
                    x = 3;
                    tempY = (-1 * tile.anchoredPosition.y / tileHeight * 2) + 1;
                    break;
                case "Line9":
                    x = 4;
                    tempY = -1 * tile.anchoredPosition.y / tileHeight * 2;
                    break;
            }
            // The cast drops any fraction, so an offset that is not a multiple of half a tile
            // height is truncated toward zero.
            y = (short)tempY;
            return;
    }

    /// <summary>
    /// Numbers a board position as a slot: each x owns a block of 17 slots, an even y = 2k sits at
    /// offset k and an odd y = 2k + 1 at offset 9 + k.
    /// </summary>
    int CalculateIndexFromCoordinate(int x, int y)
    {
        int index = 0;
        // Example: x 1, y 3 gives 17 + 8 + (1 + 1) = 27; x 1, y 2 gives 17 + 0 + 1 = 18; x 0, y 1
        // gives 9.
        index = (x * 17) + ((y % 2) * 8) + ((y / 2) + (y % 2));
        return index;
    }

    /// <summary>
    /// Returns everything the pool spawned under a cell and undoes its bookkeeping: pocket balls
    /// and pogo sticks leave their lists and the rest are relabelled, a warp hole takes its partner
    /// with it and both tiles go back to topLayerType 200, and data slots are cleared in the main
    /// lists or, for extra-line cells, in mapBlockExtraDataList.
    /// </summary>
    public void DespawnChild(GameObject target)
    {
        // Walks the children from last to first because each despawn moves a child under the
        // pool's transform, which would shift the indices of a forward walk.
        for (int i = target.transform.childCount - 1; i >= 0; i--)
        {
            Transform childTarget = target.transform.GetChild(i);
            if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(childTarget))
            {
                //pocket ball more remove
                if (childTarget.GetComponent<MapToolPocketBall>() != null)
                {
                    pocketBallList.Remove(childTarget.GetComponent<MapToolPocketBall>());
                    for (int j = 0; j < pocketBallList.Count; j++)
                    {
                        pocketBallList[j].SetText();
                    }
                }
                else if (childTarget.GetComponent<MapToolPogoStick>() != null)
                {
                    // lastIndex is the removed stick's position in pogoStickList, or -1 if absent.
                    // Sticks whose shown number is greater than that position are despawned too,
                    // each by a nested DespawnChild on its own cell. Example: removing the stick
                    // at position 2 also removes the sticks labelled 3 and above.
                    int lastIndex = pogoStickList.FindIndex(pogoStick => pogoStick == childTarget.GetComponent<MapToolPogoStick>());
                    if (lastIndex != -1)
                    {
                        pogoStickList.Remove(childTarget.GetComponent<MapToolPogoStick>());
                    }
                    List<MapToolPogoStick> pogoList = new List<MapToolPogoStick>();
                    for (int j = 0; j < pogoStickList.Count; j++)
                    {
                        if (Int32.Parse(pogoStickList[j].currentNumberText.text) > lastIndex)
                        {
                            pogoList.Add(pogoStickList[j]);
                        }
                    }
                    for (int j = 0; j < pogoList.Count; j++)
                    {
                        MapToolManager.Instance.DespawnChild(pogoList[j].transform.parent.gameObject);
                        pogoStickList.Remove(pogoList[j]);
                    }
                    for (int j = 0; j < pogoStickList.Count; j++)
                    {
                        pogoStickList[j].SetText();
                    }
                }
                else if (childTarget.GetComponent<MapToolWarpHole>() != null)
                { 
                    MapToolWarpHole mapToolWarp = childTarget.GetComponent<MapToolWarpHole>();
                    // The partner hole is despawned directly, so the other cell keeps its tile;
                    // only that tile's topLayerType is reset below.
                    PoolManager.Pools["MapTool_PoolManager"].Despawn(mapToolWarp.pairWarpHole.transform, PoolManager.Pools["MapTool_PoolManager"].transform);
                    // The list holding this hole tells which list holds the partner; removing both
                    // entries keeps the start and end lists the same length.
                    if (warpHoleStartList.Contains(mapToolWarp))
                    {
                        mapToolWarp.currentMapItem.tileDataObject.topLayerType = 200;
                        mapToolWarp.pairWarpHole.currentMapItem.tileDataObject.topLayerType = 200;
                        warpHoleStartList.Remove(mapToolWarp);
                        warpHoleEndList.Remove(mapToolWarp.pairWarpHole);
                    }
                    else if (warpHoleEndList.Contains(mapToolWarp))
                    {
                        mapToolWarp.currentMapItem.tileDataObject.topLayerType = 200;
                        mapToolWarp.pairWarpHole.currentMapItem.tileDataObject.topLayerType = 200;
                        warpHoleEndList.Remove(mapToolWarp);
                        warpHoleStartList.Remove(mapToolWarp.pairWarpHole);
                    }
                }


                if (childTarget.GetComponent<MapItem>() != null)
                {
                    // A MapBoardDropInput parent marks an extra-line cell, whose data lives at
                    // [positionY][positionX] of mapBlockExtraDataList. A main-board item clears
                    // both the block and the tile slot at its index, whichever kind it was.
                    if (childTarget.parent.transform.GetComponent<MapBoardDropInput>() == null)
                    {
                        mapBlockDataList[childTarget.GetComponent<MapItem>().index] = null;
                        mapTileDataList[childTarget.GetComponent<MapItem>().index] = null;
                    }
                    else
                    {
                        BlockDataObject blockObjectTemp = childTarget.GetComponent<MapItem>().blockDataObject;
                        if (blockObjectTemp != null)
                        {
                            mapBlockExtraDataList[blockObjectTemp.positionY][blockObjectTemp.positionX] = null;
                        }
                    }
                    childTarget.GetComponent<MapItem>().Reset();
                }

                if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(childTarget))
                { 
                    PoolManager.Pools["MapTool_PoolManager"].Despawn(childTarget, PoolManager.Pools["MapTool_PoolManager"].transform);
                
                }
            }
        }
    }

    /// <summary>
    /// Returns the data of the cell's tile, first creating a default tile of type 101 if the cell
    /// has none. Either way the tile is sized to tileWidth by tileHeight and a type 101 tile shows
    /// tileSpriteList[1]. The block branches of ClickMapTile call it so a block is never placed on
    /// a cell without a tile.
    /// </summary>
    TileDataObject SpawnNormalTile(GameObject clickedObject)
    {
        Transform item = clickedObject.transform.Find("Tile");

        RectTransform newItem_RectTransform = null;
        MapItem newItem_MapItem = null;
        TileDataObject tileDataObject = null;
        Image newItem_Image = null;

        if (item == null)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");

            newItem_RectTransform = item.GetComponent<RectTransform>();
            newItem_MapItem = item.GetComponent<MapItem>();
            newItem_Image = item.GetComponent<Image>();

            newItem_MapItem.tileDataObject = new TileDataObject();
            tileDataObject = newItem_MapItem.tileDataObject;
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            item.name = "Tile";
            newItem_Image.sprite = tileSpriteList[1];
            newItem_Image.color = Color.white;

            item.gameObject.SetActive(true);
            // This second TileDataObject replaces the first; it is the one filled and stored in
            // the slot below, and the one read back and returned at the end.
            newItem_MapItem.tileDataObject = new TileDataObject();
            int x = -1;
            int y = -1;
            // Runs after SetParent, since the coordinates come from the new parent cell and its
            // line.
            CalculateTileCoordinate(newItem_RectTransform, out x, out y);
            newItem_MapItem.index = CalculateIndexFromCoordinate(x, y);

            newItem_MapItem.tileDataObject.positionX = (short)x;
            newItem_MapItem.tileDataObject.positionY = (short)y;
            newItem_MapItem.tileDataObject.tileType = 101;
            newItem_MapItem.tileDataObject.topLayerType = 200;

            mapTileDataList[newItem_MapItem.index] = newItem_MapItem.tileDataObject;            
            // keep tile at the bottom
            item.SetAsFirstSibling();
        }

        newItem_RectTransform = item.GetComponent<RectTransform>();
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tileWidth);
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tileHeight);
        newItem_MapItem = item.GetComponent<MapItem>();
        tileDataObject = newItem_MapItem.tileDataObject;

        newItem_Image = item.GetComponent<Image>();
        if(tileDataObject.tileType.Equals((short)101))
        {
            newItem_Image.sprite = tileSpriteList[1];
            tileDataObject.tileType = 101;
        }

        return tileDataObject;
    }
    
    /// <summary>
    /// Returns the pooled block objects of a cell, leaving its tile: a child is taken only if its
    /// MapItem carries block data. A removed pocket ball also leaves pocketBallList and the others
    /// are relabelled.
    /// </summary>
    public void DespawnBlock(GameObject clickedObject)
    {
        MapItem mapItem = null;
        MapToolPocketBall pocketBall = null;

        foreach (Transform child in clickedObject.transform)
        {
            mapItem = child.GetComponent<MapItem>();
            pocketBall = child.GetComponent<MapToolPocketBall>();


            if (mapItem == null)
                continue;
            
            if (mapItem.blockDataObject != null && PoolManager.Pools["MapTool_PoolManager"].IsSpawned(child))
            {
                //pocket ball more remove
                if(pocketBall != null)
                {
                    pocketBallList.Remove(pocketBall);
                    for (int i = 0; i < pocketBallList.Count; i++)
                    {
                        pocketBallList[i].SetText();
                    }
                }
                // A main-board block's data goes with it; extra-line cells keep theirs by row and
                // column and are overwritten by their caller.
                if (clickedObject.GetComponent<MapBoardDropInput>() == null)
                    mapBlockDataList[mapItem.index] = null;
                mapItem.Reset();
                PoolManager.Pools["MapTool_PoolManager"].Despawn(child, PoolManager.Pools["MapTool_PoolManager"].transform);
            }
        }
    }

    /// <summary>
    /// Hands the current map to the play scene: the map is serialized to the same JSON shape used
    /// for saving, and the level number kept in GameGlobalData is what SetLevelDropDown reselects
    /// when this scene loads again. The position checker is disposed before the scene changes.
    /// </summary>
    public void GameStart()
    {
        MouseManager.Instance.PositionChecker.Dispose();
        GameGlobalData.mapToolData = ParseMapDataToString();
        GameGlobalData.mapToolLevel = currentLevel;
        Debug.Log("GameGlobalData.mapToolLevel : " + GameGlobalData.mapToolLevel);
        SceneManager.LoadScene("GamePlay");
    }
    
    /// <summary>
    /// Called when a column toggle changes; only the call with isSelected true acts, reading the
    /// 1-based label of whichever toggle is on and rebuilding the table. Example: the toggle
    /// labelled 4 selects column 3.
    /// </summary>
    public void SelectDropColumn(bool isSelected)
    {
        Toggle[] dropMenuButtons = layoutColumnButtons.GetComponentsInChildren<Toggle>();
        if (isSelected) // get highlighted column's number 
        {
            for (int i = 0; i < dropMenuButtons.Length; i++)
            { 
                if (dropMenuButtons[i].isOn)
                {
                    selectedColumn = Int32.Parse(dropMenuButtons[i].GetComponentInChildren<Text>().text) - 1;
                }
            }

            SetDropTable();
        }
    }

    /// <summary>
    /// Only turns the toggle at index on; selectedColumn and the table are left as they are.
    /// </summary>
    public void SelectDropColumnByIndex(int index)
    {
        Toggle[] dropMenuButtons = layoutColumnButtons.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < dropMenuButtons.Length; i++)
        {
            if (i == index)
            {
                dropMenuButtons[i].isOn = true;
            }
        }
    }
    /// <summary>
    /// Rebuilds the drop menu for selectedColumn: seeds nine default columns when there are none,
    /// returns the old items to the pool, sets each can-drop toggle from the isDropStartPoint of
    /// that column's top tile, and spawns one item per drop entry of the selected column.
    /// </summary>
    public void SetDropTable()
    {
        SelectDropColumnByIndex(selectedColumn);

        if (dropPointList == null || dropPointList.Count < 1)
        {
            // The fallback holds nine columns of six entries, each entry with a rate of 16.
            ParseDropBlockString("-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" + 
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:16_-1^2^-1:16_-1^3^-1:16_-1^4^-1:16_-1^5^-1:16_-1^6^-1:16");
        }
        Transform item = null;
        for (int i = 0; i < dropMainMenuItems.Count; i++)
        {
            if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(dropMainMenuItems[i]))
            {
                PoolManager.Pools["MapTool_PoolManager"].Despawn(dropMainMenuItems[i], PoolManager.Pools["MapTool_PoolManager"].transform);
            }
        }
        // check toggle
        if (toggleCanDropList == null)
            toggleCanDropList = new List<Toggle>();
        toggleCanDropList.Clear();

        // remove all dropMainMenuItems
        dropMainMenuItems.Clear();

        Toggle toggleCanDrop = null;
        for (int i = 0; i < layoutColumnCanDrop.childCount; i++)
        {
            toggleCanDrop = layoutColumnCanDrop.GetChild(i).GetComponent<Toggle>();
            // A column whose top slot holds no tile shows its toggle off.
            if (mapTileDataList[FindTopTileIndexInColumn(i)] != null)
            {
                toggleCanDrop.isOn = mapTileDataList[FindTopTileIndexInColumn(i)].isDropStartPoint;
                if(mapTileDataList[FindTopTileIndexInColumn(i)].isDropStartPoint)
                {   
                }
            }
            else
            {
                toggleCanDrop.isOn = false;
            }
            toggleCanDropList.Add(toggleCanDrop);
        }

        // Items are spawned in list order with their position as dropPointListIndex, so the menu
        // order matches the column's list.
        for (int i = 0; i < dropPointList[selectedColumn].Count; i++)
        {
            item = SpawnMenuDropItem(dropPointList[selectedColumn][i], i);
            item.SetParent(layoutDrop, false);
            item.gameObject.SetActive(true);
            dropMainMenuItems.Add(item);
        }
    }

    /// <summary>
    /// Replaces dropPointList with the parsed text. A column is a run of entries
    /// blockType^colorType^obstacleType:rate joined by '_', and columns are joined by '&amp;'.
    /// Example: "-1^1^-1:16" gives blockType -1, colorType 1, obstacleType -1, rate 16. Empty
    /// pieces are skipped by RemoveEmptyEntries.
    /// </summary>
    public void ParseDropBlockString(string data)
    {
        dropPointList = new List<List<DropObjectItem>>();
        string[] columns = data.Split(SEPARATOR_OF_DROPPOINT, StringSplitOptions.RemoveEmptyEntries);

        string[] droppableBlocks;
        string[] blockPercentage;
        string[] blockTypes;

        List<DropObjectItem> pointItems = null;

        DropObjectItem item = null;

        for (int i = 0; i < columns.Length; i++)
        {
            droppableBlocks = columns[i].Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
            pointItems = new List<DropObjectItem>();
            for (int j = 0; j < droppableBlocks.Length; j++)
            {
                item = new DropObjectItem();
                item.dropObjectType = new ObjectType();
                blockPercentage = droppableBlocks[j].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, StringSplitOptions.RemoveEmptyEntries);
                blockTypes = blockPercentage[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);
                item.dropObjectType.blockType = (HexaObjectDefine.BlockType)Int32.Parse(blockTypes[0]);
                item.dropObjectType.colorType = (HexaObjectDefine.ColorType)Int32.Parse(blockTypes[1]);
                item.dropObjectType.obstacleType = (HexaObjectDefine.ObstacleType)Int32.Parse(blockTypes[2]);
                // Malformed numbers make Int32.Parse or Int16.Parse throw and a missing part
                // throws an index error, leaving dropPointList only partly built.
                item.dropRate = Int16.Parse(blockPercentage[1]);
                pointItems.Add(item);
                item = null;
            }
            dropPointList.Add(pointItems);  // for each column
        }
        // Padding to nine columns lets dropPointList[column] be read for every column; with more
        // than nine parsed columns the count is negative and nothing is added.
        for (int i = 0; i < 9 - columns.Length; i++) // left column to 9
        {
            pointItems = new List<DropObjectItem>();
            dropPointList.Add(pointItems);  // for each column
        }
    }

    /// <summary>
    /// ToggleCanDrop acts on whichever column was passed here last, so a can-drop toggle must call
    /// this before ToggleCanDrop.
    /// </summary>
    public void ToggleIndex(int index)
    {
        toggleIndex = index;
    }

    /// <summary>
    /// Writes the flag onto the top tile of the chosen column; a column whose top slot is empty is
    /// left unchanged.
    /// </summary>
    public void ToggleCanDrop(bool isOn)
    {
        int index = FindTopTileIndexInColumn(toggleIndex);
        
        Debug.Log("selectedIndex : " + toggleIndex);
            if (mapTileDataList[index] != null)
            {
                mapTileDataList[index].isDropStartPoint = isOn;
            }
    }

    /// <summary>
    /// Only the toggles are changed here; Toggle.isOn raises a toggle's onValueChanged when its
    /// value changes, and nothing here writes isDropStartPoint directly.
    /// </summary>
    public void ToggleCanDropAll(bool isOn)
    {
        for (int i = 0; i < toggleCanDropList.Count; i++)
        {
            toggleCanDropList[i].isOn = isOn;
        }
    }
    
    /// <summary>
    /// Column n here means the scene object named Line(n + 1), one line of cells, not the x of
    /// CalculateTileCoordinate. Among that line's cells holding a Tile it picks the smallest y and
    /// returns its slot; when no cell holds a tile, the slot of the line's last cell is returned.
    /// GameObject.Find only sees active objects, so a missing or inactive line throws.
    /// </summary>
    int FindTopTileIndexInColumn(int column)
    {
        Transform target = GameObject.Find("Line" + (column + 1)).transform;
        MapBoardInput[] boardList = target.GetComponentsInChildren<MapBoardInput>();
        int index = boardList.Length - 1;
        for (int i = 0; i < boardList.Length; i++)
        {
            // Find gives null for a cell with no tile, and Unity's object-to-bool conversion makes
            // that compare equal to false.
            if (boardList[i].transform.Find("Tile") == false)
            {
                continue;
            }
            if (boardList[i].y < boardList[index].y)
            {
                index = i;
            }
        }
        return CalculateIndexFromCoordinate(boardList[index].x, boardList[index].y);
    }

    /// <summary>
    /// Spawns one drop menu item bound to the given DropObjectItem, so edits in the item change
    /// that object. A top spin shows topSpinSpriteList[0]; a normal block shows the palette index
    /// (blockType + 1) * 8 + colorType. The rate field shows dropRate.
    /// </summary>
    public Transform SpawnMenuDropItem(DropObjectItem dropObjectItem, int index)
    {
        Transform newItem = PoolManager.Pools["MapTool_PoolManager"].Spawn("DropItem");
        Image blockSprite = newItem.Find("BlockSprite").GetComponent<Image>();
        InputField inputFiled = newItem.Find("InputField").GetComponent<InputField>();

        int spriteIndex = 0;
        ObjectType objectType = dropObjectItem.dropObjectType;

        newItem.GetComponent<MapToolDropItem>().dropItem = dropObjectItem;
        newItem.GetComponent<MapToolDropItem>().dropPointListIndex = index;

        if (objectType.obstacleType != HexaObjectDefine.ObstacleType.None)
        {
            if (objectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
            {
                spriteIndex = 0;
                blockSprite.sprite = topSpinSpriteList[spriteIndex];
                blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            }
        }
        else    // normal block
        {
            // Example: blockType 1 and colorType 3 give (1 + 1) * 8 + 3 = 19, the id of that
            // block's palette button.
            spriteIndex = (((int)objectType.blockType + 1) * 8) + (int)objectType.colorType;
            blockSprite.sprite = blockSpriteList[spriteIndex];
            blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
        }

        inputFiled.text = dropObjectItem.dropRate.ToString();

        return newItem;
    }

    /// <summary>
    /// Copies the selected column's drop list and its can-drop flag to all nine columns, then
    /// re-serializes and rebuilds the menu. When the selected column's top slot holds no tile it
    /// only logs an error.
    /// </summary>
    public void SetAllDropObjectItems()
    {
        if (mapTileDataList[FindTopTileIndexInColumn(selectedColumn)] == null)
        {
            Log("<color=red>Error : selectedColumn[" + selectedColumn + "] has no tile.</color>");
            return;
        }
        // tempDrop keeps a reference to the selected column's list, which survives the Clear below
        // because only the outer list is emptied.
        List<DropObjectItem> tempDrop = dropPointList[selectedColumn];
        int topTileIndex = FindTopTileIndexInColumn(selectedColumn);
        bool isCanDrop = true;
        isCanDrop = mapTileDataList[topTileIndex].isDropStartPoint;
        
        // Every column receives its own copy of the selected column's drops, so a later edit to one
        // column leaves the others as they are.
        dropPointList.Clear();

        for (int i = 0; i < 9; i++)
        {
            if (mapTileDataList[FindTopTileIndexInColumn(i)] != null)
            {
                // A column without a tile in its top slot still receives the drops but gets no
                // flag.
                mapTileDataList[FindTopTileIndexInColumn(i)].isDropStartPoint = isCanDrop; 
                Debug.Log("cv : " + mapTileDataList[FindTopTileIndexInColumn(i)].positionX);
                Debug.Log("cv : " + mapTileDataList[FindTopTileIndexInColumn(i)].positionY);
            }
            else
            {
                Log("column[" + selectedColumn + "] has no tile.");
            }
            dropPointList.Add(tempDrop.ConvertAll(drop => new DropObjectItem { dropObjectType = drop.dropObjectType, dropRate = drop.dropRate }));
            topTileIndex = FindTopTileIndexInColumn(i);
        }
        SetDropString();
        SetDropTable();
        Log("Setup all drop : column[" + selectedColumn + "] completed.");
    }

    /// <summary>
    /// Attached to the fields' value-changed event; it only records that an edit happened, for
    /// CalculateTotalDropRate.
    /// </summary>
    public void CheckInputFieldIsChanged(string changedText)
    {
        inputChanged = true;      
    }

    /// <summary>
    /// Rebalances the selected column after an edit confirmed with Enter; ending the edit any other
    /// way, such as clicking elsewhere, returns early. The edited value is kept within 0 to 100:
    /// below 0 becomes 0, above 100 falls back to an even split. Text that is not a number makes
    /// Int32.Parse throw.
    /// </summary>
    public void CalculateTotalDropRate(InputField changedInputField)
    {
        if (inputChanged == false)  
        {
            return;
        }
        if (!Input.GetKeyDown(KeyCode.Return) && !Input.GetKeyDown(KeyCode.KeypadEnter)) 
        {
            return;
        }

        int changeTotalDropRate = Int32.Parse(changedInputField.text);
        if (changeTotalDropRate < 0)
        {
            changeTotalDropRate = 0;
            changedInputField.text = changeTotalDropRate.ToString();
        }
        else if (changeTotalDropRate > 100)
        {
            CalculateTotalDropRateFrom100();
            return;
        }

        // The lists are rebuilt from the items under layoutDrop first, so the loop below walks the
        // items in their on-screen order.
        RefreshMapToolDropItemList();                                 
        // A single item has no others to take the rest, so it gets all 100.
        if (dropMainMenuItems.Count == 1)
        {
            CalculateTotalDropRateFrom100();
            return;
        }
        // Spreads what remains of 100 evenly over the other items, the remainder going to the
        // first of them. Example: 4 items with one edited to 40 gives 60 / 3 = 20 each; with 41
        // the others get 21, 19 and 19.
        int dropRate = (100 - changeTotalDropRate)/ (dropMainMenuItems.Count - 1);
        int residue = (100 - changeTotalDropRate) % (dropMainMenuItems.Count - 1);
        MapToolDropItem dropItem = null;

        // The column's list is refilled from the items in order, each entry being the item's own
        // DropObjectItem carrying its new rate.
        dropPointList[selectedColumn].Clear();

        for (int i = 0; i < dropMainMenuItems.Count; i++)
        {
            dropItem = dropMainMenuItems[i].GetComponent<MapToolDropItem>();
            if (dropItem.dropInputField != changedInputField)
            {
                dropItem.dropInputField.text = (dropRate + residue).ToString();
                residue = 0;
            }
            dropItem.dropItem.dropRate = Int16.Parse(dropMainMenuItems[i].GetComponent<MapToolDropItem>().dropInputField.text);
            dropPointList[selectedColumn].Add(dropItem.dropItem);
        }
        SetDropString();
        inputChanged = false;
    }

    /// <summary>
    /// Gives every drop item 100 / count and adds the remainder to the last item, so rates total
    /// 100. Example: 6 items get 16 each with the last at 16 + 4 = 20; 3 items get 33, 33 and 34.
    /// Each item's dropPointListIndex is renumbered and dropString refreshed. The count is the
    /// divisor, so at least one active item must exist.
    /// </summary>
    public void CalculateTotalDropRateFrom100()
    {
        RefreshMapToolDropItemList();

        MapToolDropItem dropItem = null;
        int changeTotalDropRate = 100;
        int dropRate = changeTotalDropRate / dropMainMenuItems.Count;
        int residue = changeTotalDropRate % dropMainMenuItems.Count;

        dropPointList[selectedColumn].Clear();

        for (int i = 0; i < dropMainMenuItems.Count; i++)
        {
            dropItem = dropMainMenuItems[i].GetComponent<MapToolDropItem>();
            dropItem.dropInputField.text = dropRate.ToString();
            if (residue != 0 && i == dropMainMenuItems.Count - 1)
            {
                dropItem.dropInputField.text = (dropRate + residue).ToString();
            }


            dropItem.dropItem.dropRate = Int16.Parse(dropMainMenuItems[i].GetComponent<MapToolDropItem>().dropInputField.text);
            dropPointList[selectedColumn].Add(dropItem.dropItem);
            dropItem.dropPointListIndex = dropPointList[selectedColumn].Count - 1;
        }
        SetDropString();
    }

    /// <summary>
    /// Adds a drop entry for the cursor id to the selected column. Tile ids 100-199, -1 and -10 are
    /// ignored, ids 500-599 become a top spin, and other ids are decoded like palette ids. An entry
    /// equal in all three types to an existing one is not added again; a new entry triggers an even
    /// split of 100 over all entries.
    /// </summary>
    public void CreateNewDropItem(int ID)
    {
        if ((ID >= 100 && ID < 200) || ID == -1 || ID == -10)
        {
            return;
        }

        DropObjectItem newDropObject = new DropObjectItem();
        newDropObject.dropObjectType = new ObjectType();

        // Example: id 27 gives blockType 27 / 8 - 1 = 2 and colorType 27 % 8 = 3.
        newDropObject.dropObjectType.blockType = (HexaObjectDefine.BlockType)(ID / 8 - 1);
        newDropObject.dropObjectType.colorType = (HexaObjectDefine.ColorType)(ID % 8);
        newDropObject.dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;
        
        if (ID >= 500 && ID < 600)
        {
            newDropObject.dropObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            newDropObject.dropObjectType.colorType = HexaObjectDefine.ColorType.None;
            newDropObject.dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
        }
        
        
        for (int i = 0; i < dropPointList[selectedColumn].Count; i++)
        {
            if (dropPointList[selectedColumn][i].dropObjectType.colorType.Equals(newDropObject.dropObjectType.colorType) &&
                dropPointList[selectedColumn][i].dropObjectType.blockType.Equals(newDropObject.dropObjectType.blockType) &&
                dropPointList[selectedColumn][i].dropObjectType.obstacleType.Equals(newDropObject.dropObjectType.obstacleType))
            {
                return;
            }
        }

        dropPointList[selectedColumn].Add(newDropObject);

        Transform item = SpawnMenuDropItem(newDropObject, dropPointList[selectedColumn].Count - 1);
        item.SetParent(layoutDrop, false);
        item.gameObject.SetActive(true);

        dropMainMenuItems.Add(item);
        CalculateTotalDropRateFrom100();
        // Widens the strip so the new item fits, at 70 units per item.
        CalculateWidthOfLayoutDrop();
        SetDropString();
        Debug.Log("cc :  " + newDropObject.dropObjectType.blockType);
    }

    /// <summary>
    /// Maps the id to blockType, colorType and obstacleType by range, with Blank, None and None for
    /// ids outside them, and looks for a drop item matching all three. When nothing matches, the
    /// out value is the last item checked, or null when there are none, so only the return value
    /// tells the result.
    /// </summary>
    public bool HasDropItemOnDropBoard(int ID, out MapToolDropItem mapToolDropItem)
    {
        HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;

        if (ID >= 0 && ID < 100)
        {
            blockType = (HexaObjectDefine.BlockType)(ID / 8 - 1);
            colorType = (HexaObjectDefine.ColorType)(ID % 8);
            obstacleType = HexaObjectDefine.ObstacleType.None;
        }
        else if (ID >= 300 && ID < 400)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = (HexaObjectDefine.ColorType)((ID - 300) % 8);
            obstacleType = HexaObjectDefine.ObstacleType.PocketBall;
        }
        else if (ID >= 400 && ID < 500)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Pierrot;
        }
        else if (ID >= 500 && ID < 600)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
        }
        else if (ID >= 600 && ID < 700)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Lego;
        }

        mapToolDropItem = null;
        for (int i = 0; i < dropMainMenuItems.Count; i++)
        {
            mapToolDropItem = dropMainMenuItems[i].GetComponent<MapToolDropItem>();
            if(mapToolDropItem.dropItem.dropObjectType.blockType.Equals(blockType) &&
                mapToolDropItem.dropItem.dropObjectType.colorType.Equals(colorType) && 
                mapToolDropItem.dropItem.dropObjectType.obstacleType.Equals(obstacleType))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same id-to-type mapping as HasDropItemOnDropBoard and removes only the first
    /// matching item, through that item's own Despawn.
    /// </summary>
    public void DespawnDropItem(int ID)
    {
        HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;

        if (ID >= 0 && ID < 100)
        {
            blockType = (HexaObjectDefine.BlockType)(ID / 8 - 1);
            colorType = (HexaObjectDefine.ColorType)(ID % 8);
            obstacleType = HexaObjectDefine.ObstacleType.None;
        }
        else if (ID >= 300 && ID < 400)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = (HexaObjectDefine.ColorType)((ID - 300) % 8);
            obstacleType = HexaObjectDefine.ObstacleType.PocketBall;
        }
        else if (ID >= 400 && ID < 500)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Pierrot;
        }
        else if (ID >= 500 && ID < 600)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
        }
        else if (ID >= 600 && ID < 700)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Lego;
        }

        MapToolDropItem mapToolDropItem = null;
        // despawning block in menu drop menu
        for (int i = 0; i < dropMainMenuItems.Count; i++)
        {
            mapToolDropItem = dropMainMenuItems[i].GetComponent<MapToolDropItem>();
            if (mapToolDropItem.dropItem.dropObjectType.blockType.Equals(blockType) &&
                mapToolDropItem.dropItem.dropObjectType.colorType.Equals(colorType) &&
                mapToolDropItem.dropItem.dropObjectType.obstacleType.Equals(obstacleType))
            {
                mapToolDropItem.Despawn();
                return;
            }
        }
    }

    /// <summary>
    /// Example: 6 items give 6 * 70 + 20 = 440 units.
    /// </summary>
    public void CalculateWidthOfLayoutDrop()
    {
        float newWidth = dropMainMenuItems.Count * 70 + 20; // width + space
        layoutDrop.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newWidth);
    }

    /// <summary>
    /// Serializes all nine columns, not only the selected one, into dropString; nothing is written
    /// when the outer list or the selected column is null.
    /// </summary>
    public void SetDropString()
    {
        if (dropPointList == null || dropPointList[selectedColumn] == null)
            return;
        // save the last setting to a variable
        dropString = DataParsingManager.Instance.ConvertDropRateToText(dropPointList);
    }

    /// <summary>
    /// Rebuilds dropMainMenuItems and the selected column's list from the MapToolDropItems active
    /// under layoutDrop, in hierarchy order, renumbering each dropPointListIndex; items no longer
    /// active there drop out.
    /// </summary>
    void RefreshMapToolDropItemList()
    {
        // refresh dropMainMenuItems
        dropMainMenuItems.Clear();
        dropPointList[selectedColumn].Clear();

        MapToolDropItem[] dropItems = layoutDrop.GetComponentsInChildren<MapToolDropItem>();
        for (int i = 0; i < dropItems.Length; i++)
        {
            if (dropItems[i].gameObject.activeInHierarchy)
            {
                dropPointList[selectedColumn].Add(dropItems[i].dropItem);
                dropItems[i].dropPointListIndex = dropPointList[selectedColumn].Count - 1;
                dropMainMenuItems.Add(dropItems[i].transform);
            }
        }
    }

    /// <summary>
    /// Adds an extra line bound to a given row of block data, which is stored as passed. The line's
    /// cells get y equal to the new row number, so clicks on them address that row.
    /// </summary>
    public void LoadExtraLine(List<BlockDataObject> blockDataObjectList)
    {
        Transform item = PoolManager.Pools["MapTool_PoolManager"].Spawn("ExtraLine");
        item.SetParent(mapViewContent, false);
        item.gameObject.SetActive(true);
        
        
        MapBoardDropInput[] mapBlockList = item.GetComponentsInChildren<MapBoardDropInput>();
        List<MapBoardDropInput> temp = new List<MapBoardDropInput>(mapBlockList);
        // spawn line item
        extraLineMapBoard.Add(temp);
        mapBlockExtraDataList.Add(blockDataObjectList);
        
        currentExtraRow = extraLineMapBoard.Count - 1;
        for (int i = 0; i < temp.Count; i++)
        {
            temp[i].y = currentExtraRow;
        }

        RectTransform temprect = item.GetComponent<RectTransform>();
        // Each further line sits 64 units higher within mapViewContent while mapViewContent itself
        // moves 64 down. Example: the first line is at 64 * 1 - 216 = -152, the second at -88.
        temprect.anchoredPosition = new Vector2(0, 64 * extraLineMapBoard.Count - 216);
        mapViewContent.localPosition += new Vector3(0, -64);
    }

    /// <summary>
    /// Adds an empty extra line: the same steps as LoadExtraLine, with a row of nine null block
    /// slots for ClickMapBoardDropInput to fill at [row][x].
    /// </summary>
    public void AddExtraLine()
    {
        Transform item = PoolManager.Pools["MapTool_PoolManager"].Spawn("ExtraLine");
        item.SetParent(mapViewContent, false);
        item.gameObject.SetActive(true);

        MapBoardDropInput[] mapBlockList = item.GetComponentsInChildren<MapBoardDropInput>();
        List<MapBoardDropInput> temp = new List<MapBoardDropInput>(mapBlockList);


        List<BlockDataObject> blockDataTemp = new List<BlockDataObject>();
        for (int i = 0; i < 9; i++)
        { 
            blockDataTemp.Add(null);
        }
        // spawn line item
        extraLineMapBoard.Add(temp);
        mapBlockExtraDataList.Add(blockDataTemp);
        
        currentExtraRow = extraLineMapBoard.Count - 1;
        for (int i = 0; i < temp.Count; i++)
        {
            temp[i].y = currentExtraRow;
        }

        RectTransform temprect = item.GetComponent<RectTransform>();
        temprect.anchoredPosition = new Vector2(0, 64 * extraLineMapBoard.Count - 216);
        mapViewContent.localPosition += new Vector3(0, -64);
    }

    /// <summary>
    /// Removes the line at currentExtraRow: its cells are emptied through DespawnChild, which also
    /// clears their extra data, the line returns to the pool, and its entries leave both row lists.
    /// currentExtraRow then points at the line before it, and an out-of-range value makes the call
    /// do nothing.
    /// </summary>
    public void RemoveExtraLine()
    {
        if (currentExtraRow >= extraLineMapBoard.Count || currentExtraRow < 0)
        {
            return;
        }
        List<MapBoardDropInput> mapInputList = extraLineMapBoard[currentExtraRow];

        if (mapInputList == null || mapInputList.Count < 1)
        {
            return;
        }
        Transform extraLineTransform = mapInputList[0].transform.parent;
        for (int i = 0; i < mapInputList.Count; i++)
        {
            DespawnChild(mapInputList[i].gameObject);
        }
        if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(extraLineTransform))
        {
            PoolManager.Pools["MapTool_PoolManager"].Despawn(extraLineTransform, PoolManager.Pools["MapTool_PoolManager"].transform);
        }


        extraLineMapBoard.RemoveAt(currentExtraRow);
        mapBlockExtraDataList.RemoveAt(currentExtraRow);

        // zero row check
        currentExtraRow--;
        // The view moves back up 64 only while its anchored y is 0 or below.
        if (mapViewContent.GetComponent<RectTransform>().anchoredPosition.y <= 0)
        {
            mapViewContent.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 64);
        }
    }

    /// <summary>
    /// Extra-line counterpart of ClickMapTile: the cell is always emptied first and then filled for
    /// the cursor id, and its data goes to mapBlockExtraDataList[y][x] using the cell's own x and
    /// y. Tile ids 100-124 are ignored because extra lines hold no tiles.
    /// </summary>
    public void ClickMapBoardDropInput(GameObject clickedObject)
    {
        if (MouseManager.Instance.currentCursor.childCount < 1 || MouseManager.Instance.currentCursorID == -10) // cursor is empty 
        {
            return;
        }
        // skin sprite spawn
        if (MouseManager.Instance.currentCursorID >= 100 && MouseManager.Instance.currentCursorID < 125)   // also set tileDataObject
        {
            return;
        }

        Transform item = null;

        RectTransform newItem_RectTransform;
        Image newItem_Image;
        MapItem newItem_MapItem;

        MapBoardDropInput mapInput = clickedObject.GetComponent<MapBoardDropInput>();

        Image selectedItem_Thumb = MouseManager.Instance.currentCursor.GetChild(0).GetComponent<Image>();
        RectTransform selectedItem_Rect = selectedItem_Thumb.GetComponent<RectTransform>();

        // Because the cell is emptied here, every click replaces its contents, and a -1 click
        // leaves it empty.
        DespawnChild(mapInput.gameObject);

        if (MouseManager.Instance.currentCursorID >= 300 && MouseManager.Instance.currentCursorID < 400) // if pocket ball sprite existing object is cursor state, use exist pocket ball
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PocketBall");
        }
        else if(MouseManager.Instance.currentCursorID  == 400)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
        }
        else if (MouseManager.Instance.currentCursorID == 202 || MouseManager.Instance.currentCursorID == 203)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("WarpHole");
        }
        else 
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
        }

        newItem_RectTransform = item.GetComponent<RectTransform>();
        newItem_Image = item.GetComponent<Image>();

        // Unlike on the main board, every item placed here takes the cursor's sprite.
        newItem_Image.sprite = selectedItem_Thumb.sprite;

        // need to change scale , becuase object pooled can have different size. 
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, selectedItem_Rect.rect.width);
        newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, selectedItem_Rect.rect.height);


        newItem_MapItem = item.GetComponent<MapItem>();

        // visible map tile spawn
        if (MouseManager.Instance.currentCursorID < 100 && MouseManager.Instance.currentCursorID >= 0)
        {
            DespawnBlock(clickedObject);

            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = (short)((MouseManager.Instance.currentCursorID / 8) - 1);
            if (newItem_MapItem.blockDataObject.blockType == 6)
                newItem_MapItem.blockDataObject.colorType = -1;
            else
                newItem_MapItem.blockDataObject.colorType = (short)(MouseManager.Instance.currentCursorID % 8);
            newItem_MapItem.blockDataObject.obstacleType = -1;
            newItem_MapItem.blockDataObject.isObstacle = false;
            newItem_MapItem.blockDataObject.isSwappable = true;
            newItem_MapItem.blockDataObject.isShufflable = true;
            newItem_MapItem.blockDataObject.isDroppable = true;

            newItem_MapItem.blockDataObject.positionX = (short)mapInput.x;
            newItem_MapItem.blockDataObject.positionY = (short)mapInput.y;

            // The cell's y is its extra row number, set when the line was added, so the data lands
            // in that line's row.
            mapBlockExtraDataList[mapInput.y][mapInput.x] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";

            item.gameObject.SetActive(true);
        }
        // pocketball block spawn & select pocketball number
        else if (MouseManager.Instance.currentCursorID < 310 && MouseManager.Instance.currentCursorID >= 300)
        {
            DespawnBlock(clickedObject);
            MapToolPocketBall newPocketBall = null;


            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = (short)((MouseManager.Instance.currentCursorID - 300) % 8);
            newItem_MapItem.blockDataObject.obstacleType = 2;
            newItem_MapItem.blockDataObject.positionX = (short)mapInput.x;
            newItem_MapItem.blockDataObject.positionY = (short)mapInput.y;

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = true;

            mapBlockExtraDataList[mapInput.y][mapInput.x] = newItem_MapItem.blockDataObject;
            
            newPocketBall = item.GetComponent<MapToolPocketBall>();
            pocketBallList.Add(newPocketBall);
            newPocketBall.SetText();

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";

            item.gameObject.SetActive(true);

        }
        // invisible block spawn
        else if (MouseManager.Instance.currentCursorID < 500 && MouseManager.Instance.currentCursorID >= 400)
        {
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = (short)((MouseManager.Instance.currentCursorID - 500) % 8);
            newItem_MapItem.blockDataObject.obstacleType = 3;
            
            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = (short)mapInput.x;
            newItem_MapItem.blockDataObject.positionY = (short)mapInput.y;

            mapBlockExtraDataList[mapInput.y][mapInput.x] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // top spin
        else if (MouseManager.Instance.currentCursorID < 600 && MouseManager.Instance.currentCursorID >= 500)
        {
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = (short)((MouseManager.Instance.currentCursorID - 600) % 8);
            newItem_MapItem.blockDataObject.obstacleType = 4;

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = (short)mapInput.x;
            newItem_MapItem.blockDataObject.positionY = (short)mapInput.y;
            mapBlockExtraDataList[mapInput.y][mapInput.x] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // lego
        else if (MouseManager.Instance.currentCursorID < 700 && MouseManager.Instance.currentCursorID >= 600)
        {
            item.SetParent(clickedObject.transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling();

            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -2;
            newItem_MapItem.blockDataObject.colorType = -1;
            newItem_MapItem.blockDataObject.obstacleType = 0;

            newItem_MapItem.blockDataObject.isObstacle = true;
            newItem_MapItem.blockDataObject.isSwappable = false;
            newItem_MapItem.blockDataObject.isShufflable = false;
            newItem_MapItem.blockDataObject.isDroppable = false;

            newItem_MapItem.blockDataObject.positionX = (short)mapInput.x;
            newItem_MapItem.blockDataObject.positionY = (short)mapInput.y;
            mapBlockExtraDataList[mapInput.y][mapInput.x] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);
        }
        // warp hole
        else if (MouseManager.Instance.currentCursorID == 202 || MouseManager.Instance.currentCursorID == 203)
        {
            return;
        }
        // remove
        else if (MouseManager.Instance.currentCursorID == -1)
        {
            DespawnChild(clickedObject);
        }
    }
 
    /// <summary>
    /// Rebuilds extra lines from saved rows: one new line per row, then a block for every saved
    /// entry whose positionY and positionX fall within the lines and cells already made.
    /// Non-obstacles get their palette sprite, obstacleType 2 becomes a numbered pocket ball, other
    /// obstacles a plain map item, and pocket balls are sorted by number at the end.
    /// </summary>
    private void DrawExtraBlock(List<List<BlockDataObject>> blockObject)
    {
        if (blockObject == null)
            return;

        MapBoardDropInput temp = null;
        Transform item = null;
        MapToolPocketBall pocketBall = null;
        int spriteIndex = -1;

        for (int i = 0; i < blockObject.Count; i++)
        {
            // The line is added before its entries are placed so extraLineMapBoard already holds
            // row i; its nine null slots are overwritten by the entries placed below.
            AddExtraLine();
            for (int j = 0; j < blockObject[i].Count; j++)
            {
                if (blockObject[i][j] != null && (extraLineMapBoard.Count > blockObject[i][j].positionY && extraLineMapBoard[i].Count > blockObject[i][j].positionX))
                {
                    temp = extraLineMapBoard[blockObject[i][j].positionY][blockObject[i][j].positionX];
                    if (temp != null)
                    {
                        if (!blockObject[i][j].isObstacle)
                        {
                            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                            item.SetParent(temp.transform, false);

                            item.name = "Block";
                            // Palette numbering again; blockType 6 always uses entry 56, the
                            // single button of row 6 in SetMenuBlockButtons.
                            spriteIndex = (blockObject[i][j].blockType + 1) * 8 + blockObject[i][j].colorType;
                            if (blockObject[i][j].blockType == 6)
                            {
                                spriteIndex = 56;
                            }

                            if (spriteIndex < blockSpriteList.Count)
                            {
                                item.GetComponent<Image>().sprite = blockSpriteList[spriteIndex];
                            }
                            else
                            {
                                item.GetComponent<Image>().sprite = dummySprite;
                            }
                        }
                        else
                        {
                            // An obstacle gets its own item as on the main board: a pocket ball
                            // (obstacleType 2) its numbered ball, any other obstacle a map item.
                            item = PoolManager.Pools["MapTool_PoolManager"].Spawn(blockObject[i][j].obstacleType == 2 ? "PocketBall" : "MapItem");
                            item.SetParent(temp.transform, false);
                            item.name = "Block";
                            if (blockObject[i][j].obstacleType == 2)
                            {
                                pocketBall = item.GetComponent<MapToolPocketBall>();
                                pocketBallList.Add(pocketBall);
                                item.GetComponent<Image>().sprite = pocketBallSpriteList[blockObject[i][j].colorType];
                            }
                        }
                        // The saved objects themselves are stored and attached to the items, so
                        // later edits change them in place.
                        mapBlockExtraDataList[i][j] = blockObject[i][j];
                        item.GetComponent<MapItem>().blockDataObject = blockObject[i][j];

                        if (blockObject[i][j].obstacleType == 2)
                        {
                            // The ball's label shows modeIndex, which PocketballSortByText then
                            // uses to order pocketBallList.
                            pocketBall.currentNumberText.text = blockObject[i][j].modeIndex.ToString();
                        }

                        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                        item.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                        // set image color white
                        item.GetComponent<Image>().color = Color.white;
                        item.SetSiblingIndex(1);
                        item.gameObject.SetActive(true);
                    }
                }
            }
        }
        PocketballSortByText();
    }
    #endregion

    #region Collect tool
    /// <summary>
    /// Rebuilds the collect panel from collectList, one pooled item per goal in list order; a null
    /// list leaves the panel empty.
    /// </summary>
    public void SetCollectTable()
    {
        ClearCollectPanel();
        if (collectList == null)
            return;

        Transform item = null;
        for (int i = 0; i < collectList.Count; i++)
        {
            item = SpawnCollectObjectItem(collectList[i]);
            item.SetParent(panelCollect, false);
            item.gameObject.SetActive(true);
            item.localScale = Vector3.one;
            mapToolCollectObjectList.Add(item);
        }
    }

    /// <summary>
    /// Parses collect text, which uses the inner grammar of a drop column: entries
    /// blockType^colorType^obstacleType:count joined by '_'. Example: "1^3^-1:30" gives a goal of
    /// 30 for blockType 1, colorType 3, obstacleType -1. Null text gives an empty list; malformed
    /// text throws from the parse calls.
    /// </summary>
    public void ParseCollectObjectString(string data)
    {
        collectList = new List<CollectObject>();
        if (data == null)
        {
            return;
        }

        string[] collectObjectStrings = data.Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);

        string[] collectObjectCounts;
        string[] blockTypes;

        CollectObject collectObject;

        for (int i = 0; i < collectObjectStrings.Length; i++)
        {
            collectObject = new CollectObject();
            collectObject.collectObjectType = new ObjectType(); 
            // 0:2
            collectObjectCounts = collectObjectStrings[i].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, StringSplitOptions.RemoveEmptyEntries);
            blockTypes = collectObjectCounts[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);
            collectObject.collectObjectType.blockType = (HexaObjectDefine.BlockType)Int32.Parse(blockTypes[0]);
            collectObject.collectObjectType.colorType = (HexaObjectDefine.ColorType)Int32.Parse(blockTypes[1]);
            collectObject.collectObjectType.obstacleType = (HexaObjectDefine.ObstacleType)Int32.Parse(blockTypes[2]);
            collectObject.collectCount = Int16.Parse(collectObjectCounts[1]);
            collectList.Add(collectObject);
        }
    }

    /// <summary>
    /// Spawns a collect menu item bound to the goal and picks its picture by obstacle type, falling
    /// back to the palette index for normal blocks.
    /// </summary>
    public Transform SpawnCollectObjectItem(CollectObject collectObject)
    {
        Transform newItem = PoolManager.Pools["MapTool_PoolManager"].Spawn("CollectItem");
        Image blockSprite = newItem.Find("BlockSprite").GetComponent<Image>();
        InputField inputFiled = newItem.Find("InputField").GetComponent<InputField>();

        int spriteIndex = 0;
        ObjectType objectType = collectObject.collectObjectType;

        newItem.GetComponent<MapToolCollectItem>().collectObject = collectObject;
        // The goal's position in collectList, or -1 before it is added, which is why
        // CreateNewCollectObject sets index again after adding.
        newItem.GetComponent<MapToolCollectItem>().index = MapToolManager.Instance.collectList.FindIndex(collectItem => collectItem == collectObject);

        Debug.Log("collectObjectType.obstacleType : " + objectType.obstacleType);
        if (objectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
        {
            spriteIndex = (int)objectType.colorType;
            blockSprite.sprite = pocketBallSpriteList[spriteIndex];
        }
        else if (objectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
        {
            spriteIndex = 0;
            blockSprite.sprite = topSpinSpriteList[spriteIndex];
        }
        else if (objectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
        {
            spriteIndex = 0;
            blockSprite.sprite = jackInTheBoxSpriteList[spriteIndex];
        }
        else if ((int)objectType.obstacleType == 0)
        {
            // obstacleType 0 is matched by its number here; DrawBlock also draws obstacleType 0
            // from legoSpriteList.
            spriteIndex = 0;
            blockSprite.sprite = legoSpriteList[spriteIndex];
        }
        else if (objectType.obstacleType == HexaObjectDefine.ObstacleType.Tick)
        {
            spriteIndex = 0;
            blockSprite.sprite = tickSprites[spriteIndex];
        }
        else if (objectType.obstacleType == HexaObjectDefine.ObstacleType.Pack)
        {
            spriteIndex = 0;
            blockSprite.sprite = packSprites[5];
        }
        else    // normal block
        {
            spriteIndex = (((int)objectType.blockType + 1) * 8) + (int)objectType.colorType;
            blockSprite.sprite = blockSpriteList[spriteIndex];
        }
        blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 40);
        blockSprite.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 40);

        inputFiled.text = collectObject.collectCount.ToString();

        return newItem;
    }

    /// <summary>
    /// Adds a goal for the cursor id with a starting count of 30. Ids 100-299, -1 and -10 are
    /// ignored; the listed ranges map to pocket ball, Pierrot, TopSpin, Lego, Tick and Pack goals,
    /// and any other id is decoded as a palette block with id / 8 - 1 and id % 8. A goal equal in
    /// all three types to an existing one is not added.
    /// </summary>
    public void CreateNewCollectObject(int ID)
    {
        if ((ID >= 100 && ID < 300) || ID == -1 || ID == -10)
        {
            return;
        }

        CollectObject collectObject = new CollectObject();
        collectObject.collectObjectType = new ObjectType();
        
        if ((ID >= 300 && ID < 310))
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = (HexaObjectDefine.ColorType)((ID - 300) % 8);
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.PocketBall;
        }
        else if ((ID >= 400 && ID < 500))
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = (HexaObjectDefine.ColorType)((ID - 400) % 8);
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Pierrot;
        }
        else if (ID >= 500 && ID < 600)
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = HexaObjectDefine.ColorType.None;
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
        }
        else if (ID >= 600 && ID < 700)
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = HexaObjectDefine.ColorType.None;
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Lego;
        }
        else if (ID >= 700 && ID < 800)
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = HexaObjectDefine.ColorType.None;
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Tick;
        }
        else if (ID >= 900 && ID < 1000)
        {
            collectObject.collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObject.collectObjectType.colorType = HexaObjectDefine.ColorType.None;
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Pack;
        }
        else
        {
            collectObject.collectObjectType.blockType = (HexaObjectDefine.BlockType)(ID / 8 - 1);
            collectObject.collectObjectType.colorType = (HexaObjectDefine.ColorType)(ID % 8);
            collectObject.collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;
        }

        // Example: id 19 gives a goal of 30 for blockType 1 and colorType 3.
        collectObject.collectCount = 30;
        
        for (int i = 0; i < collectList.Count; i++)
        {
            if (collectList[i].collectObjectType.blockType.Equals(collectObject.collectObjectType.blockType) &&
                collectList[i].collectObjectType.colorType.Equals(collectObject.collectObjectType.colorType) &&
                collectList[i].collectObjectType.obstacleType.Equals(collectObject.collectObjectType.obstacleType))
            {
                return;
            }
        }

        Transform item = SpawnCollectObjectItem(collectObject);
        item.SetParent(panelCollect, false);
        item.gameObject.SetActive(true);

        collectList.Add(collectObject);
        item.GetComponent<MapToolCollectItem>().index = collectList.FindIndex(collect => collect == collectObject);

        mapToolCollectObjectList.Add(item);
        collectString = DataParsingManager.Instance.ConvertCollectListToText(collectList);
    }

    /// <summary>
    /// Returns the spawned collect items to the pool and empties the tracking list; collectList
    /// itself is kept.
    /// </summary>
    public void ClearCollectPanel()
    {
        for (int i = 0; i < mapToolCollectObjectList.Count; i++)
        {
            if (PoolManager.Pools["MapTool_PoolManager"].IsSpawned(mapToolCollectObjectList[i]))
            {
                PoolManager.Pools["MapTool_PoolManager"].Despawn(mapToolCollectObjectList[i], PoolManager.Pools["MapTool_PoolManager"].transform);
            }
        }
        mapToolCollectObjectList.Clear();
    }

    /// <summary>
    /// Maps the id to blockType, colorType and obstacleType by range, with Blank and None for ids
    /// outside them, and searches the panel for a goal matching all three. As in
    /// HasDropItemOnDropBoard, the out value is the last item checked when nothing matches.
    /// </summary>
    public bool HasMapCollectItemOnCollectBoard(int ID, out MapToolCollectItem mapToolCollectItem)
    {
        HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;

        if (ID >= 0 && ID < 100)
        {
            blockType = (HexaObjectDefine.BlockType)(ID / 8 - 1);
            colorType = (HexaObjectDefine.ColorType)(ID % 8);
            obstacleType = HexaObjectDefine.ObstacleType.None;
        }
        else if (ID >= 300 && ID < 400)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = (HexaObjectDefine.ColorType)((ID - 300) % 8);
            obstacleType = HexaObjectDefine.ObstacleType.PocketBall;
        }
        else if (ID >= 400 && ID < 500)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = (HexaObjectDefine.ColorType)((ID - 400) % 8);
            obstacleType = HexaObjectDefine.ObstacleType.Pierrot;
        }
        else if (ID >= 500 && ID < 600)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = (HexaObjectDefine.ColorType)((ID - 500) % 8);
            obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
        }
        else if (ID >= 600 && ID < 700)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Lego;
        }
        else if (ID >= 700 && ID < 800)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Tick;
        }
        else if (ID >= 900 && ID < 1000)
        {
            blockType = HexaObjectDefine.BlockType.Blank;
            colorType = HexaObjectDefine.ColorType.None;
            obstacleType = HexaObjectDefine.ObstacleType.Pack;
        }

        mapToolCollectItem = null;
        for (int i = 0; i < mapToolCollectObjectList.Count; i++)
        {
            mapToolCollectItem = mapToolCollectObjectList[i].GetComponent<MapToolCollectItem>();
            if (mapToolCollectItem.collectObject.collectObjectType.blockType.Equals(blockType) &&
                mapToolCollectItem.collectObject.collectObjectType.colorType.Equals(colorType) &&
                mapToolCollectItem.collectObject.collectObjectType.obstacleType.Equals(obstacleType))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region ServerData

    /// <summary>
    /// Places saved tiles on the main board. Each tile is matched to the cell with the same x and y
    /// by a linear search of mapBoardList, spawned as a pogo stick tile for types 103, 109 and 110
    /// or a plain map item otherwise, and sent to first sibling; warp holes recorded as
    /// topLayerType 202 or 203 are respawned on top. Tiles with no matching cell are skipped.
    /// </summary>
    void DrawTile(List<TileDataObject> tileObject)
    {
        MapBoardInput mapInput = null;
        Transform item = null;
        for (int i = 0; i < tileObject.Count; i++)
        {
			int tempX = tileObject[i].positionX;
			int tempY = tileObject[i].positionY;

            for (int j = 0; j < mapBoardList.Count; j++)
            {
                mapInput = mapBoardList[j].GetComponent<MapBoardInput>();
                if (mapInput.x.Equals(tempX) && mapInput.y.Equals(tempY))
                {
                    if (tileObject[i].isDropStartPoint)
                    {
                        Debug.Log("x : "+ tileObject[i].positionX);
                        Debug.Log("y : " + tileObject[i].positionY);
                    }
                    if (tileObject[i].tileType.Equals((short)103))
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
                    }
                    else if (tileObject[i].tileType.Equals((short)109))
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");

                    }
                    else if (tileObject[i].tileType.Equals((short)110))
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PogoStickTile");
                    }
                    else
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                    }
                    item.SetParent(mapBoardList[j], false);
                    item.name = "Tile";
                    item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 70);
                    item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64);
                    item.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    // Sprite index is tileType - 100; type 101 uses entry 1.
                    if (tileObject[i].tileType - 100 < tileSpriteList.Count)
                    {
                        item.GetComponent<Image>().sprite = tileSpriteList[tileObject[i].tileType - 100];
                    }
                    item.GetComponent<Image>().color = Color.white;
                    item.SetAsFirstSibling();
                    item.gameObject.SetActive(true);

                    // The slot used is j, the cell's position in mapBoardList, while clicks store
                    // by CalculateIndexFromCoordinate; the two agree as long as mapBoardList lists
                    // the cells in that same numbering.
                    mapTileDataList[j] = tileObject[i];
                    item.GetComponent<MapItem>().tileDataObject = tileObject[i];
                    // indexing
                    item.GetComponent<MapItem>().index = j;

                    if (tileObject[i].tileType.Equals((short)103))
                    {
                        MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                        pogoStick.idx = 103;
                        pogoStickList.Add(pogoStick);
                        // The saved tileIndex becomes the stick's shown number, and
                        // PogoStickSortByIndex orders the list by it once all tiles are drawn.
                        pogoStick.currentNumberText.text = tileObject[i].tileIndex.ToString();

                    }
                    if (tileObject[i].tileType.Equals((short)109))
                    {
                        MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                        pogoStick.idx = 109;
                        pogoStickList.Add(pogoStick);
                        pogoStick.currentNumberText.text = tileObject[i].tileIndex.ToString();
                    }
                    if (tileObject[i].tileType.Equals((short)110))
                    {
                        MapToolPogoStick pogoStick = item.GetComponent<MapToolPogoStick>();
                        pogoStick.idx = 110;
                        pogoStickList.Add(pogoStick);
                        pogoStick.currentNumberText.text = tileObject[i].tileIndex.ToString();
                    }
                    if (tileObject[i].topLayerType.Equals((short)202)
                        || tileObject[i].topLayerType.Equals((short)203))
                    {
                        // Holes join the start or end list in the order their tiles appear in the
                        // saved data.
                        Transform warpHole = PoolManager.Pools["MapTool_PoolManager"].Spawn("WarpHole");
                        warpHole.SetParent(mapBoardList[j], false);
                        Image image = warpHole.GetComponent<Image>();

                        MapToolWarpHole newMapToolWarpHole = warpHole.GetComponent<MapToolWarpHole>();
                        if (tileObject[i].topLayerType.Equals((short)202))
                        {
                            warpHoleStartList.Add(newMapToolWarpHole);
                        }
                        else
                        {
                            warpHoleEndList.Add(newMapToolWarpHole);
                        }
                        newMapToolWarpHole.SetText();

                        image.sprite = warpHoleSpriteList[tileObject[i].topLayerType - 202];
                        warpHole.name = "TopLayer";
                        warpHole.gameObject.SetActive(true);
                        // The hole sits after the tile; a block that DrawBlock later puts at index
                        // 1 goes between them, leaving the hole on top.
                        warpHole.SetSiblingIndex(2);
                    }
                    break;
                }
            }
        }
        PogoStickSortByIndex();
    }

    /// <summary>
    /// Places saved blocks on the main board, matched to cells by x and y. Checked in order:
    /// obstacleType 2 is a pocket ball drawn by colorType; with blockType -2, obstacleType 0 is
    /// lego by modeIndex, 8 packSprites[5], 5 and 6 pogoSprites[0] and [1], 4 top spin, 3
    /// jackInTheBox; any other blockType is a normal block drawn by palette number.
    /// obstacleLayerType then adds an overlay.
    /// </summary>
    void DrawBlock(List<BlockDataObject> blockObject)
    {
        MapBoardInput mapInput = null;
        Transform item = null;
        MapToolPocketBall pocketBall = null;
        int tempX = 0;
        int tempY = 0;

        for (int i = 0; i < blockObject.Count; i++)
        {
            tempX = blockObject[i].positionX;
            tempY = blockObject[i].positionY;

            int spriteIndex = -1;

            for (int j = 0; j < mapBoardList.Count; j++)
            {
                mapInput = mapBoardList[j].GetComponent<MapBoardInput>();
                if (mapInput.x.Equals(tempX) && mapInput.y.Equals(tempY))
                {
                    // blockObject
                    if (blockObject[i].obstacleType == 2)
                    {
                        //spawn pocketBall
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("PocketBall");
                        item.SetParent(mapBoardList[j], false);
                        pocketBall = item.GetComponent<MapToolPocketBall>();
                        pocketBallList.Add(pocketBall);

                        spriteIndex = blockObject[i].colorType;
                        if (spriteIndex < blockSpriteList.Count)
                        {
                            item.GetComponent<Image>().sprite = pocketBallSpriteList[spriteIndex];
                        }
                        else
                        {
                            item.GetComponent<Image>().sprite = dummySprite;
                        }
                    }
                    else if (blockObject[i].obstacleType == 0 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);

                        spriteIndex = blockObject[i].modeIndex;
                        if (spriteIndex < blockSpriteList.Count)
                        {
                            item.GetComponent<Image>().sprite = legoSpriteList[spriteIndex];
                        }
                        else
                        {
                            item.GetComponent<Image>().sprite = dummySprite;
                        }
                    }
                    else if (blockObject[i].obstacleType == 8 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);

                        spriteIndex = blockObject[i].modeIndex;
                        item.name = "Block";

                        item.GetComponent<Image>().sprite = packSprites[5];
                    }
                    else if (blockObject[i].obstacleType == 5 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);

                        item.GetComponent<Image>().sprite = pogoSprites[0];
                    }
                    else if (blockObject[i].obstacleType == 6 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);

                        item.GetComponent<Image>().sprite = pogoSprites[1];
                    }
                    else if (blockObject[i].obstacleType == 4 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);
                        spriteIndex = 0;
                        if (blockObject[i].modeIndex == 0)
                        {
                            spriteIndex = 0;
                        }
                        if (blockObject[i].modeIndex == 1)
                        {
                            spriteIndex = 1;
                        }

                        if (spriteIndex < topSpinSpriteList.Count)
                        {
                            item.GetComponent<Image>().sprite = topSpinSpriteList[spriteIndex];
                        }
                        else
                        {
                            item.GetComponent<Image>().sprite = dummySprite;
                        }

                    }
                    else if (blockObject[i].obstacleType == 3 && blockObject[i].blockType == -2)
                    {
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);
                        spriteIndex = 0;

                        if (spriteIndex < jackInTheBoxSpriteList.Count)
                        {
                            item.GetComponent<Image>().sprite = jackInTheBoxSpriteList[spriteIndex];
                        }
                        else
                        {
                            item.GetComponent<Image>().sprite = dummySprite;
                        }

                    }
                    // normal block
                    else if (blockObject[i].blockType != -2)
                    {
                        // A normal block's obstacleType is set to -1 in the saved object itself,
                        // the same value ClickMapTile stores for normal blocks.
                        blockObject[i].obstacleType = -1;
                        item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");
                        item.SetParent(mapBoardList[j], false);

                        item.name = "Block";

                        if (blockObject[i].blockType != 6)
                        {
                            spriteIndex = (blockObject[i].blockType + 1) * 8 + blockObject[i].colorType;
                        }
                        else
                        {
                            spriteIndex = blockSpriteList.Count - 1;
                        }

                        if (spriteIndex < blockSpriteList.Count)
                        {
                            item.GetComponent<Image>().sprite = blockSpriteList[spriteIndex];
                        }
                        else
                        {
                            item.GetComponent<Image>().sprite = dummySprite;
                        }
                    }

                    // common sprite layer
                    if (blockObject[i].obstacleLayerType == 1)
                    {
                        // Stored layer values map to overlays: 1 to Tick_1 and 2 to 6 to Pack_1 to
                        // Pack_5; other values add none.
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Tick_1);
                    }
                    else if (blockObject[i].obstacleLayerType == 2)
                    {
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Pack_1);
                    }
                    else if (blockObject[i].obstacleLayerType == 3)
                    {
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Pack_2);
                    }
                    else if (blockObject[i].obstacleLayerType == 4)
                    {
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Pack_3);
                    }
                    else if (blockObject[i].obstacleLayerType == 5)
                    {
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Pack_4);
                    }
                    else if (blockObject[i].obstacleLayerType == 6)
                    {
                        item.GetComponent<MapItem>().SetLayerImage(HexaObjectDefine.ObstacleLayerType.Pack_5);
                    }

                    // Same j-based slot as in DrawTile, so a block and its tile share a slot.
                    mapBlockDataList[j] = blockObject[i];
                    item.GetComponent<MapItem>().blockDataObject = blockObject[i];
                    item.GetComponent<MapItem>().index = j;

                    if (blockObject[i].obstacleType == 2)
                    {
                        // pocketBall was set by the obstacleType 2 branch of this same pass.
                        pocketBall.currentNumberText.text = blockObject[i].modeIndex.ToString();
                    }

                    item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
                    item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
                    item.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    // set image color white
                    item.GetComponent<Image>().color = Color.white;
                    // Index 1 puts the block just above the tile DrawTile sent to first sibling.
                    item.SetSiblingIndex(1);
                    item.gameObject.SetActive(true);
                    break;
                }
            }
        }
        PocketballSortByText();
    }

    #endregion

    #region Level Action
    /// <summary>
    /// The level comes from the dropdown, value + 1, not from the argument. The stage label reads
    /// currentLevel, which LoadMap sets at once, before any reply, unless that level was already
    /// current.
    /// </summary>
    public void LoadLevelWithDropDown(int level)
    {
        LoadMap(levelDropdown.value + 1);
        stageText.text = "STAGE " + GetStageNumber();
    }

    /// <summary>
    /// Clears the drop and collect data, moves one option forward and loads that level, adding an
    /// option first when the selection is the last or second-to-last. LoadMap returns early for the
    /// level already shown.
    /// </summary>
    public void LoadNextLevel()
    {
        dropPointList.Clear();
        collectList.Clear();
        // Example: with 15 options and value 13, 15 > 14 adds LEVEL 16, then value becomes 14 and
        // level 15 is loaded.
        if (levelDropdown.value + 2 > levelDropdown.options.Count - 1)
        {
            levelDropdown.options.Add(new Dropdown.OptionData("LEVEL " + (levelDropdown.options.Count + 1)));
        }
        levelDropdown.value += 1;
        LoadMap(levelDropdown.value + 1);
        stageText.text = "STAGE " + GetStageNumber();
    }

    /// <summary>
    /// Moves one option back and loads that level.
    /// </summary>
    public void LoadPreviousLevel()
    {
        levelDropdown.value -= 1;
        LoadMap(levelDropdown.value + 1);
        stageText.text = "STAGE " + GetStageNumber();
    }

    /// <summary>
    /// Clears the board and fills every board cell with a default tile of type 101 showing
    /// tileSpriteList[2] and a plain block of blockType -1 and colorType 0 showing
    /// blockSpriteList[0]. The tile is made first so the block can copy its coordinates; both are
    /// stored at the CalculateIndexFromCoordinate slot.
    /// </summary>
    public void CreateNewLevel()
    {
        ClearAllMapBoard();
        Transform item = null;

        for (int i = 0; i < mapBoardList.Count; i++)
        {
            item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");

            RectTransform newItem_RectTransform = item.GetComponent<RectTransform>();
            Image newItem_Image = item.GetComponent<Image>();
            newItem_Image.sprite = blockSpriteList[0];
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);

            MapItem newItem_MapItem = item.GetComponent<MapItem>();

            Transform temp_item = null;
            RectTransform temp_RectTransform = null;
            MapItem temp_MapItem = null;

            TileDataObject temp_tileDataObject = null;
            Image temp_Image = null;

            temp_item = PoolManager.Pools["MapTool_PoolManager"].Spawn("MapItem");

            temp_RectTransform = temp_item.GetComponent<RectTransform>(); 
            temp_MapItem = temp_item.GetComponent<MapItem>(); 
            temp_Image = temp_item.GetComponent<Image>();

            temp_MapItem.tileDataObject = new TileDataObject(); 
            temp_tileDataObject = temp_MapItem.tileDataObject;
            temp_item.SetParent(mapBoardList[i].transform, false);
            temp_RectTransform.anchoredPosition = Vector2.zero;
            temp_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 70);
            temp_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64);
            temp_item.name = "Tile";
            temp_Image.sprite = tileSpriteList[2];
            // set image color white
            temp_Image.color = Color.white;
            temp_item.gameObject.SetActive(true);

            int x = -1;
            int y = -1;
            // The tile is already parented to the cell, as CalculateTileCoordinate needs.
            CalculateTileCoordinate(temp_RectTransform, out x, out y);
            temp_MapItem.index = CalculateIndexFromCoordinate(x, y);

            temp_MapItem.tileDataObject.positionX = (short)x;
            temp_MapItem.tileDataObject.positionY = (short)y;

            temp_MapItem.tileDataObject.tileType = 101;
            temp_MapItem.tileDataObject.topLayerType = 200;

            mapTileDataList[temp_MapItem.index] = temp_MapItem.tileDataObject;
            // keep tile at the bottom
            temp_item.SetAsFirstSibling();


            temp_RectTransform = temp_item.GetComponent<RectTransform>();
            temp_MapItem = temp_item.GetComponent<MapItem>();
            temp_tileDataObject = temp_MapItem.tileDataObject;
            temp_Image = temp_item.GetComponent<Image>();

            item.SetParent(mapBoardList[i].transform, false);
            newItem_RectTransform.anchoredPosition = Vector2.zero;
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 60);
            newItem_RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
            newItem_RectTransform.transform.SetAsLastSibling(); 

            
            newItem_MapItem.blockDataObject = new BlockDataObject();
            newItem_MapItem.blockDataObject.blockType = -1;
            newItem_MapItem.blockDataObject.colorType = 0;
            newItem_MapItem.blockDataObject.obstacleType = -1;
            
            newItem_MapItem.blockDataObject.positionX = temp_tileDataObject.positionX;
            newItem_MapItem.blockDataObject.positionY = temp_tileDataObject.positionY;
            newItem_MapItem.index = CalculateIndexFromCoordinate(temp_tileDataObject.positionX, temp_tileDataObject.positionY);

            newItem_MapItem.blockDataObject.isObstacle = false;
            newItem_MapItem.blockDataObject.isShufflable = true;
            newItem_MapItem.blockDataObject.isSwappable = true;
            newItem_MapItem.blockDataObject.isDroppable = true;

            mapBlockDataList[newItem_MapItem.index] = newItem_MapItem.blockDataObject;

            // set image color white
            newItem_Image.color = Color.white;
            item.name = "Block";
            item.gameObject.SetActive(true);

            if (isShowingCoordTexts)
            {
                Transform coordText = mapBoardList[i].transform.Find("TextCoordinate");
                coordText.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// Raises maxStage and asks the server to create that stage. The request is asynchronous, so
    /// SetLevelDropDown below rebuilds the dropdown from the current maxLevel before any reply; the
    /// reply goes to OnAllMapRequestFinished, the same handler as the level list.
    /// </summary>
    public void MakeNewStage()
    {
        maxStage++;
        levelDropdown.ClearOptions();

        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", "set_new_stage");
        obj.AddField("id", 1);

        JSONObject objParams = new JSONObject(JSONObject.Type.OBJECT);
        objParams.AddField("stage_id", maxStage);

        obj.AddField("params", objParams);

        string jsonString = obj.Print(false);
        Debug.Log("string : " + jsonString);
        Dictionary<string, string> value = new Dictionary<string, string>();
        value.Add("commands", jsonString);
        CallforAllGameDataByBestHTTP(value);

        SetLevelDropDown();
    }

    /// <summary>
    /// Fifteen levels make a stage: levels 1-15 are stage 1 and 16-30 stage 2. The % 15 check pulls
    /// exact multiples back, so 15 gives 15 / 15 + 1 = 2, reduced to 1, while 16 gives 2. Level 0
    /// gives 0.
    /// </summary>
    public int GetStageNumber()
    {
        int stageNumber = ((currentLevel / 15) + 1);
        if (currentLevel % 15 == 0)
            stageNumber -= 1;
        return stageNumber;
    }
    /// <summary>
    /// Same rule for any level number; OnAllMapRequestFinished turns the level count into maxStage
    /// with it.
    /// </summary>
    public int GetStageNumber(int levelNumber)
    {
        int stageNumber = ((levelNumber / 15) + 1);
        if (levelNumber % 15 == 0)
            stageNumber -= 1;
        return stageNumber;
    }
    /// <summary>
    /// Fills the dropdown with LEVEL 1 to LEVEL maxLevel and loads a level: the one GameStart left
    /// in GameGlobalData when it is not 0, otherwise currentLevel. The caption text is set as well
    /// as the value.
    /// </summary>
    public void SetLevelDropDown()
    {
        levelDropdown.ClearOptions();
        Debug.Log("maxLevel : " + maxLevel);
        for (int i = 0; i < maxLevel; i++)
        {
            levelDropdown.options.Add(new Dropdown.OptionData("LEVEL " + (i + 1)));
        }
        if (GameGlobalData.mapToolLevel != 0)
        {
            levelDropdown.value = GameGlobalData.mapToolLevel - 1;
            levelDropdown.captionText.text = "LEVEL " + GameGlobalData.mapToolLevel;
            LoadLevelWithDropDown(GameGlobalData.mapToolLevel);
        }
        else
        {
            levelDropdown.value = currentLevel - 1;
            levelDropdown.captionText.text = "LEVEL " + currentLevel;
            LoadLevelWithDropDown(currentLevel);
        }
    }


    #endregion
    #region log
    /// <summary>
    /// Empties the whole editor: every board cell, both 78-slot lists, all extra lines, and the
    /// drop and collect menus, then sets selectedColumn to 0. mapBoardList is collected first if it
    /// is still empty.
    /// </summary>
    public void ClearAllMapBoard()
    {
        if (mapBoardList.Count < 1)
        {
            ReloadMapBoardList();
        }
        for (int i = 0; i < mapBoardList.Count; i++)
        {
            DespawnChild(mapBoardList[i].gameObject);
        }
        // Refilled with 78 nulls so later writes by slot number stay in range.
        mapBlockDataList.Clear();
        mapTileDataList.Clear();
        for (int i = 0; i < 78; i++)
        {
            mapBlockDataList.Add(null);
            mapTileDataList.Add(null);
        }

        int length = extraLineMapBoard.Count;
        // RemoveExtraLine takes the line at currentExtraRow and steps down, so this removes lines
        // from the last one up; the extra pass returns early once the row index is out of range.
        for (int i=0; i <= length; i++)
        {
            RemoveExtraLine();
        }
        // Both menus are rebuilt before selectedColumn is reset, so the drop menu shows the column
        // that was selected.
        SetDropTable();
        SetCollectTable();

        selectedColumn = 0;
    }

    /// <summary>
    /// Keeps the log short: existing text is split into lines, the oldest dropped when more than
    /// two remain, each kept line wrapped in grey rich-text color tags, and the new message
    /// appended uncoloured. Example: lines A, B and C plus D shows B and C in grey and D as is.
    /// </summary>
    public void Log(string text)
    {
        List<string> textList = new List<string>();
        string[] source = logText.text.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
        string firstText = string.Empty;
        textList.AddRange(source);
        if(textList.Count > 2)
        {
            textList.RemoveAt(0);
        }
        for (int i = 0; i < textList.Count; i++)
        {
            firstText += "<color=grey>";
            firstText += textList[i];
            firstText += "</color>\n";
        }
        logText.text = firstText + text;
    }
	#endregion

#region Server Functions
    /// <summary>
    /// Requests one level as a select on the A or B table filtered by gid; asking for the level
    /// already current does nothing. The reply is handled by OnRequestFinished1.
    /// </summary>
    public void LoadMap(int level) // for read
    {
        if (currentLevel == level)
        { 
            return;
        }
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", "get_data");
        obj.AddField("id", 1);
        JSONObject objParams = new JSONObject(JSONObject.Type.OBJECT);
        objParams.AddField("op", "select");
        // make differenct between A and B

        if (isDB_A)
            objParams.AddField("from", "spec_game_a");
        else
            objParams.AddField("from", "spec_game_b");

        // currentLevel changes before the reply arrives, so the handler's log messages name the
        // requested level.
        currentLevel = level;
        JSONObject objParams2 = new JSONObject(JSONObject.Type.OBJECT);
        objParams2.AddField("gid", level);
        objParams.AddField("where", objParams2);
        obj.AddField("params", objParams);

        string jsonString = obj.Print(false); 
        Debug.Log("string : " + jsonString);
        Dictionary<string, string> value = new Dictionary<string, string>();
        value.Add("commands", jsonString);
        CallforGameDataByBestHTTP1(value);
    }

    /// <summary>
    /// Requests the level list with the A or B command, starting a fresh levelInfo for the reply to
    /// fill.
    /// </summary>
    public void GetAllMapData() // for read
    {
        levelInfo = new List<string>();
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        if (isDB_A)
            obj.AddField("cmd", "get_game_all_a");
        else
            obj.AddField("cmd", "get_game_all_b");
        obj.AddField("id", 0);
        string jsonString = obj.Print(false);
        Dictionary<string, string> value = new Dictionary<string, string>();
        value.Add("commands", jsonString);
        CallforAllGameDataByBestHTTP(value);
    }

    // BestHttp
    void CallforAllGameDataByBestHTTP(Dictionary<string, string> _obj)
    {
        // Each entry becomes a form field of one POST to serverURL; a null value is logged and
        // left out.
        var request = new BestHTTP.HTTPRequest(new Uri(serverURL), BestHTTP.HTTPMethods.Post, OnAllMapRequestFinished);
        foreach (var kv in _obj)
        {
            if (kv.Value == null)
                Debug.LogWarning(kv.Key + " value is null");
            else
                request.AddField(kv.Key, kv.Value);
        }
        request.Send();
    }

    /// <summary>
    /// Maps the request state to a code: 0 for a finished, successful response, -1 for an error or
    /// an unsuccessful response, 1 for either timeout; any other state keeps 0. On 0 the reply's
    /// gid values become the level list, setting maxLevel and maxStage and rebuilding the dropdown,
    /// which also loads a level. Example: 40 gids give maxLevel 40 and maxStage 40 / 15 + 1 = 3.
    /// </summary>
    private void OnAllMapRequestFinished(BestHTTP.HTTPRequest _request, BestHTTP.HTTPResponse response)
    {
        int resultCode = 0;
        Debug.Log(_request.State);
        switch (_request.State)
        {
            case BestHTTP.HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                {
                    resultCode = 0;
                }
                else
                {
                    resultCode = -1;
                }
                break;
            case BestHTTP.HTTPRequestStates.Error:
                resultCode = -1;
                break;
            case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                resultCode = 1;
                break;
            case BestHTTP.HTTPRequestStates.TimedOut:
                resultCode = 1;
                break;
        }

        if (resultCode == 0)
        {
            JSONObject obj = new JSONObject(response.DataAsText, -2, false, false);
            // AccessLevelInfo appends to levelInfo without clearing it; GetAllMapData is where the
            // list is started anew.
            AccessLevelInfo(obj);
            if(levelInfo != null)
            {
                maxLevel = levelInfo.Count;
                maxStage = GetStageNumber(maxLevel);
                SetLevelDropDown();
            }
        }
        else
        {
            Debug.Log("error");
        }
    }

    // BestHttp 2

    void CallforGameDataByBestHTTP1(Dictionary<string, string> _obj)
    {
        // Same as CallforAllGameDataByBestHTTP, except the reply goes to OnRequestFinished1.
        var request = new BestHTTP.HTTPRequest(new Uri(serverURL), BestHTTP.HTTPMethods.Post, OnRequestFinished1);
        foreach (var kv in _obj)
        {
            if (kv.Value == null)
                Debug.LogWarning(kv.Key + " value is null");
            else
                request.AddField(kv.Key, kv.Value);
        }
        request.Send();
    }
    /// <summary>
    /// Same state mapping as OnAllMapRequestFinished; on success the reply is drawn through
    /// LoadMapDataToShow, and either way the outcome is logged with the level number.
    /// </summary>
    private void OnRequestFinished1(BestHTTP.HTTPRequest _request, BestHTTP.HTTPResponse response)
    {
        int resultCode = 0;
        Debug.Log(_request.State);
        switch (_request.State)
        {
            case BestHTTP.HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                {
                    resultCode = 0;
                }
                else
                {
                    resultCode = -1;
                }
                break;
            case BestHTTP.HTTPRequestStates.Error:
                resultCode = -1;
                break;
            case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                resultCode = 1;
                break;
            case BestHTTP.HTTPRequestStates.TimedOut:
                resultCode = 1;
                break;
        }
        
        if (resultCode == 0)
        {
            Debug.Log("response.DataAsText : " + response.DataAsText);
            Log("Loading Level[" + currentLevel + "] Complete.");
            LoadMapDataToShow(response.DataAsText);
        }
        else
        {
            Debug.Log("error");
            Log("Loading Level[" + currentLevel + "] Failed.");
        }
    }

    /// <summary>
    /// Replaces the editor contents with a level reply: the board and menus are cleared, AccessData
    /// gathers the fields, and if tile, block and drop data are present they are parsed and drawn,
    /// otherwise a default level is created. Star points, moves and game mode are applied when
    /// present, and the drop and collect menus are rebuilt.
    /// </summary>
    private void LoadMapDataToShow(string result)
    {
        ClearAllMapBoard();
        dropPointList.Clear();
        collectList.Clear();
		
        if (gameData != null)
        {
            gameData = null;
        }
        gameData = new Dictionary<string, string>();
        JSONObject obj = new JSONObject(result, -2, false, false);
        AccessData(obj);

        // A level counts as saved only when tile_data, block_data and drop_rate are all present
        // and non-null; collect_data and is_drop are then read without a presence check, so such a
        // reply must carry them too.
        if (gameData.ContainsKey("tile_data") && gameData.ContainsKey("block_data") && gameData.ContainsKey("drop_rate")
              && gameData["tile_data"] != null && gameData["block_data"] != null && gameData["drop_rate"] != null)
        {
            // Parsing Text
            List<BlockDataObject> blockObject = DataParsingManager.Instance.ConvertTextToBlockDataObjectList(gameData["block_data"]);
            List<TileDataObject> tileObject = DataParsingManager.Instance.ConvertTextToTileDataObjectList(gameData["tile_data"]);
            List<List<BlockDataObject>> extraBlockDataObject = null;

            if (gameData.ContainsKey("block_data_add") && gameData["block_data_add"] != null && gameData["block_data_add"].Length > 0)
            { 
                extraBlockDataObject = DataParsingManager.Instance.ConvertTextToExtraBlockDataObjectList(gameData["block_data_add"]);
            }
            dropString = gameData["drop_rate"];
            collectString = gameData["collect_data"];

            if(gameData["is_drop"] == "1")
            {
                toggleIsDrop.isOn = true;
            }
            else
            {
                toggleIsDrop.isOn = false;
            }
            // Draw Block
            DrawTile(tileObject);
            DrawBlock(blockObject);
            DrawExtraBlock(extraBlockDataObject);
            // Parsed after drawing; SetDropTable below builds the menu from the result.
            ParseDropBlockString(dropString);
            ParseCollectObjectString(collectString);
        }
        else  // 만들어진 레벨
        {
            CreateNewLevel();
            // Default drop text for a new level: nine columns of six entries, four at 17 and two
            // at 16, each column totalling 100. The drop menu itself is built by SetDropTable
            // below, which finds dropPointList empty and parses its own default.
            dropString = "-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16" +
                "&-1^1^-1:17_-1^2^-1:17_-1^3^-1:17_-1^4^-1:17_-1^5^-1:16_-1^6^-1:16";
            // default drop
        }
        if (gameData.ContainsKey("star_point_1"))
        {
            starFirstInputField.text = gameData["star_point_1"];
        }
        if (gameData.ContainsKey("star_point_2"))
        {
            starSecondInputField.text = gameData["star_point_2"];
        }
        if (gameData.ContainsKey("star_point_3"))
        {
            starThirdInputField.text = gameData["star_point_3"];
        }
        if (gameData.ContainsKey("moves"))
        {
            movesInputField.text = gameData["moves"];
        }
        if (gameData.ContainsKey("game_mode"))
        {
            // game_mode is parsed as an integer and throws on any other text.
            dropDownGameMode.value = Int32.Parse(gameData["game_mode"]);
            dropDownGameMode.RefreshShownValue();
        }
        // set drop menu
        SetDropTable();
        SetCollectTable();
        // check coordinate is turned on or off
        if (isShowingCoordTexts)
        {
            ToggleCoordinate(true);
        }
        // set setup all button is turned off
        toggleSetupAll.isOn = false;
    }

    /// <summary>
    /// Saves the current level as an update keyed on currentLevel in the A or B table. Only
    /// non-null slots are sent, in slot order, so empty cells are simply absent, while extra rows
    /// are sent whole. OnRequestFinished logs the outcome.
    /// </summary>
    public void SaveMap()
    {
        string blockString = string.Empty;
        string tileString = string.Empty;
        string extraBlockString = string.Empty;
        List<BlockDataObject> tempBlockDataList = new List<BlockDataObject>();
        List<TileDataObject> tempTileDataList = new List<TileDataObject>();

        // Slot numbers are not sent; each data object carries its own positionX and positionY,
        // which DrawTile and DrawBlock use on load.
        for (int i = 0; i < mapBlockDataList.Count; i++)
        {
            if (mapBlockDataList[i] != null)
            {
                tempBlockDataList.Add(mapBlockDataList[i]);
            }
        }

        for (int i = 0; i < mapTileDataList.Count; i++)
        {
            if (mapTileDataList[i] != null)
            {
                tempTileDataList.Add(mapTileDataList[i]);
            }
        }

        extraBlockString = DataParsingManager.Instance.ConvertBlockDataObjectListToText(mapBlockExtraDataList);
        blockString = DataParsingManager.Instance.ConvertBlockDataObjectListToText(tempBlockDataList);
        tileString = DataParsingManager.Instance.ConvertTileDataObjectListToText(tempTileDataList);

        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", "set_data");
        obj.AddField("id", 0);
        JSONObject objParams = new JSONObject(JSONObject.Type.OBJECT);
        objParams.AddField("op", "update");
        JSONObject objParams2 = new JSONObject(JSONObject.Type.OBJECT);
        objParams2.AddField("gid", currentLevel);
        objParams.AddField("where", objParams2);
        if (isDB_A)
            objParams.AddField("from", "spec_game_a");
        else
            objParams.AddField("from", "spec_game_b");

        JSONObject objParams3 = new JSONObject(JSONObject.Type.OBJECT);
        objParams3.AddField("gid", currentLevel);
        objParams3.AddField("block_data", blockString);
        objParams3.AddField("tile_data", tileString);
        objParams3.AddField("block_data_add", extraBlockString);
        objParams3.AddField("game_mode", dropDownGameMode.value);
        objParams3.AddField("drop_rate", dropString);
        objParams3.AddField("collect_data", collectString);
        objParams3.AddField("star_point_1", starFirstInputField.text);
        objParams3.AddField("star_point_2", starSecondInputField.text);
        objParams3.AddField("star_point_3", starThirdInputField.text);
        objParams3.AddField("moves", movesInputField.text);
        objParams3.AddField("is_drop", toggleIsDrop.isOn ? "1" : "0");
        objParams.AddField("datas", objParams3);
        obj.AddField("params", objParams);

        string jsonString = obj.Print(false);  
        Debug.Log("string : " + jsonString);
        Dictionary<string, string> value = new Dictionary<string, string>();
        value.Add("commands", jsonString);
        CallforGameDataByBestHTTP(value);
    }
    /// <summary>
    /// Builds the same payload as SaveMap without sending it, for GameStart, adding an empty
    /// random_data field.
    /// </summary>
    public string ParseMapDataToString()
    {
        string blockString = string.Empty;
        string tileString = string.Empty;
        string extraBlockString = string.Empty;

        List<BlockDataObject> tempBlockDataList = new List<BlockDataObject>();
        List<TileDataObject> tempTileDataList = new List<TileDataObject>();
        for (int i = 0; i < mapBlockDataList.Count; i++)
        {
            if (mapBlockDataList[i] != null)
            {
                tempBlockDataList.Add(mapBlockDataList[i]);
            }
        }
        for (int i = 0; i < mapTileDataList.Count; i++)
        {
            if (mapTileDataList[i] != null)
            {
                tempTileDataList.Add(mapTileDataList[i]);
            }
        }

        extraBlockString = DataParsingManager.Instance.ConvertBlockDataObjectListToText(mapBlockExtraDataList);
        blockString = DataParsingManager.Instance.ConvertBlockDataObjectListToText(tempBlockDataList);
        tileString = DataParsingManager.Instance.ConvertTileDataObjectListToText(tempTileDataList);

        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", "set_data");
        obj.AddField("id", 0);
        JSONObject objParams = new JSONObject(JSONObject.Type.OBJECT);

        // With isMapExist true the payload is an update keyed by gid in a where clause; with it
        // false, an insert carrying gid among the data.
        if (isMapExist)
        {
            objParams.AddField("op", "update");
            JSONObject objParams2 = new JSONObject(JSONObject.Type.OBJECT);
            objParams2.AddField("gid", currentLevel);
            objParams.AddField("where", objParams2);
        }
        else
        {
            objParams.AddField("op", "insert");
        }

        if (isDB_A)
            objParams.AddField("from", "spec_game_a");
        else
            objParams.AddField("from", "spec_game_b");

        JSONObject objParams3 = new JSONObject(JSONObject.Type.OBJECT);
        if (isMapExist == false)
            objParams3.AddField("gid", currentLevel);
        objParams3.AddField("block_data", blockString);
        objParams3.AddField("tile_data", tileString);
        objParams3.AddField("block_data_add", extraBlockString);
        objParams3.AddField("game_mode", dropDownGameMode.value);
        objParams3.AddField("drop_rate", dropString);
        objParams3.AddField("collect_data", collectString);
        objParams3.AddField("star_point_1", starFirstInputField.text);
        objParams3.AddField("star_point_2", starSecondInputField.text);
        objParams3.AddField("star_point_3", starThirdInputField.text);
        objParams3.AddField("moves", movesInputField.text);
        objParams3.AddField("is_drop", toggleIsDrop.isOn ? "1" : "0");
        objParams3.AddField("random_data", string.Empty);
        objParams.AddField("datas", objParams3);
        obj.AddField("params", objParams);

        string jsonString = obj.Print(false);
        Debug.Log("string : " + jsonString);

        return jsonString;
    }
    // accessing JSON file
    // for getallmap
    private void AccessLevelInfo(JSONObject obj)
    { 
        // Walks the whole reply tree and collects the string of every gid key at any depth, in
        // document order, so each level record should carry its gid once.
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = obj.keys[i];
                    JSONObject j = obj.list[i];

                    #region ForMapToolServerDataSave
                    
                    if (key == "gid")
                    {
                        levelInfo.Add(j.str);
                    }             
                    #endregion
                    AccessLevelInfo(j);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    AccessLevelInfo(j);
                }
                break;
        }
    }

    /// <summary>
    /// Walks the reply tree and copies the listed fields into gameData wherever they appear.
    /// Dictionary.Add throws if a key turns up twice, so the reply must hold a single level record.
    /// </summary>
    private void AccessData(JSONObject obj)
    {
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = obj.keys[i];
                    JSONObject j = obj.list[i];
                    #region ForMapToolServerDataSave
                    if (key == "block_data") 
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "tile_data")
                    {
                        gameData.Add(key, j.str);
                    }
                    if(key == "block_data_add")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "game_mode")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "drop_rate") // drop point
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "collect_data")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_1")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_2")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_3")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "moves")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "is_drop")
                    {
                        gameData.Add(key, j.str);
                    }
                    #endregion
                    Debug.Log(key + " : " + j);
                    AccessData(j);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    AccessData(j);
                }
                break;
        }
    }

    //bestHttp
    void CallforGameDataByBestHTTP(Dictionary<string, string> _obj)
    {
        // Sends save commands; the reply goes to OnRequestFinished.
        var request = new BestHTTP.HTTPRequest(new Uri(serverURL), BestHTTP.HTTPMethods.Post, OnRequestFinished);
        foreach (var kv in _obj)
        {
            if (kv.Value == null)
                Debug.LogWarning(kv.Key + " value is null");
            else
                request.AddField(kv.Key, kv.Value);
        }
        request.Send();
    }
    /// <summary>
    /// Same state mapping as the other handlers; only the outcome and code are logged, and nothing
    /// is reloaded.
    /// </summary>
    private void OnRequestFinished(BestHTTP.HTTPRequest _request, BestHTTP.HTTPResponse response)
    {
        int resultCode = 0;
        Debug.Log(_request.State);
        switch (_request.State)
        {
            case BestHTTP.HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                {
                    resultCode = 0;
                }
                else
                {
                    resultCode = -1;
                }
                break;
            case BestHTTP.HTTPRequestStates.Error:
                resultCode = -1;
                break;
            case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                resultCode = 1;
                break;
            case BestHTTP.HTTPRequestStates.TimedOut:
                resultCode = 1;
                break;
        }

        if (resultCode == 0)
        {
            Debug.Log("response.DataAsText : " + response.DataAsText);
            Log("Level[" + currentLevel + "] successfully saved.");
        }
        else
        {
            Debug.Log("error");
            Log("Level[" + currentLevel + "] save failed : error code " + resultCode);
        }
    }



    #endregion

    /// <summary>
    /// Orders pocket balls by the number on their labels, then calls SetText on each in the new
    /// order. A label that is not a whole number makes int.Parse throw.
    /// </summary>
    public void PocketballSortByText()
    {
        pocketBallList.Sort(delegate (MapToolPocketBall first, MapToolPocketBall second)
        {
            if (int.Parse(first.currentNumberText.text) < int.Parse(second.currentNumberText.text))
                return -1;
            else if (int.Parse(first.currentNumberText.text) > int.Parse(second.currentNumberText.text))
                return 1;
            else
                return 0;
        });
        for (int i = 0; i < pocketBallList.Count; i++)
        {
            pocketBallList[i].SetText();
        }
    }

    /// <summary>
    /// Orders pogo sticks by the tileIndex of the MapItem on the same object, then calls SetText on
    /// each; DrawTile runs it after loading so sticks follow their saved numbers.
    /// </summary>
    public void PogoStickSortByIndex()
    {
        pogoStickList.Sort(delegate (MapToolPogoStick first, MapToolPogoStick second)
        {
            if (first.GetComponent<MapItem>().tileDataObject.tileIndex < second.GetComponent<MapItem>().tileDataObject.tileIndex)
                return -1;
            else if (first.GetComponent<MapItem>().tileDataObject.tileIndex > second.GetComponent<MapItem>().tileDataObject.tileIndex)
                return 1;
            else
                return 0;
        });
        for (int i = 0; i < pogoStickList.Count; i++)
        {
            pogoStickList[i].SetText();
        }
    }
}
