/*
 * Runs the in-level tutorial steps that NetworkManager supplies: a Check method collects the steps
 * with location 0 whose gid matches the level, and ShowTutorial displays the step whose order
 * equals currentOrderId, then advances that counter. A shown step can highlight grid cells parsed
 * from '_' and '^' separated coordinate strings, spawn pooled arrow and finger icons, place the
 * dialogue, open a play popup or start an item tutorial. CLoseNextStep tears the step down and at
 * once asks for the next order id, CloseTutorial tears it down without advancing, and SkipButton
 * tears it down and latches isSkip so later checks show nothing. Each teardown resets the cells in
 * coordiPos, restores UI depth, kills the finger tweens and despawns both icons, so coordiPos,
 * IconMove and IconFinger must describe what the current step created.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : Singleton<TutorialManager>
{
    /// <summary>
    /// Root of the tutorial overlay; CloseTutorial reads its active state to decide whether a step
    /// is open.
    /// </summary>
    public GameObject Switch;

    public RectTransform desWindow;

    public RectTransform SkipBtn;

    public Text characterName;

    public Text desText;

    public Image characterImage;

    /// <summary>
    /// Steps of the level being played, emptied and refilled by each Check call; ShowTutorial
    /// searches it by order, so it must be filled before ShowTutorial or CLoseNextStep runs.
    /// </summary>
    private List<TutorialInfo_Json> nowTutorialList;

    /// <summary>
    /// Step found by the last ShowTutorial search; null when no step had the requested order.
    /// </summary>
    private TutorialInfo_Json currentTutorial;

    /// <summary>
    /// Cells highlighted by the current step; the teardown paths walk this list to undo
    /// SetTutorialBlock and SetTutorialTile, so it has to stay intact until teardown.
    /// </summary>
    private List<DataPos> coordiPos;

    /// <summary>
    /// Cells parsed from move_position; the first two are the start and end of the finger's swipe.
    /// </summary>
    public List<DataPos> movePos;

    /// <summary>
    /// Cells parsed from start_block_point; only the first entry anchors the arrow icon.
    /// </summary>
    private List<DataPos> startPos;

    public GameObject NextButtonObj;

    public GameObject NextButtonImage;

    /// <summary>
    /// True when the step has is_action 1, which hides the next button; false for is_action 0.
    /// </summary>
    public bool isSwapAction;

    /// <summary>
    /// Set only by SkipButton and never cleared in this class, so once set both Check methods
    /// return false for the rest of this object's life.
    /// </summary>
    private bool isSkip;

    /// <summary>
    /// Pooled arrow icon of the current step; teardown despawns it only if the pool still reports
    /// it as spawned.
    /// </summary>
    private Transform IconMove;

    private Transform IconArrow;

    /// <summary>
    /// Pooled finger icon for swipe hints; set back to null once despawned.
    /// </summary>
    private Transform IconFinger;

    /// <summary>
    /// Start and end points of the finger loop, stored so FingerMove1 can restart from the same
    /// point each cycle.
    /// </summary>
    private Vector3 fingerMove1;

    private Vector3 fingerMove2;

    /// <summary>
    /// Character sprites stored in pairs that ShowTutorial swaps: character_index 0 uses element 1,
    /// 1 uses 0, 2 uses 3, 3 uses 2, 4 uses 5 and 5 uses 4.
    /// </summary>
    public Sprite[] charImage;

    /// <summary>
    /// Level and item id of the last item tutorial started by ShowTutorial; left as they were when
    /// a step has no item.
    /// </summary>
    public int itemTutorialLevel;

    public int itemTutoIndex;

    public GameObject Blocker;

    public GameObject moveBlocker;

    public GameObject goalBlocker;

    /// <summary>
    /// Boomerang cell from boomerang_coord, meaningful only while isBoomerang is true; a value
    /// without exactly two parts leaves the previous cell in place.
    /// </summary>
    public DataPos bmData;

    public bool isBoomerang;

    [Header("STRING_ID")]
    [SerializeField]
    private string strID_Bunny;

    [SerializeField]
    private string strID_Teddy;

    /// <summary>
    /// Separates x from y inside one coordinate, as in "3_5".
    /// </summary>
    private readonly char[] SEPARATOR_WITH_DROPBLOCKS = new char[1] { '_' };

    /// <summary>
    /// Separates entries: cells in a list such as "3_5^4_5", or the title and description keys of a
    /// play popup.
    /// </summary>
    private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = new char[1] { '^' };

    /// <summary>
    /// Order id of the next step to show; starts at 1 and grows by one after each step ShowTutorial
    /// displays. Only firstCheckTutorialSubLevel rewinds it.
    /// </summary>
    private int currentOrderId = 1;

    protected TutorialManager()
    {
    }

    /// <summary>
    /// Marks the game as being in an unfinished tutorial when any server step with location 0 has a
    /// gid equal to level. It neither fills nowTutorialList nor shows anything, leaves
    /// currentOrderId alone, and changes no flags when the list is null or nothing matches.
    /// </summary>
    public void firstCheckTutorial(int level)
    {
        if (Singleton<NetworkManager>.Instance.tutorialList == null)
        {
            return;
        }
        for (int i = 0; i < Singleton<NetworkManager>.Instance.tutorialList.Count; i++)
        {
            if (Singleton<NetworkManager>.Instance.tutorialList[i].location == 0 && Singleton<NetworkManager>.Instance.tutorialList[i].gid == level)
            {
                GameGlobalData.isTutorial = true;
                GameGlobalData.isTutorialFinished = false;
                return;
            }
        }
    }

    /// <summary>
    /// A gid holds the level in its digits from the hundred-thousands up and the sub index in its
    /// last digit: gid 300042 gives 300042 / 100000 = 3 and 300042 % 10 = 2, so it matches level 3,
    /// sub 2. A match also rewinds currentOrderId to 1, so the sub-level starts from its first
    /// step.
    /// </summary>
    public void firstCheckTutorialSubLevel(int level, int subIdx)
    {
        if (Singleton<NetworkManager>.Instance.tutorialList == null)
        {
            return;
        }
        for (int i = 0; i < Singleton<NetworkManager>.Instance.tutorialList.Count; i++)
        {
            if (Singleton<NetworkManager>.Instance.tutorialList[i].location == 0 && Singleton<NetworkManager>.Instance.tutorialList[i].gid / 100000 == level && Singleton<NetworkManager>.Instance.tutorialList[i].gid % 10 == subIdx)
            {
                GameGlobalData.isTutorial = true;
                GameGlobalData.isTutorialFinished = false;
                currentOrderId = 1;
                return;
            }
        }
    }

    /// <summary>
    /// Collects the sub-level's steps and tries to show the step at currentOrderId; returns true
    /// only when one was shown. tutorialList must already be loaded here, since it is read without
    /// a null check.
    /// </summary>
    public bool CheckInGameTutotrialSubLevel(int level, int subIdx)
    {
        if (isSkip)
        {
            return false;
        }
        bool shown = false;
        // The same list instance is reused, and it is emptied on each call so steps from an
        // earlier level never mix in.
        if (nowTutorialList == null)
        {
            nowTutorialList = new List<TutorialInfo_Json>();
        }
        else
        {
            nowTutorialList.Clear();
        }
        for (int i = 0; i < Singleton<NetworkManager>.Instance.tutorialList.Count; i++)
        {
            if (Singleton<NetworkManager>.Instance.tutorialList[i].location == 0 && Singleton<NetworkManager>.Instance.tutorialList[i].gid / 100000 == level && Singleton<NetworkManager>.Instance.tutorialList[i].gid % 10 == subIdx)
            {
                nowTutorialList.Add(Singleton<NetworkManager>.Instance.tutorialList[i]);
            }
        }
        if (nowTutorialList.Count > 0)
        {
            shown = ShowTutorial(currentOrderId);
            // No step at this order, or an item step was skipped: undo any highlights and icons
            // left from the previous step and hide the overlay.
            if (!shown)
            {
                if (coordiPos != null)
                {
                    for (int j = 0; j < coordiPos.Count; j++)
                    {
                        HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[j].x, coordiPos[j].y);
                        TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[j].x, coordiPos[j].y);
                        if (hexaObject != null)
                        {
                            hexaObject.SetTutorialBlockInit();
                        }
                        if (tileObject != null)
                        {
                            tileObject.initTutorialTile();
                        }
                    }
                }
                Singleton<UIManager>.Instance.InitDepth();
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconMove))
                {
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(IconMove);
                }
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconFinger))
                {
                    IconFinger.DOKill();
                    IconFinger.GetComponent<SpriteRenderer>().DOKill();
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(IconFinger);
                    IconFinger = null;
                }
                Switch.SetActive(false);
            }
        }
        return shown;
    }

    /// <summary>
    /// Same flow as the sub-level check, but it matches gid exactly to level and shows nothing in
    /// challenge mode. It does not reset currentOrderId, so steps continue from wherever the
    /// counter stands.
    /// </summary>
    public bool CheckInGameTutotrial(int level)
    {
        if (isSkip)
        {
            return false;
        }
        if (GameGlobalData.isChallenge)
        {
            return false;
        }
        bool shown = false;
        if (nowTutorialList == null)
        {
            nowTutorialList = new List<TutorialInfo_Json>();
        }
        else
        {
            nowTutorialList.Clear();
        }
        for (int i = 0; i < Singleton<NetworkManager>.Instance.tutorialList.Count; i++)
        {
            if (Singleton<NetworkManager>.Instance.tutorialList[i].location == 0 && Singleton<NetworkManager>.Instance.tutorialList[i].gid == level)
            {
                nowTutorialList.Add(Singleton<NetworkManager>.Instance.tutorialList[i]);
            }
        }
        if (nowTutorialList.Count > 0)
        {
            shown = ShowTutorial(currentOrderId);
            // Same teardown as the sub-level path; the IsSpawned checks mean icons already
            // returned to the pool are skipped.
            if (!shown)
            {
                if (coordiPos != null)
                {
                    for (int j = 0; j < coordiPos.Count; j++)
                    {
                        HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[j].x, coordiPos[j].y);
                        TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[j].x, coordiPos[j].y);
                        if (hexaObject != null)
                        {
                            hexaObject.SetTutorialBlockInit();
                        }
                        if (tileObject != null)
                        {
                            tileObject.initTutorialTile();
                        }
                    }
                }
                Singleton<UIManager>.Instance.InitDepth();
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconMove))
                {
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(IconMove);
                }
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconFinger))
                {
                    IconFinger.DOKill();
                    IconFinger.GetComponent<SpriteRenderer>().DOKill();
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(IconFinger);
                    IconFinger = null;
                }
                Switch.SetActive(false);
            }
        }
        return shown;
    }

    /// <summary>
    /// Shows the step whose order equals orderId and returns true. It returns false without
    /// touching the UI when no step has that order, and also returns false, after SkipButton, when
    /// an item step cannot run. The counter advances only on a true result, so callers passing
    /// currentOrderId walk the steps 1, 2, 3 in order.
    /// </summary>
    public bool ShowTutorial(int orderId)
    {
        // Find returns the first match, so if two steps share an order only the first is ever
        // shown.
        currentTutorial = nowTutorialList.Find((TutorialInfo_Json Item) => Item.order == orderId);
        if (currentTutorial == null)
        {
            return false;
        }
        GameGlobalData.isTutorial = true;
        GameGlobalData.isTutorialFinished = false;
        Switch.SetActive(true);
        // The lists are cleared before parsing, and coordiPos is refilled only in the
        // cell-highlight branch below. For move, goal and play steps it therefore stays empty, and
        // no cells are highlighted or later reset.
        if (coordiPos != null)
        {
            coordiPos.Clear();
        }
        if (movePos != null)
        {
            movePos.Clear();
        }
        if (startPos != null)
        {
            startPos.Clear();
        }
        // All three blockers start hidden, and at most one is turned back on by the coordination
        // mode.
        Blocker.SetActive(false);
        moveBlocker.SetActive(false);
        goalBlocker.SetActive(false);
        // coordination selects the mode: "move" and "goal" show a blocker and a fixed-position
        // arrow, the three "play_" values open TutorialPlayPopup with tutoIDX 1, 2 or 3, and any
        // other value is read as a list of cells to highlight.
        if (currentTutorial.coordination == "move")
        {
            moveBlocker.SetActive(true);
            IconMove = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Arrow");
            IconMove.localPosition = new Vector3(0.044f, 4.49f, -1400f);
            // Transform.Rotate turns relative to the current rotation, so these 180 degrees are
            // added to whatever rotation the spawned instance already has.
            IconMove.Rotate(new Vector3(0f, 0f, 180f));
        }
        else if (currentTutorial.coordination == "goal")
        {
            goalBlocker.SetActive(true);
            IconMove = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Arrow");
            IconMove.localPosition = new Vector3(-2.23f, 4.39f, -1400f);
            IconMove.Rotate(new Vector3(0f, 0f, 180f));
        }
        else if (currentTutorial.coordination == "play_jack")
        {
            // The dialogue overlay is hidden for play steps, which also makes CloseTutorial return
            // at once for them because it checks Switch.activeSelf.
            Switch.SetActive(false);
            PopupSingleton<TutorialPlayPopup>.Instance.tutoIDX = 1;
            // text_key is read as "a^b", with a as the title key and b as the description key;
            // with fewer than two pieces the popup keeps its previous texts.
            List<string> textKeys = ParsePlayTutoText(currentTutorial.text_key);
            if (textKeys.Count > 1)
            {
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.titleText, textKeys[0]);
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.descriptionText, textKeys[1]);
            }
            PopupSingleton<TutorialPlayPopup>.Instance.ShowPopup();
        }
        else if (currentTutorial.coordination == "play_tile")
        {
            Switch.SetActive(false);
            PopupSingleton<TutorialPlayPopup>.Instance.tutoIDX = 2;
            List<string> textKeys = ParsePlayTutoText(currentTutorial.text_key);
            if (textKeys.Count > 1)
            {
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.titleText, textKeys[0]);
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.descriptionText, textKeys[1]);
            }
            PopupSingleton<TutorialPlayPopup>.Instance.ShowPopup();
        }
        else if (currentTutorial.coordination == "play_topspin")
        {
            Switch.SetActive(false);
            PopupSingleton<TutorialPlayPopup>.Instance.tutoIDX = 3;
            List<string> textKeys = ParsePlayTutoText(currentTutorial.text_key);
            if (textKeys.Count > 1)
            {
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.titleText, textKeys[0]);
                Singleton<LocaleManager>.Instance.SetString(PopupSingleton<TutorialPlayPopup>.Instance.descriptionText, textKeys[1]);
            }
            PopupSingleton<TutorialPlayPopup>.Instance.ShowPopup();
        }
        else
        {
            Blocker.SetActive(true);
            // Example: "2_3^2_4" highlights cells (2,3) and (2,4).
            coordiPos = ParseBlockPosition(currentTutorial.coordination);
        }
        // Example: boomerang_coord "3_5" gives bmData x 3 and y 5; int.Parse throws if either part
        // is not an integer.
        if (currentTutorial.boomerang_coord != null && currentTutorial.boomerang_coord != string.Empty)
        {
            isBoomerang = true;
            string[] coords = currentTutorial.boomerang_coord.Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
            if (coords.Length == 2)
            {
                DataPos dataPos = new DataPos();
                dataPos.x = int.Parse(coords[0]);
                dataPos.y = int.Parse(coords[1]);
                bmData = dataPos;
            }
        }
        else
        {
            isBoomerang = false;
        }
        movePos = ParseBlockPosition(currentTutorial.move_position);
        startPos = ParseBlockPosition(currentTutorial.start_block_point);
        // Even indexes take the strID_Bunny name and odd ones strID_Teddy; an index outside 0 to 5
        // keeps the previous name and sprite.
        if (currentTutorial.character_index == 0)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Bunny);
            characterImage.sprite = charImage[1];
            characterImage.SetNativeSize();
        }
        else if (currentTutorial.character_index == 1)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Teddy);
            characterImage.sprite = charImage[0];
            characterImage.SetNativeSize();
        }
        else if (currentTutorial.character_index == 2)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Bunny);
            characterImage.sprite = charImage[3];
            characterImage.SetNativeSize();
        }
        else if (currentTutorial.character_index == 3)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Teddy);
            characterImage.sprite = charImage[2];
            characterImage.SetNativeSize();
        }
        else if (currentTutorial.character_index == 4)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Bunny);
            characterImage.sprite = charImage[5];
            characterImage.SetNativeSize();
        }
        else if (currentTutorial.character_index == 5)
        {
            Singleton<LocaleManager>.Instance.SetString(characterName, strID_Teddy);
            characterImage.sprite = charImage[4];
            characterImage.SetNativeSize();
        }
        Singleton<LocaleManager>.Instance.SetString(desText, currentTutorial.text_key);
        // text_location "0" and "1" place the dialogue and skip button at two fixed anchored
        // positions; other values leave them where the last step put them.
        if (currentTutorial.text_location == "0")
        {
            desWindow.anchoredPosition = new Vector2(0f, 428f);
            SkipBtn.anchoredPosition = new Vector2(-229f, 290f);
        }
        else if (currentTutorial.text_location == "1")
        {
            desWindow.anchoredPosition = new Vector2(0f, -544f);
            SkipBtn.anchoredPosition = new Vector2(-229f, 412f);
        }
        // is_action 0 shows the next button but reveals its image only after 1.5 s; is_action 1
        // hides the button and sets isSwapAction; other values change neither.
        if (currentTutorial.is_action == 0)
        {
            NextButtonObj.SetActive(true);
            NextButtonImage.SetActive(false);
            Observable.Timer(TimeSpan.FromSeconds(1.5)).Subscribe(delegate
            {
                NextButtonImage.SetActive(true);
            });
            isSwapAction = false;
        }
        else if (currentTutorial.is_action == 1)
        {
            NextButtonObj.SetActive(false);
            isSwapAction = true;
        }
        // Highlights each listed cell's block, and its tile only when tile_mode is 1; teardown
        // resets both block and tile either way.
        if (coordiPos != null)
        {
            for (int i = 0; i < coordiPos.Count; i++)
            {
                HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[i].x, coordiPos[i].y);
                if (hexaObject != null)
                {
                    hexaObject.SetTutorialBlock();
                }
                if (currentTutorial.tile_mode == 1)
                {
                    TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[i].x, coordiPos[i].y);
                    if (tileObject != null)
                    {
                        tileObject.SetTutorialTile();
                    }
                }
            }
        }
        // arrow_index 1 to 12 spawns Icon_Move1 and 13 or more spawns Icon_Arrow, placed relative
        // to startPos[0]. Nothing is spawned when startPos is empty, and indexes above 13 get no
        // position.
        if (currentTutorial.arrow_index > 0)
        {
            if (startPos.Count > 0)
            {
                if (currentTutorial.arrow_index < 13)
                {
                    IconMove = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Move1");
                }
                else
                {
                    IconMove = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Arrow");
                    IconMove.Rotate(new Vector3(0f, 0f, 0f));
                }
                // Indexes 1 to 6 sit about 0.5 units from the cell at 60-degree steps, with z
                // rotations 0, -60, -120, 180, 120 and 60. Indexes 7 to 12 reflect those offsets
                // in x and add a 180-degree turn about y. Example: index 2 uses offset (-0.25,
                // 0.433), about 0.5 units at 120 degrees, and turns -60. Index 13 sits almost on
                // the cell.
                if (currentTutorial.arrow_index == 1)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.474f, 0f);
                    IconMove.Rotate(new Vector3(0f, 0f, 0f));
                }
                if (currentTutorial.arrow_index == 2)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.25f, 0.433f);
                    IconMove.Rotate(new Vector3(0f, 0f, -60f));
                }
                if (currentTutorial.arrow_index == 3)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.268f, 0.464f);
                    IconMove.Rotate(new Vector3(0f, 0f, -120f));
                }
                if (currentTutorial.arrow_index == 4)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.503f, 0f);
                    IconMove.Rotate(new Vector3(0f, 0f, 180f));
                }
                if (currentTutorial.arrow_index == 5)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.264f, -0.457f);
                    IconMove.Rotate(new Vector3(0f, 0f, 120f));
                }
                if (currentTutorial.arrow_index == 6)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.253f, -0.438f);
                    IconMove.Rotate(new Vector3(0f, 0f, 60f));
                }
                if (currentTutorial.arrow_index == 7)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.474f, 0f);
                    IconMove.Rotate(new Vector3(0f, 180f, 0f));
                }
                if (currentTutorial.arrow_index == 8)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.264f, 0.456f);
                    IconMove.Rotate(new Vector3(0f, 180f, -60f));
                }
                if (currentTutorial.arrow_index == 9)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.292f, 0.505f);
                    IconMove.Rotate(new Vector3(0f, 180f, -120f));
                }
                if (currentTutorial.arrow_index == 10)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.524f, 0f);
                    IconMove.Rotate(new Vector3(0f, 180f, 180f));
                }
                if (currentTutorial.arrow_index == 11)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.243f, -0.422f);
                    IconMove.Rotate(new Vector3(0f, 180f, 120f));
                }
                if (currentTutorial.arrow_index == 12)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, 0.256f, -0.443f);
                    IconMove.Rotate(new Vector3(0f, 180f, 60f));
                }
                if (currentTutorial.arrow_index == 13)
                {
                    IconMove.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTuto(startPos[0].x, startPos[0].y, -0.02f, 0f);
                    IconMove.Rotate(new Vector3(0f, 0f, 0f));
                }
            }
            // The finger swipe needs at least two cells and appears only for steps with
            // arrow_index above 0; it loops from movePos[0] to movePos[1] until teardown kills its
            // tweens.
            if (movePos.Count > 1)
            {
                IconFinger = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Finger");
                IconFinger.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXTutoFinger(movePos[0].x, movePos[0].y, -0.3f);
                fingerMove1 = Singleton<ObjectUtils>.Instance.GetPosFXTutoFinger(movePos[0].x, movePos[0].y, -0.3f);
                fingerMove2 = Singleton<ObjectUtils>.Instance.GetPosFXTutoFinger(movePos[1].x, movePos[1].y, -0.3f);
                FingerMove1();
            }
        }
        // An item step is skipped when the player's entry for that item has a count of 0 or less,
        // or when the step's gid differs from the player's game_level. An item absent from
        // myItemList does not cause a skip.
        if (currentTutorial.item_index > 0)
        {
            for (int j = 0; j < Singleton<NetworkManager>.Instance.userInfo.myItemList.Count; j++)
            {
                if (Singleton<NetworkManager>.Instance.userInfo.myItemList[j].iid == currentTutorial.item_index && Singleton<NetworkManager>.Instance.userInfo.myItemList[j].item_cnt <= 0)
                {
                    // SkipButton undoes the highlights and icons already set up above and latches
                    // isSkip; the counter is not advanced.
                    SkipButton();
                    return false;
                }
            }
            if (currentTutorial.gid != Singleton<NetworkManager>.Instance.userInfo.game_level)
            {
                SkipButton();
                return false;
            }
            IconMove = PoolManager.Pools["PoolManager_GameUI"].Spawn("Icon_Arrow");
            IconMove.Rotate(new Vector3(0f, 0f, 0f));
            // Each handled item (2, 3, 4, 5, 15) records the level and item, raises UI depth to 2,
            // 3, 4, 5 or 9, places the arrow at a fixed x along y -4.704, sets its own tutorial
            // flag and clears the other flags it lists, then calls InitFreeCheck. Any other item
            // value leaves the arrow at its spawn position.
            if (currentTutorial.item_index == 2)
            {
                itemTutorialLevel = currentTutorial.gid;
                itemTutoIndex = currentTutorial.item_index;
                Singleton<UIManager>.Instance.SetDepth(2);
                IconMove.localPosition = new Vector3(-0.51f, -4.704f, -1400f);
                GameGlobalData.isPunchGunTutorial = true;
                GameGlobalData.isSandShovelGunTutorial = false;
                GameGlobalData.isCrossDartTutorial = false;
                GameGlobalData.isNetGunTutorial = false;
                Singleton<UIManager>.Instance.InitFreeCheck();
            }
            else if (currentTutorial.item_index == 3)
            {
                itemTutorialLevel = currentTutorial.gid;
                itemTutoIndex = currentTutorial.item_index;
                Singleton<UIManager>.Instance.SetDepth(3);
                IconMove.localPosition = new Vector3(0.59f, -4.704f, -1400f);
                GameGlobalData.isPunchGunTutorial = false;
                GameGlobalData.isSandShovelGunTutorial = true;
                GameGlobalData.isCrossDartTutorial = false;
                GameGlobalData.isNetGunTutorial = false;
                GameGlobalData.isScissorsTutorial = false;
                Singleton<UIManager>.Instance.InitFreeCheck();
            }
            else if (currentTutorial.item_index == 4)
            {
                itemTutorialLevel = currentTutorial.gid;
                itemTutoIndex = currentTutorial.item_index;
                Singleton<UIManager>.Instance.SetDepth(4);
                IconMove.localPosition = new Vector3(1.89f, -4.704f, -1400f);
                GameGlobalData.isPunchGunTutorial = false;
                GameGlobalData.isSandShovelGunTutorial = false;
                GameGlobalData.isCrossDartTutorial = true;
                GameGlobalData.isNetGunTutorial = false;
                GameGlobalData.isScissorsTutorial = false;
                Singleton<UIManager>.Instance.InitFreeCheck();
            }
            else if (currentTutorial.item_index == 5)
            {
                itemTutorialLevel = currentTutorial.gid;
                itemTutoIndex = currentTutorial.item_index;
                Singleton<UIManager>.Instance.SetDepth(5);
                IconMove.localPosition = new Vector3(3.03f, -4.704f, -1400f);
                GameGlobalData.isPunchGunTutorial = false;
                GameGlobalData.isSandShovelGunTutorial = false;
                GameGlobalData.isCrossDartTutorial = false;
                GameGlobalData.isNetGunTutorial = true;
                GameGlobalData.isScissorsTutorial = false;
                Singleton<UIManager>.Instance.InitFreeCheck();
            }
            else if (currentTutorial.item_index == 15)
            {
                itemTutorialLevel = currentTutorial.gid;
                itemTutoIndex = currentTutorial.item_index;
                Singleton<UIManager>.Instance.SetDepth(9);
                IconMove.localPosition = new Vector3(-1.76f, -4.704f, -1400f);
                GameGlobalData.isPunchGunTutorial = false;
                GameGlobalData.isSandShovelGunTutorial = false;
                GameGlobalData.isCrossDartTutorial = false;
                GameGlobalData.isNetGunTutorial = false;
                GameGlobalData.isScissorsTutorial = true;
                Singleton<UIManager>.Instance.InitFreeCheck();
            }
        }
        AudioManager.PlayEffect(SoundCommon.TUTORIAL, false);
        // Advancing here is what lets CLoseNextStep's ShowTutorial(currentOrderId) ask for the
        // following step.
        currentOrderId++;
        return true;
    }

    private void FacebookAppEvent(TutorialInfo_Json tuto, int oid)
    {
    }

    /// <summary>
    /// Loops endlessly: a 1 s move from the first cell to the second, then a 0.3 s fade out, then a
    /// jump back at full opacity. Only killing IconFinger's tweens and its SpriteRenderer's stops the loop.
    /// </summary>
    private void FingerMove1()
    {
        IconFinger.localPosition = fingerMove1;
        // Alpha is reset each cycle because FingerMove2 fades it to 0.
        IconFinger.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        IconFinger.DOLocalMove(fingerMove2, 1f).OnComplete(FingerMove2);
    }

    private void FingerMove2()
    {
        IconFinger.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).OnComplete(FingerMove1);
    }

    /// <summary>
    /// Tears down the current step, clears isTutorial, then shows the step at currentOrderId, which
    /// ShowTutorial has already advanced. If no step has that order, the overlay stays hidden and
    /// isTutorial stays false; otherwise ShowTutorial sets it back to true.
    /// </summary>
    public void CLoseNextStep()
    {
        FacebookAppEvent(currentTutorial, currentOrderId);
        if (coordiPos != null)
        {
            for (int i = 0; i < coordiPos.Count; i++)
            {
                HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[i].x, coordiPos[i].y);
                TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[i].x, coordiPos[i].y);
                if (hexaObject != null)
                {
                    hexaObject.SetTutorialBlockInit();
                }
                if (tileObject != null)
                {
                    tileObject.initTutorialTile();
                }
            }
        }
        Singleton<UIManager>.Instance.InitDepth();
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconMove))
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconMove);
        }
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconFinger))
        {
            // The finger's tweens and its fade are killed before despawning, so the finger loop's
            // callbacks never run on a pooled instance that has been handed back.
            IconFinger.DOKill();
            IconFinger.GetComponent<SpriteRenderer>().DOKill();
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconFinger);
            IconFinger = null;
        }
        Switch.SetActive(false);
        GameGlobalData.isTutorial = false;
        ShowTutorial(currentOrderId);
    }

    /// <summary>
    /// Ends the current step without advancing. It returns at once when the overlay is hidden, as
    /// for play steps or after any teardown, so a second call does nothing.
    /// </summary>
    public void CloseTutorial()
    {
        if (!Switch.activeSelf)
        {
            return;
        }
        FacebookAppEvent(currentTutorial, currentOrderId);
        if (coordiPos != null)
        {
            for (int i = 0; i < coordiPos.Count; i++)
            {
                HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[i].x, coordiPos[i].y);
                TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[i].x, coordiPos[i].y);
                if (hexaObject != null)
                {
                    hexaObject.SetTutorialBlockInit();
                }
                if (tileObject != null)
                {
                    tileObject.initTutorialTile();
                }
            }
        }
        Singleton<UIManager>.Instance.InitDepth();
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconMove))
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconMove);
        }
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconFinger))
        {
            IconFinger.DOKill();
            IconFinger.GetComponent<SpriteRenderer>().DOKill();
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconFinger);
            IconFinger = null;
        }
        Switch.SetActive(false);
        GameGlobalData.isTutorial = false;
    }

    /// <summary>
    /// Abandons the tutorial with the same teardown as CloseTutorial, without the Switch check, and
    /// sets isSkip so both Check methods return false afterwards. currentOrderId is left unchanged.
    /// </summary>
    public void SkipButton()
    {
        isSkip = true;
        if (coordiPos != null)
        {
            for (int i = 0; i < coordiPos.Count; i++)
            {
                HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(coordiPos[i].x, coordiPos[i].y);
                TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(coordiPos[i].x, coordiPos[i].y);
                if (hexaObject != null)
                {
                    hexaObject.SetTutorialBlockInit();
                }
                if (tileObject != null)
                {
                    tileObject.initTutorialTile();
                }
            }
        }
        Singleton<UIManager>.Instance.InitDepth();
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconMove))
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconMove);
        }
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(IconFinger))
        {
            IconFinger.DOKill();
            IconFinger.GetComponent<SpriteRenderer>().DOKill();
            PoolManager.Pools["PoolManager_GameUI"].Despawn(IconFinger);
            IconFinger = null;
        }
        Switch.SetActive(false);
        GameGlobalData.isTutorial = false;
    }

    /// <summary>
    /// Parses "x_y^x_y" lists into cells. Entries without exactly two '_' parts are dropped, so
    /// "2_3^7^4_5" yields (2,3) and (4,5), and an empty string yields an empty list. int.Parse
    /// throws on a non-integer part, and a null string throws before any splitting.
    /// </summary>
    private List<DataPos> ParseBlockPosition(string data)
    {
        List<DataPos> list = new List<DataPos>();
        foreach (string entry in data.Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] coords = entry.Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
            if (coords.Length == 2)
            {
                DataPos dataPos = new DataPos();
                dataPos.x = int.Parse(coords[0]);
                dataPos.y = int.Parse(coords[1]);
                list.Add(dataPos);
            }
        }
        return list;
    }

    /// <summary>
    /// Splits on '^' with empty pieces removed, so "a^^b" gives ["a", "b"]; ShowTutorial needs at
    /// least two pieces to set both the title and the description.
    /// </summary>
    private List<string> ParsePlayTutoText(string data)
    {
        List<string> parts = new List<string>();
        string[] pieces = data.Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < pieces.Length; i++)
        {
            parts.Add(pieces[i]);
        }
        return parts;
    }
}
