/*
 * Finds four blocks of one color around a board cell and, when they are found, records them as one
 * special match that yields a Fly block. Each of the ten checks reads the color of the block at
 * data. It then gets neighbor positions from ObjectUtils.Instance.GetPositionType and looks them
 * up with CreateManager.Instance.SelectBlockData. Every neighbor must exist, be removable and
 * share that color. The checks differ only in which four cells they probe. They share the ref
 * resultType: each one returns at once if resultType is already set, so when several run in turn
 * on one Data_SpecialMatch, only the first hit is kept. A hit also merges its blocks into
 * mainMatchList and sets the class field allMatched.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using static HexaObjectDefine;
using static UnityEngine.Mathf;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Probes the start cell, its LeftTop neighbor, and that neighbor's LeftDown and Down
    /// neighbors. The last two positions come from block_LT's own stored x and y, not from data.
    /// </summary>
    private void CheckMatchTwoByTwo_1_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // If an earlier check on the same resultType already found a match, that match stands.
        // Returning here stops this check from overwriting it or adding more blocks to
        // mainMatchList.
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        // An empty cell gives null here. The if below is then skipped, result stays empty with
        // Count 0, and the method ends without a match.
        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            // ColorType.None leaves no color to match, so no cluster can form. The start block is
            // tested only for color; unlike the neighbors, its isRemoveAble flag is not checked.
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            // A null DataPos means the direction gives no position. It ends the check just as a
            // missing or mismatched block does.
            DataPos posData_LT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            if (posData_LT != null)
            {
                HexaObject block_LT = CreateManager.Instance.SelectBlockData(posData_LT.x, posData_LT.y);
                // Each neighbor must pass three tests: present, removable, and the start block's
                // color. Failing any one of them returns with nothing recorded.
                if (block_LT != null && block_LT.hexaObjectAttribute.isRemoveAble && colorType == block_LT.hexaObjectAttribute.colorType)
                {
                    result.Add(block_LT);

                    // These two positions are measured from block_LT's coordinates, so the cluster
                    // grows from the second cell rather than from data.
                    DataPos posData_LD = ObjectUtils.Instance.GetPositionType(block_LT.hexaObjectAttribute.x, block_LT.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
                    DataPos posData_D = ObjectUtils.Instance.GetPositionType(block_LT.hexaObjectAttribute.x, block_LT.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

                    if (posData_LD != null && posData_D != null)
                    {
                        HexaObject block_LD = CreateManager.Instance.SelectBlockData(posData_LD.x, posData_LD.y);
                        HexaObject block_D = CreateManager.Instance.SelectBlockData(posData_D.x, posData_D.y);

                        // Both remaining cells must pass together. If either fails, the whole
                        // cluster is rejected, because three matching blocks never count.
                        if (block_LD != null && block_LD.hexaObjectAttribute.isRemoveAble && colorType == block_LD.hexaObjectAttribute.colorType &&
                            block_D != null && block_D.hexaObjectAttribute.isRemoveAble && colorType == block_D.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_LD);
                            result.Add(block_D);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Count reaches 4 only when every step above succeeded; the only other way to get here is
        // a null start block, which leaves Count at 0. Example: start, LT, LD and D all red and
        // removable give Count 4 and a match, while a blue D returns before this point.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                // Contains stops a block that another match already collected from being listed
                // twice in mainMatchList.
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            // allMatched is a field shared across the class. These checks only ever set it to true
            // and never clear it.
            allMatched = true;
            // The match is anchored at the start cell's coordinates and carries its color. Every
            // check in this group records BlockType.Fly.
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            // sourceBlocks is a new list of its own, filled with the four blocks in probe order:
            // start, LT, LD, D.
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Looks for the start cell, its Top neighbor, and the LeftDown and RightDown neighbors of that
    /// Top cell. Otherwise it follows the same steps and rules as CheckMatchTwoByTwo_1_1.
    /// </summary>
    private void CheckMatchTwoByTwo_1_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Leaves an existing match in resultType untouched, so the first successful check in a
        // sequence wins.
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        // With no block at data, colorType stays None. The empty result then fails the Count test
        // below, and nothing is recorded.
        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_T = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            if (posData_T != null)
            {
                HexaObject block_T = CreateManager.Instance.SelectBlockData(posData_T.x, posData_T.y);
                if (block_T != null && block_T.hexaObjectAttribute.isRemoveAble && colorType == block_T.hexaObjectAttribute.colorType)
                {
                    result.Add(block_T);

                    // Both lookups use block_T's stored coordinates, so the last two cells branch
                    // off the Top cell, not the start cell.
                    DataPos posData_LD = ObjectUtils.Instance.GetPositionType(block_T.hexaObjectAttribute.x, block_T.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
                    DataPos posData_RD = ObjectUtils.Instance.GetPositionType(block_T.hexaObjectAttribute.x, block_T.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

                    if (posData_LD != null && posData_RD != null)
                    {
                        HexaObject block_LD = CreateManager.Instance.SelectBlockData(posData_LD.x, posData_LD.y);
                        HexaObject block_RD = CreateManager.Instance.SelectBlockData(posData_RD.x, posData_RD.y);

                        // This step needs both cells to share colorType. One missing, unremovable
                        // or differently colored cell here throws away the two blocks already
                        // collected.
                        if (block_LD != null && block_LD.hexaObjectAttribute.isRemoveAble && colorType == block_LD.hexaObjectAttribute.colorType &&
                            block_RD != null && block_RD.hexaObjectAttribute.isRemoveAble && colorType == block_RD.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_LD);
                            result.Add(block_RD);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Passing every test gives exactly four blocks: start, T, LD and RD.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            // Sets the shared flag and records the match at data. Later checks given this
            // resultType return at their first line.
            allMatched = true;
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its RightTop neighbor, and that neighbor's RightDown and Down
    /// neighbors. It is CheckMatchTwoByTwo_1_1 with left and right swapped in the direction names.
    /// </summary>
    private void CheckMatchTwoByTwo_1_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Once resultType holds a match, this check leaves both resultType and mainMatchList as
        // they are.
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_RT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            if (posData_RT != null)
            {
                HexaObject block_RT = CreateManager.Instance.SelectBlockData(posData_RT.x, posData_RT.y);
                // The RightTop block must be removable and match the start color before the search
                // moves on to its neighbors.
                if (block_RT != null && block_RT.hexaObjectAttribute.isRemoveAble && colorType == block_RT.hexaObjectAttribute.colorType)
                {
                    result.Add(block_RT);

                    // Measured from block_RT's stored x and y, so these two cells border the
                    // second cell.
                    DataPos posData_RD = ObjectUtils.Instance.GetPositionType(block_RT.hexaObjectAttribute.x, block_RT.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
                    DataPos posData_D = ObjectUtils.Instance.GetPositionType(block_RT.hexaObjectAttribute.x, block_RT.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

                    if (posData_RD != null && posData_D != null)
                    {
                        HexaObject block_RD = CreateManager.Instance.SelectBlockData(posData_RD.x, posData_RD.y);
                        HexaObject block_D = CreateManager.Instance.SelectBlockData(posData_D.x, posData_D.y);

                        // Both the RD and D blocks must pass all three tests before either one is
                        // added.
                        if (block_RD != null && block_RD.hexaObjectAttribute.isRemoveAble && colorType == block_RD.hexaObjectAttribute.colorType &&
                            block_D != null && block_D.hexaObjectAttribute.isRemoveAble && colorType == block_D.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_RD);
                            result.Add(block_D);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Example: start, RT, RD and D all present, removable and of colorType give Count 4. A
        // null start block gives Count 0 instead, and this block is skipped.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                // Blocks already in mainMatchList are skipped, so a block appears there once even
                // if another match included it.
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its Down neighbor, and the LeftTop and RightTop neighbors of that
    /// Down cell.
    /// </summary>
    private void CheckMatchTwoByTwo_1_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            // Down is probed first. A null position or a failing block there stops the check
            // before the other two positions are computed.
            DataPos posData_D = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            if (posData_D != null)
            {
                HexaObject block_D = CreateManager.Instance.SelectBlockData(posData_D.x, posData_D.y);
                if (block_D != null && block_D.hexaObjectAttribute.isRemoveAble && colorType == block_D.hexaObjectAttribute.colorType)
                {
                    result.Add(block_D);

                    // Both positions come from block_D's stored coordinates, so the last pair sits
                    // around the Down cell.
                    DataPos posData_LT = ObjectUtils.Instance.GetPositionType(block_D.hexaObjectAttribute.x, block_D.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
                    DataPos posData_RT = ObjectUtils.Instance.GetPositionType(block_D.hexaObjectAttribute.x, block_D.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

                    if (posData_LT != null && posData_RT != null)
                    {
                        HexaObject block_LT = CreateManager.Instance.SelectBlockData(posData_LT.x, posData_LT.y);
                        HexaObject block_RT = CreateManager.Instance.SelectBlockData(posData_RT.x, posData_RT.y);

                        // The && chain tests each block for null before reading its attributes.
                        // Both LT and RT must pass for the cluster to stand.
                        if (block_LT != null && block_LT.hexaObjectAttribute.isRemoveAble && colorType == block_LT.hexaObjectAttribute.colorType &&
                            block_RT != null && block_RT.hexaObjectAttribute.isRemoveAble && colorType == block_RT.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_LT);
                            result.Add(block_RT);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Only a fully passed chain reaches this point with four blocks: start, D, LT and RT.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            // The anchor is data, not the Down cell, so the special match is recorded at the cell
            // the search started from.
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its RightDown neighbor, and that cell's Down and LeftDown neighbors.
    /// They are added to sourceBlocks in that order.
    /// </summary>
    private void CheckMatchTwoByTwo_2_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_RD = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            if (posData_RD != null)
            {
                HexaObject block_RD = CreateManager.Instance.SelectBlockData(posData_RD.x, posData_RD.y);
                // The second cell must exist, be removable and share the start color before its
                // own neighbors are looked up.
                if (block_RD != null && block_RD.hexaObjectAttribute.isRemoveAble && colorType == block_RD.hexaObjectAttribute.colorType)
                {
                    result.Add(block_RD);

                    // Computed from block_RD's stored x and y, so both positions are relative to
                    // the second cell.
                    DataPos posData_D = ObjectUtils.Instance.GetPositionType(block_RD.hexaObjectAttribute.x, block_RD.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
                    DataPos posData_LD = ObjectUtils.Instance.GetPositionType(block_RD.hexaObjectAttribute.x, block_RD.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);

                    if (posData_D != null && posData_LD != null)
                    {
                        HexaObject block_D = CreateManager.Instance.SelectBlockData(posData_D.x, posData_D.y);
                        HexaObject block_LD = CreateManager.Instance.SelectBlockData(posData_LD.x, posData_LD.y);

                        // Down and LeftDown are judged together. Either one failing rejects the
                        // whole cluster with no partial result.
                        if (block_D != null && block_D.hexaObjectAttribute.isRemoveAble && colorType == block_D.hexaObjectAttribute.colorType &&
                            block_LD != null && block_LD.hexaObjectAttribute.isRemoveAble && colorType == block_LD.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_D);
                            result.Add(block_LD);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // A null start block leaves Count at 0 and skips the match; a full pass gives 4.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            // Copies the four matched blocks into the new match's own sourceBlocks list.
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its LeftDown neighbor, and that cell's Down and RightDown neighbors.
    /// It is CheckMatchTwoByTwo_2_1 with left and right swapped in the direction names.
    /// </summary>
    private void CheckMatchTwoByTwo_2_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A result already in resultType makes this check do nothing.
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            // colorType comes from the start block, and every later cell is compared against it,
            // so the whole cluster is one color.
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_LD = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            if (posData_LD != null)
            {
                HexaObject block_LD = CreateManager.Instance.SelectBlockData(posData_LD.x, posData_LD.y);
                if (block_LD != null && block_LD.hexaObjectAttribute.isRemoveAble && colorType == block_LD.hexaObjectAttribute.colorType)
                {
                    result.Add(block_LD);

                    // Measured from block_LD's coordinates rather than data.
                    DataPos posData_D = ObjectUtils.Instance.GetPositionType(block_LD.hexaObjectAttribute.x, block_LD.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
                    DataPos posData_RD = ObjectUtils.Instance.GetPositionType(block_LD.hexaObjectAttribute.x, block_LD.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

                    if (posData_D != null && posData_RD != null)
                    {
                        HexaObject block_D = CreateManager.Instance.SelectBlockData(posData_D.x, posData_D.y);
                        HexaObject block_RD = CreateManager.Instance.SelectBlockData(posData_RD.x, posData_RD.y);

                        // Both cells must be present, removable and of colorType. A failure
                        // discards the cells already gathered.
                        if (block_D != null && block_D.hexaObjectAttribute.isRemoveAble && colorType == block_D.hexaObjectAttribute.colorType &&
                            block_RD != null && block_RD.hexaObjectAttribute.isRemoveAble && colorType == block_RD.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_D);
                            result.Add(block_RD);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Reaching four blocks proves every probe passed, because a failure returns before this
        // line.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            // sourceBlocks keeps probe order: start, LD, D, RD.
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its RightTop neighbor, and that cell's Top and LeftTop neighbors.
    /// </summary>
    private void CheckMatchTwoByTwo_2_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            // RightTop is the only position taken directly from data; the rest are taken from the
            // RightTop block.
            DataPos posData_RT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            if (posData_RT != null)
            {
                HexaObject block_RT = CreateManager.Instance.SelectBlockData(posData_RT.x, posData_RT.y);
                if (block_RT != null && block_RT.hexaObjectAttribute.isRemoveAble && colorType == block_RT.hexaObjectAttribute.colorType)
                {
                    result.Add(block_RT);

                    // Both positions come from block_RT's stored coordinates, so the cluster
                    // extends upward from the second cell.
                    DataPos posData_T = ObjectUtils.Instance.GetPositionType(block_RT.hexaObjectAttribute.x, block_RT.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
                    DataPos posData_LT = ObjectUtils.Instance.GetPositionType(block_RT.hexaObjectAttribute.x, block_RT.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);

                    if (posData_T != null && posData_LT != null)
                    {
                        HexaObject block_T = CreateManager.Instance.SelectBlockData(posData_T.x, posData_T.y);
                        HexaObject block_LT = CreateManager.Instance.SelectBlockData(posData_LT.x, posData_LT.y);

                        // The Top and LeftTop blocks must each be present, removable and of
                        // colorType, or the check returns with no match.
                        if (block_T != null && block_T.hexaObjectAttribute.isRemoveAble && colorType == block_T.hexaObjectAttribute.colorType &&
                            block_LT != null && block_LT.hexaObjectAttribute.isRemoveAble && colorType == block_LT.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_T);
                            result.Add(block_LT);
                        }
                        else
                        {
                            result = null;
                            return;
                        }
                    }
                    else
                    {
                        result = null;
                        return;
                    }
                }
                else
                {
                    result = null;
                    return;
                }
            }
            else
            {
                result = null;
                return;
            }
        }

        // Count is 4 after a full pass, or 0 when data holds no block.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            // The match takes data's coordinates, the start color and BlockType.Fly. That setting
            // makes any later check on the same resultType skip itself.
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell, its LeftTop neighbor, and that cell's RightTop and Top neighbors. The
    /// first step is the same as in CheckMatchTwoByTwo_1_1, but the cluster then branches upward
    /// instead of downward.
    /// </summary>
    private void CheckMatchTwoByTwo_2_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            // LeftTop of data is checked first. A null position or a failing block there ends the
            // check at once.
            DataPos posData_LT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            if (posData_LT != null)
            {
                HexaObject block_LT = CreateManager.Instance.SelectBlockData(posData_LT.x, posData_LT.y);
                if (block_LT != null && block_LT.hexaObjectAttribute.isRemoveAble && colorType == block_LT.hexaObjectAttribute.colorType)
                {
                    result.Add(block_LT);

                    // Both positions are taken from block_LT's stored x and y.
                    DataPos posData_RT = ObjectUtils.Instance.GetPositionType(block_LT.hexaObjectAttribute.x, block_LT.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
                    DataPos posData_T = ObjectUtils.Instance.GetPositionType(block_LT.hexaObjectAttribute.x, block_LT.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);

                    if (posData_RT != null && posData_T != null)
                    {
                        HexaObject block_RT = CreateManager.Instance.SelectBlockData(posData_RT.x, posData_RT.y);
                        HexaObject block_T = CreateManager.Instance.SelectBlockData(posData_T.x, posData_T.y);

                        // RT and T must both pass the presence, removability and color tests for
                        // the four-block cluster to stand.
                        if (block_RT != null && block_RT.hexaObjectAttribute.isRemoveAble && colorType == block_RT.hexaObjectAttribute.colorType &&
                            block_T != null && block_T.hexaObjectAttribute.isRemoveAble && colorType == block_T.hexaObjectAttribute.colorType)
                        {
                            result.Add(block_RT);
                            result.Add(block_T);
                        }
                        else
                        {
                            result = null; return;
                        }
                    }
                    else
                    {
                        result = null; return;
                    }
                }
                else
                {
                    result = null; return;
                }
            }
            else
            {
                result = null; return;
            }
        }

        // Only a full pass gives four blocks here: start, LT, RT and T.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                // Skips blocks already listed so that mainMatchList holds each block at most once.
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Probes the start cell plus its Top, LeftTop and LeftDown neighbors. Unlike the chained
    /// checks, all three positions are taken from data and tested in one step.
    /// </summary>
    private void CheckMatchTwoByTwo_3_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_T = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos posData_LT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            DataPos posData_LD = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);

            // All three positions must exist before any block is looked up. A single null position
            // rejects the cluster.
            if (posData_T != null && posData_LT != null && posData_LD != null)
            {
                HexaObject block_T = CreateManager.Instance.SelectBlockData(posData_T.x, posData_T.y);
                HexaObject block_LT = CreateManager.Instance.SelectBlockData(posData_LT.x, posData_LT.y);
                HexaObject block_LD = CreateManager.Instance.SelectBlockData(posData_LD.x, posData_LD.y);

                // Nine conditions joined by &&: each of the three blocks must be present,
                // removable and of colorType. Short-circuiting also stops the attribute reads on a
                // null block.
                if (block_T != null && block_T.hexaObjectAttribute.isRemoveAble && colorType == block_T.hexaObjectAttribute.colorType &&
                    block_LT != null && block_LT.hexaObjectAttribute.isRemoveAble && colorType == block_LT.hexaObjectAttribute.colorType &&
                    block_LD != null && block_LD.hexaObjectAttribute.isRemoveAble && colorType == block_LD.hexaObjectAttribute.colorType)
                {
                    result.Add(block_T);
                    result.Add(block_LT);
                    result.Add(block_LD);
                }
                else
                {
                    result = null; return;
                }
            }
            else
            {
                result = null; return;
            }
        }

        // Count is 4 when all three neighbors matched, or 0 when data holds no block.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            // The match is anchored at data, and its sourceBlocks are ordered start, T, LT, LD.
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }

    /// <summary>
    /// Right-hand counterpart of CheckMatchTwoByTwo_3_1: probes the start cell plus its Top,
    /// RightTop and RightDown neighbors, all taken from data.
    /// </summary>
    private void CheckMatchTwoByTwo_3_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> result = new();

        HexaObject block = CreateManager.Instance.SelectBlockData(data.x, data.y);
        ColorType colorType = ColorType.None;

        if (block != null)
        {
            colorType = block.hexaObjectAttribute.colorType;
            if (colorType == ColorType.None)
            {
                result = null;
                return;
            }

            result.Add(block);

            DataPos posData_T = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos posData_RT = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            DataPos posData_RD = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

            // Any null position among the three ends the check before blocks are looked up.
            if (posData_T != null && posData_RT != null && posData_RD != null)
            {
                HexaObject block_T = CreateManager.Instance.SelectBlockData(posData_T.x, posData_T.y);
                HexaObject block_RT = CreateManager.Instance.SelectBlockData(posData_RT.x, posData_RT.y);
                HexaObject block_RD = CreateManager.Instance.SelectBlockData(posData_RD.x, posData_RD.y);

                // Each of T, RT and RD must be present, removable and of colorType. The && order
                // tests for null before reading attributes.
                if (block_T != null && block_T.hexaObjectAttribute.isRemoveAble && colorType == block_T.hexaObjectAttribute.colorType &&
                    block_RT != null && block_RT.hexaObjectAttribute.isRemoveAble && colorType == block_RT.hexaObjectAttribute.colorType &&
                    block_RD != null && block_RD.hexaObjectAttribute.isRemoveAble && colorType == block_RD.hexaObjectAttribute.colorType)
                {
                    result.Add(block_T);
                    result.Add(block_RT);
                    result.Add(block_RD);
                }
                else
                {
                    result = null; return;
                }
            }
            else
            {
                result = null; return;
            }
        }

        // A full pass gives four blocks, and a null start block gives 0, so only the first case
        // records a match.
        if (result.Count >= 4)
        {
            for (int i = 0; i < result.Count; i++)
            {
                if (!mainMatchList.Contains(result[i])) mainMatchList.Add(result[i]);
            }
            allMatched = true;
            // Records the Fly match at data with the start color. Any later check passed this
            // resultType then returns at once.
            resultType = new Data_SpecialMatch
            {
                sourceBlocks = new List<HexaObject>(),
                posX = data.x,
                posY = data.y,
                specialMatchColorType = colorType,
                specialMatchType = BlockType.Fly
            };
            resultType.sourceBlocks.AddRange(result);
        }
    }
}
