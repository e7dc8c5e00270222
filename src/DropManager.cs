/*
 * Runs the block-drop phase of the board and some per-frame UI work. When the timeline reports
 * Destroy_End, DropStart raises the isDropStart flag. While that flag is set, Update calls
 * CheckTileList and then CheckBlockState once per frame. CheckTileList finds empty tiles and
 * either pulls a block through a warp or wakes blocks above the tile. CheckBlockState ends the
 * phase once no droppable block is still active, which signals Drop_End. Update also refreshes
 * coin text, shows queued popups and closes the open popup on Escape.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using UniRx;

/// <summary>
/// 블럭 드롭 관리
/// 빈 타일을 검사해서 위 / 좌대각 / 우대각 블럭을 드롭
/// CheckTileList 타일의 상단레이어가 워프 끝이면 워프 시작 위치의 블럭을 이동
/// </summary>

public class DropManager : Singleton<DropManager>
{
    /// <summary>
    /// Drop start positions, appended by AddBlockDropStatPosition with no duplicate check.
    /// </summary>
    public List<DataPos> blockDropStatPosition = new List<DataPos>();
    public int remainTime = 0; //리그 남은 시간

    protected DropManager() { }

    /// <summary>
    /// Hooks the drop phase to the timeline, so a drop begins each time the event type becomes
    /// Destroy_End.
    /// </summary>
    void Awake()
    {
        // ObserveEveryValueChanged polls the value each frame, so only a change to Destroy_End
        // triggers DropStart, not each frame it stays there.
        Singleton<TimelineManager>.Instance.currentEventTypeRxProp.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
        {
            if (x == TimelineManager.EventType.Destroy_End)
            {
                DropStart();
            }
        });
    }

    public void RemainLeagueTimeCal(int time)
    {
    }

    /// <summary>
    /// Runs every frame; the bottom UI and hint manager are reset each frame whether or not a drop
    /// is running.
    /// </summary>
    void Update()
    {
        // In a dev build, quest state is checked and its text redrawn every frame.
        if (Singleton<Version_TP>.Instance.isDevVersion)
        {
            Singleton<GameManager>.Instance.CheckQuest();
            Singleton<GamePlay>.Instance.ShowQuestText();
        }

        // Tile scan runs before the state check, so blocks woken this frame are already non-None
        // when CheckBlockState looks for active blocks.
        if (GameGlobalData.isDropStart)
        {
            CheckTileList();
            CheckBlockState();
        }

        //블럭, 타일 수 초기화				
        Singleton<UIManager>.Instance.BotUIInit();
        Singleton<HintManager>.Instance.initHintManager();

        // The coin label is only refreshed while the coin UI is visible.
        if (Singleton<GameManager>.Instance.CoinUI.activeSelf)
        {
            Singleton<GameManager>.Instance.CoinText.text = Singleton<LocalDataManager>.Instance.myCoin.ToString();
        }

        // Opens a queued popup only when none is on screen, so popups appear one at a time.
        if (POPUP_DEFINE.IsDisplayed() == false && POPUP_DEFINE.IsEmpty() == false)
        {
            int nextPopup = POPUP_DEFINE.GetNextPopup();

            // Ids not matched by these branches are taken but not shown here.
            if (nextPopup == POPUP_DEFINE.POPUP_INGAMEITEMSHOP)
            {
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
            else if (nextPopup == POPUP_DEFINE.POPUP_LEVELCLEAR)
            {
                PopupSingleton<LevelClearPopup>.Instance.ShowPopup();
            }
            else if (nextPopup == POPUP_DEFINE.POPUP_CONTINUE)
            {
                PopupSingleton<ComtinuePopup>.Instance.ShowPopup();
            }
            else if(nextPopup == POPUP_DEFINE.POPUP_COINSHOP)
            {
                PopupSingleton<InGameCoinShopPopup>.Instance.ShowPopup();
            }
        }

        // Escape closes the popup on screen if its type matches one of the branches below.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while a network request is in progress.
            if (Singleton<NetworkManager>.Instance.isNetWorking)
            {
                return;
            }

            if (POPUP_DEFINE.IsDisplayed())
            {
                int nowPopup = POPUP_DEFINE.GetNowPopupState();

                if (nowPopup == POPUP_DEFINE.POPUP_INGAMEITEMSHOP)
                {
                    PopupSingleton<ItemShopPopup>.Instance.Close();
                }
                else if (nowPopup == POPUP_DEFINE.POPUP_LEVELFAIL)
                {
                    PopupSingleton<LevelFailPopup>.Instance.Close();
                }
                else if (nowPopup == POPUP_DEFINE.POPUP_LEVELCLEAR)
                {
                    PopupSingleton<LevelClearPopup>.Instance.Close();
                }
                else if (nowPopup == POPUP_DEFINE.POPUP_COINSHOP)
                {
                    PopupSingleton<InGameCoinShopPopup>.Instance.Close();
                }
            }
            else if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY && !GameGlobalData.isUseInGameItem && !GameGlobalData.isCheckingTurn)
            {
            }
        }
    }

    /// <summary>
    /// 블럭 드롭 시작
    /// </summary>
    public void DropStart()
    {
        // The event type is set before the flag, so timeline observers see Drop_Start before the
        // next Update runs the scan.
        Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Drop_Start);
        GameGlobalData.isDropStart = true;

        return;
    }

    /// <summary>
    /// 던진 블럭의 상태 중 하나라도 StopBlock(다음 턴 변경 가능 상태)이 아닐시 변경 플래그 변경
    /// </summary>
    public void CheckBlockState()
    {
        // Becomes true if any scanned droppable block is still active, so the drop phase goes on.
        bool _isCanNextTurn = false;
        // 보드의 1층만 확인하고 턴종료 체크
        for (int cntY = 0; cntY < Singleton<CreateManager>.Instance.maxPositionY + 1; cntY++)
        {
            // The board is scanned as 5 columns by maxPositionY + 1 rows; with maxPositionY 8 that
            // is 45 cells.
            for (int cntX = 0; cntX < 5; cntX++)
            {
                var _cht = Singleton<CreateManager>.Instance.SelectBlockData(cntX, cntY);

                // A cell counts only if it holds a block with a move controller, that block is
                // droppable, and its move state is anything other than None.
                if (_cht != null && _cht.hexaObjectMoveController != null && _cht.hexaObjectAttribute.isDropAble && _cht.hexaObjectMoveController.currentStateType != HexaObjectMoveController.State.None)
                {
                    _isCanNextTurn = true;
                }
            }
        }
        // When every droppable block is back in the None state, the drop phase ends: the flag
        // clears, tile velocities reset, and Drop_End is sent.
        if (!_isCanNextTurn)
        {
            GameGlobalData.isDropStart = false;
            Singleton<CreateManager>.Instance.InitCreateTileVelocity();
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Drop_End);
        }
    }

    /// <summary>
    /// 타일리스트 검사
    /// </summary>
    void CheckTileList()
    {
        // Walks every board cell; only cells that have a tile and no block are acted on.
        for (int cntY = 0; cntY < Singleton<CreateManager>.Instance.maxPositionY + 1; cntY++)
        {
            for (int cntX = 0; cntX < 5; cntX++)
            {
                var _tileObj = Singleton<CreateManager>.Instance.SelectTileData(cntX, cntY);

                if (_tileObj != null)
                {
                    HexaObject _blockObj = Singleton<CreateManager>.Instance.SelectBlockData(cntX, cntY);

                    if (_blockObj == null)
                    {
                        // An empty warp-end tile is filled only from its matching warp start,
                        // never from the blocks above it.
                        if (_tileObj.tileObjectAttribute.topLayerType == TileObjectDefine.TopLayerType.Warp_End)
                        {
                            // The tile's own index selects which warp start feeds it; on success
                            // the entry hole effect on this tile is shown.
                            if (ChecjWarpStart(_tileObj.tileObjectAttribute.tileIndex, cntX, cntY))
                            {
                                _tileObj.TopLayerObj.GetComponentInChildren<WarpHole_1>().SetActive(true);
                            }
                        }
                        else
                        {
                            // Any other empty tile wakes nearby blocks, or spawns a new block if
                            // it is a spawn position.
                            ChangeBlockState(cntX, cntY, _tileObj);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true if the warp start linked to warpIndex holds a droppable block, which is then
    /// sent to (x, y).
    /// </summary>
    bool ChecjWarpStart(int warpIndex, int x, int y)
    {
        //warp 시작
        TileObject _startwarptile = Singleton<CreateManager>.Instance.SelectTileData((int)Singleton<GlobalDataManager>.Instance.StartWarp[warpIndex].x, (int)Singleton<GlobalDataManager>.Instance.StartWarp[warpIndex].y);

        if (_startwarptile != null)
        {
            HexaObject _blockObj = Singleton<CreateManager>.Instance.SelectBlockData(_startwarptile.tileObjectAttribute.x, _startwarptile.tileObjectAttribute.y);

            // A missing or non-droppable block at the start leaves the warp idle, and the method
            // returns false.
            if (_blockObj != null && _blockObj.hexaObjectAttribute.isDropAble)
            {
                var _tblockdata = _blockObj.GetComponent<HexaObjectMoveController>();

                DataPos _dropPoint = new DataPos();
                _dropPoint.x = x;
                _dropPoint.y = y;
                // Queues (x, y) as the block's next move target, which sends the block on from the
                // warp start to the warp end.
                _tblockdata.AddMovePosition(_dropPoint, true);

                // Spawns a shrinking copy at the warp start, so the block seems to sink into the
                // start hole while it moves to the end.
                CreateImitationBlock((int)Singleton<GlobalDataManager>.Instance.StartWarp[warpIndex].x, (int)Singleton<GlobalDataManager>.Instance.StartWarp[warpIndex].y, _blockObj);
                _startwarptile.TopLayerObj.GetComponentInChildren<WarpHole_2>().SetActive(true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 워프 시작 위치에 블럭 이미지를 복사한 더미 블럭 스폰
    /// Dotween 으로 아래로 이동하며 작아짐
    /// 이동이 끝나면 더미 블럭 디스폰, 워프홀 비활성
    /// </summary>
    void CreateImitationBlock(int x, int y, HexaObject block)
    {
        if (block != null)
        {
            Transform _dummyBlock = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_DUMMY_BLOCK);
            // A TopSpin block uses a fixed spin sprite; any other block copies the sprite of its
            // idle object.
            if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
            {
                _dummyBlock.GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.SpinBlock[1];
            }
            else
            {
                _dummyBlock.GetComponent<SpriteRenderer>().sprite = block.IdleObj.GetComponent<SpriteRenderer>().sprite;
            }
            // A pooled transform may still have tweens from a prior use, so they are killed before
            // it is reset.
            _dummyBlock.DOKill();
            // The copy starts 0.03 above the cell centre and ends 0.5 lower, at centre − 0.47.
            _dummyBlock.localPosition = Singleton<ObjectUtils>.Instance.GetPos(x, y) + new Vector2(0.0f, 0.03f);
            // The scale is reset to 1 because the last use of this pooled object left it shrunk to
            // 0.1.
            _dummyBlock.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // worldPositionStays is false, so the local position and scale set above are kept
            // under the Blocks parent.
            _dummyBlock.SetParent(Singleton<CreateManager>.Instance.Blocks, false);

            // Over 0.22 seconds the copy moves down, and on completion it is returned to the pool
            // and the start hole effect is turned off.
            _dummyBlock.DOLocalMoveY(_dummyBlock.localPosition.y - 0.5f, 0.22f, false).OnComplete(() =>
            {
                // The despawn and hole reset only run if the object is still spawned from the
                // pool.
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(_dummyBlock))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(_dummyBlock);
                    //warp 시작
                    TileObject _startwarptile = Singleton<CreateManager>.Instance.SelectTileData(x, y);

                    _startwarptile.TopLayerObj.GetComponentInChildren<WarpHole_2>().SetActive(false);
                }
            });

            // Runs in parallel with the move and with the same 0.22 second length, so the copy
            // reaches 0.1 scale as it reaches the bottom.
            _dummyBlock.DOScale(new Vector3(0.1f, 0.1f, 1.0f), 0.22f);
        }
    }

    /// <summary>
    /// 빈 타일 기준으로 블럭 어디로 움직이는 지 검사
    /// 위아래 / 왼쪽대각 / 오른대각 - 체크
    /// 블럭 생성 위치면 새 블럭 생성
    /// </summary>
    public void ChangeBlockState(int x, int y, TileObject tile)
    {
        // A spawn position whose side 0 is not fenced gets a new block, and the neighbor checks
        // are skipped.
        if (Singleton<CreateManager>.Instance.CheckAddMakinBlockPosition(x, y) && tile.isFence[0] == false)
        {
            Singleton<CreateManager>.Instance.MakeNormalBlock_Re(x, y);     //기존 블럭 위치에 다시 블럭 만들기
            return;
        }

        // Each neighbor check pairs a side of this tile with the side three indices apart on the
        // neighbor (0/3, 5/2, 1/4). Both sides must be unfenced before that neighbor's block can
        // drop in.
        DataPos _dropPoint_Top = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, ObjectUtils.PositionType.Top);
        TileObject _tile = null;

        if (_dropPoint_Top != null)
        {
            _tile = Singleton<CreateManager>.Instance.SelectTileData(_dropPoint_Top.x, _dropPoint_Top.y);

            if (tile.isFence[0] == false && _tile.isFence[3] == false)
            {
                HexaObject _upperBlock = Singleton<CreateManager>.Instance.SelectBlockData(_dropPoint_Top.x, _dropPoint_Top.y);

                if (_upperBlock != null && _upperBlock.hexaObjectAttribute.isDropAble)
                {
                    // Blocks already moving are left alone; a block at rest is asked to find its
                    // route. Top, left-top and right-top may all be woken in the same pass.
                    if (_upperBlock.hexaObjectMoveController != null && _upperBlock.hexaObjectMoveController.currentStateType != HexaObjectMoveController.State.Moving)        //이동중이 아니면
                    {
                        _upperBlock.hexaObjectMoveController.FindRoute();
                    }
                }
            }
        }

        // Left-top neighbor: this tile's side 5 must pair with the neighbor's side 2.
        DataPos _dropPoint_LeftTop = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, ObjectUtils.PositionType.LeftTop);
        HexaObject _block;

        if (_dropPoint_LeftTop != null)
        {
            _tile = Singleton<CreateManager>.Instance.SelectTileData(_dropPoint_LeftTop.x, _dropPoint_LeftTop.y);

            if (tile.isFence[5] == false && _tile.isFence[2] == false)
            {
                _block = Singleton<CreateManager>.Instance.SelectBlockData(_dropPoint_LeftTop.x, _dropPoint_LeftTop.y);

                if (_block != null && _block.hexaObjectAttribute.isDropAble)
                {
                    if (_block.hexaObjectMoveController != null && _block.hexaObjectMoveController.currentStateType != HexaObjectMoveController.State.Moving)        //이동중이 아니면
                    {
                        _block.hexaObjectMoveController.FindRoute();
                    }
                }
            }
        }

        DataPos _dropPoint_RightTop = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, ObjectUtils.PositionType.RightTop);

        if (_dropPoint_RightTop != null)
        {
            _tile = Singleton<CreateManager>.Instance.SelectTileData(_dropPoint_RightTop.x, _dropPoint_RightTop.y);
            // Right-top neighbor: this tile's side 1 must pair with the neighbor's side 4.
            if (tile.isFence[1] == false && _tile.isFence[4] == false)
            {
                _block = Singleton<CreateManager>.Instance.SelectBlockData(_dropPoint_RightTop.x, _dropPoint_RightTop.y);

                if (_block != null && _block.hexaObjectAttribute.isDropAble)
                {
                    if (_block.hexaObjectMoveController != null && _block.hexaObjectMoveController.currentStateType != HexaObjectMoveController.State.Moving)        //이동중이 아니면
                    {
                        _block.hexaObjectMoveController.FindRoute();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 블럭 드롭 시작 위치 추가
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void AddBlockDropStatPosition(int _x, int _y)
    {
        // Each call adds a new entry, even if the same position is already in the list.
        blockDropStatPosition.Add(new DataPos { x = _x, y = _y });
    }
}
