/*
 * Resolves the swap of two stripe (rocket) blocks into each other. It calls SetActive(false) on
 * both, spawns pooled rocket effects, walks the lines through block[0]'s cell and appends the
 * blocks it collects to mainMatchList, then returns how long the effect runs. The stripe types of
 * block[0] and block[1] choose the lines: two different types clear two axes at once, while two
 * equal types clear one axis and schedule a second hit on it. Each direction walk gets cells from
 * ObjectUtils, looks up blocks and tiles through CreateManager, and gathers blocks into the local
 * list blocks, which the UniRx timers share by closure. Timers at 0.416, 0.7, 1.083 and 1.2
 * seconds and at the returned time spawn the later rockets, strip layers, sweep the axis again and
 * despawn the effects, all after the method has returned.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;

using UniRx;
using UnityEngine;
using Action = System.Action;
using Object = UnityEngine.Object;
using PathologicalGames;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Expects block to hold the two swapped stripe blocks, and reads only index 0 and index 1.
    /// block[0] gives the cell that every line runs through, and its type gives the first axis
    /// walked; block[1]'s type gives the second axis, or repeats the first. The synchronous part
    /// appends to mainMatchList and returns 1.25 or 1.6 seconds. The timers keep reading block[0]
    /// and block[1] for up to 1.6 seconds, so the array must still hold the same two objects until
    /// then.
    /// </summary>
    private float GetStripeXStripeBlock(HexaObject[] block, ref List<HexaObject> mainMatchList)
    {
        // Holds the cells of one direction at a time: each walk fills it, reads it in order, then
        // clears it. The 1.2 second timer captures this same list and fills it again for its own
        // walks. The synchronous loop near the end also reads it.
        List<DataPos> positionList = new List<DataPos>();
        // Gathers both halves of block[0]'s own axis in one list for the 0.7 second layer pass. It
        // is filled only when both stripes share a type, so it stays empty in the mixed cases,
        // where that pass is never scheduled.
        List<DataPos> duplepositionList = new List<DataPos>();
        // Every block picked up by any walk, kept unique by a Contains check before each Add. The
        // synchronous tail copies it into mainMatchList, and the 1.2 second timer adds to it and
        // copies it into matchList. Contains is a linear scan, so each check costs time in
        // proportion to the current count.
        List<HexaObject> blocks = new List<HexaObject>();
        // Stays 0 on the short-input return. Otherwise it is set from dupleCase near the end, and
        // it is also the delay after which the pooled effects are despawned.
        float retTime = 0.0f;

        // The blocker is switched on before the length check, so it is already active when fewer
        // than two blocks are passed in.
        DestroyManager.Instance.BlockBlocker.SetActive(true);

        // With 0 or 1 entries the method returns 0 before it hides a block, spawns an effect or
        // sets a flag, because everything below reads block[0] and block[1]. A null array throws
        // here when Length is read.
        if (block.Length < 2)
        {
            return retTime;
        }
       
        block[0].SetActive(false);
        block[1].SetActive(false);
        
        Transform createFXB = null;
        // The first rocket effect comes from the pool PoolManager_DoubleSpecailEffet. All three
        // effect handles in this method use that pool and are despawned by the retTime timer. Its
        // rocet01 child gets the sprite SpecialBlock[16 + colorType] of block[0]; for a colorType
        // whose integer value is 2, that is index 18.
        Transform createFXA = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionA);
        // 0 when the stripes differ or block[0] is no stripe at all. 1, 2 and 3 when both are
        // Stripe1, both Stripe2 or both Stripe3. It is set before any timer fires, and it picks
        // the rotation of the late second rocket and the directions of the 1.2 second sweep.
        var dupleCase = 0;
        // Scratch holder for each cell lookup. The 1.2 second timer captures it as well and
        // overwrites it when it runs.
        HexaObject tempObject = null;
        (createFXA.Find("rocet01").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.SpecialBlock[16 + (int)block[0].hexaObjectAttribute.colorType]; 
        
        // Stripe1 as block[0]: its own axis is Top plus Down. In the mixed cases below, that
        // vertical line is walked first and block[1]'s diagonal second. If block[0] is none of the
        // three stripe types, no branch runs: nothing is collected, createFXA keeps its spawn
        // placement and dupleCase stays 0.
        if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
        {
            //세로 방향
            createFXA.Rotate(new Vector3(0, 0, 0));
            // GetPosFX turns block[0]'s grid x and y into the effect's local position. Every
            // effect in this method is placed on block[0]'s cell, including those that draw
            // block[1]'s rocket.
            createFXA.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
            // Stripe1 with Stripe2: four walks cover two full lines through block[0]'s cell. Top
            // and Down use fence axis 1, then LeftDown and RightTop use fence axis 2.
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
            {
                // Top half of the vertical line. BlockType.Normal is passed through to the
                // position query as it stands.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                // For each cell in list order: fences first, then one of three cases, a
                // non-Rainbow block, a Rainbow block, or no block. Example with three cells where
                // the second is a Cushion with layer None: at i=0 the block is collected, at i=1
                // it is collected and the loop breaks, and i=2 is never visited, not even for its
                // fence.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    // The second argument names the axis and is the same for both halves of a
                    // line: 1 for Top and Down, 2 for LeftDown and RightTop, 3 for LeftTop and
                    // RightDown. It runs for every visited cell, empty or not, before the block
                    // lookup.
                    CheckDeleteFenceType(positionList[i], 1);
                    // SelectBlockData gives the block in that cell or null. A null sends the cell
                    // to the tile check at the bottom of this loop body.
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    // Rainbow blocks are kept out of this branch. A bare Rainbow is never
                    // collected, and a Rainbow that carries a layer is handled in the else branch.
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        // A block already in blocks is skipped entirely, and so is the Cushion
                        // test below it. A Cushion collected by an earlier walk therefore does not
                        // stop this one.
                        if (blocks.Contains(tempObject) == false)
                        {
                            // Runs before the Add and at most once per block for the whole
                            // synchronous pass, because of the Contains guard. Both stripe colors
                            // are passed, block[0]'s first.
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            // A Cushion whose obstacleLayerType is None or Blank stops this direction
                            // after it has been collected, so cells beyond it are never reached. A
                            // Cushion that still carries a layer does not stop the line. Both None
                            // and Blank are tested, and each counts as having no layer.
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Reached for a Rainbow block or for an empty cell; the null checks that
                        // follow tell the two cases apart.
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                // A Rainbow is taken only when its obstacleLayerType is neither
                                // Blank nor None and it is not already in blocks. A Rainbow with
                                // no layer is left untouched by this walk.
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        // A layered Rainbow gets SetDeleteBlock at once, while
                                        // other blocks get it only in the copy loop at the end. No
                                        // Cushion test is made for a Rainbow, so the walk always
                                        // continues past it.
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        // Empty cells still count: the tile under the cell is passed, with both
                        // swapped blocks, to CheckTileByNoBlock. The tile lookup result is handed
                        // on whether or not it is null.
                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                // Cleared before each next direction query, here and after every walk below, so
                // each loop reads only the cells of its own query.
                positionList.Clear();
                // Down completes the vertical line. A break in the Top walk ends only that for
                // loop, so this walk starts fresh whatever stopped the Top half.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Same per-cell steps as the Top walk, fence axis 1. A block found here that the
                // Top walk already took is skipped without any side effect.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // LeftDown starts block[1]'s Stripe2 axis, and the fence axis switches to 2 for
                // both halves of this line.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // By now blocks holds the whole vertical line up to any Cushion stop. Only cells
                // of this diagonal that are not already collected reach checkDeleteColorTile.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightTop, the other half of block[1]'s line, with the same fence axis 2 as
                // LeftDown.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Last walk of the Stripe1 plus Stripe2 case. After it, blocks holds both lines,
                // in the order Top, Down, LeftDown, RightTop, minus the cells cut off by a Cushion
                // stop.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                // isRemoveTile is cleared on block[1] only in the three mixed-type cases. When
                // both stripes share a type, block[1].isRemoveTile keeps whatever value it had.
                block[1].isRemoveTile = false;
            }
            else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
            {
                // Stripe1 with Stripe3: the vertical line first with fence axis 1, then the
                // LeftTop and RightDown line with fence axis 3. The vertical walks work exactly as
                // in the Stripe2 case above.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Top half again, fence axis 1. Example: if the first listed cell is empty, the
                // fence runs, SelectBlockData returns null and only CheckTileByNoBlock is called
                // for it.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Down half, fence axis 1.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // LeftTop starts block[1]'s Stripe3 axis. Fence axis 3 is used only for LeftTop
                // and RightDown.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Per-cell rule unchanged: fence, then collect, take a layered Rainbow, or check
                // the tile.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && 
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightDown closes the second line of this case.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Last walk of Stripe1 plus Stripe3. blocks now holds both lines in the order Top,
                // Down, LeftTop, RightDown.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                block[1].isRemoveTile = false;
            }

            ///두줄 채운 로켓 X 로켓
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
            {
                // Both Stripe1: the two halves of the vertical axis go into duplepositionList for
                // the 0.7 second layer pass. The list is not cleared between the two calls, so Top
                // cells and Down cells share one sequence. This if stands apart from the chain
                // above, but block[1] has only one type, so at most one of them runs.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref duplepositionList, HexaObjectDefine.BlockType.Normal);
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref duplepositionList, HexaObjectDefine.BlockType.Normal);

                //duple
                dupleCase = 1;

                // With dupleCase 1 the vertical axis is walked now, with fences and collection,
                // and walked again by the 1.2 second timer without fences. The second rocket
                // appears at 1.083 seconds.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                // First walk of the Stripe1 pair, fence axis 1. Its results reach mainMatchList
                // synchronously, before any timer has fired.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // Down half of the Stripe1 pair.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                // After this walk blocks holds the vertical line only. The pair never walks a
                // diagonal.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
            }
        }
        else if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            // Stripe2 as block[0]: the effect turns -60 degrees about z, and its own walks use
            // LeftDown and RightTop. Transform.Rotate is relative to the current rotation.
            createFXA.Rotate(new Vector3(0, 0, -(1 * 60)));
            createFXA.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
            // Stripe2 with Stripe1: the same two lines as Stripe1 with Stripe2, but block[0]'s
            // diagonal is walked before the vertical line. That changes the order in which blocks
            // enter blocks and mainMatchList.
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
            {
                //왼쪽 아래 줄
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // LeftDown half with fence axis 2. A Cushion with layer None here stops only this
                // half; RightTop is still walked.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightTop half, fence axis 2.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                // Vertical line from block[1]'s Stripe1, fence axis 1, walked after the diagonal.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Blocks already taken on the diagonal are skipped here, so the cell order in
                // blocks follows the walk order.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // Down half of block[1]'s vertical line.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                // Same isRemoveTile reset as the other mixed cases.
                block[1].isRemoveTile = false;
            }
            else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
            {
                //왼쪽 아래 줄
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Stripe2 with Stripe3: both diagonals, fence axis 2 first, then axis 3. No
                // vertical walk happens in this case.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightTop, completing block[0]'s Stripe2 line.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // Switches to block[1]'s axis: LeftTop, then RightDown, fence axis 3.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Same handling. A layered Rainbow met here is marked at once and added, unless an
                // earlier walk already added it.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightDown, the last walk of Stripe2 with Stripe3.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // After this loop blocks holds both diagonals in the order LeftDown, RightTop,
                // LeftTop, RightDown.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                block[1].isRemoveTile = false;
            }

            ///두줄 채운 로켓 X 로켓
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
            {
                // Both Stripe2: only the LeftDown and RightTop line is walked now. Unlike the
                // Stripe1 pair, duplepositionList is filled after the walks, in the order LeftDown
                // then RightTop.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Fence axis 2. These blocks reach mainMatchList synchronously, and the 1.2 second
                // sweep looks at the same cells again.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightTop half of the Stripe2 pair.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                //duple
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref duplepositionList, HexaObjectDefine.BlockType.Normal);
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref duplepositionList, HexaObjectDefine.BlockType.Normal);
                // dupleCase 2 makes the 1.083 second rocket turn -60 degrees and the 1.2 second
                // sweep walk LeftDown then RightTop.
                dupleCase = 2;
            }
        }
        else if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            // Stripe3 as block[0]: +60 degrees about z, the mirror of the Stripe2 turn. Its own
            // walks use LeftTop and RightDown with fence axis 3.
            createFXA.Rotate(new Vector3(0, 0, (1 * 60)));
            createFXA.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
            // Stripe3 with Stripe1: LeftTop and RightDown first with axis 3, then the vertical
            // line with axis 1. This covers the same cells as Stripe1 with Stripe3, in a different
            // order.
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
            {               
                //왼쪽 위 줄
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // LeftTop half, fence axis 3.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightDown half, fence axis 3.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                // Now block[1]'s vertical line, fence axis 1.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // Down half, the last walk of this case.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 1);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                block[1].isRemoveTile = false;
            }
            else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
            {
                //왼쪽 위 줄
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // Stripe3 with Stripe2: the axis 3 diagonal first, then the axis 2 diagonal. These
                // are the same cells as Stripe2 with Stripe3, walked in the other order.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    // LeftTop half. Each cell here gets fence axis 3, whatever the stripe type of
                    // block[1].
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightDown half of block[0]'s line.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                // block[1]'s Stripe2 diagonal starts with LeftDown, fence axis 2.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject =CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightTop, the last walk of Stripe3 with Stripe2.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 2);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // Same isRemoveTile reset as the other mixed cases.
                block[1].isRemoveTile = false;
            }

            ///두줄 채운 로켓 X 로켓
            if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
            {
                // Both Stripe3: only the LeftTop and RightDown line is walked now, with fence axis
                // 3.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                // These blocks go to mainMatchList synchronously. The 1.2 second sweep comes back
                // to the same two directions, starting from RightDown.
                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();
                // RightDown half of the Stripe3 pair.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                for (int i = 0; i < positionList.Count; ++i)
                {
                    CheckDeleteFenceType(positionList[i], 3);
                    tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                    if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (blocks.Contains(tempObject) == false)
                        {
                            checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                            blocks.Add(tempObject);
                            if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (tempObject != null)
                        {
                            if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                {
                                    blocks.Add(tempObject);
                                    if (tempObject != null)
                                    {
                                        tempObject.SetDeleteBlock();
                                    }
                                }
                            }
                        }

                        if (tempObject == null)
                        {
                            TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                            CheckTileByNoBlock(tileData, block[0], block[1]);
                        }
                    }
                }

                positionList.Clear();

                //duple
                dupleCase = 3;
                // Here the duple list is built RightDown first, then LeftTop, the reverse of the
                // walk order just above. A layerless Cushion on the RightDown side therefore ends
                // the 0.7 second pass before any LeftTop cell is handled.
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref duplepositionList, HexaObjectDefine.BlockType.Normal);
                ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref duplepositionList, HexaObjectDefine.BlockType.Normal);
            }
        }
        
        ///
        ///Animation 효과 이후 블럭 연출
        ///

        AudioManager.PlayEffect(SoundCommon.ROCKET_ACTION);

        // Handle for the second rocket drawing. The 0.416 second timer sets it in the mixed cases,
        // and the 1.083 second timer sets it in the same-type cases. One variable is enough
        // because dupleCase is nonzero only when the types match. The despawn timer reads whatever
        // it holds at that time.
        Transform createFXB1 = null;

        // 0.416 seconds after the call the fired rocket appears. The subscription is not stored,
        // so nothing here can cancel it, but it touches only effects and sound, never blocks.
        Observable.Timer(TimeSpan.FromSeconds(0.416))
            .Subscribe(_ =>
            {
                // createFXB is a captured local assigned inside this callback. The despawn timer
                // fires at retTime, 1.25 or 1.6 seconds, always after this 0.416 second spawn, so
                // it sees the spawned instance.
                createFXB = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                // Both halves use index colorType - 1, one less than the enum's integer value:
                // colorType 3 picks index 2. A colorType of 0 would give -1, and the indexer would
                // throw inside the timer callback.
                createFXB.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.rocketUpImage[(int)
                block[0].hexaObjectAttribute.colorType - 1];
                createFXB.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.rocketDownImage[(int)
                block[0].hexaObjectAttribute.colorType - 1];
                // Placed on block[0]'s cell, like createFXA.
                createFXB.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);

                // Same rotation per stripe type as createFXA: 0, -60 or +60 degrees. Because
                // Rotate is relative, the zero turn keeps the orientation the instance has when
                // spawned.
                if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
                {
                    createFXB.Rotate(new Vector3(0, 0, 0));

                    // A Stripe1 pair spawns no second rocket here; it gets one at 1.083 seconds
                    // instead.
                    if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
                    {
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
                    {
                        // In the mixed cases the second rocket is spawned along with the first and
                        // shows block[1]'s axis through its rotation. Both of its halves still
                        // take block[0]'s color.
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        // -60 degrees for a Stripe2 partner, the same turn that createFXA takes
                        // for a Stripe2 block[0].
                        createFXB1.Rotate(new Vector3(0, 0, -(1 * 60)));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
                    {
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        // +60 degrees for a Stripe3 partner.
                        createFXB1.Rotate(new Vector3(0, 0, (1 * 60)));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                }
                else if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
                {
                    // Stripe2 first rocket: -60 degrees.
                    createFXB.Rotate(new Vector3(0, 0, -(1 * 60)));

                    if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
                    {
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        // A zero turn for a Stripe1 partner, so this rocket stands upright while
                        // the first one is tilted -60 degrees.
                        createFXB1.Rotate(new Vector3(0, 0, 0));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
                    {
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
                    {
                        // Stripe3 partner of a Stripe2 block[0]: the two rockets end up 120
                        // degrees apart, at -60 and +60.
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        createFXB1.Rotate(new Vector3(0, 0, (1 * 60)));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                }
                else if (block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
                {
                    // Stripe3 first rocket: +60 degrees.
                    createFXB.Rotate(new Vector3(0, 0, (1 * 60)));

                    if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
                    {
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        createFXB1.Rotate(new Vector3(0, 0, 0));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
                    {
                        // Stripe2 partner of a Stripe3 block[0]: -60 degrees, mirroring the case
                        // above.
                        createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                        (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                            block[0].hexaObjectAttribute.colorType - 1];
                        createFXB1.Rotate(new Vector3(0, 0, -(1 * 60)));
                        createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
                    }
                    else if (block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
                    {
                    }
                }
                
                // One shoot sound per 0.416 second callback, whether one or two rockets were
                // spawned. A same-type pair plays a second one at 1.083 seconds.
                AudioManager.PlayEffect(SoundCommon.ROCKET_SHOOT);

                return;
            });

        // The 0.7, 1.083 and 1.2 second steps exist only for a same-type pair.
        if (dupleCase != 0)
        {
            // At 0.7 seconds each cell of duplepositionList gets one extra effect: layers are
            // stripped, or obstacles get a state change, or sand tiles are handled. This happens
            // before the second rocket appears at 1.083 seconds.
            Observable.Timer(TimeSpan.FromSeconds(0.7))
           .Subscribe(_ =>
           {
               // Local to this callback, so it is kept apart from the tempObject that the 1.2
               // second timer overwrites.
               HexaObject tempObject2;

               // Walks duplepositionList in stored order, across both halves of the axis. A
               // layerless Cushion ends the whole pass, not just its own half.
               for (int i = 0; i < duplepositionList.Count; i++)
               {
                   // Looked up when the timer fires, so the pass sees the board as it is 0.7
                   // seconds after the call, not as the synchronous walks saw it.
                   tempObject2 = CreateManager.Instance.SelectBlockData(duplepositionList[i].x, duplepositionList[i].y);

                   if (tempObject2 != null)
                   {
                       // Eight layer types get SetLayerDelete: Pack_1 to Pack_5, Tick_1, Tick_2
                       // and Bubble. Each branch calls the same method; only the listed types take
                       // this path.
                       if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                       {
                           tempObject2.SetLayerDelete();
                       }
                       else
                           {
                        // Reached only when the layer is none of those eight, so a Lego under a
                        // Bubble layer gets SetLayerDelete and not SetState. A Cushion gets
                        // nothing in this chain; only the stop test below concerns it.
                        if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
                        {
                            // Lego is the only obstacle in this chain whose SetState takes an
                            // argument, true.
                            tempObject2.gameObject.GetComponent<Lego_Block>().SetState(true);
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
                        {
                            tempObject2.gameObject.GetComponent<PierotBlock>().SetState();
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            tempObject2.gameObject.GetComponent<TopSpinBlock>().SetState();
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
                        {                          
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L)
                        {
                            // Both BubbleFish orientations set the same isTwiceBubble flag. No
                            // method is called, so the flag only matters where that component
                            // reads it.
                            tempObject2.gameObject.GetComponent<BubbleFish_Block>().isTwiceBubble = true;
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
                        {
                            tempObject2.gameObject.GetComponent<BubbleFish_Block>().isTwiceBubble = true;
                        }
                        else if (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1 || tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2 || tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3 || tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4 || tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
                        {
                            // The Jandi test comes last in the chain. A block whose obstacle is
                            // Lego, Pierrot, TopSpin, Cushion or BubbleFish is never checked here
                            // for a Jandi layer, whatever its obstacleLayerType.
                            tempObject2.gameObject.GetComponent<Jandi_Block>().SetState();
                        }
                    }

                    // The Cushion stop is tested after the layer handling. A Cushion that still
                    // has a layer gets SetLayerDelete and the walk goes on. Only a Cushion whose
                    // layer is None or Blank ends it. Because break leaves the rest of
                    // duplepositionList unvisited, any cells listed after the Cushion from the
                    // second direction call are skipped as well.
                    if (tempObject2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                    (tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                    {
                        break;
                    }
                }
                else
                    {
                        // Empty cell: only the tile beneath is examined, and an empty cell never
                        // ends the pass.
                        TileObject tileData = CreateManager.Instance.SelectTileData(duplepositionList[i].x, duplepositionList[i].y);

                        if (tileData != null)
                        {
                               // Only sand tiles qualify: four Sand_Tile levels, two Pogo sand
                               // levels, seven colored Sand tiles and seven colored Pogo sand
                               // tiles, 20 types in all. Any other tile under an empty cell is
                               // left alone in this pass.
                               if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2 ||                        

                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
                        {
                            // Color handling for the tile runs before SetSandTile, with block[0]'s
                            // color passed first and block[1]'s second.
                            checkDeleteColorTile_ByTile(tileData,
                           block[0].hexaObjectAttribute.colorType,
                               block[1].hexaObjectAttribute.colorType);

                            tileData.SetSandTile();
                        }
                    }
                }
            }
               return;
            });

            // At 1.083 seconds the second rocket of a same-type pair appears. It stays until the
            // 1.6 second despawn, so it is shown for 0.517 seconds.
            Observable.Timer(TimeSpan.FromSeconds(1.083))
           .Subscribe(_ =>
           {
               // dupleCase was set before any timer was created, so the branch taken here always
               // matches the pair's shared type.
               if (dupleCase == 1)
               {
                   // Unlike the mixed-case rocket, this one takes block[1]'s color for both
                   // halves, using the same colorType - 1 index.
                   createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                   (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   createFXB1.Rotate(new Vector3(0, 0, 0));
                   // Placed on block[0]'s cell. Its rotation matches createFXA, since both stripes
                   // share a type.
                   createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
               }
               else if (dupleCase == 2)
               {
                   createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                   (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   createFXB1.Rotate(new Vector3(0, 0, -(1 * 60)));
                   createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
               }
               else if (dupleCase == 3)
               {
                   createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(GameUtils.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                   (createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketUpImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   (createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>()).sprite = ImageManager.Instance.rocketDownImage[(int)
                       block[1].hexaObjectAttribute.colorType - 1];
                   createFXB1.Rotate(new Vector3(0, 0, (1 * 60)));
                   createFXB1.localPosition = ObjectUtils.Instance.GetPosFX(block[0].hexaObjectAttribute.x, block[0].hexaObjectAttribute.y);
               }

               // Second shoot sound, played only for a same-type pair.
               AudioManager.PlayEffect(SoundCommon.ROCKET_SHOOT);

               return;
           });

            // At 1.2 seconds the shared axis is walked again and the results go to matchList.
            // blocks still holds everything from the synchronous walks, so only blocks that are
            // new in those cells are picked up. A Cushion collected earlier fails the Contains
            // test and no longer stops the walk.
            Observable.Timer(TimeSpan.FromSeconds(1.2))
           .Subscribe(_ =>
           {
               // Runs one of the three sweeps. All three use the collect, Rainbow and tile steps
               // of the synchronous walks.
               if (dupleCase == 1)
               {
                   // Fills the shared positionList with the Top half again.
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Top, ref positionList, HexaObjectDefine.BlockType.Normal);

                   // This pass makes no CheckDeleteFenceType call, so fences are handled only by
                   // the synchronous walks.
                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       // tempObject here is the method's captured local, so its value from the
                       // synchronous part is overwritten when the timer runs.
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           // A block that was in a cell during the synchronous walk is skipped. A
                           // different object now in the same cell is collected and gets
                           // checkDeleteColorTile.
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   // Cleared before the Down half, as in the synchronous walks.
                   positionList.Clear();
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.Down, ref positionList, HexaObjectDefine.BlockType.Normal);

                   // Down half of the sweep, the last for dupleCase 1.
                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   positionList.Clear();
               }
               else if (dupleCase == 2)
               {
                   // dupleCase 2 sweep: LeftDown, then RightTop.
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                   // Same rules, with no fence call and the same Cushion stop for newly found
                   // blocks only.
                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   positionList.Clear();
                   // RightTop half of the Stripe2 sweep.
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   positionList.Clear();
               }
               else if (dupleCase == 3)
               {
                   // dupleCase 3 sweep: RightDown, then LeftTop, the same order as its duple list.
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.RightDown, ref positionList, HexaObjectDefine.BlockType.Normal);

                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   positionList.Clear();
                   // LeftTop half, the last walk of the Stripe3 sweep.
                   ObjectUtils.Instance.GetPositionsOfDirection(block[0], ObjectUtils.PositionType.LeftTop, ref positionList, HexaObjectDefine.BlockType.Normal);

                   for (int i = 0; i < positionList.Count; ++i)
                   {
                       tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
                       if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                       {
                           if (blocks.Contains(tempObject) == false)
                           {
                               checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                               blocks.Add(tempObject);
                               if (tempObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                               (tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                               {
                                   break;
                               }
                           }
                       }
                       else
                       {
                           if (tempObject != null)
                           {
                               if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                               {
                                   if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                                   {
                                       blocks.Add(tempObject);
                                       if (tempObject != null)
                                       {
                                           tempObject.SetDeleteBlock();
                                       }
                                   }
                               }
                           }

                           if (tempObject == null)
                           {
                               TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                               CheckTileByNoBlock(tileData, block[0], block[1]);
                           }
                       }
                   }

                   positionList.Clear();
               }

               // Copies blocks into the class member matchList, not into mainMatchList, because a
               // ref parameter cannot be used inside a lambda in C#. This list includes the blocks
               // from the synchronous walks as well as any found at 1.2 seconds.
               for (int i = 0; i < blocks.Count; i++)
               {
                   // Blocks already in matchList are skipped. The others get SetDeleteBlock and
                   // are appended in walk order.
                   if (matchList.Contains(blocks[i]) == false)
                   {
                       // Every Add to blocks is guarded by a null test. Since HexaObject has a
                       // gameObject, it is a Unity component, and a null here can only be an
                       // object destroyed since, which Unity's == reports as null. Such an entry
                       // still goes into matchList.
                       if (blocks[i] != null)
                       {
                           blocks[i].SetDeleteBlock();
                       }

                       matchList.Add(blocks[i]);
                   }
               }

               return;
           });
        }

        // Duration: 1.25 seconds for a single fire, 1.6 for a double, which gives the same-type
        // pair 0.35 seconds more for its 1.083 and 1.2 second steps. isDoppleRocket is set true
        // either way.
        if (dupleCase == 0)
        {
            retTime = 1.25f;
            isDoppleRocket = true;
        }
        else
        {
            retTime = 1.6f;
            isDoppleRocket = true;
        }
        
        // Every spawn timer fires before this one, since 0.416 and 1.083 are both below retTime.
        // Each handle is checked with IsSpawned before Despawn, so a handle that was never spawned
        // for this combination is not despawned.
        Observable.Timer(TimeSpan.FromSeconds(retTime))
        .Subscribe(_ =>
        {
            // createFXA was spawned synchronously, so it is present for every combination that got
            // past the length check.
            if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXA) == true)
            {
                PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXA);
            }
            if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB) == true)
            {
                PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB);
            }
            // createFXB1 stays unassigned when block[1] is not a stripe, or when the types differ
            // and block[0] is not a stripe.
            if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB1) == true)
            {
                PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB1);
            }
                return;
        });

        // Runs synchronously, with the same collection rules as the walks but with no fence call
        // and no Cushion stop. It reads positionList as it stands at this point.
        for (int i = 0; i < positionList.Count; i++)
        {
            tempObject = CreateManager.Instance.SelectBlockData(positionList[i].x, positionList[i].y);
            if (tempObject != null && tempObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
            {
                if (blocks.Contains(tempObject) == false)
                {
                    checkDeleteColorTile(tempObject, block[0].hexaObjectAttribute.colorType, block[1].hexaObjectAttribute.colorType);
                    blocks.Add(tempObject);
                }
            }
            else
            {
                if (tempObject != null)
                {
                    if (tempObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && tempObject.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && !blocks.Contains(tempObject))
                        {
                            blocks.Add(tempObject);
                            if (tempObject != null)
                            {
                                tempObject.SetDeleteBlock();
                            }
                        }
                    }
                }

                if (tempObject == null)
                {
                    TileObject tileData = CreateManager.Instance.SelectTileData(positionList[i].x, positionList[i].y);
                    CheckTileByNoBlock(tileData, block[0], block[1]);
                }                
            }
        }

        // Synchronous hand-off to the caller: each collected block not yet in mainMatchList gets
        // SetDeleteBlock and is appended. The cells of every line come first in walk order, so
        // mainMatchList keeps the order in which the lines were walked.
        for (int i = 0; i < blocks.Count; i++)
        {
            if (mainMatchList.Contains(blocks[i]) == false)
            {
                // As in the timer copy, a null here can only be a destroyed Unity object, and it
                // is still appended below.
                if (blocks[i] != null)
                {
                    blocks[i].SetDeleteBlock();
                }

                mainMatchList.Add(blocks[i]);
            }
        }
        
        // allMatched is set on every path past the length check, whatever the stripe types, even
        // when no block was collected.
        allMatched = true;

        // The caller gets the effect duration, 1.25 or 1.6 seconds. For a same-type pair the 0.7,
        // 1.083 and 1.2 second steps are still pending at this point and finish within that time.
        return retTime;

    }
}
