/*
 * Resolves combos that pair two special blocks and end in three fly effects, and also holds a
 * helper for colour-neighbour checks and for rotating hex directions. Each GetFlyX method marks
 * both swapped blocks for deletion and gathers the blocks it hits: six rays for the star, a ring
 * of nearby cells for the triangle, one axis for a stripe, and nothing for two flies. It then
 * plays the effects and launches three fly effects at blocks picked by GetRandomBlockByFly. Every
 * gathered or picked block is merged into the caller's mainMatchList and marked for deletion,
 * allMatched is set, and an effect duration is returned for the caller to wait on.
 * CheckMatchTwoByTwo runs twelve checks that share mainMatchList and resultType by reference, and
 * RotateClockwise and RotateDirections turn directions one step clockwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static ObjectUtils;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Casts six rays from block's cell and collects the blocks along them. It then plays the pair
    /// effect and three fly effects that start from targetBlock. It returns the larger of the pair
    /// effect's duration and the last fly effect's duration. The attributes of block and
    /// targetBlock are read without null checks, so both must be non-null.
    /// </summary>
    private float GetFlyXStarBlock(HexaObject block, HexaObject targetBlock, ref List<HexaObject> mainMatchList)
    {
        // targetPosList holds one direction's positions at a time. flyBlockList gathers every
        // block this combo hits and is merged into mainMatchList at the end.
        List<DataPos> targetPosList = new List<DataPos>();

        List<HexaObject> flyBlockList = new List<HexaObject>();


        block.SetDeleteBlock();
        targetBlock.SetDeleteBlock();

        // Turns on DestroyManager's BlockBlocker object. None of the methods here turn it off
        // again, so it is still active when they return.
        DestroyManager.Instance.BlockBlocker.SetActive(true);

        // duration ends as the larger of durationEffect and functionDuration. Because it starts at
        // 0, a negative effect duration can never lower it.
        float duration = 0f;
        float functionDuration = 0.0f;
        float durationEffect = 0f;

        HexaObject aroundBlock = null;
        // positionType steps through 0, 2, 4, 6, 8 and 10, giving six directions, each cast to
        // ObjectUtils.PositionType. The odd values in between are not used by this loop.
        for (int positionType = 0; positionType <= 10; positionType += 2)
        {
            // Fills targetPosList by ref with the positions along this direction from block. The
            // Clear at the bottom of the loop keeps one direction's positions from carrying into
            // the next.
            ObjectUtils.Instance.GetPositionsOfDirection(block, (ObjectUtils.PositionType)positionType, ref targetPosList, HexaObjectDefine.BlockType.Normal);

            for (int posI = 0; posI < targetPosList.Count; posI++)
            {
                // Fence codes by direction: values 4 and 6 use 1, values 2 and 8 use 2, and values
                // 10 and 0 use 3. Each pair of directions shares one code, the same codes 1 to 3
                // that the stripe combos use for their two-way lines.
                if (positionType == 4)
                {
                    CheckDeleteFenceType(targetPosList[posI], 1);
                }
                else if (positionType == 6)
                {
                    CheckDeleteFenceType(targetPosList[posI], 1);
                }
                else if (positionType == 2)
                {
                    CheckDeleteFenceType(targetPosList[posI], 2);
                }
                else if (positionType == 8)
                {
                    CheckDeleteFenceType(targetPosList[posI], 2);
                }
                else if (positionType == 10)
                {
                    CheckDeleteFenceType(targetPosList[posI], 3);
                }
                else if (positionType == 0)
                {
                    CheckDeleteFenceType(targetPosList[posI], 3);
                }

                // A null result means the cell has no block, and that case is handled in the else
                // branch through the tile at the same position.
                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[posI].x, targetPosList[posI].y);

                // Each non-rainbow block is collected only once. The Contains check stops a block
                // reached by two rays from being handled twice.
                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        // Runs once per newly collected block and receives the colours of both
                        // swapped blocks.
                        checkDeleteColorTile(aroundBlock, block.hexaObjectAttribute.colorType, targetBlock.hexaObjectAttribute.colorType);

                        flyBlockList.Add(aroundBlock);

                        // A cushion whose layer is None or Blank ends this ray. It is collected
                        // first, then the break leaves the position loop, so cells beyond it in
                        // this direction are never reached. A cushion under any other layer, or
                        // one already collected by an earlier ray, does not stop the ray.
                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    // A rainbow block is collected only when it carries an obstacle layer other
                    // than Blank or None. A bare rainbow is left out and the ray goes on past it.
                    // Collected rainbows are marked for deletion here, and checkDeleteColorTile is
                    // not called for them.
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    // Empty cell: the tile at the same position is checked instead, with both
                    // swapped blocks passed along.
                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[posI].x, targetPosList[posI].y);

                        CheckTileByNoBlock(tileObject, block, targetBlock);
                    }
                }
            }
            targetPosList.Clear();

        }
        // The pair effect starts only after all six rays are scanned. Its duration seeds duration;
        // for example, 0.6 here raises duration from 0 to 0.6.
        durationEffect = DestroyManager.Instance.ShowSpecialBlockFX(block, targetBlock);

        if (durationEffect > duration)
        {
            duration = durationEffect;
        }

        // tempList is a copy of flyBlockList plus block, and it is passed with targetBlock to
        // GetRandomBlockByFly. Each pick is appended so that the next call receives it too.
        List<HexaObject> tempList = new List<HexaObject>();

        for (int i = 0; i < flyBlockList.Count; i++)
        {
            tempList.Add(flyBlockList[i]);
        }

        // block goes into tempList only; it is not added to flyBlockList at this point.
        tempList.Add(block);

        HexaObject blockToFly = null;
        // functionDuration is overwritten on each pass, so only the third fly effect's duration is
        // compared at the end. Example: fly durations 0.4, 0.5 and 0.3 with a pair effect of 0.6
        // return 0.6.
        for (int i = 0; i < 3; i++)
        {
            blockToFly = ObjectUtils.Instance.GetRandomBlockByFly(targetBlock, tempList);
            functionDuration = DestroyManager.Instance.ShowFlyBlockFX(targetBlock, blockToFly);

            tempList.Add(blockToFly);
            flyBlockList.Add(blockToFly);

            // CollectCheck runs at i = 1 and at i = 2, so targetBlock's type, colour and obstacle
            // are reported to GoalManager twice per combo. GetFlyXFlyBlock reports only once.
            if (i >= 1)
            {
                GoalManager.Instance.CollectCheck(targetBlock.hexaObjectAttribute.blockType, targetBlock.hexaObjectAttribute.colorType, targetBlock.hexaObjectAttribute.obstacleType, targetBlock);
            }

        }

        // Merge step: each collected or picked block that is not yet in mainMatchList is added and
        // marked for deletion. A null pick passes the Contains test once and is added, but it is
        // not marked.
        for (int i = 0; i < flyBlockList.Count; i++)
        {
            if (!mainMatchList.Contains(flyBlockList[i]))
            {
                mainMatchList.Add(flyBlockList[i]);
                if (flyBlockList[i] != null)
                {
                    flyBlockList[i].SetDeleteBlock();
                }
            }
        }

        // allMatched is state shared across the class, and every GetFlyX method here sets it
        // before returning.
        allMatched = true;

        if (functionDuration > duration)
        {
            duration = functionDuration;
        }

        return duration;
    }

    /// <summary>
    /// Hits a fixed pattern around block instead of rays: the six adjacent cells, each with its own
    /// fence code, and six cells two steps away with no fence check. Collection, effects and
    /// merging follow the star combo, with two differences: no cushion ends the scan, and duration
    /// keeps the longest fly effect rather than the last one.
    /// </summary>
    private float GetFlyXTriangleBlock(HexaObject block, HexaObject targetBlock, ref List<HexaObject> mainMatchList)
    {
        List<DataPos> targetPosList = new List<DataPos>();

        List<HexaObject> flyBlockList = new List<HexaObject>();

        block.SetDeleteBlock();
        targetBlock.SetDeleteBlock();

        DestroyManager.Instance.BlockBlocker.SetActive(true);

        float duration = 0f;
        float functionDuration = 0.0f;
        float durationEffect = 0f;

        // GetPositionType results that are null are skipped, so targetPosList ends with anywhere
        // from 0 to 12 positions.
        DataPos targetPos = null;

        // Adjacent ring: Top, LeftTop, LeftDown, Down, RightDown and RightTop take fence codes 4,
        // 9, 8, 7, 6 and 5 in that order. That is one code per side, unlike the shared codes 1 to
        // 3 of the line combos.
        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 4);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 9);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 8);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 7);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 6);
        }
        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
            CheckDeleteFenceType(targetPos, 5);
        }


        // Outer cells two steps away: LeftTopx2, LeftDownx2, RightDownx2, RightTopx2, LeftX2 and
        // RightX2. No CheckDeleteFenceType call is made for these, and Topx2 and Downx2 are not
        // among them.
        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopx2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownx2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownx2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopx2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        targetPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
        if (targetPos != null)
        {
            targetPosList.Add(targetPos);
        }

        HexaObject aroundBlock = null;

        // One pass over all gathered positions, using the same block, rainbow and empty-cell rules
        // as a star ray. There is no cushion break, because no position here depends on an earlier
        // one.
        for (int posI = 0; posI < targetPosList.Count; posI++)
        {
            aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[posI].x, targetPosList[posI].y);

            if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
            {
                if (!flyBlockList.Contains(aroundBlock))
                {
                    checkDeleteColorTile(aroundBlock, block.hexaObjectAttribute.colorType, targetBlock.hexaObjectAttribute.colorType);

                    flyBlockList.Add(aroundBlock);
                }
                continue;
            }
            else
            {
                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        flyBlockList.Add(aroundBlock);
                        if (aroundBlock != null)
                        {
                            aroundBlock.SetDeleteBlock();
                        }
                    }
                }

                if (aroundBlock == null)
                {
                    TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[posI].x, targetPosList[posI].y);

                    CheckTileByNoBlock(tileObject, block, targetBlock);
                }
            }
        }

        if (targetBlock != null)
        {
            durationEffect = DestroyManager.Instance.ShowSpecialBlockFX(block, targetBlock);
        }
        else
        {
            durationEffect = DestroyManager.Instance.ShowSpecialBlockFX(block, null);
        }

        if (durationEffect > duration)
        {
            duration = durationEffect;
        }

        // As in the star combo, tempList starts as the collected blocks plus block, and each pick
        // is appended before the next call.
        List<HexaObject> tempList = new List<HexaObject>();

        for (int i = 0; i < flyBlockList.Count; i++)
        {
            tempList.Add(flyBlockList[i]);
        }

        tempList.Add(block);

        HexaObject blockToFly = null;
        // Unlike the star combo, duration is raised after each fly effect, so it ends as the
        // longest of the three flies and the pair effect. Example: 0.4, 0.7 and 0.3 after a pair
        // effect of 0.6 give 0.7.
        for (int i = 0; i < 3; i++)
        {
            blockToFly = ObjectUtils.Instance.GetRandomBlockByFly(targetBlock, tempList);

            //블럭이 없을수도있다.
            functionDuration = DestroyManager.Instance.ShowFlyBlockFX(targetBlock, blockToFly);
            if (functionDuration > duration)
            {
                duration = functionDuration;
            }

            tempList.Add(blockToFly);
            flyBlockList.Add(blockToFly);

            // targetBlock is reported to GoalManager on the second and third passes, twice in
            // total.
            if (i >= 1)
            {
                GoalManager.Instance.CollectCheck(targetBlock.hexaObjectAttribute.blockType, targetBlock.hexaObjectAttribute.colorType, targetBlock.hexaObjectAttribute.obstacleType, targetBlock);
            }

        }

        // Same merge as the star combo: blocks not yet in mainMatchList are added, and the
        // non-null ones are marked for deletion.
        for (int i = 0; i < flyBlockList.Count; i++)
        {
            if (!mainMatchList.Contains(flyBlockList[i]))
            {
                mainMatchList.Add(flyBlockList[i]);
                if (flyBlockList[i] != null)
                {
                    flyBlockList[i].SetDeleteBlock();
                }
            }
        }

        allMatched = true;

        return duration;
    }

    /// <summary>
    /// Clears a line through movedBlock's cell along stripeBlock's axis, in both directions. It
    /// then runs the same effect, fly and merge steps as the star combo, with the flies starting
    /// from movedBlock. isStripe decides which block gets isRemoveTile set to false: true picks
    /// movedBlock, false picks stripeBlock. If stripeBlock is not Stripe1, Stripe2 or Stripe3, no
    /// line is scanned and only the effects and three picks happen.
    /// </summary>
    private float GetFlyXStripeBlock(HexaObject stripeBlock, HexaObject movedBlock, ref List<HexaObject> mainMatchList, bool isStripe = false)
    {
        float duration = 0f;

        List<DataPos> targetPosList = new List<DataPos>();

        List<HexaObject> flyBlockList = new List<HexaObject>();

        float functionDuration = 0.0f;
        float durationEffect = 0f;

        stripeBlock.SetDeleteBlock();
        movedBlock.SetDeleteBlock();

        if (isStripe)
        {
            movedBlock.isRemoveTile = false;
        }
        else
        {
            stripeBlock.isRemoveTile = false;
        }

        DestroyManager.Instance.BlockBlocker.SetActive(true);

        HexaObject aroundBlock = null;

        // The axis comes from stripeBlock's type, but the rays start from movedBlock's position.
        // Stripe1 scans Top then Down with fence code 1, Stripe2 scans LeftDown then RightTop with
        // 2, and Stripe3 scans LeftTop then RightDown with 3.
        if (stripeBlock.hexaObjectAttribute != null && stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
        {

            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.Top, ref targetPosList, HexaObjectDefine.BlockType.Normal);
            for (int i = 0; i < targetPosList.Count; i++)
            {
                // Each half of the line follows the star ray rules. Non-rainbow blocks are
                // collected once, and a cushion with layer None or Blank ends that half. A layered
                // rainbow is collected and marked, and an empty cell is checked through its tile.
                CheckDeleteFenceType(targetPosList[i], 1);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);

                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            // Cleared between the two halves so the opposite scan starts from an empty list.
            // flyBlockList is kept, so no block is collected twice across the halves.
            targetPosList.Clear();

            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.Down, ref targetPosList, HexaObjectDefine.BlockType.Normal);
            for (int i = 0; i < targetPosList.Count; i++)
            {
                CheckDeleteFenceType(targetPosList[i], 1);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);
                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            targetPosList.Clear();
        }
        else if (stripeBlock.hexaObjectAttribute != null && stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            // Stripe2 axis, scanned from movedBlock with the same rules and fence code 2 on both
            // halves.
            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.LeftDown, ref targetPosList, HexaObjectDefine.BlockType.Normal);
            for (int i = 0; i < targetPosList.Count; i++)
            {
                CheckDeleteFenceType(targetPosList[i], 2);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);

                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            targetPosList.Clear();

            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.RightTop, ref targetPosList, HexaObjectDefine.BlockType.Normal);

            for (int i = 0; i < targetPosList.Count; i++)
            {
                CheckDeleteFenceType(targetPosList[i], 2);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);
                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow&& aroundBlock.hexaObjectAttribute.obstacleLayerType!=0 && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            targetPosList.Clear();
        }
        else if (stripeBlock.hexaObjectAttribute != null && stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            // Stripe3 axis, scanned from movedBlock with the same rules and fence code 3 on both
            // halves.
            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.LeftTop, ref targetPosList, HexaObjectDefine.BlockType.Normal);

            for (int i = 0; i < targetPosList.Count; i++)
            {
                CheckDeleteFenceType(targetPosList[i], 3);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);

                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            targetPosList.Clear();

            ObjectUtils.Instance.GetPositionsOfDirection(movedBlock, ObjectUtils.PositionType.RightDown, ref targetPosList, HexaObjectDefine.BlockType.Normal);

            for (int i = 0; i < targetPosList.Count; i++)
            {
                CheckDeleteFenceType(targetPosList[i], 3);

                aroundBlock = CreateManager.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);

                if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                {
                    if (!flyBlockList.Contains(aroundBlock))
                    {
                        checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);

                        flyBlockList.Add(aroundBlock);

                        if (aroundBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank))
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None)
                    {
                        if (!flyBlockList.Contains(aroundBlock))
                        {
                            flyBlockList.Add(aroundBlock);
                            if (aroundBlock != null)
                            {
                                aroundBlock.SetDeleteBlock();
                            }
                        }
                    }

                    if (aroundBlock == null)
                    {
                        TileObject tileObject = CreateManager.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);

                        CheckTileByNoBlock(tileObject, stripeBlock, movedBlock);
                    }
                }
            }

            targetPosList.Clear();
        }

        // The pair effect runs for every stripe type, including when no axis matched and nothing
        // was collected.
        durationEffect = DestroyManager.Instance.ShowSpecialBlockFX(stripeBlock, movedBlock);

        if (durationEffect > duration)
        {
            duration = durationEffect;
        }

        List<HexaObject> tempList = new List<HexaObject>();

        for (int i = 0; i < flyBlockList.Count; i++)
        {
            tempList.Add(flyBlockList[i]);
        }

        // tempList starts as the collected blocks plus stripeBlock. movedBlock is the source of
        // the flies and is not placed in the list.
        tempList.Add(stripeBlock);

        HexaObject blockToFly = null;
        // duration keeps the longest of the pair effect and the three fly effects. Each pick joins
        // tempList before the next call and joins flyBlockList for the merge.
        for (int i = 0; i < 3; i++)
        {
            blockToFly = ObjectUtils.Instance.GetRandomBlockByFly(movedBlock, tempList);

            tempList.Add(blockToFly);
            //블럭이 없을수도있다.
            functionDuration = DestroyManager.Instance.ShowFlyBlockFX(movedBlock, blockToFly);
            if (functionDuration > duration)
            {
                duration = functionDuration;
            }

            tempList.Add(blockToFly);
            flyBlockList.Add(blockToFly);

            // movedBlock is reported to GoalManager on passes 1 and 2, twice per combo.
            if (i >= 1)
            {

                GoalManager.Instance.CollectCheck(movedBlock.hexaObjectAttribute.blockType, movedBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.obstacleType, movedBlock);
            }

        }

        // Merge into mainMatchList as in the other combos, marking each newly added non-null block
        // for deletion.
        for (int i = 0; i < flyBlockList.Count; i++)
        {
            if (!mainMatchList.Contains(flyBlockList[i]))
            {
                mainMatchList.Add(flyBlockList[i]);
                if (flyBlockList[i] != null)
                {
                    flyBlockList[i].SetDeleteBlock();
                }
            }
        }

        allMatched = true;

        return duration;
    }

    /// <summary>
    /// Handles two blocks whose combo scans no area and plays no ShowSpecialBlockFX. Three picks
    /// come from GetRandomBlockByFly, each with a fly effect starting from block, or from
    /// targetBlock when block is null. The picks are merged into mainMatchList and marked for
    /// deletion, and the last fly effect's duration is returned.
    /// </summary>
    private float GetFlyXFlyBlock(HexaObject block, HexaObject targetBlock, ref List<HexaObject> mainMatchList)
    {
        float duration = 0f;

        List<HexaObject> flyBlockList = new List<HexaObject>();

        DestroyManager.Instance.BlockBlocker.SetActive(true);

        HexaObject objectToDelete = null;

        // Either block may be null here, and each one is marked only when present.
        if (block != null)
        {
            block.SetDeleteBlock();
        }

        if (targetBlock != null)
        {
            targetBlock.SetDeleteBlock();
        }

        targetBlock.isRemoveTile = false;

        // flyBlockList itself, which never holds block or targetBlock, is passed to
        // GetRandomBlockByFly. Each pick is appended before the next call.
        for (int i = 0; i < 3; i++)
        {
            objectToDelete = ObjectUtils.Instance.GetRandomBlockByFly(block, flyBlockList);

            //null일 수 도 있다.
            if (block != null)
            {
                // duration is assigned rather than maxed, so fly durations of 0.4, 0.7 and 0.3
                // return 0.3.
                duration = DestroyManager.Instance.ShowFlyBlockFX(block, objectToDelete);
            }
            else
            {
                duration = DestroyManager.Instance.ShowFlyBlockFX(targetBlock, objectToDelete);
            }

            flyBlockList.Add(objectToDelete);

            // Only the third pass reports to GoalManager, so this combo counts once. goalBlock
            // uses the same choice as the fly source: block when present, otherwise targetBlock.
            if (i >= 2)
            {
                HexaObject goalBlock = block != null ? block : targetBlock;
                GoalManager.Instance.CollectCheck(goalBlock.hexaObjectAttribute.blockType, goalBlock.hexaObjectAttribute.colorType, goalBlock.hexaObjectAttribute.obstacleType, goalBlock);
            }
        }

        // Same merge: picks not yet in mainMatchList are added, and the non-null ones are marked
        // for deletion.
        for (int i = 0; i < flyBlockList.Count; i++)
        {
            if (!mainMatchList.Contains(flyBlockList[i]))
            {
                mainMatchList.Add(flyBlockList[i]);
                if (flyBlockList[i] != null)
                {
                    flyBlockList[i].SetDeleteBlock();
                }
            }
        }

        allMatched = true;

        return duration;
    }

    #region 2x2 Special Match Logic
    /// <summary>
    /// Runs twelve checks around data, in three groups of four, all sharing mainMatchList and
    /// resultType by reference. It returns at once when resultType is already non-null, so an
    /// earlier result is kept. Among the twelve calls, each later check receives whatever the
    /// earlier ones wrote to resultType and mainMatchList.
    /// </summary>
    public void CheckMatchTwoByTwo(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
            return;


        CheckMatchTwoByTwo_1_1(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_1_2(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_1_3(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_1_4(ref mainMatchList, data, ref resultType);

        CheckMatchTwoByTwo_2_1(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_2_2(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_2_3(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_2_4(ref mainMatchList, data, ref resultType);

        CheckMatchTwoByTwo_3_1(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_3_2(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_3_3(ref mainMatchList, data, ref resultType);
        CheckMatchTwoByTwo_3_4(ref mainMatchList, data, ref resultType);
    }

    /// <summary>
    /// Looks one step from data in direction nextPositionType. The block there is added to
    /// matchList when its colour equals matchColor and it is not already listed. The neighbour
    /// position is returned whether or not a block was added, and null when GetPositionType gives
    /// none. Example: a neighbour of matchColor already in matchList leaves the list unchanged, but
    /// its position is still returned.
    /// </summary>
    private DataPos CheckBlockPositions(DataPos data, HexaObjectDefine.ColorType matchColor, ObjectUtils.PositionType nextPositionType, ref List<HexaObject> matchList)
    {
        DataPos checkPos = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, nextPositionType);
        if (checkPos != null)
        {
            HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(checkPos.x, checkPos.y);
            if (hexaObject != null && hexaObject.hexaObjectAttribute.colorType == matchColor && !matchList.Contains(hexaObject))
            {
                matchList.Add(hexaObject);
            }
        }

        return checkPos;
    }
    #endregion

    #region CLOCK
    /// <summary>
    /// Rotates every entry one step clockwise, in place. rotatedVectors is the same list object as
    /// degrees, so the caller's list is changed and then returned. Example: [Top, LeftDown, LeftX2]
    /// becomes [RightTop, LeftTop, LeftX2].
    /// </summary>
    public List<ObjectUtils.PositionType> RotateDirections(List<ObjectUtils.PositionType> degrees)
    {
        List<ObjectUtils.PositionType> rotatedVectors = degrees;
        for (int i = 0; i < rotatedVectors.Count; i++)
        {
            rotatedVectors[i] = RotateClockwise(degrees[i]);
        }
        return rotatedVectors;
    }

    /// <summary>
    /// Moves a direction to the next neighbour clockwise: Top, RightTop, RightDown, Down, LeftDown,
    /// LeftTop, then back to Top. The x2 values cycle the same way among themselves, so six calls
    /// return the input. Any other value, such as LeftX2 or RightX2, matches no case and is
    /// returned unchanged, because matrix90 starts as the input.
    /// </summary>
    ObjectUtils.PositionType RotateClockwise(ObjectUtils.PositionType currentDegree)
    {
        ObjectUtils.PositionType matrix90 = currentDegree;

        switch (currentDegree)
        {
            case ObjectUtils.PositionType.Top:

                matrix90 = ObjectUtils.PositionType.RightTop;
                break;
            case ObjectUtils.PositionType.Topx2:

                matrix90 = ObjectUtils.PositionType.RightTopx2;
                break;
            case ObjectUtils.PositionType.RightTop:

                matrix90 = ObjectUtils.PositionType.RightDown;
                break;
            case ObjectUtils.PositionType.RightTopx2:

                matrix90 = ObjectUtils.PositionType.RightDownx2;
                break;
            case ObjectUtils.PositionType.RightDown:

                matrix90 = ObjectUtils.PositionType.Down;
                break;
            case ObjectUtils.PositionType.RightDownx2:

                matrix90 = ObjectUtils.PositionType.Downx2;
                break;
            case ObjectUtils.PositionType.Down:

                matrix90 = ObjectUtils.PositionType.LeftDown;
                break;
            case ObjectUtils.PositionType.Downx2:

                matrix90 = ObjectUtils.PositionType.LeftDownx2;
                break;
            case ObjectUtils.PositionType.LeftDown:

                matrix90 = ObjectUtils.PositionType.LeftTop;
                break;
            case ObjectUtils.PositionType.LeftDownx2:

                matrix90 = ObjectUtils.PositionType.LeftTopx2;
                break;
            case ObjectUtils.PositionType.LeftTop:

                matrix90 = ObjectUtils.PositionType.Top;
                break;
            case ObjectUtils.PositionType.LeftTopx2:

                matrix90 = ObjectUtils.PositionType.Topx2;
                break;
        }

        return matrix90;
    }
    #endregion

}
