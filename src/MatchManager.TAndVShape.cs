/*
 * Detects five-block shapes on the hex board and reports each as a Triangle special match. Each
 * checker reads the colour of the block at the given position. It then requires a straight bar of
 * three same-coloured blocks through that block and tries several two-block arms, stopping at the
 * first arm whose blocks are present, removable and of that colour. On success the five blocks are
 * merged into the caller's mainMatchList without duplicates, the manager's allMatched flag is
 * raised and resultType is filled; on failure none of these change. CheckMatchVType_re calls its
 * checkers in a fixed order, and the checkers here return at once when resultType is already set,
 * so they never replace an earlier result.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Looks for a bar formed by the centre block and its LeftTop and RightDown neighbours, then a
    /// two-block arm leaving the centre toward RightTop, Top, Down or LeftDown, tried in that
    /// order. Example: the bar matches, the RightTop pair fails on colour, and both Top cells
    /// match. Then sourceBlocks ends as centre, LeftTop, RightDown, Top, Topx2, and the result is
    /// anchored at data.x, data.y.
    /// </summary>
    private void CheckMatchTType_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A result already present, from any earlier check on this position, is kept as it is;
        // neither resultType nor mainMatchList is touched in that case.
        if (resultType != null) return;

        // Candidate blocks collect here in pattern order: centre first, then the two bar blocks,
        // then the two arm blocks. They reach the caller only when the whole shape matches.
        var sourceBlocks = new List<HexaObject>();

        // An empty cell at data gives null here. Because every later step sits inside this null
        // check, the method then ends with no match and no side effects.
        var hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        if (hexaObject != null)
        {
            var colorType = hexaObject.hexaObjectAttribute.colorType;
            // Cells with no colour cannot start a pattern. Both None and Random are
            // rejected, so the check stays correct whichever of the two stands for an uncoloured
            // piece.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random) return;

            // The centre goes in without its isRemoveAble flag being read; removability is tested
            // only on the neighbours below.
            sourceBlocks.Add(hexaObject);

            // leftTop check
            var leftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            // Both bar neighbours are mandatory. A missing position, or a block that is absent,
            // not removable or of another colour, ends the whole search before any arm is
            // examined.
            if (leftTopData != null)
            {
                var leftTopObject = Singleton<CreateManager>.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
                if (leftTopObject != null
                    && leftTopObject.hexaObjectAttribute.isRemoveAble
                    && colorType == leftTopObject.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(leftTopObject);
                }
                else
                {
                    sourceBlocks = null;
                    return;
                }
            }
            else
            {
                sourceBlocks = null;
                return;
            }

            // RightDown check
            var rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            // Same rule for the opposite end of the bar. Once this passes, sourceBlocks holds
            // exactly three blocks: centre, LeftTop, RightDown.
            if (rightDownData != null)
            {
                var rightDownObject = Singleton<CreateManager>.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
                if (rightDownObject != null
                    && rightDownObject.hexaObjectAttribute.isRemoveAble
                    && colorType == rightDownObject.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(rightDownObject);
                }
                else
                {
                    sourceBlocks = null;
                    return;
                }
            }
            else
            {
                sourceBlocks = null;
                return;
            }

            // RightTop
            var rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            // An arm needs both its near position and its x2 position to resolve. If either is
            // null, only this arm is skipped and the next direction is tried, unlike a bar
            // failure, which aborts.
            var rightTopDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
            if (rightTopData != null && rightTopDataX2 != null)
            {
                var rightTopObjectD = Singleton<CreateManager>.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
                var rightTopObjectDx2 = Singleton<CreateManager>.Instance.SelectBlockData(rightTopDataX2.x, rightTopDataX2.y);
                // Each null test comes before the attribute read on the same object, and the
                // short-circuit && keeps a missing block from being dereferenced.
                if (rightTopObjectD != null
                    && rightTopObjectD.hexaObjectAttribute.isRemoveAble
                    && rightTopObjectDx2 != null
                    && rightTopObjectDx2.hexaObjectAttribute.isRemoveAble
                    && colorType == rightTopObjectD.hexaObjectAttribute.colorType
                    && colorType == rightTopObjectDx2.hexaObjectAttribute.colorType)
                {
                    // The arm blocks are appended only inside the success branch, which always
                    // returns. A failed arm therefore never leaves stray blocks that the next arm
                    // would inherit, and the list stays at three entries until a whole arm
                    // matches.
                    sourceBlocks.Add(rightTopObjectD);
                    sourceBlocks.Add(rightTopObjectDx2);

                    // Merges into the caller's list with a linear Contains check, so blocks
                    // already claimed by another match are not added twice. Example: if
                    // mainMatchList already holds the centre and the LeftTop block, only the other
                    // three are appended and the count grows by three. mainMatchList must be
                    // non-null by this point.
                    for (int i = 0; i < sourceBlocks.Count; i++)
                    {
                        if (!mainMatchList.Contains(sourceBlocks[i]))
                        {
                            mainMatchList.Add(sourceBlocks[i]);
                        }
                    }

                    // Raises the manager-wide allMatched flag; within these methods it is only
                    // ever set to true, never cleared.
                    allMatched = true;

                    // The result gets its own list filled from sourceBlocks, so it holds the same
                    // five block references in the same order. Its position is the centre cell and
                    // its type is Triangle whichever arm matched.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(sourceBlocks);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = colorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    // Returning here stops the remaining arms from being tried, so the direction
                    // order decides which arm is reported when more than one would fit.
                    return;
                }
            }

            // Top
            var topData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            // Top arm, reached only when the RightTop arm was skipped or did not match; the test
            // is the same.
            var topDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
            if (topData != null && topDataX2 != null)
            {
                var topObjectD = Singleton<CreateManager>.Instance.SelectBlockData(topData.x, topData.y);
                var topObjectDx2 = Singleton<CreateManager>.Instance.SelectBlockData(topDataX2.x, topDataX2.y);
                if (topObjectD != null
                    && topObjectD.hexaObjectAttribute.isRemoveAble
                    && topObjectDx2 != null
                    && topObjectDx2.hexaObjectAttribute.isRemoveAble
                    && colorType == topObjectD.hexaObjectAttribute.colorType
                    && colorType == topObjectDx2.hexaObjectAttribute.colorType)
                {
                    // Reaching here means the RightTop arm added nothing, so these two blocks
                    // become the fourth and fifth entries.
                    sourceBlocks.Add(topObjectD);
                    sourceBlocks.Add(topObjectDx2);

                    for (int i = 0; i < sourceBlocks.Count; i++)
                    {
                        if (!mainMatchList.Contains(sourceBlocks[i]))
                        {
                            mainMatchList.Add(sourceBlocks[i]);
                        }
                    }

                    // Same shared flag as in the RightTop branch; the caller reads the outcome
                    // through resultType and allMatched together.
                    allMatched = true;

                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(sourceBlocks);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = colorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }

            // Down
            var downData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            // Down arm, tried third. It uses the same positions-then-objects test as the arms
            // before it.
            var downDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
            if (downData != null && downDataX2 != null)
            {
                var downObject = Singleton<CreateManager>.Instance.SelectBlockData(downData.x, downData.y);
                var downDownObject = Singleton<CreateManager>.Instance.SelectBlockData(downDataX2.x, downDataX2.y);
                if (downObject != null
                    && downObject.hexaObjectAttribute.isRemoveAble
                    && downDownObject != null
                    && downDownObject.hexaObjectAttribute.isRemoveAble
                    && colorType == downObject.hexaObjectAttribute.colorType
                    && colorType == downDownObject.hexaObjectAttribute.colorType)
                {
                    // The bar plus this Down pair forms the five-block shape; order in
                    // sourceBlocks is centre, LeftTop, RightDown, Down, Downx2.
                    sourceBlocks.Add(downObject);
                    sourceBlocks.Add(downDownObject);

                    for (int i = 0; i < sourceBlocks.Count; i++)
                    {
                        if (!mainMatchList.Contains(sourceBlocks[i]))
                        {
                            mainMatchList.Add(sourceBlocks[i]);
                        }
                    }

                    allMatched = true;

                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(sourceBlocks);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = colorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }

            // LeftDown
            var ldData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            // LeftDown arm is the last chance. If it also fails, the method runs off its end with
            // resultType still null and mainMatchList unchanged, although the bar itself matched.
            var ldDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
            if (ldData != null && ldDataX2 != null)
            {
                var ldObject = Singleton<CreateManager>.Instance.SelectBlockData(ldData.x, ldData.y);
                var ldObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(ldDataX2.x, ldDataX2.y);
                if (ldObject != null
                    && ldObject.hexaObjectAttribute.isRemoveAble
                    && ldObjectX2 != null
                    && ldObjectX2.hexaObjectAttribute.isRemoveAble
                    && colorType == ldObject.hexaObjectAttribute.colorType
                    && colorType == ldObjectX2.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(ldObject);
                    sourceBlocks.Add(ldObjectX2);

                    for (int i = 0; i < sourceBlocks.Count; i++)
                    {
                        if (!mainMatchList.Contains(sourceBlocks[i]))
                        {
                            mainMatchList.Add(sourceBlocks[i]);
                        }
                    }

                    allMatched = true;

                    // Same result layout as every other arm, so consumers cannot tell from the
                    // type or position which arm produced the match; only the last two
                    // sourceBlocks entries differ.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(sourceBlocks);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = colorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Public entry that runs the numbered V-shape checkers one after another on the same position,
    /// all sharing one mainMatchList and one resultType. The _1 to _6 checkers come before the _1_1
    /// to _1_5 ones. Checkers _1_4 and _1_5, near the end of the sequence, do nothing once
    /// resultType is set, so an earlier checker that fills it takes precedence over them.
    /// </summary>
    public void CheckMatchVType_re(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A filled resultType means a match is already recorded for this call chain; no checker is
        // run then.
        if (resultType != null) return;

        // Call order is the priority order; moving a line changes which shape is reported when
        // several fit the same cell.
        CheckMatchVType_1(ref mainMatchList, data, ref resultType);
        CheckMatchVType_2(ref mainMatchList, data, ref resultType);
        CheckMatchVType_3(ref mainMatchList, data, ref resultType);
        CheckMatchVType_4(ref mainMatchList, data, ref resultType);
        CheckMatchVType_5(ref mainMatchList, data, ref resultType);
        CheckMatchVType_6(ref mainMatchList, data, ref resultType);

        CheckMatchVType_1_1(ref mainMatchList, data, ref resultType);
        CheckMatchVType_1_2(ref mainMatchList, data, ref resultType);
        CheckMatchVType_1_3(ref mainMatchList, data, ref resultType);
        CheckMatchVType_1_4(ref mainMatchList, data, ref resultType);
        CheckMatchVType_1_5(ref mainMatchList, data, ref resultType);
    }

    /// <summary>
    /// Matches a bar through the centre formed by its LeftDown and RightTop neighbours. A two-block
    /// arm then has to start at the RightTop neighbour instead of the centre, tried toward
    /// RightDown, Down, LeftTop and Top in that order. The shape therefore bends at the RightTop
    /// end, while the result is still anchored at the centre cell.
    /// </summary>
    private void CheckMatchVType_1_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null) return;

        var sourceBlocks = new List<HexaObject>();

        var hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        // Starts as None so the variable has a value on the path where the centre cell is empty;
        // on that path it is never read.
        var colorType = HexaObjectDefine.ColorType.None;
        if (hexaObject != null)
        {
            colorType = hexaObject.hexaObjectAttribute.colorType;
            // Same rejection of None and Random centres as in the T check, made before any
            // neighbour lookup.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random) return;

            // Centre is the first entry, followed by LeftDown, RightTop and then the two arm
            // blocks, five in total on success.
            sourceBlocks.Add(hexaObject);


            // Left Down 제외 
            var leftDownData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            var rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);

            // If either bar position is null, this if is skipped and the method simply ends. There
            // is no else for this case, unlike the object test below, so either path yields no
            // match.
            if (leftDownData != null && rightTopData != null)
            {
                var leftDownObject = Singleton<CreateManager>.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
                var rightTopObject = Singleton<CreateManager>.Instance.SelectBlockData(rightTopData.x, rightTopData.y);

                // All six bar conditions sit in one test, so a single absent, unremovable or
                // differently coloured neighbour sends control to the else branch, which ends the
                // search.
                if (leftDownObject != null && leftDownObject.hexaObjectAttribute.isRemoveAble && colorType == leftDownObject.hexaObjectAttribute.colorType && rightTopObject != null && rightTopObject.hexaObjectAttribute.isRemoveAble && colorType == rightTopObject.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(leftDownObject);
                    sourceBlocks.Add(rightTopObject);

                    // Arm positions are computed from rightTopData, not from data. Every arm in
                    // this method is measured from the bar's RightTop end rather than from the
                    // centre.
                    var rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.RightDown);
                    var rightDownDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.RightDownx2);

                    if (rightDownData != null && rightDownDataX2 != null)
                    {
                        var rightDownObject = Singleton<CreateManager>.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
                        var rightDownObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(rightDownDataX2.x, rightDownDataX2.y);
                        if (rightDownObject != null
                            && rightDownObject.hexaObjectAttribute.isRemoveAble
                            && colorType == rightDownObject.hexaObjectAttribute.colorType
                            && rightDownObjectX2 != null
                            && rightDownObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == rightDownObjectX2.hexaObjectAttribute.colorType)
                        {
                            // As in the T check, the arm pair is appended only on success, so a
                            // failed arm leaves sourceBlocks at its three bar blocks for the next
                            // direction.
                            sourceBlocks.Add(rightDownObject);
                            sourceBlocks.Add(rightDownObjectX2);

                            // Duplicate-safe merge into the caller's list. A block already present
                            // from an earlier match, for example the centre, is skipped, so the
                            // list may grow by fewer than five.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            // The result records the centre cell's coordinates even though the arm
                            // hangs off the RightTop neighbour, so the special block's position is
                            // independent of where the bend lies.
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }

                    // Down
                    var downData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.Down);
                    var downDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.Downx2);

                    if (downData != null && downDataX2 != null)
                    {
                        var downObject = Singleton<CreateManager>.Instance.SelectBlockData(downData.x, downData.y);
                        var downObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(downDataX2.x, downDataX2.y);
                        if (downObject != null
                            && downObject.hexaObjectAttribute.isRemoveAble
                            && colorType == downObject.hexaObjectAttribute.colorType
                            && downObjectX2 != null
                            && downObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == downObjectX2.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(downObject);
                            sourceBlocks.Add(downObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }

                    // LeftTop arm from the RightTop end, tried third, with the same
                    // positions-then-objects test.
                    var leftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.LeftTop);
                    var leftTopDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.LeftTopx2);

                    if (leftTopData != null && leftTopDataX2 != null)
                    {
                        var leftTopObject = Singleton<CreateManager>.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
                        var leftTopObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(leftTopDataX2.x, leftTopDataX2.y);
                        if (leftTopObject != null
                            && leftTopObject.hexaObjectAttribute.isRemoveAble
                            && colorType == leftTopObject.hexaObjectAttribute.colorType
                            && leftTopObjectX2 != null
                            && leftTopObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == leftTopObjectX2.hexaObjectAttribute.colorType)
                        {
                            // Positions here are relative to the RightTop neighbour. Whether these
                            // cells also overlap blocks already in sourceBlocks depends on
                            // GetPositionType, and the Contains check below keeps mainMatchList
                            // free of repeats either way.
                            sourceBlocks.Add(leftTopObject);
                            sourceBlocks.Add(leftTopObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }
                    // Top
                    var topData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.Top);
                    var topDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.Topx2);

                    if (topData != null && topDataX2 != null)
                    {
                        var topObject = Singleton<CreateManager>.Instance.SelectBlockData(topData.x, topData.y);
                        var topObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(topDataX2.x, topDataX2.y);
                        if (topObject != null
                            && topObject.hexaObjectAttribute.isRemoveAble
                            && colorType == topObject.hexaObjectAttribute.colorType
                            && topObjectX2 != null
                            && topObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == topObjectX2.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(topObject);
                            sourceBlocks.Add(topObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }
                }
                else
                {
                    sourceBlocks = null;
                    return;
                }
            }
        }
    }


    /// <summary>
    /// Same scheme as CheckMatchVType_1_5, but the bar runs through the centre's Top and Down
    /// neighbours. The arm starts at the Down neighbour and is tried toward RightDown, RightTop,
    /// LeftDown and LeftTop in that order. The result is still anchored at the centre.
    /// </summary>
    private void CheckMatchVType_1_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Returns immediately when an earlier checker in the CheckMatchVType_re sequence has
        // already produced a result.
        if (resultType != null) return;

        var sourceBlocks = new List<HexaObject>();

        var hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        // None here only fills the variable for the empty-cell path; the colour actually compared
        // is read from the centre block below.
        var colorType = HexaObjectDefine.ColorType.None;
        if (hexaObject != null)
        {
            colorType = hexaObject.hexaObjectAttribute.colorType;
            // Uncoloured centres, None or Random, cannot start this pattern.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random) return;

            // Entry order on success is centre, Top, Down, then the two arm blocks.
            sourceBlocks.Add(hexaObject);


            // Top, Down 제외 
            var topData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            var downData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            // A null position for either bar neighbour skips this block entirely and the method
            // ends with nothing changed, since no else handles that case.
            if (topData != null && downData != null)
            {
                var topObject = Singleton<CreateManager>.Instance.SelectBlockData(topData.x, topData.y);
                var downObject = Singleton<CreateManager>.Instance.SelectBlockData(downData.x, downData.y);

                // One combined test for both bar neighbours; any single failure leads to the else
                // branch and ends the search before arms are looked at.
                if (topObject != null && topObject.hexaObjectAttribute.isRemoveAble && colorType == topObject.hexaObjectAttribute.colorType && downObject != null && downObject.hexaObjectAttribute.isRemoveAble && colorType == downObject.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(topObject);
                    sourceBlocks.Add(downObject);

                    // Every arm below is measured from downData, so the shape bends at the lower
                    // end of the Top–centre–Down bar.
                    var rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.RightDown);
                    var rightDownDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.RightDownx2);

                    if (rightDownData != null && rightDownDataX2 != null)
                    {
                        var rightDownObject = Singleton<CreateManager>.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
                        var rightDownObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(rightDownDataX2.x, rightDownDataX2.y);
                        if (rightDownObject != null
                            && rightDownObject.hexaObjectAttribute.isRemoveAble
                            && colorType == rightDownObject.hexaObjectAttribute.colorType
                            && rightDownObjectX2 != null
                            && rightDownObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == rightDownObjectX2.hexaObjectAttribute.colorType)
                        {
                            // Arm blocks enter sourceBlocks only when both match, keeping the list
                            // at three entries while later directions are tried.
                            sourceBlocks.Add(rightDownObject);
                            sourceBlocks.Add(rightDownObjectX2);

                            // Merges the shape into the caller's list, skipping blocks it already
                            // holds so overlapping matches do not duplicate entries.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            // Sets the same shared flag as every other success path in this file.
                            allMatched = true;

                            // Fresh list for the result, filled with the current sourceBlocks
                            // entries; coordinates are the centre's and the type is Triangle for
                            // every arm.
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }

                    // RightTop
                    var rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.RightTop);
                    var rightTopDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.RightTopx2);

                    if (rightTopData != null && rightTopDataX2 != null)
                    {
                        var rightTopObject = Singleton<CreateManager>.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
                        var rightTopObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(rightTopDataX2.x, rightTopDataX2.y);
                        if (rightTopObject != null
                            && rightTopObject.hexaObjectAttribute.isRemoveAble
                            && colorType == rightTopObject.hexaObjectAttribute.colorType
                            && rightTopObjectX2 != null
                            && rightTopObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == rightTopObjectX2.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(rightTopObject);
                            sourceBlocks.Add(rightTopObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }

                    // LeftDown arm from the Down end, tried third, reached only when the RightDown
                    // and RightTop arms both failed.
                    var leftDownData = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.LeftDown);
                    var leftDownDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.LeftDownx2);

                    if (leftDownData != null && leftDownDataX2 != null)
                    {
                        var leftDownObject = Singleton<CreateManager>.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
                        var leftDownObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(leftDownDataX2.x, leftDownDataX2.y);
                        if (leftDownObject != null
                            && leftDownObject.hexaObjectAttribute.isRemoveAble
                            && colorType == leftDownObject.hexaObjectAttribute.colorType
                            && leftDownObjectX2 != null
                            && leftDownObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == leftDownObjectX2.hexaObjectAttribute.colorType)
                        {
                            // Five entries after this pair: centre, Top, Down, then this LeftDown
                            // pair.
                            sourceBlocks.Add(leftDownObject);
                            sourceBlocks.Add(leftDownObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            allMatched = true;

                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }
                    // LeftTop
                    var leftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.LeftTop);
                    var leftTopDataX2 = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.LeftTopx2);

                    if (leftTopData != null && leftTopDataX2 != null)
                    {
                        var leftTopObject = Singleton<CreateManager>.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
                        var leftTopObjectX2 = Singleton<CreateManager>.Instance.SelectBlockData(leftTopDataX2.x, leftTopDataX2.y);
                        if (leftTopObject != null
                            && leftTopObject.hexaObjectAttribute.isRemoveAble
                            && colorType == leftTopObject.hexaObjectAttribute.colorType
                            && leftTopObjectX2 != null
                            && leftTopObjectX2.hexaObjectAttribute.isRemoveAble
                            && colorType == leftTopObjectX2.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(leftTopObject);
                            sourceBlocks.Add(leftTopObjectX2);

                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                {
                                    mainMatchList.Add(sourceBlocks[i]);
                                }
                            }

                            // Only success paths reach this flag, so allMatched is never raised by
                            // a partial shape.
                            allMatched = true;

                            // Same result layout as the other arms. A caller that needs to know
                            // which arm matched can only compare the last two sourceBlocks
                            // entries.
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            return;
                        }
                    }
                }
                else
                {
                    sourceBlocks = null;
                    return;
                }
            }
        }
    }
}
