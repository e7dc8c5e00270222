/*
 * Finds same-color groups of blocks on the hexagonal grid and records them for removal, and flags
 * color tiles for clearing. Two recursive walks grow a run along one axis, either
 * LeftDown–RightTop or Top–Down. Each walk adds every removable neighbor of the matching color it
 * reaches. The vertical wrapper accepts a run of three or more, merges it into the caller's main
 * list and raises the shared allMatched field. Six fixed-shape checks each test a start block plus
 * three named neighbors on one axis. On success each one merges the four blocks, raises allMatched
 * and fills a Data_SpecialMatch whose stripe type comes from MoveManager's current drop or swipe
 * state. Block and tile lookups all go through CreateManager, and neighbor positions come from
 * ObjectUtils.GetPositionType.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 블록들의 매치가 이루어졌는지 계산한다.
/// </summary>
public partial class MatchManager : Singleton<MatchManager>
{
    #region Check Match Special Block

    //대각선 방향으로 매치 체크 후 삽입
    private void CheckMatchLine_LeftDownRightTop_Rotation(DataPos data, HexaObjectDefine.ColorType matchColor, ref List<HexaObject> matchList)
    {
        //좌하 체크
        DataPos checkLeftDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
        // Grows matchList outward along the LeftDown–RightTop axis from data. Each removable
        // neighbor of matchColor is added and then used as the new start, so the run extends until
        // a null position, an empty cell, another color or an unremovable block stops it. The
        // start cell itself is never added here, so the caller must put it in the list. A null
        // position from GetPositionType means no cell in that direction, and that side is skipped.
        if (checkLeftDownPos != null)
        {
            // The block is read fresh from CreateManager at the neighbor's coordinates, so the
            // walk sees the board as it stands at the moment of the call.
            HexaObject leftDownLine = CreateManager.Instance.SelectBlockData(checkLeftDownPos.x, checkLeftDownPos.y);
            // All three tests are needed. A missing block, a different color or a right-colored
            // block that cannot be removed each end the run on this side; the walk never steps
            // over such a cell.
            if (leftDownLine != null && leftDownLine.hexaObjectAttribute.colorType == matchColor && leftDownLine.hexaObjectAttribute.isRemoveAble == true)
            {
                // This Contains guard is what ends the recursion. A neighbor's own call looks back
                // at the block it came from, and without this test the two cells would call each
                // other without end.
                if (!matchList.Contains(leftDownLine))
                {
                    matchList.Add(leftDownLine);
                    // The recursive call looks both ways, but the way back is already listed, so
                    // only the far side advances. Example: from A, with same-color removable B to
                    // the LeftDown and C beyond B, A adds B, B's call adds C, C's call finds B
                    // listed and nothing further, and the stack unwinds having appended B then C.
                    CheckMatchLine_LeftDownRightTop_Rotation(checkLeftDownPos, matchColor, ref matchList);
                }
            }
        }

        //우상 체크
        DataPos checkRightTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
        // The RightTop half runs only after the LeftDown half has fully unwound, so blocks on this
        // side are appended after every LeftDown block.
        if (checkRightTopPos != null)
        {
            HexaObject rightTopLine = CreateManager.Instance.SelectBlockData(checkRightTopPos.x, checkRightTopPos.y);
            if (rightTopLine != null && rightTopLine.hexaObjectAttribute.colorType == matchColor && rightTopLine.hexaObjectAttribute.isRemoveAble == true)
            {
                if (!matchList.Contains(rightTopLine))
                {
                    matchList.Add(rightTopLine);
                    CheckMatchLine_LeftDownRightTop_Rotation(checkRightTopPos, matchColor, ref matchList);
                }
            }
        }
    }

    //세로 방향으로 매치체크후 삽입
    private void CheckMatchLine_Vertical(ref List<HexaObject> mainMatchList, DataPos data)
    {
        // The list is local to this one line. It is merged into mainMatchList only if it reaches
        // three blocks, so a short run leaves the shared list untouched.
        List<HexaObject> matchList = new List<HexaObject>();
        // Kept outside the if so it can still be read when the merge decision is made below.
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        // An empty start cell gives no match at all, and neither mainMatchList nor allMatched is
        // changed.
        if (firstBlock != null)
        {
            //블록 컬러 타입 추출
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            // matchList was just created, so this test always passes and the start block is always
            // the first entry.
            if (!matchList.Contains(firstBlock))
            {
                // The start block goes in regardless of its isRemoveAble value; only the neighbors
                // are filtered on it.
                matchList.Add(firstBlock);
            }

            //컬러가 있는 경우에만 같은 색 체크
            if (colorType != HexaObjectDefine.ColorType.None)
            {
                //Top, Down 방향 확인
                CheckMatchLine_Vertical_Rotation(data, colorType, ref matchList);
            }

            //체크된 블록이 3개 이상일 시 매칭됐다는것을 의미
            if (matchList.Count >= 3)
            {
                // Three counts the start block. A start with one same-color neighbor above and one
                // below (1 + 1 + 1 = 3) matches, while a start with a single neighbor (2) does
                // not. A colorless start never spreads, stays at 1 and never matches. allMatched
                // is a class field that this file only ever sets to true, so clearing it is up to
                // the caller.
                allMatched = true;
                if (firstBlock != null)
                {
                    // isPoint is set on the start block only, not on the other blocks of the run.
                    firstBlock.hexaObjectAttribute.isPoint = true;
                }
            }
            else
            {
                // Nulling the local list is what prevents the merge below for a run shorter than
                // three.
                matchList = null;
            }
        }
        else
        {
            // Same signal for an empty start cell: the merge below is skipped.
            matchList = null;
        }

        // A null mainMatchList also skips the merge, although allMatched and isPoint have already
        // been set by then on a match.
        if (matchList != null && mainMatchList != null)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                // Blocks already in mainMatchList are skipped. A block shared by two runs, such as
                // a vertical and a diagonal line crossing at one cell, is therefore listed once.
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }
        }
    }

    //세로방향으로 같은 색깔이 있는지 체크 후 삽입
    private void CheckMatchLine_Vertical_Rotation(DataPos data, HexaObjectDefine.ColorType matchColor, ref List<HexaObject> matchList)
    {
        //Top 체크
        DataPos checkTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
        // Same walk as the diagonal version, on the Top–Down axis. Every removable block of
        // matchColor reachable by repeated Top or Down steps is appended, with the start cell left
        // to the caller.
        if (checkTopPos != null)
        {
            HexaObject topLine = CreateManager.Instance.SelectBlockData(checkTopPos.x, checkTopPos.y);
            if (topLine != null && topLine.hexaObjectAttribute.colorType == matchColor && topLine.hexaObjectAttribute.isRemoveAble == true)
            {
                if (!matchList.Contains(topLine))
                {
                    matchList.Add(topLine);
                    // The Contains check just above keeps this recursion finite, since the block
                    // above will look Down, back toward this one.
                    CheckMatchLine_Vertical_Rotation(checkTopPos, matchColor, ref matchList);
                }
            }
        }

        //Down 체크
        DataPos checkDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
        if (checkDownPos != null)
        {
            HexaObject downLine = CreateManager.Instance.SelectBlockData(checkDownPos.x, checkDownPos.y);
            if (downLine != null && downLine.hexaObjectAttribute.colorType == matchColor && downLine.hexaObjectAttribute.isRemoveAble == true)
            {
                if (!matchList.Contains(downLine))
                {
                    matchList.Add(downLine);
                    // Down-side blocks are appended after the whole Top side, so the list is in
                    // discovery order, not board order.
                    CheckMatchLine_Vertical_Rotation(checkDownPos, matchColor, ref matchList);
                }
            }
        }
    }

    //세퉁 4매치 1번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Tests one fixed shape of four on the vertical axis: the start block plus its Top, Topx2
        // and Down positions. Any failure returns at once and leaves mainMatchList, allMatched and
        // resultType as they were. Cells beyond these four are not inspected, so the shape also
        // passes inside a longer run.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        // If the start cell is empty, matchList stays empty, the Count test below fails and the
        // method ends with no change.
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            // The start block's own color is not compared with None and its isRemoveAble is not
            // tested; only the three neighbors are filtered.
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;
            matchList.Add(firstBlock);

            // All three positions are taken from the start cell itself, not chained from one
            // another.
            DataPos checkTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos checkTop2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
            DataPos checkDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            // A null position means the shape does not fit on the board here, which counts as no
            // match.
            if (checkTopPos != null && checkTop2Pos != null && checkDownPos != null)
            {              
                HexaObject top = CreateManager.Instance.SelectBlockData(checkTopPos.x, checkTopPos.y);
                HexaObject top2 = CreateManager.Instance.SelectBlockData(checkTop2Pos.x, checkTop2Pos.y);
                HexaObject down = CreateManager.Instance.SelectBlockData(checkDownPos.x, checkDownPos.y);

                // Each block is null-tested before its attributes are read, and && short-circuits,
                // so a missing block is never dereferenced.
                if (top != null && top.hexaObjectAttribute.isRemoveAble == true && colorType == top.hexaObjectAttribute.colorType &&
                   top2 != null && top2.hexaObjectAttribute.isRemoveAble == true && colorType == top2.hexaObjectAttribute.colorType &&
                   down != null && down.hexaObjectAttribute.isRemoveAble == true && colorType == down.hexaObjectAttribute.colorType)
                {
                    // The list ends up in the order start, Top, Topx2, Down, and that order is
                    // copied into sourceBlocks.
                    matchList.Add(top);
                    matchList.Add(top2);
                    matchList.Add(down);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // The count is exactly 4 only when all three neighbors were added, since every failing
        // path has already returned.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                // mainMatchList is used here without a null test, so it must be non-null on entry.
                // Blocks already listed, for example by a line check, are not added again.
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            // Raised only on a full match, alongside the merge above.
            allMatched = true;            

            // A new Data_SpecialMatch replaces whatever the caller's ref held. If the same
            // variable is passed to several shape checks, the last one to match wins.
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            // posX and posY record the start cell. It lies inside the shape, since neighbors were
            // taken on both of its sides.
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;
           
            // For a Drop the stripe follows this shape's axis, giving Stripe1 for vertical. For
            // any other move it follows swipeDirection regardless of the shape: Top or Down gives
            // Stripe1, RightTop or LeftDown gives Stripe2, and LeftTop or RightDown gives Stripe3.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;;
            }
            else
            {
                // A swipeDirection other than these six values matches no case and leaves
                // specialMatchType as the new object holds it.
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }                   
        }
    }

    //세퉁 4매치 2번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Same procedure as the vertical shape, on the LeftDown–RightTop axis: the start block
        // plus RightTop, RightTopx2 and LeftDown.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            matchList.Add(firstBlock);

            DataPos checkRightTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            DataPos checkRightTop2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
            DataPos checkLeftDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);

            // A missing position returns with no change to the shared list, the flag or
            // resultType.
            if (checkRightTopPos != null && checkRightTop2Pos != null && checkLeftDownPos != null)
            {
                HexaObject rightTop = CreateManager.Instance.SelectBlockData(checkRightTopPos.x, checkRightTopPos.y);
                HexaObject rightTop2 = CreateManager.Instance.SelectBlockData(checkRightTop2Pos.x, checkRightTop2Pos.y);
                HexaObject leftDown = CreateManager.Instance.SelectBlockData(checkLeftDownPos.x, checkLeftDownPos.y);

                // The start's color is the reference, so all four blocks share one color when this
                // passes.
                if (rightTop != null && rightTop.hexaObjectAttribute.isRemoveAble == true && colorType == rightTop.hexaObjectAttribute.colorType &&
                   rightTop2 != null && rightTop2.hexaObjectAttribute.isRemoveAble == true && colorType == rightTop2.hexaObjectAttribute.colorType &&
                   leftDown != null && leftDown.hexaObjectAttribute.isRemoveAble == true && colorType == leftDown.hexaObjectAttribute.colorType)
                {
                    matchList.Add(rightTop);
                    matchList.Add(rightTop2);
                    matchList.Add(leftDown);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // Reached with a count of 4 only on a full match; an empty start cell leaves the count at
        // 0.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            allMatched = true;

            // Overwrites the caller's ref; on failure it is never touched.
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;

            // A Drop on this axis gives Stripe2. A swipe still takes its stripe from the swipe
            // direction, so this diagonal shape yields Stripe1 after a Top or Down swipe.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
            }
            else
            {
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }         
        }
    }

    //세퉁 4매치 3번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // RightDown–LeftTop axis: the start block plus RightDown, RightDownx2 and LeftTop.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            matchList.Add(firstBlock);

            DataPos checkRightDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            DataPos checkRightDown2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
            DataPos checkLeftTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);

            // Any of the three positions being null ends the check with nothing changed.
            if (checkRightDownPos != null && checkRightDown2Pos != null && checkLeftTopPos != null)
            {
                HexaObject rightDown = CreateManager.Instance.SelectBlockData(checkRightDownPos.x, checkRightDownPos.y);
                HexaObject rightDown2 = CreateManager.Instance.SelectBlockData(checkRightDown2Pos.x, checkRightDown2Pos.y);
                HexaObject leftTop = CreateManager.Instance.SelectBlockData(checkLeftTopPos.x, checkLeftTopPos.y);

                if (rightDown != null && rightDown.hexaObjectAttribute.isRemoveAble == true && colorType == rightDown.hexaObjectAttribute.colorType &&
                   rightDown2 != null && rightDown2.hexaObjectAttribute.isRemoveAble == true && colorType == rightDown2.hexaObjectAttribute.colorType &&
                   leftTop != null && leftTop.hexaObjectAttribute.isRemoveAble == true && colorType == leftTop.hexaObjectAttribute.colorType)
                {
                    matchList.Add(rightDown);
                    matchList.Add(rightDown2);
                    matchList.Add(leftTop);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // Same all-or-nothing rule: four entries means every neighbor passed.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            allMatched = true;

            // sourceBlocks is filled with a copy of matchList's entries in the order start,
            // RightDown, RightDownx2, LeftTop.
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;

            // A Drop on this axis gives Stripe3; otherwise the swipe direction decides, as in the
            // other shapes.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
            }
            else
            {
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }            
        }
    }

    //세퉁 4매치 4번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Vertical again, like the first shape, but with the extra cell on the Down side: the
        // start block plus Down, Downx2 and Top.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            matchList.Add(firstBlock);

            DataPos checkDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            DataPos checkDown2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
            DataPos checkTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);

            // Null positions end the check as no match, leaving everything unchanged.
            if (checkDownPos != null && checkDown2Pos != null && checkTopPos != null)
            {
                HexaObject down = CreateManager.Instance.SelectBlockData(checkDownPos.x, checkDownPos.y);
                HexaObject down2 = CreateManager.Instance.SelectBlockData(checkDown2Pos.x, checkDown2Pos.y);
                HexaObject top = CreateManager.Instance.SelectBlockData(checkTopPos.x, checkTopPos.y);

                if (down != null && down.hexaObjectAttribute.isRemoveAble == true && colorType == down.hexaObjectAttribute.colorType &&
                   down2 != null && down2.hexaObjectAttribute.isRemoveAble == true && colorType == down2.hexaObjectAttribute.colorType &&
                   top != null && top.hexaObjectAttribute.isRemoveAble == true && colorType == top.hexaObjectAttribute.colorType)
                {
                    matchList.Add(down);
                    matchList.Add(down2);
                    matchList.Add(top);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // Four entries only when all of Down, Downx2 and Top passed.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;

            // A Drop gives Stripe1, the same as the first vertical shape.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
            }
            else
            {
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }           
        }
    }

    //세퉁 4매치 5번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Same axis as the second shape with the extra cell on the LeftDown side: the start block
        // plus LeftDown, LeftDownx2 and RightTop.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            matchList.Add(firstBlock);

            DataPos checkLeftDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            DataPos checkLeftDown2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
            DataPos checkRightTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);

            // Missing positions mean the shape does not fit, so the method returns with no change.
            if (checkLeftDownPos != null && checkLeftDown2Pos != null && checkRightTopPos != null)
            {
                HexaObject leftDown = CreateManager.Instance.SelectBlockData(checkLeftDownPos.x, checkLeftDownPos.y);
                HexaObject leftDown2 = CreateManager.Instance.SelectBlockData(checkLeftDown2Pos.x, checkLeftDown2Pos.y);
                HexaObject rightTop = CreateManager.Instance.SelectBlockData(checkRightTopPos.x, checkRightTopPos.y);

                if (leftDown != null && leftDown.hexaObjectAttribute.isRemoveAble == true && colorType == leftDown.hexaObjectAttribute.colorType &&
                   leftDown2 != null && leftDown2.hexaObjectAttribute.isRemoveAble == true && colorType == leftDown2.hexaObjectAttribute.colorType &&
                   rightTop != null && rightTop.hexaObjectAttribute.isRemoveAble == true && colorType == rightTop.hexaObjectAttribute.colorType)
                {
                    matchList.Add(leftDown);
                    matchList.Add(leftDown2);
                    matchList.Add(rightTop);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // Full match only; a failed neighbor has already returned.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;

            // A Drop gives Stripe2 for this diagonal, matching the second shape.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
            }
            else
            {
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }            
        }
    }

    //세퉁 4매치 6번 체크 후 리턴값 Data_SpecialMatch으로 전달
    private void CheckMatch_4LineMatch_1_6(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Same axis as the third shape with the extra cell on the LeftTop side: the start block
        // plus LeftTop, LeftTopx2 and RightDown.
        List<HexaObject> matchList = new List<HexaObject>();
        HexaObject firstBlock;

        //가져온 값이 널이 아닌지 체크
        firstBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (firstBlock != null)
        {
            HexaObjectDefine.ColorType colorType = firstBlock.hexaObjectAttribute.colorType;

            matchList.Add(firstBlock);

            DataPos checkLeftTopPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            DataPos checkLeftTop2Pos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
            DataPos checkRightDownPos = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

            // As in the other shapes, a null position returns without touching the shared state.
            if (checkLeftTopPos != null && checkLeftTop2Pos != null && checkRightDownPos != null)
            {
                HexaObject leftTop = CreateManager.Instance.SelectBlockData(checkLeftTopPos.x, checkLeftTopPos.y);
                HexaObject leftTop2 = CreateManager.Instance.SelectBlockData(checkLeftTop2Pos.x, checkLeftTop2Pos.y);
                HexaObject rightDown = CreateManager.Instance.SelectBlockData(checkRightDownPos.x, checkRightDownPos.y);

                if (leftTop != null && leftTop.hexaObjectAttribute.isRemoveAble == true && colorType == leftTop.hexaObjectAttribute.colorType &&
                   leftTop2 != null && leftTop2.hexaObjectAttribute.isRemoveAble == true && colorType == leftTop2.hexaObjectAttribute.colorType &&
                   rightDown != null && rightDown.hexaObjectAttribute.isRemoveAble == true && colorType == rightDown.hexaObjectAttribute.colorType)
                {
                    matchList.Add(leftTop);
                    matchList.Add(leftTop2);
                    matchList.Add(rightDown);
                }
                else
                {
                    matchList = null;
                    return;
                }
            }
            else
            {
                matchList = null;
                return;
            }
        }

        // Four entries only when every neighbor matched.
        if (matchList.Count == 4)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (!mainMatchList.Contains(matchList[i]))
                {
                    mainMatchList.Add(matchList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = firstBlock.hexaObjectAttribute.colorType;

            // A Drop gives Stripe3 for this diagonal, matching the third shape.
            if (MoveManager.Instance.blockMovePositionType == MoveManager.BlockMovePositionType.Drop)
            {
                resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
            }
            else
            {
                switch (MoveManager.Instance.swipeDirection)
                {
                    case ObjectUtils.PositionType.Top:
                    case ObjectUtils.PositionType.Down:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
                        }
                        break;
                    case ObjectUtils.PositionType.RightTop:
                    case ObjectUtils.PositionType.LeftDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
                        }
                        break;
                    case ObjectUtils.PositionType.LeftTop:
                    case ObjectUtils.PositionType.RightDown:
                        {
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
                        }
                        break;
                }
            }            
        }
    }
    #endregion    

    /// <summary>
    /// 해당 블록이 타일 색칠의 대상인지 아닌지 체크
    /// </summary>
    private void checkDeleteColorTile(HexaObject block)
    {
        // Decides whether clearing this block should also clear the color of the tile under it.
        // Only a block whose obstacle layer is None or Blank passes this first test; any other
        // layer returns without touching the tile. block must be non-null.
        if (block.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && block.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank)
        {
            return;
        }

        // Lego, Pierrot, TopSpin and Pack obstacles never mark their tile, even when their layer
        // passed the test above.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego ||
            block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot ||
            block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin ||
            block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pack)
        {
            return;
        }

        // A PocketBall counts only while its Pocket_Block component is active. The component is
        // read without a null test, so a PocketBall block without it would throw here.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall && block.GetComponent<Pocket_Block>().isActive == false)
        {
            return;
        }

        // The tile is found by the block's stored x and y, so those must match the cell the block
        // occupies.
        TileObject tile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        if (tile != null)
        {
            // Only the isDeleteColor flag is set and nothing is recolored here. A missing tile or
            // one that is not a color tile is left alone, and setting the flag again has no
            // further effect.
            if (tile.isColorTile)
            {
                tile.isDeleteColor = true;
            }
        }
    }
}
