/*
 * Reports whether the board still offers at least one swap that passes one of three tests, reading
 * blocks and tiles through CreateManager and neighbour positions through ObjectUtils.
 * CheckRemoveAble scans the cells and hands each swappable block to the tests in turn, stopping at
 * the first success. CheckUseRainBow and CheckUseSpecialXSpecial only read neighbour attributes.
 * CheckRemoveAbleByNormal instead swaps two blocks in CreateManager's data, asks
 * ObjectUtils.isStreak_1 about both cells, and reverts the swap before moving on. Fence arrays are
 * indexed by direction, 0 Top, 1 RightTop, 2 RightDown, 3 Down, 4 LeftDown, 5 LeftTop, so the far
 * side of index i is (i + 3) % 6.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SwapAbleManager : Singleton<SwapAbleManager>
{
    /// <summary>
    /// Being protected, the constructor cannot be called with new from outside this class or a
    /// derived one. Callers reach the instance through Singleton&lt;SwapAbleManager&gt;.Instance
    /// instead.
    /// </summary>
    protected SwapAbleManager() { }

    /// <summary>
    /// Collects DataPos entries from AddChangedPosition until ResetChangerdPosition empties it. Add
    /// does no lookup, so adding the same coordinates twice stores two entries.
    /// </summary>
    private List<DataPos> changedPositionList = new List<DataPos>();
    private void AddChangedPosition(int _x, int _y)
    {
        changedPositionList.Add(new DataPos { x = _x, y = _y});
    }
    private void ResetChangerdPosition()
    {
        changedPositionList.Clear();
    }
    /// <summary>
    /// Returns true as soon as any block passes a test and false only after every scanned cell has
    /// failed. Because cells are visited x first and then y, the running time depends on how early
    /// the first hit appears.
    /// </summary>
    public bool CheckRemoveAble()
    {
        bool result = false;
        
        HexaObject hexa;
        // Only columns 0 through 4 are scanned, because the bound is fixed here rather than read
        // from CreateManager.
        for (int x = 0; x < 5; x++)
        {
            // The row bound is inclusive of maxPositionY. For example, a maxPositionY of 8 gives
            // rows 0 to 8, so 5 × 9 = 45 cells are probed at most.
            for (int y = 0; y < Singleton<CreateManager>.Instance.maxPositionY + 1; y++)
            {
                hexa = Singleton<CreateManager>.Instance.SelectBlockData(x, y);
                // Empty cells and blocks without isSwapAble are skipped before any helper runs.
                // The helpers therefore never receive a null block.
                if(hexa != null && hexa.hexaObjectAttribute.isSwapAble)
                {
                    // A rainbow is tested against its neighbours only when its own obstacle layer
                    // is None or Blank. A rainbow under any other layer skips straight to the
                    // later tests.
                    if (hexa.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                    {
                        if (hexa.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || hexa.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            if (CheckUseRainBow(hexa))
                            {
                                result = true;
                                return result;
                            }
                        }
                    }
                    // The special-with-special test uses the same obstacle-layer gate on the
                    // scanned block. CheckUseSpecialXSpecial then applies that gate again to the
                    // neighbour.
                    if (hexa.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (hexa.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || hexa.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            if (CheckUseSpecialXSpecial(hexa))
                            {
                                result = true;
                                return result;
                            }
                        }
                    }
                    // A rainbow or special block that failed its own test still reaches the plain
                    // swap test here. A single block can therefore cost up to three helper calls.
                    if (hexa.hexaObjectAttribute.isSwapAble)
                    {
                        if (CheckRemoveAbleByNormal(hexa))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        // Reached only when no cell in the scanned range produced a usable swap.
        return result;
    }

    /// <summary>
    /// Tries the block against three neighbours: RightTop, RightDown and Down. For each one it
    /// performs a trial swap in board data and returns true if isStreak_1 accepts either cell. The
    /// other three directions are not tried here. This relies on the full scan in CheckRemoveAble
    /// reaching such pairs from the neighbour's side, with GetPositionType giving mirrored
    /// directions.
    /// </summary>
    private bool CheckRemoveAbleByNormal(HexaObject block)
    {
        bool result = false;
        // blockTile is used without a null check. Every cell that holds a swappable block must
        // therefore also have a tile.
        TileObject blockTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        TileObject targetTile = null;
        //오른쪽 윗칸 체크
        DataPos rightTopDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        // GetPositionType returns null when there is no cell in that direction, and the whole
        // direction is then skipped.
        if (rightTopDataPos != null)
        {
            // Index 1 is the RightTop side of the scanned block's tile. The neighbour's matching
            // side is checked as index 4, since 1 + 3 = 4.
            if (blockTile.isFence[1] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightTopDataPos.x, rightTopDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightTopDataPos.x, rightTopDataPos.y);
                if (target != null)
                {
                    // Both tiles must be open on the shared edge. A fence on either side blocks
                    // the swap, just as a non-swappable neighbour does.
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[4] == false)
                    {
                        // The swap happens in CreateManager's block data only. Everything up to
                        // the matching RevertBlockData runs against that swapped state.
                        Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, target.hexaObjectAttribute.x, target.hexaObjectAttribute.y);
                        // Both cells are asked about, so a streak formed around either of the two
                        // moved blocks makes the swap count.
                        if(Singleton<ObjectUtils>.Instance.isStreak_1(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y))
                        {
                            // Revert before returning. Every exit from this branch restores the
                            // board data, so the check leaves CreateManager as it found it.
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        if (Singleton<ObjectUtils>.Instance.isStreak_1(target.hexaObjectAttribute.x, target.hexaObjectAttribute.y))
                        {
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        // Neither cell formed a streak, so the swap is undone here before the next
                        // direction tries its own swap.
                        Singleton<CreateManager>.Instance.RevertBlockData();
                    }
                }
            }
        }

        //오른쪽 아래칸 체크
        DataPos rightDownDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        // RightDown uses index 2 on the block's tile and index 5 on the neighbour's tile.
        if (rightDownDataPos != null)
        {
            if (blockTile.isFence[2] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightDownDataPos.x, rightDownDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightDownDataPos.x, rightDownDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[5] == false)
                    {
                        Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, target.hexaObjectAttribute.x, target.hexaObjectAttribute.y);
                        if (Singleton<ObjectUtils>.Instance.isStreak_1(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y))
                        {
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        if (Singleton<ObjectUtils>.Instance.isStreak_1(target.hexaObjectAttribute.x, target.hexaObjectAttribute.y))
                        {
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        Singleton<CreateManager>.Instance.RevertBlockData();
                    }
                }
            }
        }
        
        //아래칸 체크
        DataPos downDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        // Down uses index 3 on the block's tile and index 0 on the neighbour's tile. The paired
        // Top direction is left to the scan of the cell above.
        if (downDataPos != null)
        {
            if (blockTile.isFence[3] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(downDataPos.x, downDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(downDataPos.x, downDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[0] == false)
                    {
                        // Same swap, probe and revert sequence as the two directions above, so
                        // each ConvertBlockData is still matched by exactly one RevertBlockData.
                        Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, target.hexaObjectAttribute.x, target.hexaObjectAttribute.y);
                        if (Singleton<ObjectUtils>.Instance.isStreak_1(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y))
                        {
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        if (Singleton<ObjectUtils>.Instance.isStreak_1(target.hexaObjectAttribute.x, target.hexaObjectAttribute.y))
                        {
                            Singleton<CreateManager>.Instance.RevertBlockData();
                            result = true;
                            return result;
                        }
                        Singleton<CreateManager>.Instance.RevertBlockData();
                    }
                }
            }
        }

        // False when all three directions were missing, fenced, empty, non-swappable, or produced
        // no streak.
        return result;
    }
    /// <summary>
    /// Returns true when any of the six neighbours can be paired with this block. A neighbour
    /// qualifies if it is swappable, open on the shared edge, a special block, and carries a None
    /// or Blank obstacle layer. No trial swap is made, so the board data is only read.
    /// </summary>
    private bool CheckUseSpecialXSpecial(HexaObject block)
    {
        bool result = false;
        TileObject blockTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        TileObject targetTile = null;
        //위칸 체크
        DataPos topDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        // Top uses index 0 on the block's tile and index 3 on the neighbour's tile.
        if (topDataPos != null)
        {
            if (blockTile.isFence[0] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(topDataPos.x, topDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(topDataPos.x, topDataPos.y);
                if (target != null)
                {
                    // Two specials side by side is enough on its own. No streak test is run for
                    // this pairing.
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[3] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        // The same obstacle-layer rule the caller applied to the scanned block is
                        // applied here to the neighbour, so both members of the pair must be free
                        // of other layers.
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //오른쪽 윗칸 체크
        DataPos rightTopDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        // RightTop pairs fence index 1 on the block's tile with index 4 on the neighbour's tile.
        if (rightTopDataPos != null)
        {
            if (blockTile.isFence[1] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightTopDataPos.x, rightTopDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightTopDataPos.x, rightTopDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[4] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }

        //오른쪽 아래칸 체크
        DataPos rightDownDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        // RightDown pairs fence index 2 with index 5.
        if (rightDownDataPos != null)
        {
            if (blockTile.isFence[2] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightDownDataPos.x, rightDownDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightDownDataPos.x, rightDownDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[5] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //아래칸 체크
        DataPos downDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        // Down pairs fence index 3 with index 0.
        if (downDataPos != null)
        {
            if (blockTile.isFence[3] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(downDataPos.x, downDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(downDataPos.x, downDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[0] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }

        //왼쪽 아래칸 체크
        DataPos leftDownDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        // LeftDown pairs fence index 4 with index 1, since (4 + 3) % 6 = 1.
        if (leftDownDataPos != null)
        {
            if (blockTile.isFence[4] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(leftDownDataPos.x, leftDownDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(leftDownDataPos.x, leftDownDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[1] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //왼쪽 위칸 체크
        DataPos leftTopDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        // LeftTop pairs fence index 5 with index 2, since (5 + 3) % 6 = 2.
        if (leftTopDataPos != null)
        {
            if (blockTile.isFence[5] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(leftTopDataPos.x, leftTopDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(leftTopDataPos.x, leftTopDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[2] == false && target.hexaObjectAttribute.isSpecialBlock)
                    {
                        if (target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || target.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        // False only when none of the six directions offers a qualifying special neighbour.
        return result;
    }

    /// <summary>
    /// Checks all six neighbours of a rainbow block and returns true on the first that is
    /// swappable, open on the shared edge, and of an accepted kind. Like the special test it never
    /// swaps data, and it does not look at the neighbour's obstacle layer.
    /// </summary>
    private bool CheckUseRainBow(HexaObject block)
    {
        bool result = false;
        TileObject blockTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        TileObject targetTile = null;
        //위칸 체크
        DataPos topDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (topDataPos != null)
        {
            if (blockTile.isFence[0] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(topDataPos.x, topDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(topDataPos.x, topDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[3] == false)
                    {
                        // Accepted neighbours are Normal, Fly, Rainbow, Star, the three Stripe
                        // types and Triangle blocks, or a PocketBall obstacle whose Pocket_Block
                        // is active. The && stops before GetComponent for non-PocketBall targets.
                        // A PocketBall target must carry a Pocket_Block component, or the isActive
                        // read fails.
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //오른쪽 윗칸 체크
        DataPos rightTopDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        // RightTop reads index 1 on the rainbow's tile and index 4 on the neighbour's tile.
        if (rightTopDataPos != null)
        {
            if (blockTile.isFence[1] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightTopDataPos.x, rightTopDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightTopDataPos.x, rightTopDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[4] == false)
                    {
                        // The accepted list is repeated for each direction, so a change to it must
                        // be made in all six places.
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }

        //오른쪽 아래칸 체크
        DataPos rightDownDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        // RightDown reads fence index 2 here and 5 on the neighbour.
        if (rightDownDataPos != null)
        {
            if (blockTile.isFence[2] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(rightDownDataPos.x, rightDownDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(rightDownDataPos.x, rightDownDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[5] == false)
                    {
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //아래칸 체크
        DataPos downDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        // Down reads fence index 3 here and 0 on the neighbour.
        if (downDataPos != null)
        {
            if (blockTile.isFence[3] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(downDataPos.x, downDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(downDataPos.x, downDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[0] == false)
                    {
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }

        //왼쪽 아래칸 체크
        DataPos leftDownDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        // LeftDown reads fence index 4 here and 1 on the neighbour.
        if (leftDownDataPos != null)
        {
            if (blockTile.isFence[4] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(leftDownDataPos.x, leftDownDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(leftDownDataPos.x, leftDownDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[1] == false)
                    {
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        //왼쪽 위칸 체크
        DataPos leftTopDataPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        // LeftTop reads fence index 5 here and 2 on the neighbour.
        if (leftTopDataPos != null)
        {
            if (blockTile.isFence[5] == false)
            {
                HexaObject target = Singleton<CreateManager>.Instance.SelectBlockData(leftTopDataPos.x, leftTopDataPos.y);
                targetTile = Singleton<CreateManager>.Instance.SelectTileData(leftTopDataPos.x, leftTopDataPos.y);
                if (target != null)
                {
                    if (target.hexaObjectAttribute.isSwapAble && targetTile.isFence[2] == false)
                    {
                        if (target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 || target.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle || (target.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && target.GetComponent<Pocket_Block>().isActive))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        // False when no neighbour in any of the six directions is an accepted, reachable and
        // swappable block.
        return result;
    }
}
