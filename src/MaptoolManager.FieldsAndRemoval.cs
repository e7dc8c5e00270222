/*
 * Partial of the map editor's singleton manager: it holds the editor state and erases content from
 * board cells. Most methods pick the level being edited the same way: sub-level 1 means
 * totalLevel[currentLevel-1], and any higher value means that level's
 * subLevel[selectedSubLevel-2]. The removal methods act on the cell in the stored raycast `hit`
 * and write through `board`, so a hit must be recorded before they are called. A cell's transform
 * keeps the tile at child 0, the block at 1 and the obstacle at 2, with the top layer counted back
 * from the end. AnnounceEmptyIndex trims empty pocket-ball and warp-hole slots and lists the gaps,
 * and AlertWindowEmptyIndexActive saves only when both lists are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JsonFx.Json;

public partial class MaptoolManager : Singleton<MaptoolManager> {
    public int totalBlockNum = 7;
    public List<TPStage> totalStage;
    public List<TPLevel> totalLevel;
    public TPLevel currentLevelData;
    public int currentLevel;
    public int currentStage;
    /// <summary>
    /// 1 selects the main level; 2 and above select subLevel[selectedSubLevel-2] of the current
    /// level.
    /// </summary>
    public int selectedSubLevel;
    public Dropdown levelDropdown;
    public Dropdown modeDropdown;
    public Dropdown subLevelDropdown;
    public Text subLevelTxt;
    /// <summary>
    /// Taken from Singleton&lt;CheckBox&gt; in Awake and notified whenever a line's drop-point list
    /// changes.
    /// </summary>
    CheckBox checkBox;
    /// <summary>
    /// disValueChanged is set by ValueChanged and consumed by LeftMove, so a left-move value is
    /// only committed after an edit event.
    /// </summary>
    bool disValueChanged, valueChange;
    public InputField[] goalInput, weightInput;
    public InputField leftMoveInput;
    public Transform goals, scoreWeightTransform;
    public Transform scrollbarHorizontal;
    GoalInputfield goalInputfield;
    ScoreWeightInput weightInputfield;
    public List<MapBoard> mapBoard;
    /// <summary>
    /// Boundaries between selectable item ranges: [pathFindIndex, itemLayerCount[0]) are
    /// path-finder tiles, and [itemLayerCount[2], itemLayerCount[3]) is the range that triggers
    /// ShowWarpHoleNum.
    /// </summary>
    public int[] itemLayerCount;
    public GameObject extraLineObject;
    public Transform mapToolVersionText;
    /// <summary>
    /// A selection in [poketBallIndex, poketBallIndex+8) counts as a pocket-ball tool and refreshes
    /// its numbering on clear.
    /// </summary>
    int poketBallIndex;
    int pathFindIndex;
    int sandIndex;
    /// <summary>
    /// Set to 100 as a "no empty slot found" marker in AnnounceEmptyIndex.
    /// </summary>
    int emptyStartIndex;
    /// <summary>
    /// Shared index of the top-layer child, recomputed before each top-layer destroy.
    /// </summary>
    int childIndex;
    private EventSystem system;
    public GameObject alertObject;
    public Text poketBallAnnounceText;
    public Text warpHoleAnnounceText;
    #region Console
    public Text consoleTxtLineOne;
    public Text consoleTxtLineTwo;
    public Text consoleTxtLineThree;
    public Text levelTxt;
    public Text stageTxt;
    #endregion
    public GameObject loadingObject;
    public bool loadingStart;
    Vector2 defaultPos;
    float afterY;
    RaycastHit2D hit;
    private bool selectedSwitch;
    public GameObject blockInBoard, dropPointObject;
    public Sprite dropPointImage,warpHoleDownImage;
    /// <summary>
    /// Data object of the cell being edited; reassigned from level data by the removal methods
    /// before use.
    /// </summary>
    MapBoard board;
    ExtraLine xLine;
    private bool removeDelay;
    public GameObject informWindow;
    public Selectable goToLevel;
    public List<int> dropPointList;
    public int selectedBlock;
    public int selectedLine;
    public Image selectedBlockImage;
    public Image panelBlockImage;
    public Transform contents;
    public GameObject dropBlock;
    LineDrop line;
    public bool valueChanged;
    public GameObject collectObject;
    public TPLevel level;
    public Transform panel;
    public Transform mapPanelContents;
    public Transform tileMenu;
    public Transform colorTileMenu;
    public Transform colorTilePogoMenu;
    public Transform blockMenu;
    public Transform jackMenu;
    public Transform poketMenu;
    public Transform legoMenu;
    public Transform topSpinMenu;
    public Transform webMenu;
    public Transform clayMenu;
    public Transform cushion;
    public Transform eggMenu;
    public Transform topMenu;
    public Transform subMenu;
    public Transform scrollBar;
    string serverURL = "http://new.toyparty.example/toyparty/api.php";
    public List<Sprite> blockImage;
    Dictionary<string, string> gameData;
    List<string> levelInfo;
    bool isMapExist;
    public bool isServerNetworking;
    List<TileDataObject> tmp1;
    List<BlockDataObject> tmp2;
    List<List<BlockDataObject>> tmp3;
    public List<Transform> pathFindText;
    public GameObject numberingText;
    public string dropString = string.Empty;
    public string collectString = string.Empty;
    public string randomData = string.Empty;
    bool disValueChanged2;
    public Toggle checkMark;
    int nBlock, fly, wild, rocket, tnt, ufo, lego_0, lego_1, lego_2, lego_3, lego_4, spin_0, spin_1, cushion_0,
        slime_0, slime_1, slime_2, slime_3, slime_4, clay_0, clay_1;
    public InputField nBlockTxt, flyTxt, wildTxt, rocketTxt, tntTxt, ufoTxt, lego_0Txt, lego_1Txt, lego_2Txt,
        lego_3Txt, lego_4Txt, spin_0Txt, spin_1Txt, cushion_0Txt, slime_0Txt, slime_1Txt, slime_2Txt, slime_3Txt,
        slime_4Txt, clay_0Txt, clay_1Txt;
    bool isApply;
    public Transform mapScaleTransform, dropBlockTransform;
    float bronzeScore, silverScore, goldScore;
    public bool isLowLevel, existTutorial;
    public int[] weightValue;
    public int difficulty;
    public int mapScale = 0;
    int deFault;
    float valueA, valueB, valueC, valueD, valueE, valueF, valueG, valueJ, valueK;

    /// <summary>
    /// Chooses which version label Awake writes: 0, 1, or anything else.
    /// </summary>
    int isDB = 1;
    private readonly char[] SEPARATOR_OF_DROPPOINT = new char[] { '&' };
    private readonly char[] SEPARATOR_WITH_DROPBLOCKS = new char[] { '_' };
    private readonly char[] SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE = new char[] { ':' };
    private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = new char[] { '^' };

    int normalBlock = 20;
    int boomerang = 120;
    int roket = 100;
    int TNT = 150;
    int turtle = 200;
    int UFO = 300;
    int jackInTheBox = 300;
    int poketBall = 500;
    int lego = 300;
    int iceTile = 100;
    int colorTile = 300;
    int topSpin = 500;
    int pogoStick = 1000;
    int removeBlock = 20;
    int threeMatch = 60;
    int leftMove = 3000;
    int clay = 100;
    int honeyBear = 500;
    int slime = 200;
    int cuShion = 150;

    float CLAY_FRAME = 130.5f;
    float SLIME_FRAME = 168f;

    int numOfBlock;
    // 시작
	protected MaptoolManager () {}
    private void Awake() {
        Debug.Log("Awake Runned!!!!!!");

        // Sub-levels are 1-based, so a saved value of 0 is moved to the main level.
        if(Singleton<SavedLevel>.Instance.savedSubLevel == 0) {
            Singleton<SavedLevel>.Instance.savedSubLevel = 1;
        }

        #region 버전 정보 텍스트
        if(isDB == 0) {
            mapToolVersionText.GetComponent<Text>().text = "MapTool_A";
        }else if(isDB == 1) {
            mapToolVersionText.GetComponent<Text>().text = "MapTool_B";
        }else {
            mapToolVersionText.GetComponent<Text>().text = "MapTool_C";
        }
        #endregion

        // Starts the horizontal scrollbar at its leftmost position.
        scrollbarHorizontal.GetComponent<Scrollbar>().value = 0;
        system = EventSystem.current;
        // Records the content panel's starting local position for later use.
        defaultPos = mapPanelContents.localPosition;
        checkBox = Singleton<CheckBox>.Instance;
        totalStage = new List<TPStage>();
        mapBoard = new List<MapBoard>();
        pathFindText = new List<Transform>();
        blockImage = new List<Sprite>();
        // These collections are created before GetAllMapData runs, so that call sees empty
        // collections instead of null.
        itemLayerCount = new int[4];

        // Load Map First
        GetAllMapData();

        currentStage = 1;
        currentLevel = 1;
        selectedSubLevel = 1;
        // Any arrays assigned in the inspector are replaced here with three empty slots each.
        goalInput = new InputField[3];
        weightInput = new InputField[3];
        weightValue = new int[3];
        for (int i = 0; i < weightValue.Length; i++) {
            weightValue[i] = 0;
        }
        difficulty = 4;
        mapScale = 0;
        // The selection preview is drawn at 60% opacity.
        selectedBlockImage.color = new Color(1, 1, 1, 0.6f);
        isLowLevel = false;
        existTutorial = false;
    }
    #region new map tool set
    /// <summary>
    /// Selections in the warp-hole range leave both preview images unchanged; any other index must
    /// be valid in blockImage or the indexer throws.
    /// </summary>
    public void ImageSprite(int num){
        if(num >= itemLayerCount[2] && num < itemLayerCount[3])
            return;
        selectedBlockImage.sprite = panelBlockImage.sprite = blockImage[num];
    }
    #endregion
    #region 타일 모듈
    /// <summary>
    /// Needs `hit` and `board` set for the clicked cell. A cell without a tile gets a new
    /// blockInBoard child placed on the collider; otherwise child 0 is reused. Path-finder
    /// numbering reacts only to crossing the range boundary: a tile entering [pathFindIndex,
    /// itemLayerCount[0]) from outside is numbered, leaving it calls RemovePathFinder, and staying
    /// inside keeps its number.
    /// </summary>
    public void TileSprite(int selectedBlock) {
        Transform child;
        if(!board.tileSet) {
            child = Instantiate(blockInBoard).transform;
            child.parent = hit.collider.transform;
            child.position = hit.collider.transform.position;
        }else {
            child = hit.collider.transform.GetChild(0);
        }

        if(selectedBlock >= pathFindIndex && selectedBlock < itemLayerCount[0]) {
            if(board.tileType < pathFindIndex || board.tileType >= itemLayerCount[0]) {
                PathFinderNumbering(child, hit.collider.transform.GetComponent<MapBoard>().listIndex);
            }
        }else if(board.tileType >= pathFindIndex && board.tileType < itemLayerCount[0]) {
            RemovePathFinder(hit.collider.GetComponent<MapBoard>().listIndex, true);
        }
        
        child.GetComponent<Image>().sprite = blockImage[selectedBlock];
        board.tileSet = true;
        board.tileType = selectedBlock;
        // Keeps the tile at child 0, the slot every removal method reads it from.
        child.SetAsFirstSibling();
    }
    #endregion

    #region 매치레이어 삭제 모듈(기둥, 온도계, 뚜껑, 타일)
    /// <summary>
    /// num selects the layer to erase: 1 tile, 2 block, 3 obstacle, 4 top layer. A request for a
    /// layer the cell does not have does nothing.
    /// </summary>
    public void MatchLayerRemove(int num) {
        int index = hit.collider.transform.GetComponent<MapBoard>().listIndex;
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];

        board = lvl.mapBoard[index];
        
        if(num == 1 && board.tileSet) {
            // A path-finder tile goes through RemovePathFinder; any other non-zero tile is reset
            // to type 0 with blockImage[0], so the tile itself stays on the cell.
            if(board.tileType >= pathFindIndex &&
            board.tileType < itemLayerCount[0]) {
                RemovePathFinder(index, true);
            }else if(board.tileType != 0) {
                hit.collider.transform.GetChild(0).GetComponent<Image>().sprite = blockImage[0];
                board.tileType = 0;
            }

        }else if(num == 2 && board.blockSet) {
            // An obstacle is removed together with its block. Unity defers Destroy to the end of
            // the frame, so GetChild(2) and GetChild(1) still address the original obstacle and
            // block within this call.
            if(board.obstacleSet) {
                board.obstacleSet = false;
                board.obstacleType = -1;
                Destroy(hit.collider.transform.GetChild(2).gameObject);
            }
            board.blockSet = false;
            // Runs after blockSet is cleared but while blockType still holds the removed type.
            CheckBoardPoketBall(index);
            board.blockType = -1;
            Destroy(hit.collider.transform.GetChild(1).gameObject);

        }else if(num == 3 && board.obstacleSet) {
            board.obstacleSet = false;
            board.obstacleType = -1;
            Destroy(hit.collider.transform.GetChild(2).gameObject);

        }else if(num == 4 && board.topLayerSet) {
            board.topLayerSet = false;
            board.topLayerType = -1;
            WarpHoleRemove(index);
            // The top layer sits two children from the end, or three when a drop-point marker is
            // present.
            if(hit.collider.transform.Find("dropPointObject(Clone)")) {
                childIndex = hit.collider.transform.childCount - 3;
            }else {
                childIndex = hit.collider.transform.childCount - 2;
            }
            Destroy(hit.collider.transform.GetChild(childIndex).gameObject);
            // Warp-hole numbering is shown again only when a warp-hole tool is currently selected.
            if(selectedBlock >= itemLayerCount[2] && selectedBlock < itemLayerCount[3]) {
                ShowWarpHoleNum();
            }
            AnnounceEmptyIndex();
        }
    }
    #endregion

    #region 블럭 본체 삭제 모듈
    /// <summary>
    /// Returns without touching level data when the cell has no drop-point marker.
    /// </summary>
    public void DropPointRemove(Transform boardTransform) {
        if(!boardTransform.Find("dropPointObject(Clone)")) {
            return;
        }

        Destroy(boardTransform.Find("dropPointObject(Clone)").gameObject);
        
        int listIndex = boardTransform.GetComponent<MapBoard>().listIndex;
        int x = boardTransform.GetComponent<MapBoard>().x;
        int y = boardTransform.GetComponent<MapBoard>().y;
        int lineIndex = x*2 + y%2;
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        
        // Removes only the first entry equal to this cell's index.
        for(int i=0; i<lvl.line[lineIndex].canDropPoint.Count; ++i) {
            if(lvl.line[lineIndex].canDropPoint[i] == listIndex) {
                lvl.line[lineIndex].canDropPoint.RemoveAt(i);
                break;
            }
        }
        checkBox.ChangedLevelCheckBox();
    }
    /// <summary>
    /// Erases every layer of the clicked cell, top layer first, then block and obstacle, drop point
    /// and tile. A cell with one child has nothing to erase.
    /// </summary>
    public void DestroyItem() {
        int index = hit.collider.transform.GetComponent<MapBoard>().listIndex;
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        
        board = lvl.mapBoard[index];
        if(hit.collider.transform.childCount == 1)
            return;

        if(board.topLayerSet) {
            board.topLayerSet = false;
            board.topLayerType = -1;
            WarpHoleRemove(index);

            if(hit.collider.transform.Find("dropPointObject(Clone)")) {
                childIndex = hit.collider.transform.childCount - 3;
            }else {
                childIndex = hit.collider.transform.childCount - 2;
            }
            Destroy(hit.collider.transform.GetChild(childIndex).gameObject);
            if(selectedBlock >= itemLayerCount[2] && selectedBlock < itemLayerCount[3]) {
                ShowWarpHoleNum();
            }
        }
        if(board.blockSet) {
            if(board.obstacleSet) {
                board.obstacleSet = false;
                board.obstacleType = -1;
                Destroy(hit.collider.transform.GetChild(2).gameObject);
            }
            board.blockSet = false;
            CheckBoardPoketBall(index);
            board.blockType = -1;
            Destroy(hit.collider.transform.GetChild(1).gameObject);
        }
        // tileSet is cleared before the path-finder check, but tileType keeps its old value until
        // the end so the range test still sees the removed tile.
        board.tileSet = false;

        if(board.tileType >= pathFindIndex && board.tileType < itemLayerCount[0]) {
            RemovePathFinder(index, false);
        }
        // Same drop-point cleanup as DropPointRemove, inlined for the hit cell.
        if(hit.collider.transform.Find("dropPointObject(Clone)")) {
            Destroy(hit.collider.transform.Find("dropPointObject(Clone)").gameObject);
            int x = hit.collider.transform.GetComponent<MapBoard>().x;
            int y = hit.collider.transform.GetComponent<MapBoard>().y;
            int lineIndex = x*2 + y%2;
            for(int i=0; i<lvl.line[lineIndex].canDropPoint.Count; ++i) {
                if(lvl.line[lineIndex].canDropPoint[i] == index) {
                    lvl.line[lineIndex].canDropPoint.RemoveAt(i);
                    break;
                }
            }
            checkBox.ChangedLevelCheckBox();
        }

        board.tileType = -1;
        Destroy(hit.collider.transform.GetChild(0).gameObject);
        // Refreshes the empty-slot texts after a possible pocket-ball or warp-hole removal.
        AnnounceEmptyIndex();
    }

    /// <summary>
    /// Clears only the block of an extra-line cell and does nothing when none is set.
    /// </summary>
    public void DestroyExtraLineItem() {
        int index = hit.collider.transform.GetComponent<ExtraLine>().listIndex;
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];

        // Extra-line indices continue after the board cells, so the board count is subtracted;
        // with 77 board cells, listIndex 80 maps to extraLine[3].
        xLine = lvl.extraLine[index - lvl.mapBoard.Count];
        if(!xLine.blockSet) {
            return;
        }
        xLine.blockSet = false;
        CheckExtraLinePoketBall(hit.collider.transform, index);
        xLine.blockType = -1;
        Destroy(hit.collider.transform.GetChild(0).gameObject);
    }
    #endregion
    /// <summary>
    /// Linear search over direct children only; returns -1 when child is not one of them.
    /// </summary>
    public int FindIndex(Transform parent, Transform child) {
        for(int i=0; i<parent.childCount; ++i) {
            if(parent.GetChild(i).transform == child)
                return i;
        }       
        return -1;
    }
    #region 값 적용 함수
    public void ValueChanged(string str) {
        disValueChanged = true;
    }
    /// <summary>
    /// Ignores empty text and any call not preceded by ValueChanged. It always writes the main
    /// level's leftMove, whatever sub-level is selected. Non-numeric text makes int.Parse throw,
    /// and then the flag stays set.
    /// </summary>
    public void LeftMove(string str) {
        if(str == string.Empty) {
            return;
        }
        if(!disValueChanged)
            return;
        totalLevel[currentLevel - 1].leftMove = int.Parse(str);
        disValueChanged = false;
    }
    /// <summary>
    /// Lines alternate between 9 and 8 cells, starting with 9. For lineNum 3, startIndex = 9+8+9 =
    /// 26 and searchCount = 8, so cells 26 to 33 are scanned. Only the first cell with a tile is
    /// considered, and it is added to canDropPoint if it is not already there. The result is true
    /// whenever the line holds any tile, even when nothing was added.
    /// </summary>
    public bool SearchCanDropPoint(int lineNum) {
        int startIndex = 0;
        int searchCount = 0;
        for(int i=0; i<lineNum; ++i) {
            if(i % 2 == 0) {
                startIndex += 9;
            }else {
                startIndex += 8;
            }
        }
        if(lineNum % 2 == 0) {
            searchCount = 9;
        }else {
            searchCount = 8;
        }

        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        bool exist = false;
        for(int i=startIndex; i<startIndex+searchCount; ++i) {
            if(lvl.mapBoard[i].tileSet) {
                exist = true;
                bool exist0 = false;
                for(int j=0; j<lvl.line[lineNum].canDropPoint.Count; ++j) {
                    if(lvl.line[lineNum].canDropPoint[j] == i) {
                        exist0 = true;
                        break;
                    }
                }
                if(exist0)
                    break;
                lvl.line[lineNum].canDropPoint.Add(i);
                break;
            }
        }
        if(!exist)
            return false;
        return true;
    }
    #endregion
    #region 버튼 이벤트 함수(초기화)-----------
    public void YesButton() {
        // An active child 2 in the first alert panel marks the clear-confirmation dialog; any
        // other open dialog returns to the default state.
        if(alertObject.transform.GetChild(0).GetChild(2).gameObject.activeInHierarchy) {
            ClearAllLevelData();
        }else {
            ReturnDefaultState();
        }
        
    }
    #endregion
    #region 로직
    /// <summary>
    /// Resets the current level to an empty board: drop points of all nine lines, every layer flag
    /// and type, pocket balls, warp holes, path finders, extra drop-point objects and extra lines.
    /// </summary>
    public void ClearAllLevelData() {
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        for(int i=0; i<9; ++i) {
            lvl.line[i].canDropPoint.Clear();
        }
        checkBox.ChangedLevelCheckBox();
        poketBallAnnounceText.text = string.Empty;
        warpHoleAnnounceText.text = string.Empty;
        alertObject.SetActive(false);

        for(int i=0; i<lvl.mapBoard.Count; ++i) {
            MapBoard mapBoard = lvl.mapBoard[i];
            mapBoard.blockSet = false;
            mapBoard.blockType = -1;
            mapBoard.tileSet = false;
            mapBoard.tileType = -1;
            mapBoard.obstacleSet = false;
            mapBoard.obstacleType = -1;
            mapBoard.topLayerSet = false;
            mapBoard.topLayerType = -1;
            // Scene objects come from this.mapBoard, while the local mapBoard is the level's data
            // entry at the same index.
            int childCount = this.mapBoard[i].transform.childCount;
            if(childCount != 1) {
                // The marker is destroyed by name and taken off the count; the loop then destroys
                // the first childCount-1 children and leaves the last child in place.
                if(this.mapBoard[i].transform.Find("dropPointObject(Clone)")) {
                    Destroy(this.mapBoard[i].transform.Find("dropPointObject(Clone)").gameObject);
                    --childCount;
                }
                for(int j=0; j<childCount-1; ++j) {
                    Destroy(this.mapBoard[i].transform.GetChild(j).gameObject);
                }
            }
        }
        lvl.poketBall.Clear();
        lvl.warpHole.Clear();
        // Counts are refreshed only when a pocket-ball or warp-hole tool is selected.
        if(selectedBlock >= poketBallIndex && selectedBlock < poketBallIndex+8) {
            ShowPoketBallNum();
        }else if(selectedBlock >= itemLayerCount[2] && selectedBlock < itemLayerCount[3]) {
            ShowWarpHoleNum();
        }

        lvl.pathFind.Clear();
        pathFindText.Clear();

        int dropPointsCount = mapPanelContents.childCount;
        // Walks backwards and keeps the first ten children of the panel.
        for(int i=dropPointsCount-1; i>9; --i) {
            Destroy(mapPanelContents.GetChild(i).gameObject);
        }

        lvl.extraLine.Clear();
    }
    #endregion
    #region 경로, 포탈 하이라이트
    /// <summary>
    /// true dims the layers of each path-finder cell to 0.3 opacity and hides their number text;
    /// false restores both to full. Slots holding -1 are empty and skipped.
    /// </summary>
    public void PathFindHighlight(bool fSwitch) {
        float frame;
        float txtFrame;
        if(fSwitch) {
            frame = 0.3f;
            txtFrame = 0;
        }else {
            frame = txtFrame = 1;
        }
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        for(int i=0; i<lvl.pathFind.Count; ++i) {
            int index = lvl.pathFind[i];
            if (index == -1)
            {
                continue;
            }
            Transform boardObject = mapBoard[index].transform;
            int childCount;
            if(mapBoard[index].transform.Find("dropPointObject(Clone)"))
                childCount = boardObject.childCount - 2;
            else
                childCount = boardObject.childCount - 1;
            // Starts at 1 so the tile stays untouched, and stops before the last child, and before
            // the drop-point marker when there is one. Each child in range must have an Image.
            for(int k=1; k<childCount; ++k) {
                boardObject.GetChild(k).GetComponent<Image>().color = new Color(1, 1, 1, frame);
                if(boardObject.GetChild(k).childCount != 0)
                    boardObject.GetChild(k).GetChild(0).GetComponent<Text>().color = new Color(0, 0, 0, txtFrame);
            }
        }
    }

    /// <summary>
    /// Same dimming as PathFindHighlight, applied only to the top-layer child of each warp-hole
    /// cell. That child must have an Image and a Text as its first child.
    /// </summary>
    public void TopLayerHide(bool fSwitch) {
        float frame;
        float txtFrame;
        if(fSwitch) {
            frame = 0.3f;
            txtFrame = 0;
        }else {
            frame = txtFrame = 1;
        }
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        for(int i=0; i<lvl.warpHole.Count; ++i) {
            int index = lvl.warpHole[i];
            if (index == -1)
            {
                continue;
            }

            Transform boardObject = mapBoard[index].transform;
            int childIndex2;
            if(mapBoard[index].transform.Find("dropPointObject(Clone)"))
                childIndex2 = boardObject.childCount - 3;
            else
                childIndex2 = boardObject.childCount - 2;
            boardObject.GetChild(childIndex2).GetComponent<Image>().color = new Color(1, 1, 1, frame);
            boardObject.GetChild(childIndex2).GetChild(0).GetComponent<Text>().color = new Color(0, 0, 0, txtFrame);
        }
    }
    #endregion
    #region 비어있는 인덱스 알려주는 함수
    public void AnnounceEmptyIndex() {
        int emptyCount = 0;
        string announceText = string.Empty;
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];

        bool emptyLabel = false;
        // Pocket balls: each -1 slot is listed by its 1-based number, separated by ", ".
        emptyStartIndex = 100;
        for(int i=0; i<lvl.poketBall.Count; ++i) {
            if(lvl.poketBall[i] == -1) {
                announceText += (i+1).ToString();
                announceText += ", ";
                if(!emptyLabel) {
                    emptyLabel = true;
                    emptyStartIndex = i;
                }
                ++emptyCount;
            }
        }

        if(emptyLabel)
            announceText = announceText.Substring(0, announceText.Length-2);

        // A list of only empty slots is cleared. When the empty slots form a tail, they are
        // dropped and nothing is announced. For [5,-1,-1] the first empty is at 1 and 2 == 3-1, so
        // the list becomes [5]; for [5,-1,7] the text "2" remains.
        if(emptyCount == lvl.poketBall.Count) {
            announceText = string.Empty;
            lvl.poketBall.Clear();
        }else if(emptyCount == lvl.poketBall.Count - emptyStartIndex) {
            announceText = string.Empty;
            for(int i=0; i<emptyCount; ++i) {
                lvl.poketBall.RemoveAt(lvl.poketBall.Count-1);
            }
        }
        poketBallAnnounceText.text = announceText;

        emptyCount = 0;
        announceText = string.Empty;
        emptyLabel = false;
        emptyStartIndex = 100;

        
        // Trailing -1 entries of the warp-hole list are removed first, so afterwards its last
        // entry is never -1.
        if(lvl.warpHole.Count != 0) {
            if(lvl.warpHole[lvl.warpHole.Count-1] == -1) {
                int tempCount = lvl.warpHole.Count-1;
                for(int i=tempCount; i>=0; --i) {
                    if(lvl.warpHole[i] != -1) {
                        break;
                    }
                    lvl.warpHole.RemoveAt(i);
                }
            }
        }

        // Warp holes come in pairs: even index U, odd index D, pair number i/2+1. A pair with both
        // ends empty is skipped silently. The index i+1 exists because a -1 at an even index
        // cannot be last after trimming.
        for(int i=0; i<lvl.warpHole.Count; ++i) {
            if(lvl.warpHole[i] == -1) {
                if(i % 2 == 0) {
                    if(lvl.warpHole[i + 1] == -1) {
                        ++i;

                        emptyCount += 2;
                        continue;
                    }
                }
                announceText += ((i/2)+1).ToString();
                if(i % 2 == 0)
                    announceText += "U";
                else
                    announceText += "D";
                announceText += ", ";
                emptyLabel = true;
                ++emptyCount;
            }else if(i == lvl.warpHole.Count-1 && i % 2 == 0) {
                announceText += ((i/2)+1).ToString();
                announceText += "D";
                emptyLabel = false;
            }
        }
        if(emptyLabel)
            announceText = announceText.Substring(0, announceText.Length-2);

        // After the trim above this only matches an empty list.
        if(emptyCount == lvl.warpHole.Count) {
            announceText = string.Empty;
            lvl.warpHole.Clear();
        }
        warpHoleAnnounceText.text = announceText;
    }
    #endregion 
    #region---경고창 버튼 이벤트 함수---------
    /// <summary>
    /// Toggles the alert. Children 2 and 3 of the first panel are hidden first; opening then hides
    /// the second panel and shows the first with its child num.
    /// </summary>
    public void AlertWindowClearActive(int num) {// The function to active alert-window about clear
        alertObject.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        alertObject.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        if(alertObject.activeInHierarchy) {
            alertObject.SetActive(false);
            alertObject.transform.GetChild(0).gameObject.SetActive(false);
        }else {
            alertObject.SetActive(true);
            if(alertObject.transform.GetChild(1).gameObject.activeInHierarchy) {
                alertObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            alertObject.transform.GetChild(0).gameObject.SetActive(true);

            alertObject.transform.GetChild(0).GetChild(num).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Reads the texts written by AnnounceEmptyIndex. When both are empty the map is saved at once,
    /// with SaveMap for the main level and SubSaveMap for a sub-level. Otherwise the second alert
    /// panel is toggled.
    /// </summary>
    public void AlertWindowEmptyIndexActive() {
        if(poketBallAnnounceText.text == string.Empty && warpHoleAnnounceText.text == string.Empty) {
            if(selectedSubLevel == 1)
                SaveMap();
            else SubSaveMap();
            return;
        }else {
            if(alertObject.activeInHierarchy) {
                alertObject.SetActive(false);
                alertObject.transform.GetChild(1).gameObject.SetActive(false);
                for(int i=0;i<3;++i)
                    alertObject.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
            }else {
                alertObject.SetActive(true);
                if(alertObject.transform.GetChild(0).gameObject.activeInHierarchy) {
                    alertObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                alertObject.transform.GetChild(1).gameObject.SetActive(true);
                // Message choice: 2 when both lists have gaps, 0 for pocket balls only, 1 for warp
                // holes only; the other two messages are hidden.
                int err = 0;
                if(poketBallAnnounceText.text != string.Empty && warpHoleAnnounceText.text != string.Empty) {
                    err = 2;
                }else if(poketBallAnnounceText.text != string.Empty) {
                    err = 0;
                }else {
                    err = 1;
                }

                for(int i = 0; i<3; ++i) {
                    if(i == err)
                        continue;
                    alertObject.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
                alertObject.transform.GetChild(1).GetChild(err).gameObject.SetActive(true);
            }
        }        
    }
    /// <summary>
    /// Closes the alert together with its empty-slot panel.
    /// </summary>
    public void GotItButton() {
        alertObject.SetActive(false);
        alertObject.transform.GetChild(1).gameObject.SetActive(false);
    }
    #endregion
}
