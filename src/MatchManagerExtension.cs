/*
 * Handles two combo swaps on the hexa board: a rainbow block paired with another rainbow, and a
 * rainbow paired with a special block. Both paths raise BlockBlocker, scan a grid of 5 rows by
 * maxPositionY+1 columns through CreateManager, collect blocks into the class's shared matchList
 * field and set allMatched. The rainbow-rainbow path queues removals and returns a fixed wait,
 * with UniRx timers doing the actual deleting later. The rainbow-special path is a coroutine that
 * converts every block of the partner's color into the partner's block type, then swaps matchList
 * for the converted blocks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Queues almost every occupied cell for deletion, plus sand tiles on empty cells. It returns 3
    /// seconds, while deletion fires at 2.5 s and the effect is despawned at 4 s.
    /// </summary>
    private float CheckRainBowXRainBow(HexaObject block, HexaObject block1)
    {
        // Nothing in this method turns BlockBlocker back off.
        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);
    
        // Color와 Rainbow가 파괴되어야할 타일 데이터
        List<TileObject> tileList = new List<TileObject>();
        // Rows are always 0 to 4, and columns run 0 to maxPositionY inclusive. For example,
        // maxPositionY 8 gives 9 columns and 45 cells visited.
        for (var y = 0; y < 5; y++)
        {
            for (var x = 0; x < Singleton<CreateManager>.Instance.maxPositionY + 1; x++)
            {
                var tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(y, x);
                
                //좌표계산
                var pos = new DataPos(y, x);
                // Runs for every cell, whether it holds a block or not.
                CheckDeleteFenceType(pos, 16);
                
                if (tempBlock != null)
                {
                    if (tempBlock.hexaObjectAttribute.isRemoveAble)
                    {
                        // Removable non-rainbow blocks are flagged isDeleteColorTile. A removable
                        // rainbow is queued only when it carries an obstacle layer other than
                        // Blank or None, and it is not flagged.
                        if (tempBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                        {
                            tempBlock.isDeleteColorTile = true;
                            matchList.Add(tempBlock);
                        }
                        else
                        {
                            if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None){
                                matchList.Add(tempBlock);
                            }
                        }
                    }
                    else
                    {
                        // These six obstacle types are queued without the isDeleteColorTile flag,
                        // whatever their layer.
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
                        {
                            matchList.Add(tempBlock);
                        }
                        else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
                        {
                            matchList.Add(tempBlock);
                        }
                        else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            matchList.Add(tempBlock);
                        }
                        else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
                        {
                            matchList.Add(tempBlock);
                        }
                        else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L)
                        {
                            matchList.Add(tempBlock);
                        }
                        else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
                        {
                            matchList.Add(tempBlock);
                        }
                        else
                        {
                            // Any other non-removable block is queued, and flagged, only when it
                            // has an obstacle layer other than Blank or None.
                            if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                            {
                                tempBlock.isDeleteColorTile = true;
                                matchList.Add(tempBlock);
                            }
                        }
                    }
                }
                else
                {
                    // Tiles are checked only where no block stands.
                    TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(y, x);
                    if (tempTile != null)
                    {
                        // Plain sand levels and pogo sand levels are queued as they are.
                        if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2)
                        {
                            tileList.Add(tempTile);
                        }
                        else if (
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
                        {
                            // Colored level-1 sand tiles also get isDeleteColor before being
                            // queued.
                            tempTile.isDeleteColor = true;
                            tileList.Add(tempTile);
                        }
                    }
                }
            }
        }
        
        AudioManager.PlayEffect(SoundCommon.WILD_WILD_ACTION);
        
        Transform destroyFX = PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Spawn("FX_BlockWxWAction");
        // The effect is placed at the first block's x, y.
        destroyFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

        Observable.Timer(System.TimeSpan.FromSeconds(2.5f)).Subscribe(_ =>
        {
            // The loop reads matchList when the timer fires, not at scan time. Any block added to
            // the shared list during the 2.5 s wait is deleted too.
            for (int i = 0; i < matchList.Count; i++)
            {
                // checkDeleteColorTile is called on each block before SetDeleteBlock.
                checkDeleteColorTile(matchList[i]);
                matchList[i].SetDeleteBlock();
            }
        });
        
        Observable.Timer(System.TimeSpan.FromSeconds(2.5f)).Subscribe(_ =>
        {
            for (int i = 0; i < tileList.Count; i++)
            {
                tileList[i].SetSandTile();
            }
        });
        
        Observable.Timer(System.TimeSpan.FromSeconds(4f)).Subscribe(_ =>
        {
            if (PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(destroyFX))
                PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(destroyFX);
        });
        
        // allMatched is set at once, before any timer has fired.
        allMatched = true;
        return 3f;
    }

    /// <summary>
    /// Whichever swapped block is the rainbow is deleted, and the other one supplies the color and
    /// block type to spread. If both are rainbows, both branches run and block1's color and type
    /// win, because that branch runs last. If neither is a rainbow, the color stays None and the
    /// type stays Normal.
    /// </summary>
    private IEnumerator CheckRainBowXSpecial(HexaObject block1, HexaObject block2)
    {
        List<Transform> lineFXs = new List<Transform>();
        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;
        HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Normal;
        // Holds the blocks after conversion, because ChangeBlock returns the block that replaces
        // the old one.
        List<HexaObject> _matchList = new List<HexaObject>();
        
        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);
        
        Transform actionAFX = PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_ACTION_A);
        actionAFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(block1.hexaObjectAttribute.x, block1.hexaObjectAttribute.y);
        actionAFX.Rotate(new Vector3(270, 0, 0));
        
        if (block1.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
        {
            block1.SetDeleteBlock();
            matchColor = block2.hexaObjectAttribute.colorType;
            
            blockType = block2.hexaObjectAttribute.blockType;
            
            matchList.Add(block2);
            // The partner is queued as a plain match, so its own special effect is not triggered.
            block2.hexaObjectAttribute.isSpecialBlock = false;
        }
        if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
        {
            block2.SetDeleteBlock();
            matchColor = block1.hexaObjectAttribute.colorType;
            
            blockType = block1.hexaObjectAttribute.blockType;
            
            matchList.Add(block1);
            block1.hexaObjectAttribute.isSpecialBlock = false;
        }
        
        // Both swapped blocks are hidden before the effects run.
        block1.SetActive(false);    
        block2.SetActive(false);
        
        for (var y = 0; y < 5; y++)
        {
            for (var x = 0; x < Singleton<CreateManager>.Instance.maxPositionY + 1; x++)
            {
                if (Singleton<CreateManager>.Instance.SelectBlockData(y, x) != null)
                {
                    if (Singleton<CreateManager>.Instance.SelectBlockData(y, x).hexaObjectAttribute.isRemoveAble)
                    {
                        // The Contains check keeps each block in the list only once. This includes
                        // the partner, which was already added above.
                        if (matchColor == Singleton<CreateManager>.Instance.SelectBlockData(y, x).hexaObjectAttribute.colorType &&
                            !matchList.Contains(Singleton<CreateManager>.Instance.SelectBlockData(y, x)))
                        {
                            matchList.Add(Singleton<CreateManager>.Instance.SelectBlockData(y, x));
                        }
                    }
                }
            }
        }

        // The delay grows with the match count. For example, 20 blocks give 0.03 * 20 + 1.4 = 2.0
        // s, and the same value is copied into delay.
        rainBowDelay = 0.03f * matchList.Count + 1.4f;
        allMatched = true;
        
        AudioManager.PlayEffect(SoundCommon.WILD_RAISER);
        
        delay = rainBowDelay;

        // One line effect per block, started 0.03 s apart. Each one flies from block1's position
        // to its target in 0.35 s.
        for (int i = 0; i < matchList.Count; i++)
        {
            // A per-iteration copy, so each OnComplete closure converts its own block rather than
            // whatever the loop variable holds later.
            HexaObject tmpBlock = matchList[i];
            
            Transform tempLineFX = PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_LINE);
            tempLineFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block1.hexaObjectAttribute.x, block1.hexaObjectAttribute.y);
            tempLineFX.DOLocalMove( Singleton<ObjectUtils>.Instance.GetPosFX(matchList[i].hexaObjectAttribute.x, matchList[i].hexaObjectAttribute.y)
                , 0.35f).OnComplete(() =>
            {
                // Normal blocks and RandomBox obstacles become blockType, and a RandomBox also
                // bumps its quest counter. Every other block is passed on unchanged.
                if (tmpBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
                {
                    tmpBlock = Singleton<ObjectUtils>.Instance.ChangeBlock(tmpBlock, blockType, true, true);
                }
                else if (tmpBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)
                {
                    GameGlobalData.quest_random_remove++;
                    tmpBlock = Singleton<ObjectUtils>.Instance.ChangeBlock(tmpBlock, blockType, true, true);
                }
                // Only blocks whose tween has completed reach _matchList.
                _matchList.Add(tmpBlock);
            });
            lineFXs.Add(tempLineFX);

            yield return new WaitForSeconds(0.03f);
        }

        // This wait comes on top of the 0.03 s per block already spent in the loop. With 20
        // blocks, that is 0.6 s of spawning and then 1.1 s more, which leaves time for the last
        // 0.35 s tween to finish.
        yield return new WaitForSeconds(matchList.Count * 0.03f + 0.5f);
        
        // The old list is emptied, and from here on matchList refers to the converted blocks.
        matchList.Clear();
        matchList = _matchList;
        
        Transform wildBoomFX = PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_BOOM);
        wildBoomFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block1.hexaObjectAttribute.x, block1.hexaObjectAttribute.y);
        // Only the depth is overridden; x and y stay at block1's position.
        wildBoomFX.localPosition = new Vector3(wildBoomFX.localPosition.x, wildBoomFX.localPosition.y, -748);

        // The line effects and the action effect are removed before the boom's 0.3 s hold. The
        // boom itself is despawned after the disappear sound starts.
        for (int i = 0; i < lineFXs.Count; i++)
        {
            if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(lineFXs[i]))
                PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(lineFXs[i]);
        }
        if (PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
            PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
        
        AudioManager.StopEffect(SoundCommon.WILD_RAISER);
        
        yield return new WaitForSeconds(0.3f);
        
        AudioManager.PlayEffect(SoundCommon.WILD_DISAPPEAR);
        
        if (PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(wildBoomFX)) PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(wildBoomFX);
    }
}
