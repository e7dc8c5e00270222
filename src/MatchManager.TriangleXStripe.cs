/*
 * Resolves a striped block fired together with a triangle-type partner: it collects every block on
 * three parallel hex lines, works out the orientation from the stripe kind, plays the rocket
 * effects and hands the hits to the caller's match list. Each stripe kind walks two directions
 * from the block itself and the same two directions from two neighbour cells, so each line is
 * walked as two half-lines. Every cell visited goes through a fence check, a block or empty-tile
 * check, and a shared duplicate list. Effects are spawned now and after 0.416 s, and despawned
 * after 1.55 s. Blocks are marked for deletion only once the walks finish, except rainbow blocks,
 * which are marked during the walk.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using PathologicalGames;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Collects the blocks hit by a striped block and merges them into mainMatchList. block
    /// supplies the stripe kind, colour and grid position, and targetBlock supplies a second colour
    /// that goes to checkDeleteColorTile. The return value is always 1.25 and does not depend on
    /// the stripe kind or on how many cells were hit. mainMatchList is passed by ref, and the
    /// caller's list gains each newly hit block once, in the order the walks met them.
    /// </summary>
    private float GetTriangleXStripeBlock(HexaObject block, HexaObject targetBlock, ref List<HexaObject> mainMatchList)
    {
        // Scratch buffer for the cells of one half-line. It is emptied between walks so that a
        // later walk never revisits cells left over from an earlier direction.
        List<DataPos> tempPosList = new List<DataPos>();
        // Every block reached by any of the six walks, kept once each. Its Contains checks remove
        // overlap between walks, such as the cell next to the origin that sits on two half-lines.
        List<HexaObject> tmpDelBlockList = new List<HexaObject>();

        // The blocker object is switched on here and is not switched off anywhere in this method.
        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);

        // The four effect handles are locals captured by both timer callbacks. The values that the
        // 0.416 s callback assigns to the B handles are therefore the ones the 1.55 s callback
        // later checks and despawns.
        Transform createFXA = null;
        Transform createFXB1 = null;
        Transform createFXB2 = null;
        Transform createFXB3 = null;

        HexaObject tmp = null;

        // The first effect comes from the named pool. It is later returned to the same pool by the
        // 1.55 s timer, so the spawn and despawn pool names must stay identical.
        createFXA = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
            Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionA);

        // The sprite index is the block's colour value plus a fixed offset of 16. A colour value
        // of 2 selects entry 18 of SpecialBlock. This line reads hexaObjectAttribute before the
        // null checks on the branches below.
        createFXA.Find("rocet01").GetComponent<SpriteRenderer>().sprite =
            Singleton<ImageManager>.Instance.SpecialBlock[16 + (int)block.hexaObjectAttribute.colorType];

        // In the Stripe1 case, vertical lines are walked, Top and then Down, through the block and
        // through its two side neighbours. The result is a band three lines wide.
        if (block.hexaObjectAttribute != null &&
            block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
        {
            //스트라이프1 
            //up, down , leftUp , left down, right up ,right down

            createFXA.Rotate(new Vector3(0, 0, 0));

            #region stripe1 UP

            // The origin is copied into a new DataPos from the block's attribute. All six walks of
            // this branch, and both side-neighbour lookups, start from it.
            DataPos baseBlockDataPos = new DataPos();
            baseBlockDataPos.x = block.hexaObjectAttribute.x;
            baseBlockDataPos.y = block.hexaObjectAttribute.y;

            // This fills tempPosList with the cells in the Top direction from the origin. The loop
            // below only reads from the list and never changes it.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.Top, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                // The fence check runs for every listed cell, whether or not it holds a block,
                // with 1 as the stripe number. Cells after a cushion break are never reached, so
                // fences beyond the cushion are not checked either.
                CheckDeleteFenceType(tempPosList[i], 1);

                // The block lookup uses the grid coordinates from the walk. A null result means
                // the cell is empty and sends it to the tile path in the else branch.
                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                // Non-rainbow blocks are collected here. Rainbow blocks fall through to the else
                // branch together with empty cells.
                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    // A block that an earlier walk already collected is skipped entirely. This
                    // skips the colour-tile call and the cushion test too, so a cushion first
                    // reached by the Top walk does not stop a later walk that passes over it
                    // again.
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        // The colour-tile handling runs once for each distinct block. It receives
                        // both the striped block's colour and the partner's colour.
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        // A cushion obstacle with no layer, or with a Blank layer, ends this
                        // half-line after being collected. For example, with cells A, cushion B
                        // and C going upward, A and B are collected and C is never visited. A
                        // cushion with any other layer does not stop the walk.
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    // A rainbow block is taken only when it carries an obstacle layer other than
                    // None or Blank. It is marked for deletion immediately, not in the final
                    // merge. A bare rainbow block is passed over, and the walk continues beyond
                    // it.
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);
                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    // An empty cell still gets tile handling, with both blocks passed along, so
                    // tiles on the line are affected even where no block sits.
                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            // The buffer is emptied so the Down walk starts with only its own cells.
            tempPosList.Clear();

            #endregion stripe1 UP

            #region stripe1 DOWN

            // This walk mirrors the Top walk from the same origin. Together the two form the
            // central vertical line, and a cushion stops only the half in which it lies.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.Down, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                // Each distinct block is added to tmpDelBlockList only once. Any block the Top
                // walk already reached keeps its first place in the final order.
                CheckDeleteFenceType(tempPosList[i], 1);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);
                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion stripe1 DOWN

            //블록체크 완료.
            tempPosList.Clear();

            #region left top

            // The neighbour on one side is the RightTop cell. If that cell's y is negative, the
            // RightDown cell is used instead. Both lie in the adjacent column, so both give the
            // same vertical line.
            DataPos baseLeftUP = null;

            baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.RightTop);

            // A negative y means the RightTop neighbour lies above row 0. For example, a block at
            // y 0 whose RightTop neighbour comes back with y -1 falls back to RightDown, so the
            // line still has a valid starting row.
            if (baseLeftUP.y < 0)
                baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.RightDown);

            // The side line is walked only when the neighbour's x is below 5. Otherwise
            // tempPosList stays empty from the clear above, and the loop that follows runs zero
            // times.
            if (baseLeftUP.x < 5)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.Top, ref tempPosList);
            }

            // The loop applies the same per-cell rules as the central line. Blocks on the
            // neighbour line that the central walks reached already are recognised through
            // tmpDelBlockList.
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 1);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            // This clear is needed before the Down walk. If the x check above let the Top walk
            // run, its cells are still in the buffer.
            tempPosList.Clear();

            #endregion left top

            #region left down

            // The Down walk from the side neighbour is not gated by the x check used for the Top
            // walk. It starts from baseLeftUP whatever its column.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.Down, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 1);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion left down

            // The buffer is emptied before the walks on the other side begin, so they see only
            // their own cells.
            tempPosList.Clear();

            #region right top

            // The neighbour on the opposite side is the LeftTop cell, falling back to LeftDown
            // when LeftTop's y is negative. The column-wide line through it completes the third
            // line of the band.
            DataPos baseRightUP = null;

            baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.LeftTop);

            // The fallback works as on the first side. A neighbour above row 0 is replaced by the
            // lower neighbour in the same adjacent column.
            if (baseRightUP.y < 0)
                baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.LeftDown);

            // The Top walk on this side runs only for a non-negative x. A neighbour off the edge
            // of column 0 leaves the buffer empty, and the loop does nothing.
            if (baseRightUP.x >= 0)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.Top, ref tempPosList);
            }

            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 1);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion right top

            #region right down

            // As on the first side, the Down walk starts from the chosen neighbour without the
            // column check. Together with the Top walk it completes the line on this side.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.Down, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 1);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);
                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion right down
        }
        else if (block.hexaObjectAttribute != null &&
                 block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            // In the Stripe2 case, the RightTop and LeftDown diagonal is walked through the block
            // and through its Top and Down neighbours. The first effect is turned -60 degrees to
            // match.
            createFXA.Rotate(new Vector3(0, 0, -60));

            //스트라이프2 rightTop, leftDown
            #region stripe1 rightTop

            DataPos baseBlockDataPos = new DataPos();
            baseBlockDataPos.x = block.hexaObjectAttribute.x;
            baseBlockDataPos.y = block.hexaObjectAttribute.y;

            // The central line of Stripe2 starts with the RightTop half-line from the origin.
            // Fence checks in this branch pass 2 as the stripe number.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.RightTop, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                // The stripe number 2 goes to every fence check of this branch. It ties fence
                // handling to the Stripe2 diagonal rather than to the vertical lines of Stripe1.
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion stripe1 rightTop

            #region stripe1 LEFT_DOWN

            // The LeftDown half completes the central diagonal. A cushion found in the RightTop
            // half does not shorten this half.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.LeftDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        // Dedup is shared across all walks of the branch. A block reached by both
                        // central halves, or by a central and a side walk, is coloured and
                        // collected once.
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion stripe1 LEFT_DOWN

            //블록체크 완료.
            tempPosList.Clear();

            #region left top

            DataPos baseLeftUP = null;

            // For Stripe2 the side lines run through the Top neighbour. When that neighbour's y is
            // negative, the LeftTop neighbour is used instead.
            baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.Top);

            // A block in row 0 has no Top neighbour on the board, so its LeftTop cell is used.
            // That cell lies on the same diagonal line as the Top cell would.
            if (baseLeftUP.y < 0)
                baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.LeftTop);

            // The RightTop walk on this side needs x below 5. Otherwise the buffer, just cleared,
            // stays empty and nothing on this half-line is hit.
            if (baseLeftUP.x < 5)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.RightTop,
                        ref tempPosList);
            }

            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion left top

            #region left down

            // The LeftDown half from the Top-side neighbour runs with no column check. It
            // completes the second diagonal line.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.LeftDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion left down

            tempPosList.Clear();

            #region right top

            DataPos baseRightUP = null;

            // The third line starts from the Down neighbour. The fallback is RightDown, and here
            // it is chosen when y is above 16 rather than below 0.
            baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.Down);

            // A Down neighbour with y 17 or more triggers the RightDown fallback. A Down neighbour
            // at y 16 or less is kept.
            if (baseRightUP.y > 16)
                baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.RightDown);

            // The RightTop walk from the lower neighbour requires a non-negative x. Otherwise the
            // loop below has nothing to visit.
            if (baseRightUP.x >= 0)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.RightTop,
                        ref tempPosList);
            }

            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion right top

            #region right down

            // The LeftDown half of the third diagonal line runs from the lower neighbour without a
            // column check.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.LeftDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 2);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion right down
        }
        else if (block.hexaObjectAttribute != null &&
                 block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            // In the Stripe3 case, the LeftTop and RightDown diagonal mirrors Stripe2. The effect
            // is turned +60 degrees, and every fence check passes 3.
            createFXA.Rotate(new Vector3(0, 0, 60));

            //스트라이프3 leftTop, rightDown
            #region stripe1 leftTop

            DataPos baseBlockDataPos = new DataPos();
            baseBlockDataPos.x = block.hexaObjectAttribute.x;
            baseBlockDataPos.y = block.hexaObjectAttribute.y;

            // The central line of Stripe3 begins with the LeftTop half-line from the block's own
            // cell.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.LeftTop, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                // The stripe number 3 is passed to every fence check of this branch.
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion stripe1 leftTop

            #region stripe1 rightDown

            // The RightDown half from the same origin completes the central diagonal. The buffer
            // was cleared just before, so the LeftTop cells are not walked again.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection_StarStripe(baseBlockDataPos,
                ObjectUtils.PositionType.RightDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion stripe1 rightDown

            //블록체크 완료.
            tempPosList.Clear();

            #region left top

            DataPos baseLeftUP = null;

            // The upper side line starts at the Top neighbour. If that neighbour is above row 0,
            // the RightTop neighbour is used instead, which is the mirror of the LeftTop fallback
            // in Stripe2.
            baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.Top);

            if (baseLeftUP.y < 0)
                baseLeftUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.RightTop);

            // The LeftTop walk from the upper neighbour needs x below 5. Otherwise the buffer
            // stays empty and the loop is skipped.
            if (baseLeftUP.x < 5)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.LeftTop, ref tempPosList);
            }

            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion left top

            #region left down

            // The RightDown half from the upper neighbour runs without the column check and closes
            // the second diagonal line.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseLeftUP, ObjectUtils.PositionType.RightDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion left down

            #region right top

            DataPos baseRightUP = null;

            // The lower side line starts at the Down neighbour. When its y exceeds 16, the
            // LeftDown neighbour is used instead.
            baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                baseBlockDataPos.y, ObjectUtils.PositionType.Down);

            if (baseRightUP.y > 16)
                baseRightUP = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS(baseBlockDataPos.x,
                    baseBlockDataPos.y, ObjectUtils.PositionType.LeftDown);

            // The LeftTop walk from the lower neighbour needs a non-negative x, as in the other
            // branches.
            if (baseRightUP.x >= 0)
            {
                Singleton<ObjectUtils>.Instance
                    .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.LeftTop, ref tempPosList);
            }

            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            tempPosList.Clear();

            #endregion right top

            #region right down

            // The last walk of Stripe3 is the RightDown half from the lower neighbour. After it,
            // tmpDelBlockList holds every distinct block on the three lines that was not cut off
            // by a cushion.
            Singleton<ObjectUtils>.Instance
                .GetPositionsOfDirection_StarStripe(baseRightUP, ObjectUtils.PositionType.RightDown, ref tempPosList);
            for (int i = 0; i < tempPosList.Count; i++)
            {
                CheckDeleteFenceType(tempPosList[i], 3);

                tmp = Singleton<CreateManager>.Instance.SelectBlockData(tempPosList[i].x, tempPosList[i].y);

                if (tmp != null && tmp.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!tmpDelBlockList.Contains(tmp))
                    {
                        checkDeleteColorTile(tmp, block.hexaObjectAttribute.colorType,
                            targetBlock.hexaObjectAttribute.colorType);
                        tmpDelBlockList.Add(tmp);
                        if (tmp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                             tmp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            //블록 장애물이 뽁뽁이면 더이상 체크하지않는다.
                            break;
                        }
                    }
                }
                else
                {
                    if (tmp != null && tmp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
                        && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.None && tmp.hexaObjectAttribute.obstacleLayerType !=
                        HexaObjectDefine.ObstacleLayerType.Blank && !tmpDelBlockList.Contains(tmp))
                    {
                        tmpDelBlockList.Add(tmp);

                        if (tmp != null)
                            tmp.SetDeleteBlock();
                    }

                    if (tmp == null)
                    {
                        TileObject tmpTile =
                            Singleton<CreateManager>.Instance.SelectTileData(tempPosList[i].x, tempPosList[i].y);

                        CheckTileByNoBlock(tmpTile, block, targetBlock);
                    }
                }
            }

            #endregion right down
        }

        // The first effect is placed on the block's own cell only after all walks are done. Its
        // rotation was already set inside the branch that matched the stripe kind.
        createFXA.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x,
            block.hexaObjectAttribute.y, 0);

        // The action sound plays at once, and the shoot sound follows in the 0.416 s callback.
        AudioManager.PlayEffect(SoundCommon.TNTXROCKET_ACTION);

        // After 0.416 s, three B effects are spawned for the matching stripe kind. A block of any
        // other kind spawns none, and its B handles stay null.
        Observable.Timer(TimeSpan.FromSeconds(0.416f))
            .Subscribe(_ =>
            {
                AudioManager.PlayEffect(SoundCommon.TNTXROCKET_SHOOT);

                // The stripe kind is read again when the timer fires, not when it was set up. The
                // effects follow the block's attribute as it is at that moment.
                if (block.hexaObjectAttribute != null &&
                    block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
                {
                    // For Stripe1, all three B effects keep zero rotation. B1 sits on the block's
                    // own cell, and the other two are shifted sideways from it.
                    createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    // The rocket sprites are indexed by the colour value minus one. A colour value
                    // of 3 selects entry 2 in both rocketUpImage and rocketDownImage.
                    createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                       Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x,
                        block.hexaObjectAttribute.y, 0);
                    createFXB1.Rotate(new Vector3(0, 0, 0));

                    // B2 is spawned and given its sprites before its position is set. Its position
                    // is derived from B1 below, so B1 must already be placed.
                    createFXB2 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB2.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB2.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    createFXB2.Rotate(new Vector3(0, 0, 0));

                    createFXB3 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB3.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB3.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    createFXB3.Rotate(new Vector3(0, 0, 0));

                    // B2 is shifted left of B1 by half a block width. With BlockWidth 1.2, B1 at x
                    // 3.0 puts B2 at x 2.4.
                    createFXB2.localPosition = new Vector3(
                        createFXB1.localPosition.x - Singleton<GlobalDataManager>.Instance.BlockWidth / 2,
                        createFXB1.localPosition.y,
                        createFXB1.localPosition.z);
                    // B3 is shifted right by the same half width. In the same example it lands at
                    // 3.6, so the three rockets sit side by side.
                    createFXB3.localPosition = new Vector3(
                        createFXB1.localPosition.x + Singleton<GlobalDataManager>.Instance.BlockWidth / 2,
                        createFXB1.localPosition.y,
                        createFXB1.localPosition.z);
                }
                else if (block.hexaObjectAttribute != null &&
                         block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
                {
                    //rightTop , leftDown
                    createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    // For Stripe2, B1 is coloured, placed on the block's own cell and turned -60
                    // degrees, like the first effect.
                    createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                      Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x,
                        block.hexaObjectAttribute.y, 0);
                    createFXB1.Rotate(new Vector3(0, 0, -60));

                    createFXB2 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB2.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB2.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    // B2 for Stripe2 is positioned on the LeftTop neighbour, found with
                    // GetPositionWithPositionType rather than the _SS lookup used by the walks.
                    // The result is cast to int for GetPosFX.
                    Vector2 leftTop = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType(
                        block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
                    createFXB2.localPosition =
                        Singleton<ObjectUtils>.Instance.GetPosFX((int)leftTop.x, (int)leftTop.y, 0);
                    // All three Stripe2 rockets share the -60 degree turn, so they fly parallel
                    // along the diagonal.
                    createFXB2.Rotate(new Vector3(0, 0, -60));

                    createFXB3 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB3.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB3.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    // B3 for Stripe2 sits on the RightDown neighbour, opposite B2 across the
                    // block.
                    Vector2 rightDown = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType(
                        block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
                    createFXB3.localPosition =
                        Singleton<ObjectUtils>.Instance.GetPosFX((int)rightDown.x, (int)rightDown.y, 0);
                    createFXB3.Rotate(new Vector3(0, 0, -60));
                }
                else if (block.hexaObjectAttribute != null &&
                         block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
                {
                    //leftTop , rightDwon
                    createFXB1 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    // For Stripe3, B1 gets the same colour sprites and is placed on the block's
                    // own cell.
                    createFXB1.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB1.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    createFXB1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x,
                        block.hexaObjectAttribute.y, 0);
                    // Stripe3 rockets are turned +60 degrees, the mirror of Stripe2.
                    createFXB1.Rotate(new Vector3(0, 0, 60));

                    createFXB2 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB2.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB2.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    // B2 for Stripe3 is placed on the RightTop neighbour.
                    Vector2 rightTop = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType(
                        block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
                    createFXB2.localPosition =
                        Singleton<ObjectUtils>.Instance.GetPosFX((int)rightTop.x, (int)rightTop.y, 0);
                    createFXB2.Rotate(new Vector3(0, 0, 60));

                    createFXB3 = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(
                        Singleton<GameUtils>.Instance.PREFAB_ROCKLET_ROCKETACTionB);
                    createFXB3.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
                    createFXB3.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite =
                        Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

                    // B3 for Stripe3 is placed on the LeftDown neighbour, opposite B2.
                    Vector2 leftDown = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType(
                        block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
                    createFXB3.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX((int)leftDown.x,
                        (int)leftDown.y, 0);
                    createFXB3.Rotate(new Vector3(0, 0, 60));
                }
            });

        // After 1.55 s, which is later than the 0.416 s spawn, every handle this call spawned is
        // returned to the pool.
        Observable.Timer(TimeSpan.FromSeconds(1.55f))
            .Subscribe(_ =>
            {
                // Each handle is despawned only when the pool still reports it as spawned.
                if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXA))
                    PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXA);

                if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB1))
                    PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB1);

                if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB2))
                    PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB2);

                if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB3))
                    PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB3);
            });

        // The walk results are merged into the caller's list in collection order. This runs right
        // away, before either timer fires.
        for (int i = 0; i < tmpDelBlockList.Count; i++)
        {
            // Blocks already in mainMatchList are neither added again nor marked again. A block
            // that an earlier match also found is deleted once.
            if (!mainMatchList.Contains(tmpDelBlockList[i]))
            {
                mainMatchList.Add(tmpDelBlockList[i]);
                // Non-rainbow hits are marked for deletion here. Rainbow hits were already marked
                // during the walk, and they are marked again here if they were new to
                // mainMatchList.
                if (tmpDelBlockList[i] != null)
                    tmpDelBlockList[i].SetDeleteBlock();
            }
        }

        // allMatched is set no matter which branch ran or how many blocks were found.
        allMatched = true;

        // The same constant is returned for every stripe kind, and it is shorter than the 1.55 s
        // despawn timer.
        return 1.25f;
    }
}
