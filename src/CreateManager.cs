/*
 * Builds the match board by spawning pooled background tiles and blocks from level data and
 * recording them in GlobalDataManager's TileDataList and BlockDataList, two dictionaries keyed by
 * "x_y" strings from XYString. SetBackgroundTiles places tiles through SpawnBackgroundTile and
 * InsertTileData, which also reserves a null block slot for each new tile key; SetBlocks and the
 * other spawn paths then go through SpawnBlocks and InsertBlockData to fill those slots. Swaps,
 * removals and regenerated blocks update the same dictionaries, so the grid data stays in step
 * with the scene objects. Tiles marked as drop start points feed makeGameBlockPositionList, and
 * MakeSpecialBlock and CreateRandomBlock sequence their effects and callbacks on UniRx timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UniRx;
using PathologicalGames;

// 블록과 타일들을 생성한다.
public class CreateManager : Singleton<CreateManager> {
    /// <summary>
    /// Dummy blocks made by MakeFakeBlock. They are kept here rather than in BlockDataList, so
    /// DeleteFakeBlocks is the only way this class returns them to the "PoolManager_GameBlock"
    /// pool.
    /// </summary>
    private List<HexaObject> fakeBlocks = new List<HexaObject>();

    /// <summary>
    /// Parent for spawned background tiles; SpawnBackgroundTile attaches every tile from
    /// SetBackgroundTiles here. SetBlockAndTilesParent sets it from GameManager.
    /// </summary>
    public Transform backgroundTiles;
    /// <summary>
    /// Parent passed to SpawnBlocks by every spawn path in this class except MakeFakeBlock, which
    /// sets no parent.
    /// </summary>
    public Transform Blocks;

    /// <summary>
    /// Raised by one in SpawnBlocks for each Bomb obstacle spawned; this class only increments it
    /// and never resets it.
    /// </summary>
    public int BombCollectCount = 0;
    /// <summary>
    /// Highest positionY found among the drop-edge tiles in SetBlockDropStatPositions. It is only
    /// ever raised, so a smaller map loaded later keeps the earlier maximum unless something
    /// outside this class resets it.
    /// </summary>
    public int maxPositionY = 0;
    /// <summary>
    /// Reset to false at the start of SetBackgroundTiles, then set by SpawnBackgroundTile when any
    /// tile has a tileType from 105 to 124 inclusive.
    /// </summary>
    public bool isHaveTile = false;

    /// <summary>
    /// Alternate block and tile grids used when isSub is not zero; both are indexed with isSub - 2,
    /// so isSub 2 maps to list index 0. This class never allocates them, so they must be assigned
    /// before any call with a nonzero isSub.
    /// </summary>
    public List<Dictionary<string, HexaObject>> subBlockDataList;
    public List<Dictionary<string, TileObject>> subTileDataList;

    /// <summary>
    /// Cells where new blocks enter the board, filled through AddMakingBlockPos. Duplicates are not
    /// filtered, so calling SetBackgroundTiles and then ReMakeDropPosition without
    /// ResetMakeBlockPosition lists each start cell twice.
    /// </summary>
    private List<DataPos> makeGameBlockPositionList = new List<DataPos>();

    protected CreateManager() {} // guarantee this will be always a singleton only - can't use the constructor!

    // 마지막으로 변경한 데이터 위치
    public DataPos LastConvertSrcPos = new DataPos();
    /// <summary>
    /// Written at the start of each ConvertBlockData call so that RevertBlockData can replay the
    /// last swap in reverse.
    /// </summary>
    public DataPos LastConvertDstPos = new DataPos();

    void Awake() {
        // Registers the timeline subscription as soon as the component loads, so the
        // MakingBlock_End handler is in place before any block-making sequence starts.
        SetRxEvent();
    }

    public void GetUseBlock() {
    }

    /// <summary>
    /// Only idx 0 rebinds the parents to GameManager's BlocksObject and TilesObject; any other
    /// value leaves both fields unchanged.
    /// </summary>
    public void SetBlockAndTilesParent(int idx) {
        if (idx == 0) {
            Blocks = Singleton<GameManager>.Instance.BlocksObject.transform;
            backgroundTiles = Singleton<GameManager>.Instance.TilesObject.transform;
        } 
    }

    //블록위에서 떨어지는 위치 포지션 정하기
    public void SetBlockDropStatPositions(List<TileDataObject> resultTileDataList = null) {
        //기본 맵
        if (resultTileDataList == null) {
            //9가지 상황 설정
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(0, 6);
            // With no level data, this call and the ones around it hand DropManager seven fixed
            // (x, y) pairs: x 0 through 3 with y 6 and y 5, except that (3, 5) is not included.
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(0, 5);
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(1, 6);
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(1, 5);
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(2, 6);
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(2, 5);
            Singleton<DropManager>.Instance.AddBlockDropStatPosition(3, 6);
        } else {
            // With level data, tiles are sorted into nine slots by column and row parity: the slot
            // is 2*x, plus 1 when y is odd, for x 0 to 4, and x 4 has only an even-row slot. -1
            // marks an empty slot. A later tile in the list overwrites an earlier one in the same
            // slot; for example (1,7) then (1,9) both map to slot 3, and slot 3 ends as (1,9).
            // This branch does not register anything with DropManager.
            int[] positionX = new int[] {-1, -1, -1, -1, -1, -1, -1, -1, -1};
            int[] positionY = new int[] {-1, -1, -1, -1, -1, -1, -1, -1, -1};
            for (int i = 0; i < resultTileDataList.Count; i++) {
                if (resultTileDataList[i].positionX == 0 && resultTileDataList[i].positionY % 2 == 0) {
                    positionX[0] = resultTileDataList[i].positionX;
                    positionY[0] = resultTileDataList[i].positionY;
                }

                if (resultTileDataList[i].positionX == 0 && resultTileDataList[i].positionY % 2 == 1) {
                    positionX[1] = resultTileDataList[i].positionX;
                    positionY[1] = resultTileDataList[i].positionY;
                }
                
                if (resultTileDataList[i].positionX == 1 && resultTileDataList[i].positionY % 2 == 0) {
                    positionX[2] = resultTileDataList[i].positionX;
                    positionY[2] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 1 && resultTileDataList[i].positionY % 2 == 1) {
                    positionX[3] = resultTileDataList[i].positionX;
                    positionY[3] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 2 && resultTileDataList[i].positionY % 2 == 0) {
                    positionX[4] = resultTileDataList[i].positionX;
                    positionY[4] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 2 && resultTileDataList[i].positionY % 2 == 1) {
                    positionX[5] = resultTileDataList[i].positionX;
                    positionY[5] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 3 && resultTileDataList[i].positionY % 2 == 0) {
                    positionX[6] = resultTileDataList[i].positionX;
                    positionY[6] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 3 && resultTileDataList[i].positionY % 2 == 1) {
                    positionX[7] = resultTileDataList[i].positionX;
                    positionY[7] = resultTileDataList[i].positionY;
                }
                if (resultTileDataList[i].positionX == 4 && resultTileDataList[i].positionY % 2 == 0) {
                    positionX[8] = resultTileDataList[i].positionX;
                    positionY[8] = resultTileDataList[i].positionY;
                }
            }
            // Each filled slot can raise maxPositionY. With slots holding y values 4, 9 and 6 and
            // a previous maxPositionY of 0, the result is 9.
            for (int i = 0; i < 9; i++) {
                if (positionX[i] != -1 && positionY[i] != -1) {
                    if (maxPositionY < positionY[i]) {
                        maxPositionY = positionY[i];
                    }
                }
            }
        }
    }

    //배경 타일 생성
    public void SetBackgroundTiles(List<TileDataObject> resultTileDataList = null) {
        // Cleared first so that SpawnBackgroundTile can set it again for the current map only.
        isHaveTile = false;
        
        //기본 맵
        if (resultTileDataList == null) {
        } else {
            // topLimit becomes true if any tile sits in row 0 or 1, in a row above 14, in column 0
            // on an even row, or in column 4. SetScale receives the opposite value: a map that
            // stays in columns 1 to 3, rows 2 to 14, with column 0 used only on odd rows, gets
            // SetScale(true).
            bool topLimit = false;
            for (int i = 0; i < resultTileDataList.Count; i++) {
                // isSub 0 sends each tile to the global dictionaries rather than the sub grids.
                SpawnBackgroundTile(resultTileDataList[i].positionX, resultTileDataList[i].positionY, resultTileDataList[i], backgroundTiles, 0);

                if (resultTileDataList[i].positionY < 2 || resultTileDataList[i].positionY > 14) {
                    topLimit = true;
                }

                if (resultTileDataList[i].positionY % 2 == 0 && resultTileDataList[i].positionX == 0) {
                    topLimit = true;
                }

                if (resultTileDataList[i].positionX == 4) {
                    topLimit = true;
                }
                
                // A start tile with real coordinates adds one entry. If either coordinate were -1,
                // SetMakingBlockPositions would add its six default cells instead.
                if (resultTileDataList[i].isDropStartPoint) {
                    SetMakingBlockPositions(resultTileDataList[i].positionX, resultTileDataList[i].positionY);
                }
            }

            if (!topLimit) Singleton<GameManager>.Instance.SetScale(true);
            else Singleton<GameManager>.Instance.SetScale(false);
        }
    }

    /// <summary>
    /// Repeats the layout scan from SetBackgroundTiles without spawning any tiles: it recomputes
    /// maxPositionY, appends the start cells and applies SetScale again. The list is read without a
    /// null check, so callers must pass one. Call ResetMakeBlockPosition first if the earlier start
    /// cells should not stay in the list.
    /// </summary>
    public void ReMakeDropPosition(List<TileDataObject> resultTileDataList = null) {
        SetBlockDropStatPositions(resultTileDataList);

        bool topLimit = false;
        
        for (int i = 0; i < resultTileDataList.Count; i++) {
            if (resultTileDataList[i].positionY < 2 || resultTileDataList[i].positionY > 14) {
                topLimit = true;
            }

            if (resultTileDataList[i].positionY % 2 == 0 && resultTileDataList[i].positionX == 0) {
                topLimit = true;
            }

            if (resultTileDataList[i].positionX == 4) {
                topLimit = true;
            }
                
            if (resultTileDataList[i].isDropStartPoint) {
                SetMakingBlockPositions(resultTileDataList[i].positionX, resultTileDataList[i].positionY);
            }
        }
        
        if(!topLimit) Singleton<GameManager>.Instance.SetScale(true);
        else Singleton<GameManager>.Instance.SetScale(false);

    }

    public void SetBackgroundTilesSub(List<TileDataObject> resultTileDataList = null, int idx = 0) {
        //기본 맵
        if (resultTileDataList == null) {
        }
    }

    /// <summary>
    /// 백그라운드 Tile 생성
    /// </summary>
    private void SpawnBackgroundTile(int x, int y, TileDataObject tile = null, Transform tileTr = null, int isSub = 0) {
        // Takes a tile from the "PoolManager_GameUI" pool. SetParent with worldPositionStays false
        // makes the following localPosition relative to tileTr. The tile argument is read without
        // a null check, so callers must pass one.
        Transform tileItem = PoolManager.Pools["PoolManager_GameUI"].Spawn("BackgroundTile");
        tileItem.SetParent(tileTr, false);
        tileItem.localPosition = Singleton<ObjectUtils>.Instance.GetPosTile(x, y);

        if (tile.tileType >= 105 && tile.tileType <= 124) {
            isHaveTile = true;
        }
        TileObject targetTileObject = tileItem.GetComponent<TileObject>();
        // The integer fields are cast straight to the enums. SetTile comes after all attributes
        // are assigned, so it sees the final type, layer, index and position.
        targetTileObject.tileObjectAttribute.tileType = (TileObjectDefine.TileType)tile.tileType;
        targetTileObject.tileObjectAttribute.topLayerType = (TileObjectDefine.TopLayerType)tile.topLayerType;
        targetTileObject.tileObjectAttribute.tileIndex = tile.tileIndex;
        targetTileObject.tileObjectAttribute.x = x;
        targetTileObject.tileObjectAttribute.y = y;
        targetTileObject.SetTile();

        // Registers the tile in the global dictionary for isSub 0. This also reserves a null
        // BlockDataList slot at the same key, and later block spawns and GetRandomBlock rely on
        // that slot.
        InsertTileData(targetTileObject, isSub);
        
        // A Warp_Start top layer stores this tile's grid position in StartWarp under its
        // tileIndex, so the warp can be looked up by index later.
        if (targetTileObject.tileObjectAttribute.topLayerType == TileObjectDefine.TopLayerType.Warp_Start) {
            GlobalDataManager.Instance.StartWarp.Add(targetTileObject.tileObjectAttribute.tileIndex, new Vector2(x, y));
        }
    }
    


    //게임에서 쓰는 타일들을 생성
    public void SetGameTiles() {
    }


    //랜덤 블록을 생성
    public void CreateRandomBlock(int posX, int posY, HexaObjectDefine.ColorType colorType) {
        //기본맵 
        Transform createBlock = null;

        // When GameManager has no random pool (null here, or empty in the next check), a plain
        // Normal block of the given colour is spawned, and only while showedSubLevelCount is 0.
        // The early return skips the quest counters and the effect below.
        if (Singleton<GameManager>.Instance.randomBlockList == null) {
            if (Singleton<GameManager>.Instance.showedSubLevelCount == 0)
                createBlock = SpawnBlocks(posX, posY, colorType, HexaObjectDefine.BlockType.Normal, HexaObjectDefine.ObstacleType.None, 0, true, true, true, false, HexaObjectDefine.ObstacleLayerType.None, Blocks);
            return;
        }

        if (Singleton<GameManager>.Instance.randomBlockList.Count == 0) {
            if (Singleton<GameManager>.Instance.showedSubLevelCount == 0)
                createBlock = SpawnBlocks(posX, posY, colorType, HexaObjectDefine.BlockType.Normal, HexaObjectDefine.ObstacleType.None, 0, true, true, true, false, HexaObjectDefine.ObstacleLayerType.None, Blocks);
            return;
        }

        // Each entry in randomBlockList has the same chance of being drawn.
        var randomObject = Singleton<GameManager>.Instance.randomBlockList[Random.Range(0, Singleton<GameManager>.Instance.randomBlockList.Count)];

        // A Stripe1 entry becomes Stripe1, Stripe2 or Stripe3 with equal odds, for this block only.
        var blockType = randomObject.blockType;
        if (blockType == HexaObjectDefine.BlockType.Stripe1) {
            int randomIndex = Random.Range(0, 3);
            if (randomIndex == 0)
                blockType = HexaObjectDefine.BlockType.Stripe1;
            else if (randomIndex == 1)
                blockType = HexaObjectDefine.BlockType.Stripe2;
            else
                blockType = HexaObjectDefine.BlockType.Stripe3;
        }

        // Entries without an obstacle get a layer drawn uniformly from randomLayerList, so that
        // list must not be empty here. Entries with an obstacle keep the layer stored on the
        // entry.
        if (randomObject.obstacleType == HexaObjectDefine.ObstacleType.None) {
            HexaObjectDefine.ObstacleLayerType layerType = Singleton<GameManager>.Instance.randomLayerList[Random.Range(0, Singleton<GameManager>.Instance.randomLayerList.Count)];
            if (Singleton<GameManager>.Instance.showedSubLevelCount == 0)
                createBlock = SpawnBlocks(posX, posY, colorType, blockType, randomObject.obstacleType, randomObject.modeIndex, true, true, true, false, layerType, Blocks);
            // Only the listed layers report the cell to MatchManager as changed, so it can be
            // checked for matches. Any other drawn layer, such as a Jandi or Pack layer, skips
            // this call. The call runs even when showedSubLevelCount prevented the spawn.
            switch (layerType) {
                case HexaObjectDefine.ObstacleLayerType.Tick_1:
                case HexaObjectDefine.ObstacleLayerType.Tick_2:
                case HexaObjectDefine.ObstacleLayerType.Bubble:
                case HexaObjectDefine.ObstacleLayerType.None:
                case HexaObjectDefine.ObstacleLayerType.Blank:
                    Singleton<MatchManager>.Instance.AddChangedPosition(posX, posY);
                    break;
            }
        } else {
            if (Singleton<GameManager>.Instance.showedSubLevelCount == 0)
                createBlock = SpawnBlocks(posX, posY, colorType, blockType, randomObject.obstacleType, randomObject.modeIndex, true, true, true, false, randomObject.obstacleLayrtType, Blocks);
        }

        // Each recognized colour adds one to its quest_*_block_remove counter and picks its own
        // random-box effect. Any other colour falls back to the blue effect with no counter
        // change. These counters change whether or not a block was spawned above.
        string fx = "FX_RandomBox_B";
        
        if (colorType == HexaObjectDefine.ColorType.Red) {
            GameGlobalData.quest_red_block_remove++;
            fx = "FX_RandomBox_R";
        } else if (colorType == HexaObjectDefine.ColorType.Orange) {
            GameGlobalData.quest_orange_block_remove++;
            fx = "FX_RandomBox_O";
        } else if (colorType == HexaObjectDefine.ColorType.Yellow) {
            GameGlobalData.quest_yellow_block_remove++;
            fx = "FX_RandomBox_Y";
        } else if (colorType == HexaObjectDefine.ColorType.Green) {
            GameGlobalData.quest_green_block_remove++;
            fx = "FX_RandomBox_G";
        } else if (colorType == HexaObjectDefine.ColorType.Blue) {
            GameGlobalData.quest_blue_block_remove++;
            fx = "FX_RandomBox_B";
        } else if (colorType == HexaObjectDefine.ColorType.Purple) {
            GameGlobalData.quest_purple_block_remove++;
            fx = "FX_RandomBox_PP";
        } else if (colorType == HexaObjectDefine.ColorType.Pink) {
            GameGlobalData.quest_pink_block_remove++;
            fx = "FX_RandomBox_P";
        } else {
            fx = "FX_RandomBox_B";
        }
        
        AudioManager.PlayEffect(SoundCommon.RANDOM_BOX);
        // The effect is taken from the "PoolManager_CollectEffect" pool and returned after 0.75 s.
        // The IsSpawned check prevents a second despawn if something else already returned the
        // effect.
        var destroyFX = PoolManager.Pools["PoolManager_CollectEffect"].Spawn(fx);
        destroyFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
        Observable.Timer(TimeSpan.FromSeconds(0.75f)).Subscribe(_ => {
            if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(destroyFX)) {
                PoolManager.Pools["PoolManager_CollectEffect"].Despawn(destroyFX);
            }
        }); 
        
        
    }

    ////블록을 생성
    public void SetBlocks(List<BlockDataObject> resultBlockDataList = null) {
        //기본 맵
        if (resultBlockDataList == null) {
        } else {
            // Each level entry is spawned onto the main board with isSub defaulting to 0. Its
            // integer fields are cast to the block enums unchecked.
            for (int i = 0; i < resultBlockDataList.Count; i++) {
                SpawnBlocks(resultBlockDataList[i].positionX,
                    resultBlockDataList[i].positionY,
                    (HexaObjectDefine.ColorType) resultBlockDataList[i].colorType,
                    (HexaObjectDefine.BlockType) resultBlockDataList[i].blockType,
                    (HexaObjectDefine.ObstacleType) resultBlockDataList[i].obstacleType,
                    resultBlockDataList[i].modeIndex,
                    resultBlockDataList[i].isSwappable,
                    resultBlockDataList[i].isDroppable,
                    resultBlockDataList[i].isShufflable,
                    resultBlockDataList[i].isObstacle,
                    (HexaObjectDefine.ObstacleLayerType) resultBlockDataList[i].obstacleLayerType, Blocks);
            }
        }
    }

    public void SetSubBlocks(List<BlockDataObject> resultBlockDataList = null, int idx = 0) {
        //기본 맵
        if (resultBlockDataList == null) {
        }
    }

    // 블럭을 매칭이 항상 되는 더미 블록으로 변경.
    public void MakeFakeBlock(int x, int y) {
        // Uses the Normal_Block prefab but records the Fake block type with Random as its colour.
        // Unlike SpawnBlocks, Random is not resolved to a concrete colour here.
        Transform createBlock = null;
        createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Normal_Block");
        createBlock.GetComponent<NormalBlockSelector>().SetColor(HexaObjectDefine.ColorType.Random);

        createBlock.localScale = new Vector3(1f, 1f, 1f);
        createBlock.localPosition = Singleton<ObjectUtils>.Instance.GetPos(x, y) +
                                    new Vector2(0, 0.03f);

        // The block can be removed but cannot swap, drop or shuffle, so it stays in its cell. It
        // is never passed to InsertBlockData, so SelectBlockData does not see it; fakeBlocks is
        // the only record of it.
        HexaObject createHexObject = createBlock.GetComponent<HexaObject>();
        createHexObject.hexaObjectAttribute.x = x;
        createHexObject.hexaObjectAttribute.y = y;
        createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.Random;
        createHexObject.hexaObjectAttribute.blockType = HexaObjectDefine.BlockType.Fake;
        createHexObject.hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.None;
        createHexObject.hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.None;
        createHexObject.hexaObjectAttribute.isSpecialBlock = false;
        createHexObject.hexaObjectAttribute.isRemoveAble = true;
        createHexObject.hexaObjectAttribute.isSwapAble = false;
        createHexObject.hexaObjectAttribute.isDropAble = false;
        createHexObject.hexaObjectAttribute.isShuffleAble = false;
        if (fakeBlocks == null) {
            fakeBlocks = new List<HexaObject>();
        }

        fakeBlocks.Add(createHexObject);
    }

    // 더미 블럭 삭제
    public void DeleteFakeBlocks() {
        // Every tracked dummy goes back to the block pool before the list is emptied.
        // BlockDataList is left alone, since the dummies were never stored there.
        if (fakeBlocks != null) {
            for (var i = 0; i < fakeBlocks.Count; i++) {
                PoolManager.Pools["PoolManager_GameBlock"].Despawn(fakeBlocks[i].transform);
            }

            fakeBlocks.Clear();
        }
    }

    //블록만 생성
    Transform SpawnBlocks(int x, int y, HexaObjectDefine.ColorType colorType, HexaObjectDefine.BlockType blockType, HexaObjectDefine.ObstacleType obstacleType, int modeIndex, bool isSwapAble, bool isDropAble, bool isSuffleAble, bool isObstacle, HexaObjectDefine.ObstacleLayerType obstacleLayerType, Transform blocksTransform, int isSub = 0) {
        // A prefab is chosen in priority order: Jandi layers first, then the Normal block type,
        // then each obstacle type, and finally Special_Block for anything else. The order matters:
        // a Normal block type with a Bomb obstacle matches the Normal check first and becomes a
        // Normal_Block with no bomb state. After the prefab comes placement, attribute setup, flag
        // rules, InitBlock and registration. The isSwapAble, isDropAble and isSuffleAble arguments
        // are not read; the flags come from the type rules below.
        Transform createBlock = null;
        // A Random colour becomes a concrete colour from randomColorList, but only on the main
        // board (isSub 0) and only when the list has entries. Otherwise colorType stays Random.
        if (colorType == HexaObjectDefine.ColorType.Random && GameGlobalData.randomColorList != null) {
            if (GameGlobalData.randomColorList.Count > 0) {
                if (isSub == 0) {
                    colorType = GameGlobalData.randomColorList[Random.Range(0, GameGlobalData.randomColorList.Count)];
                }
            }
        }
        
        // The five Jandi layers share the JandiBlock prefab and differ only in the image index 0
        // to 4. A Bunny obstacle under the layer is flagged on the component.
        if (obstacleLayerType.Equals(HexaObjectDefine.ObstacleLayerType.Jandi_1)) {
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JandiBlock");
            if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bunny)) {
                createBlock.GetComponent<Jandi_Block>().isBunny = true;
            } else {
                createBlock.GetComponent<Jandi_Block>().isBunny = false;
            }

            createBlock.GetComponent<Jandi_Block>().SetImage(0);
            
        } else if (obstacleLayerType.Equals(HexaObjectDefine.ObstacleLayerType.Jandi_2)) {
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JandiBlock");
            if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bunny)) {
                createBlock.GetComponent<Jandi_Block>().isBunny = true;
            } else {
                createBlock.GetComponent<Jandi_Block>().isBunny = false;
            }

            createBlock.GetComponent<Jandi_Block>().SetImage(1);
        } else if (obstacleLayerType.Equals(HexaObjectDefine.ObstacleLayerType.Jandi_3)) {
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JandiBlock");
            if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bunny)) {
                createBlock.GetComponent<Jandi_Block>().isBunny = true;
            } else {
                createBlock.GetComponent<Jandi_Block>().isBunny = false;
            }

            createBlock.GetComponent<Jandi_Block>().SetImage(2);
        } else if (obstacleLayerType.Equals(HexaObjectDefine.ObstacleLayerType.Jandi_4)) {
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JandiBlock");
            if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bunny)) {
                createBlock.GetComponent<Jandi_Block>().isBunny = true;
            } else {
                createBlock.GetComponent<Jandi_Block>().isBunny = false;
            }

            createBlock.GetComponent<Jandi_Block>().SetImage(3);
        } else if (obstacleLayerType.Equals(HexaObjectDefine.ObstacleLayerType.Jandi_5)) {
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JandiBlock");
            if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bunny)) {
                createBlock.GetComponent<Jandi_Block>().isBunny = true;
            } else {
                createBlock.GetComponent<Jandi_Block>().isBunny = false;
            }

            createBlock.GetComponent<Jandi_Block>().SetImage(4);
        } else if (blockType.Equals(HexaObjectDefine.BlockType.Normal)) {//normal
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Normal_Block");
            createBlock.GetComponent<NormalBlockSelector>().SetColor(colorType);
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Bomb)) {//bomb
            // modeIndex 1 to 4 selects bomb Step_1 to Step_4. Any other value leaves currentState
            // as it is on the pooled object. Setting the block type to Blank means no flag case
            // below matches, since none names Bomb, so the bomb takes the final else flags.
            BombCollectCount++;
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Bomb_Block");
            if (modeIndex == 1) {
                createBlock.GetComponent<Bomb_Block>().currentState = Bomb_Block.State.Step_1;
            } else if (modeIndex == 2) {
                createBlock.GetComponent<Bomb_Block>().currentState = Bomb_Block.State.Step_2;
            } else if (modeIndex == 3) {
                createBlock.GetComponent<Bomb_Block>().currentState = Bomb_Block.State.Step_3;
            } else if (modeIndex == 4) {
                createBlock.GetComponent<Bomb_Block>().currentState = Bomb_Block.State.Step_4;
            }
            blockType = HexaObjectDefine.BlockType.Blank;
            obstacleType = HexaObjectDefine.ObstacleType.Bomb;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PocketBall)) {//poketball
            // Each pocket ball spawned adds one to the global pocketBallCount.
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Poketball_Block");
            GameGlobalData.pocketBallCount++;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Lego)) {//lego
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("LegoBlcok");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.TopSpin)) {//topspin
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("TopSpinBlock");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Pierrot)) {//pierrot
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("JackBlock");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PogoStick_Start)) {//pogo start
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("PogoStart");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PogoStick_End)) {//pogo end
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("PogoEnd");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Pack)) {//pack
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("PackBlock");
        }else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.RandomBox)){
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("RandomBox_Block");
            // The random box uses the colour that was resolved above, so a Random request shows a
            // concrete colour when randomColorList has entries.
            createBlock.GetComponent<RandomBox_Block>().SetColor(colorType);
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Cushion)) {//cushion
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Cushion");
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.BubbleFish_L) || obstacleType.Equals(HexaObjectDefine.ObstacleType.BubbleFish_R)) {
            // Both bubble-fish directions share one prefab. The direction image is set further
            // down from obstacleType.
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("BubbleFishBlock");
        }
        else { //0610 끝부분에서 무조건 생성되는 특수블록 블록 조정
            // This fallback handles every remaining combination, such as a Stripe, Triangle, Star,
            // Fly or Rainbow block type with no obstacle. SetTypeAndColor picks the visual from
            // the pair.
            createBlock = PoolManager.Pools["PoolManager_GameBlock"].Spawn("Special_Block");
            createBlock.GetComponent<SpecialBlockSelector>().SetTypeAndColor(blockType, colorType);
        }

        // Pooled objects can come back rescaled, so scale is reset before reparenting. The small
        // 0.03 y offset is added on top of the grid position from ObjectUtils.GetPos.
        createBlock.localScale = new Vector3(1f, 1f, 1f);
        createBlock.SetParent(blocksTransform, false);
        createBlock.localPosition = Singleton<ObjectUtils>.Instance.GetPos(x, y) +
                                    new Vector2(0, 0.03f);

        HexaObject createHexObject = createBlock.GetComponent<HexaObject>();
        createHexObject.hexaObjectAttribute.x = x;
        createHexObject.hexaObjectAttribute.y = y;
        // The attributes record the resolved colour and the possibly rewritten types. For a Bomb
        // the stored block type is therefore Blank.
        createHexObject.hexaObjectAttribute.colorType = colorType;
        createHexObject.hexaObjectAttribute.blockType = blockType;
        createHexObject.hexaObjectAttribute.obstacleType = obstacleType;
        createHexObject.hexaObjectAttribute.obstacleLayerType = obstacleLayerType;
        createHexObject.hexaObjectAttribute.modeIndex = modeIndex;
        createHexObject.hexaObjectAttribute.isObstacle = isObstacle;
        createHexObject.hexaObjectAttribute.isAround = false;
        createHexObject.hexaObjectAttribute.isPoint = false;
        
        // For Jandi layers the local types are rewritten to Blank and to None (unless the obstacle
        // is Bunny) before the flag chain, so the chain falls to its last else. The Jandi layer
        // case further down then overrides those flags.
        if (obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3 ||
            obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5) {
            blockType = HexaObjectDefine.BlockType.Blank;
            if (obstacleType != HexaObjectDefine.ObstacleType.Bunny) {
                obstacleType = HexaObjectDefine.ObstacleType.None;
            }
        }

        // First match wins. Normal and Rainbow are tested on the block type before any obstacle
        // case. Normal is fully interactive; Rainbow cannot shuffle and carries no colour;
        // obstacles such as PocketBall, Pierrot, Pogo and Pack are locked in place and cannot be
        // removed.
        if (blockType.Equals(HexaObjectDefine.BlockType.Normal)) {
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = true;
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = true;
        } else if (blockType.Equals(HexaObjectDefine.BlockType.Rainbow)) {
            createHexObject.hexaObjectAttribute.isSpecialBlock = true;
            createHexObject.hexaObjectAttribute.isRemoveAble = true;
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PocketBall)) {
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createBlock.GetComponent<Pocket_Block>().SetActive();
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Lego)) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createBlock.GetComponent<Lego_Block>().SetImage();
        }else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.TopSpin)) {
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createBlock.GetComponent<TopSpinBlock>().SetTopSpin();
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Pierrot)) {
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;            
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PogoStick_Start)) {
            // The pogo start is moved to local z -1, in front of blocks at the default depth.
            createBlock.localPosition = new Vector3(createBlock.localPosition.x, createBlock.localPosition.y, -1.0f);
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.PogoStick_End)) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Pack)) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.RandomBox)) {
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = true;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = true;
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.Cushion)) {
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createBlock.GetComponent<Cushion_Block>().SetCushion();
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.BubbleFish_L)) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createBlock.GetComponent<BubbleFish_Block>().SetImage(0);
            // Both bubble-fish directions register with GameManager.BubbleFishObject after their
            // image is set.
            Singleton<GameManager>.Instance.BubbleFishObject.Add(createHexObject);
        } else if (obstacleType.Equals(HexaObjectDefine.ObstacleType.BubbleFish_R)) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            createBlock.GetComponent<BubbleFish_Block>().SetImage(1);
            Singleton<GameManager>.Instance.BubbleFishObject.Add(createHexObject);
        } else {
            // Reached by the special block types and by any obstacle without its own case, such as
            // Bomb and Bubble.
            createHexObject.hexaObjectAttribute.isSpecialBlock = true;
            createHexObject.hexaObjectAttribute.isRemoveAble = true;
            createHexObject.hexaObjectAttribute.isSwapAble = true;
            createHexObject.hexaObjectAttribute.isDropAble = true;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
        }

        // Layer rules run after the type rules, so they win. Tick layers freeze movement. Pack
        // layers also block removal and call StopDeleteLayer. Jandi writes Blank, None colour and,
        // unless the obstacle is Bunny, a None obstacle type directly into the attributes. Jandi
        // blocks with a Bunny obstacle are added to GameManager.BunnyObjects. A Bubble layer
        // changes nothing here.
        if (obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
        } else if (obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.StopDeleteLayer();
        } else if (obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3 ||
                   obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4 || obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5) {
            createHexObject.hexaObjectAttribute.isSwapAble = false;
            createHexObject.hexaObjectAttribute.isDropAble = false;
            createHexObject.hexaObjectAttribute.isShuffleAble = false;
            createHexObject.hexaObjectAttribute.isSpecialBlock = false;
            createHexObject.hexaObjectAttribute.isRemoveAble = false;
            createHexObject.hexaObjectAttribute.isObstacle = true;
            createHexObject.hexaObjectAttribute.blockType = HexaObjectDefine.BlockType.Blank;
            if (obstacleType != HexaObjectDefine.ObstacleType.Bunny) {
                createHexObject.hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.None;
            }
            createHexObject.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            if (obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
                Singleton<GameManager>.Instance.BunnyObjects.Add(createHexObject);
            } 
        } else if (obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble) {
        }
        
        // InitBlock runs once every attribute and flag is final. InsertBlockData then stores the
        // block, but only if its slot is missing or null; an occupied slot keeps its old block.
        createHexObject.InitBlock();
        InsertBlockData(createHexObject, isSub);
        return createBlock;
    }

    // 타일을 데이터에 입력.
    void InsertTileData(TileObject tile, int isSub = 0) {
        // Coordinates outside 0 to 4 and 0 to 16 give an empty-string key, so all such tiles
        // collide on a single entry.
        var xyString = XYString(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y);
        // Sub grids are chosen by isSub - 2. They follow the same add-or-fill-if-null rule and
        // never reserve block slots.
        if (isSub != 0) {
            if (!subTileDataList[isSub - 2].ContainsKey(xyString)) {
                subTileDataList[isSub - 2].Add(xyString, tile);
            } else {
                if (subTileDataList[isSub - 2][xyString] == null) {
                    subTileDataList[isSub - 2][xyString] = tile;
                }
            }

            return;
        }

        // The first tile stored at a key is kept. A later tile replaces it only if the slot holds
        // null.
        if (!GlobalDataManager.Instance.TileDataList.ContainsKey(xyString)) {
            GlobalDataManager.Instance.TileDataList.Add(xyString, tile);
        } else {
            if (GlobalDataManager.Instance.TileDataList[xyString] == null)
                GlobalDataManager.Instance.TileDataList[xyString] = tile;
        }

        // Reserving a null block slot here gives BlockDataList a key for every tile cell,
        // including cells that stay empty.
        if (!GlobalDataManager.Instance.BlockDataList.ContainsKey(xyString)) {
            GlobalDataManager.Instance.BlockDataList.Add(xyString, null);
        }
    }

    // 타일을 데이터에서 선택.
    public TileObject SelectTileData(int x, int y) {
        // Returns null both for an unknown cell and for a known cell whose slot holds null.
        TileObject tileObject = null;
        string key = XYString(x, y);
        if (GlobalDataManager.Instance.TileDataList.ContainsKey(key)) {
            tileObject = GlobalDataManager.Instance.TileDataList[key];
        }

        return tileObject;
    }

    //생성 블록들의 떨어지는 속도 초기화
    public void InitCreateTileVelocity() {
        // Each entry cell that has a tile gets its createBlockVelocity reset to
        // GameGlobalData.dropFirstVelocity. Entry cells without a tile are skipped.
        for(int i = 0; i < makeGameBlockPositionList.Count; i++) {
            TileObject tileObject = SelectTileData(makeGameBlockPositionList[i].x, makeGameBlockPositionList[i].y);
            if(tileObject != null)
                tileObject.tileObjectAttribute.createBlockVelocity = GameGlobalData.dropFirstVelocity;
        }
    }
    
    
    /// <summary>
    /// Precomputed "x_y" keys for a 5 by 17 grid, so lookups return a stored string instead of
    /// building a new one each call. Row index is x and column index is y.
    /// </summary>
    static readonly string[,] xy = new string[,] {
        { "0_0", "0_1", "0_2", "0_3", "0_4", "0_5", "0_6", "0_7", "0_8", "0_9", "0_10", "0_11", "0_12", "0_13", "0_14", "0_15", "0_16" },
        { "1_0", "1_1", "1_2", "1_3", "1_4", "1_5", "1_6", "1_7", "1_8", "1_9", "1_10", "1_11", "1_12", "1_13", "1_14", "1_15", "1_16" },
        { "2_0", "2_1", "2_2", "2_3", "2_4", "2_5", "2_6", "2_7", "2_8", "2_9", "2_10", "2_11", "2_12", "2_13", "2_14", "2_15", "2_16" },
        { "3_0", "3_1", "3_2", "3_3", "3_4", "3_5", "3_6", "3_7", "3_8", "3_9", "3_10", "3_11", "3_12", "3_13", "3_14", "3_15", "3_16" },
        { "4_0", "4_1", "4_2", "4_3", "4_4", "4_5", "4_6", "4_7", "4_8", "4_9", "4_10", "4_11", "4_12", "4_13", "4_14", "4_15", "4_16" }, };
    /// <summary>
    /// For example, XYString(2, 11) returns "2_11", while XYString(5, 0) or XYString(0, -1) returns
    /// the empty string.
    /// </summary>
    public string XYString(int x, int y) {
        if (x < 0 || y < 0 || x > 4 || y > 16)
            return string.Empty;
        return xy[x, y];
    }

    // 블럭을 데이터에 입력.
    public void InsertBlockData(HexaObject block, int isSub = 0) {
        // Uses the same key and add-or-fill-if-null rules as InsertTileData, including the isSub -
        // 2 sub-grid path, which returns before the Pierrot check.
        string xyString = XYString(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        if (isSub != 0) {
            if (!subBlockDataList[isSub - 2].ContainsKey(xyString)) {
                subBlockDataList[isSub - 2].Add(xyString, block);
            } else {
                if (subBlockDataList[isSub - 2][xyString] == null) {
                    subBlockDataList[isSub - 2][xyString] = block;
                }
            }

            return;
        }

        if (!GlobalDataManager.Instance.BlockDataList.ContainsKey(xyString)) {
            GlobalDataManager.Instance.BlockDataList.Add(xyString, block);
        } else {
            if (GlobalDataManager.Instance.BlockDataList[xyString] == null)
                GlobalDataManager.Instance.BlockDataList[xyString] = block;
        }

        // A Pierrot is appended to JackBlockList even if the slot was already occupied and the
        // block was not stored.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
            Singleton<GameManager>.Instance.JackBlockList.Add(block);
        }
    }

    // 블럭을 데이터에서 선택.
    public HexaObject SelectBlockData(int x, int y) {
        // Returns null for an unknown cell or an empty slot. The key comes from XYString, so
        // out-of-range coordinates read the empty-string entry.
        HexaObject blockObject = null;
        string key = XYString(x, y);
        if (GlobalDataManager.Instance.BlockDataList.ContainsKey(key)) {
            blockObject = GlobalDataManager.Instance.BlockDataList[key];
        }

        return blockObject;
    }

    // 맵 내에서 랜덤한 블럭을 선택.
    public HexaObject GetRandomBlock() {
        // Draws random keys until one maps to a block, so callers need at least one occupied slot
        // for the loop to finish. ElementAt walks the key collection, so each draw costs time in
        // proportion to the number of cells.
        HexaObject blockObject = null;
        while (blockObject == null) {
            string xyString = GlobalDataManager.Instance.BlockDataList.Keys.ElementAt(
                Random.Range(0, GlobalDataManager.Instance.BlockDataList.Keys.Count));
            blockObject = GlobalDataManager.Instance.BlockDataList[xyString];
        }

        return blockObject;
    }

    // 블럭을 데이터에서 삭제.
    public void DeleteBlockData(HexaObject block, bool isDestroy = true) {
        // Stripe1 to Stripe3, Triangle, Star, Fly and Rainbow removals each raise their own quest
        // counter, even when the block is not found in BlockDataList below.
        if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1
            || block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2
            || block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3) {
            GameGlobalData.quest_rocket_remove++;
        } else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle) {
            GameGlobalData.quest_tnt_remove++;
        } else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star) {
            GameGlobalData.quest_turtle_remove++;
        } else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly) {
            GameGlobalData.quest_boomerang_remove++;
        } else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow) {
            GameGlobalData.quest_ufo_remove++;
        }

        // ContainsValue scans the whole dictionary. The slot to clear is found from the block's
        // recorded x and y, and the key is kept with a null value so the cell can be filled again.
        if (GlobalDataManager.Instance.BlockDataList.ContainsValue(block)) {
            GlobalDataManager.Instance.BlockDataList[XYString(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y)] = null;
        }

        if (isDestroy) {
        }
    }

    // 블럭의 데이터를 직전의 블럭 이동으로 인한 변경을 원래로 되돌림.
    public void RevertBlockData() {
        // Replays ConvertBlockData with source and destination exchanged. That call records the
        // reversed pair, so a second RevertBlockData swaps the blocks back again.
        ConvertBlockData(LastConvertDstPos.x, LastConvertDstPos.y, LastConvertSrcPos.x, LastConvertSrcPos.y);
    }

    // 블럭의 스왑으로 인하여 기존 포지션의 배치를 변경.
    public void ConvertBlockData(int srcPosX, int srcPosY, int dstPosX, int dstPosY) {
        // The pair is recorded before anything moves, so RevertBlockData can undo this exact call.
        LastConvertSrcPos.x = srcPosX;
        LastConvertSrcPos.y = srcPosY;
        LastConvertDstPos.x = dstPosX;
        LastConvertDstPos.y = dstPosY;

        // Both blocks are read before either slot is written, so the swap is not affected by write
        // order. Either block may be null.
        HexaObject srcBlockObject = SelectBlockData(srcPosX, srcPosY);
        HexaObject dstBlockObject = SelectBlockData(dstPosX, dstPosY);


        if (srcBlockObject != null) {
            srcBlockObject.hexaObjectAttribute.x = dstPosX;
            srcBlockObject.hexaObjectAttribute.y = dstPosY;
        }

        if (dstBlockObject != null) {
            dstBlockObject.hexaObjectAttribute.x = srcPosX;
            dstBlockObject.hexaObjectAttribute.y = srcPosY;
        }

        // Slots are written through the indexer, which creates missing keys. For example, block A
        // at (1,3) and an empty (1,4) end with A's x and y set to (1,4), "1_4" holding A and "1_3"
        // holding null.
        GlobalDataManager.Instance.BlockDataList[XYString(srcPosX, srcPosY)] = dstBlockObject;
        GlobalDataManager.Instance.BlockDataList[XYString(dstPosX, dstPosY)] = srcBlockObject;
    }

    // 블록 스폰 관련 데이터 상황인지 추적하는 노드
    public void SetRxEvent() {
        // ObserveEveryValueChanged polls the property each frame and emits only when the value
        // changes. The handler therefore runs once per switch into MakingBlock_End: it resets the
        // swap state and then moves the timeline on to Making_End.
        Singleton<TimelineManager>.Instance.currentEventTypeRxProp
            .ObserveEveryValueChanged(x => x.Value)
            .Subscribe(x => {
                if (x == TimelineManager.EventType.MakingBlock_End) {
                    Singleton<MoveManager>.Instance.RevertSwapBlock_Reset();
                    Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Making_End);
                }
            });
    }



    //0610 블록생성
    public void ResetMakeBlockPosition() {
        // Empties the entry-cell list in place, so later AddMakingBlockPos calls start from
        // nothing.
        if (makeGameBlockPositionList != null) {
            makeGameBlockPositionList.Clear();
        }
    }

    //일반 블럭 리생성
    public void MakeNormalBlock_Re(int posX, int posY) {
        // The refill source is chosen by the column and row parity of the cell: small is 2*posX,
        // plus 1 when posY is odd. For example, (2,7) gives 5 and (3,4) gives 6, the same slot
        // scheme SetBlockDropStatPositions uses.
        int right = posY;
        if (posY % 2 == 1) right = 1;
        else right = 0;
        
        int small = posX * 2 + right;
        
        DropObjectType dropObjectType = null;
        // Queued drops in dropAddList[small] are used first, oldest entry first. When no list
        // exists or the queue is empty, an entry is drawn uniformly from
        // GetRandomBlockList[small].
        if (Singleton<GameManager>.Instance.dropAddList != null) {
            if (Singleton<GameManager>.Instance.dropAddList[small].Count > 0) {
                dropObjectType = Singleton<GameManager>.Instance.dropAddList[small][0];
                Singleton<GameManager>.Instance.dropAddList[small].Remove(dropObjectType);
            } else {
                dropObjectType = Singleton<GameManager>.Instance.GetRandomBlockList[small][Random.Range(0, Singleton<GameManager>.Instance.GetRandomBlockList[small].Count)];
            }
        } else {
            dropObjectType = Singleton<GameManager>.Instance.GetRandomBlockList[small][Random.Range(0, Singleton<GameManager>.Instance.GetRandomBlockList[small].Count)];
        }
        
        Transform block = null;
        if (Singleton<GameManager>.Instance.showedSubLevelCount == 0) {
            // A Bubble obstacle entry becomes a Normal block of random colour with a Bubble layer,
            // instead of an obstacle block.
            if (dropObjectType.obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
                block = SpawnBlocks(posX, posY, HexaObjectDefine.ColorType.Random, HexaObjectDefine.BlockType.Normal, HexaObjectDefine.ObstacleType.None, dropObjectType.modeIndex, true, true, true, false, HexaObjectDefine.ObstacleLayerType.Bubble, CreateManager.Instance.Blocks);
            } else {
                block = SpawnBlocks(posX, posY, dropObjectType.colorType, dropObjectType.blockType, dropObjectType.obstacleType, dropObjectType.modeIndex, true, true, true, false, HexaObjectDefine.ObstacleLayerType.None, CreateManager.Instance.Blocks);
            }
        }

        // DOKill(false) stops tweens on the pooled transform without jumping them to their end.
        // The block is then placed at the position GetPos gives for posY - 2, so it moves into its
        // cell from there.
        block.DOKill(false);
        block.localPosition = Singleton<ObjectUtils>.Instance.GetPos(posX, posY - 2) ;

        // The new block is read back from BlockDataList. This assumes the cell's slot was empty,
        // so InsertBlockData stored this block there. SetTargetSlot then directs the block's move
        // controller to (posX, posY).
        HexaObject createdBlock = CreateManager.Instance.SelectBlockData(posX, posY);

        DataPos dataPos = new DataPos();
        dataPos.x = posX;
        dataPos.y = posY;
        
        createdBlock.hexaObjectMoveController.SetTargetSlot(dataPos);
    }

    /// <summary>
    /// 포지션 데이터 리스트를 추가.
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public void AddMakingBlockPos(int posX, int posY) {
        // Appends without a duplicate check; CheckAddMakinBlockPosition still reports true for a
        // repeated cell.
        makeGameBlockPositionList.Add(new DataPos{ x = posX, y = posY, });
    }

    /// <summary>
    /// 포지션 블록 생성 진행함
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool CheckAddMakinBlockPosition(int x, int y) {
        // Linear scan; returns true as soon as a listed cell matches both coordinates.
        if(makeGameBlockPositionList != null)
        for (int i = 0; i < makeGameBlockPositionList.Count; i++) {
            if (makeGameBlockPositionList[i].x == x && makeGameBlockPositionList[i].y == y) {
                return true;
            }
        }

        return false;
    }

    //배경 타일에 붙어 있는 Start Position 정보를 이용하여 생성 포지션 리스트를 만듦.
    public void SetMakingBlockPositions(int X = -1, int Y = -1) {
        // If either coordinate is -1, the six default entry cells (1,0), (2,0), (3,0), (0,1),
        // (1,1) and (2,1) are added; otherwise only the given cell is added.
        if (X == -1 || Y == -1) {
            AddMakingBlockPos(1, 0);
            AddMakingBlockPos(2, 0);
            AddMakingBlockPos(3, 0);
            
            AddMakingBlockPos(0, 1);
            AddMakingBlockPos(1, 1);
            AddMakingBlockPos(2, 1);
        } else {
            AddMakingBlockPos(X, Y);
        }
    }

    //특수 블럭을 생성하면서 연출
    public void MakeSpecialBlock(HexaObjectDefine.ColorType colorType, HexaObjectDefine.BlockType blockType, List<HexaObject> sourceBlocks, int posX, int posY, Action OnComplete) {
        //블록 데이터를 먼저 업데이트 하자. (생성 타입에 따라)
        //데이터를 블록을 만들기 전에 해당 위치에 있는 블록을 Destroy 합니다.
        
        
        var targetBlock = Singleton<CreateManager>.Instance.SelectBlockData(posX, posY);
        // If the target cell holds a block with a layer other than None or Blank, no special block
        // is created. OnComplete still fires after 0.5 s, the same delay as the success paths, so
        // the caller's sequence continues.
        if (targetBlock != null) {
            if (targetBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && targetBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                    OnComplete?.Invoke();
                }); 
                return;
            }
            // Special blocks and pocket balls go through DeleteImmediately, and every other block
            // goes through DeleteImmediately1. The cell must be cleared before spawning, because
            // InsertBlockData only fills an empty slot.
            if (targetBlock.hexaObjectAttribute.isSpecialBlock) {
                Singleton<DestroyManager>.Instance.DeleteImmediately(targetBlock);
            } else if (targetBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                Singleton<DestroyManager>.Instance.DeleteImmediately(targetBlock);
            } else {
                Singleton<DestroyManager>.Instance.DeleteImmediately1(targetBlock);
            }
        }
        //연출 방식이 달라서 경우에 따라서 생성하는 timing을 맞춥니다.
        Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.MakingSpecialBlock_Start);
        Transform blockTransform = null;

        if (Singleton<GameManager>.Instance.showedSubLevelCount == 0) {
            // Nothing is spawned while showedSubLevelCount is not 0; blockTransform then stays
            // null.
            blockTransform = SpawnBlocks(posX, posY, colorType, blockType, HexaObjectDefine.ObstacleType.None, 0, true, true, false, false, HexaObjectDefine.ObstacleLayerType.None, CreateManager.Instance.Blocks);
        }

        // If the freshly stored block is already queued in DestroyManager's delete list, it is
        // taken out, so the pending destroy pass does not remove the new special block.
        if (DestroyManager.Instance._deleteList.Contains(CreateManager.Instance.SelectBlockData(posX, posY))) {
            DestroyManager.Instance._deleteList.Remove(CreateManager.Instance.SelectBlockData(posX, posY));
        }
        
        // Each source block that formed the match gets its merge effect aimed at the new block's
        // transform.
        if (sourceBlocks != null) {
            for (var i = 0; i < sourceBlocks.Count; i++) {
                DestroyManager.Instance.ShowSpecialEffectMatch(sourceBlocks[i], blockTransform);
            }
        }

        // Every branch follows one pattern: raise a quest create counter, add score (100 rocket,
        // 150 TNT, 200 turtle, 120 boomerang, 300 UFO) credited against targetBlock, spawn an
        // effect, keep the new block hidden until its reveal delay, call OnComplete at 0.5 s and
        // despawn the effect at 1.0 s. For a rocket the reveal happens together with OnComplete at
        // 0.5 s.
        if (blockType == HexaObjectDefine.BlockType.Stripe1 || blockType == HexaObjectDefine.BlockType.Stripe2 || blockType == HexaObjectDefine.BlockType.Stripe3) { //ROCKET
            GameGlobalData.quest_rocket_create++;

            Singleton<ScoreManager>.Instance.AddScore(100, targetBlock, false);
            AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);
            Transform createFX = null;
            if (blockType == HexaObjectDefine.BlockType.Stripe1) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION);
                // The rocket sprite is taken from ImageManager.SpecialBlock at index 16 plus the
                // colour's integer value. The three stripe types differ only in which creation
                // prefab is spawned.
                createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int) colorType];
            } else if (blockType == HexaObjectDefine.BlockType.Stripe2) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION_RIGHT);
                createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int) colorType];
            } else if (blockType == HexaObjectDefine.BlockType.Stripe3) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION_LEFT);
                createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int) colorType];
            }
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
            blockTransform.GetComponent<HexaObject>().SetActive(false);

            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                OnComplete?.Invoke();
                blockTransform.GetComponent<HexaObject>().SetActive(true);
            });
            
            Observable.Timer(TimeSpan.FromSeconds(1.0f)).Subscribe(_ => {
               if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX)) {
                   PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX); 
               }
            });
        } else if (blockType == HexaObjectDefine.BlockType.Triangle) { //TNT
            GameGlobalData.quest_tnt_create++;

            Singleton<ScoreManager>.Instance.AddScore(150, targetBlock, false);
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TNT_CREATION);
            // The TNT effect shows the new block's own sprite. The block reappears at 0.467 s,
            // just before OnComplete at 0.5 s.
            createFX.Find("BlockTNT").Find("tnt_b").GetComponent<SpriteRenderer>().sprite = blockTransform.GetComponent<HexaObject>().objImg.sprite;
            
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
            AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);
            blockTransform.GetComponent<HexaObject>().SetActive(false);

            Observable.Timer(TimeSpan.FromSeconds(0.467f)).Subscribe(_ => {
                blockTransform.GetComponent<HexaObject>().SetActive(true);
            });

            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                OnComplete?.Invoke();
            });
            
            Observable.Timer(TimeSpan.FromSeconds(1.0f)).Subscribe(_ => {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX)) {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX); 
                }
            });
        } else if (blockType == HexaObjectDefine.BlockType.Star) { //TURTLE
            GameGlobalData.quest_turtle_create++;

            Singleton<ScoreManager>.Instance.AddScore(200, targetBlock, false);
            Transform createFX = null;
            AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);
            // The turtle effect prefab depends on the colour, with Purple using the VIOLET prefab.
            // The block reappears at 0.633 s, after OnComplete has already fired at 0.5 s.
            if (colorType == HexaObjectDefine.ColorType.Red) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_RED);
            } else if (colorType == HexaObjectDefine.ColorType.Orange) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_ORANGE);
            } else if (colorType == HexaObjectDefine.ColorType.Yellow) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_YELLOW);
            } else if (colorType == HexaObjectDefine.ColorType.Green) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_GREEN);
            } else if (colorType == HexaObjectDefine.ColorType.Blue) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_BLUE);
            } else if (colorType == HexaObjectDefine.ColorType.Purple) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_VIOLET);
            } else if (colorType == HexaObjectDefine.ColorType.Pink) {
                createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_PINK);
            }
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
            blockTransform.GetComponent<HexaObject>().SetActive(false);
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                OnComplete?.Invoke();
            });
            Observable.Timer(TimeSpan.FromSeconds(0.633f)).Subscribe(_ => {
                blockTransform.GetComponent<HexaObject>().SetActive(true);
            });
            Observable.Timer(TimeSpan.FromSeconds(1.0f)).Subscribe(_ => {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX)) {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX); 
                }
            });
        } else if (blockType == HexaObjectDefine.BlockType.Fly) { //Mover+Boomerang (과녁)
            GameGlobalData.quest_boomerang_create++;
            AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);

            Singleton<ScoreManager>.Instance.AddScore(120, targetBlock, false);
            // The boomerang effect is nested under a separate mover at local z -4, and only the
            // mover is placed on the board. Both are returned to the pool at 1.0 s, and the block
            // reappears at 0.30 s.
            Transform effectMover = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_EFFECT_MOVER);
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_BLOCK_2X2_CREATION);
            createFX.Find("Boomerang").GetComponent<SpriteRenderer>().sprite = blockTransform.GetComponent<HexaObject>().objImg.sprite;
            createFX.SetParent(effectMover, false);
            createFX.SetAsLastSibling();
            createFX.localPosition = new Vector3(0f, 0f, -4);
            effectMover.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
            blockTransform.GetComponent<HexaObject>().SetActive(false);
            Observable.Timer(TimeSpan.FromSeconds(0.30f)).Subscribe(_ => {
                blockTransform.GetComponent<HexaObject>().SetActive(true);
            });
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                OnComplete?.Invoke();
            });
            Observable.Timer(TimeSpan.FromSeconds(1.0f)).Subscribe(_ => {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX)) {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX); 
                }
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(effectMover)) {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(effectMover); 
                }
            });
        } else if (blockType == HexaObjectDefine.BlockType.Rainbow) { //UFO
            GameGlobalData.quest_ufo_create++;

            Singleton<ScoreManager>.Instance.AddScore(300, targetBlock, false);
            // The UFO block is not hidden first. SetActive(true) at 0.4 s runs on a block that is
            // already showing.
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_WILD_CREATION);
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(posX, posY);
            AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);
            Observable.Timer(TimeSpan.FromSeconds(0.4f)).Subscribe(_ => {
                blockTransform.GetComponent<HexaObject>().SetActive(true);
            });
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                OnComplete?.Invoke();
            });
            
            Observable.Timer(TimeSpan.FromSeconds(1.0f)).Subscribe(_ => {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX)) {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX); 
                }
            });
        }
    }
}
