/*
 * Detects five-block shapes on the hex grid around one start cell, with each of the five methods
 * testing one layout. A layout is the start block, two required neighbours, and then one or more
 * alternative pairs of cells that must also hold removable blocks of the start block's colour.
 * Blocks are read through CreateManager.Instance.SelectBlockData and neighbour coordinates through
 * ObjectUtils.Instance.GetPositionType. A method stops as soon as a required cell is missing, not
 * removable, or of another colour. On the first pair that fits, the five blocks are merged into
 * the caller's mainMatchList without duplicates, allMatched is set, and resultType receives a new
 * Triangle Data_SpecialMatch anchored at the start cell. Each method returns at once when
 * resultType is already set, so a caller can run them in sequence and only the first shape found
 * is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Needs the cells Downx2 and Down of the start cell, then tries four pairs in order: RightTop
    /// and RightTopx2 measured from the Down cell, then RightDown/RightDownx2, LeftTop/LeftTopx2
    /// and LeftDown/LeftDownx2 measured from the start cell. The first pair that fits wins, and the
    /// later pairs are not looked at.
    /// </summary>
    private void CheckMatchTType_1_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A result found by an earlier check blocks this one, so only one special match is
        // produced per call chain and the earlier result is never overwritten.
        if (resultType != null) return;
            List<HexaObject> findList = new List<HexaObject>();
            // No block at the start cell means there is nothing to match, and the method ends with
            // both ref arguments untouched.
            HexaObject blockData = CreateManager.Instance.SelectBlockData(data.x, data.y);

            if (blockData != null)
            {
                // The start block is only filtered by colour, not by isRemoveAble; every other
                // cell must be removable. None and Random are excluded, so no colour comparison
                // below can pass for them.
                HexaObjectDefine.ColorType myColorType = blockData.hexaObjectAttribute.colorType;
                if (myColorType == HexaObjectDefine.ColorType.None || myColorType == HexaObjectDefine.ColorType.Random)
                    return;
                // The start block is always first in findList and therefore first in sourceBlocks
                // of any result.
                findList.Add(blockData);


                // Downx2 is a required cell: if it has no position, no block, a non-removable
                // block or another colour, the method returns before anything shared is changed.
                DataPos dd = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
                if (dd != null)
                {

                    HexaObject ddb = CreateManager.Instance.SelectBlockData(dd.x, dd.y);

                    if (ddb != null && ddb.hexaObjectAttribute.isRemoveAble && myColorType == ddb.hexaObjectAttribute.colorType) { findList.Add(ddb); }
                    else
                    {
                        findList = null;
                        return;
                    }
                }
                else
                {
                    findList = null;
                    return;
                }

                // The Down cell is also required, and its position dn is reused below as the
                // origin of the first pair.
                DataPos dn = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
                if (dn != null)
                {

                    HexaObject dnb = CreateManager.Instance.SelectBlockData(dn.x, dn.y);

                    if (dnb != null && dnb.hexaObjectAttribute.isRemoveAble && myColorType == dnb.hexaObjectAttribute.colorType) { findList.Add(dnb); }
                    else { findList = null; return; }
                }
                else
                {
                    findList = null;
                    return;
                }

                // Unlike the other pairs in this method, this pair is measured from the Down cell
                // rather than from the start cell, so it sits one step lower than the RightDown
                // pair checked later.
                DataPos rt0 = ObjectUtils.Instance.GetPositionType(dn.x, dn.y, ObjectUtils.PositionType.RightTop);
                DataPos rt = ObjectUtils.Instance.GetPositionType(dn.x, dn.y, ObjectUtils.PositionType.RightTopx2);
                if (rt0 != null && rt != null)
                {
                    HexaObject rtb0 = CreateManager.Instance.SelectBlockData(rt0.x, rt0.y);
                    HexaObject rtb = CreateManager.Instance.SelectBlockData(rt.x, rt.y);
                    // Both cells of the pair must exist, be removable and share the start colour;
                    // a partial fit adds nothing to findList, so the next alternative starts from
                    // the same three entries.
                    if (rtb0 != null && rtb0.hexaObjectAttribute.isRemoveAble && rtb != null && rtb.hexaObjectAttribute.isRemoveAble
                        && myColorType == rtb0.hexaObjectAttribute.colorType && myColorType == rtb.hexaObjectAttribute.colorType)
                    {

                        // findList now holds five entries: start, Downx2, Down and the two pair
                        // cells.
                        findList.Add(rtb0);
                        findList.Add(rtb);

                        // Only blocks not already in mainMatchList are appended, so a block shared
                        // with an earlier match appears once. For example, if two of the five are
                        // already present, three are added.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        // allMatched is set to true here and is not cleared anywhere in these
                        // checks.
                        allMatched = true;
                        // The result keeps its own sourceBlocks list, so later changes to findList
                        // or mainMatchList do not change which blocks it records.
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    // The anchor is always the start cell, whichever pair matched.
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    // Every shape in these checks reports the same Triangle block type; the layout
                    // that matched is not recorded.
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                    }
                }


                // Reached only when the previous pair did not fit; findList still holds just the
                // start, Downx2 and Down blocks at this point.
                DataPos rd0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
                DataPos rd = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
                if (rd0 != null && rd != null)
                {

                    HexaObject rdd0 = CreateManager.Instance.SelectBlockData(rd0.x, rd0.y);
                    HexaObject rdd = CreateManager.Instance.SelectBlockData(rd.x, rd.y);

                    if (rdd0 != null && rdd0.hexaObjectAttribute.isRemoveAble && rdd != null && rdd.hexaObjectAttribute.isRemoveAble
                        && myColorType == rdd0.hexaObjectAttribute.colorType && myColorType == rdd.hexaObjectAttribute.colorType)
                    {
                            findList.Add(rdd0);
                            findList.Add(rdd);

                            for (int i = 0; i < findList.Count; i++)
                                if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                    }
                }

                // Third alternative, measured from the start cell; reached only when both
                // right-side pairs failed.
                DataPos lt0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
                DataPos lt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
                if (lt0 != null && lt != null)
                {
                    HexaObject ltb0 = CreateManager.Instance.SelectBlockData(lt0.x, lt0.y);
                    HexaObject ltb = CreateManager.Instance.SelectBlockData(lt.x, lt.y);

                    if (ltb0 != null && ltb0.hexaObjectAttribute.isRemoveAble && ltb != null && ltb.hexaObjectAttribute.isRemoveAble
                        && myColorType == ltb0.hexaObjectAttribute.colorType && myColorType == ltb.hexaObjectAttribute.colorType)
                    {

                        findList.Add(ltb0);
                        findList.Add(ltb);

                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                    }
                }

                // Last alternative; if it also fails, the method ends with resultType still null
                // and mainMatchList unchanged.
                DataPos ld0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
                DataPos ld = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
                if (ld0 != null && ld != null)
                {

                    HexaObject ldd0 = CreateManager.Instance.SelectBlockData(ld0.x, ld0.y);
                    HexaObject ldd = CreateManager.Instance.SelectBlockData(ld.x, ld.y);

                    if (ldd0 != null && ldd0.hexaObjectAttribute.isRemoveAble && ldd != null && ldd.hexaObjectAttribute.isRemoveAble
                        && myColorType == ldd0.hexaObjectAttribute.colorType && myColorType == ldd.hexaObjectAttribute.colorType)
                    {

                        findList.Add(ldd0);
                        findList.Add(ldd);

                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                    }
                }

            }
    }
    /// <summary>
    /// Needs RightDown and LeftTop of the start cell, which form a line through it, then the Top
    /// and Down cells of the LeftTop cell. There is only one candidate pair here, so either this
    /// exact layout matches or nothing is recorded.
    /// </summary>
    private void CheckMatchTType_1_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Skips the check when an earlier check already produced a result.
        if (resultType != null) return;
        List<HexaObject> findList = new List<HexaObject>();
        HexaObject blockData = CreateManager.Instance.SelectBlockData(data.x, data.y);
        // An empty start cell ends the check without changing anything.
        if (blockData != null)
        {
            // Colour None or Random cannot start a match; the start block's isRemoveAble flag is
            // not tested.
            HexaObjectDefine.ColorType myColorType = blockData.hexaObjectAttribute.colorType;
            if (myColorType == HexaObjectDefine.ColorType.None || myColorType == HexaObjectDefine.ColorType.Random)
                return;
            findList.Add(blockData);

            // First required cell, RightDown; any miss returns before mainMatchList or resultType
            // is touched.
            DataPos rd = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            if (rd != null)
            {

                HexaObject rdb = CreateManager.Instance.SelectBlockData(rd.x, rd.y);

                if (rdb != null && rdb.hexaObjectAttribute.isRemoveAble && myColorType == rdb.hexaObjectAttribute.colorType) { findList.Add(rdb); }
                else
                {
                    findList = null;
                    return;
                }
            }
            else
            {
                findList = null;
                return;
            }

            // Second required cell, LeftTop. Its position lt becomes the origin of the final pair,
            // so this must succeed first.
            DataPos lt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            if (lt != null)
            {

                HexaObject ltb = CreateManager.Instance.SelectBlockData(lt.x, lt.y);

                if (ltb != null && ltb.hexaObjectAttribute.isRemoveAble && myColorType == ltb.hexaObjectAttribute.colorType) { findList.Add(ltb); }
                else { findList = null; return; }
            }
            else
            {
                findList = null;
                return;
            }

            // The pair is measured from the LeftTop cell, not from the start cell, so the shape
            // bends toward the upper left.
            DataPos t = ObjectUtils.Instance.GetPositionType(lt.x, lt.y, ObjectUtils.PositionType.Top);
            DataPos d = ObjectUtils.Instance.GetPositionType(lt.x, lt.y, ObjectUtils.PositionType.Down);
            if (t != null && d != null)
            {
                HexaObject tb = CreateManager.Instance.SelectBlockData(t.x, t.y);
                HexaObject db = CreateManager.Instance.SelectBlockData(d.x, d.y);

                // Both cells must be present, removable and of the start colour; otherwise the
                // method falls through to its end with no result.
                if (tb != null && tb.hexaObjectAttribute.isRemoveAble && db != null && db.hexaObjectAttribute.isRemoveAble
                    && myColorType == tb.hexaObjectAttribute.colorType && myColorType == db.hexaObjectAttribute.colorType)
                {

                    findList.Add(tb);
                    findList.Add(db);

                    // Merges the five blocks into mainMatchList, skipping any already present.
                    for (int i = 0; i < findList.Count; i++)
                        if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    // resultType is assigned through ref, so the caller and every later check see
                    // this match.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    // Anchored at the start cell, not at the LeftTop cell the pair was measured
                    // from.
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }


        }
    }
    /// <summary>
    /// Mirror of CheckMatchTType_1_2: needs LeftDown and RightTop of the start cell, then the Top
    /// and Down cells of the RightTop cell, with a single candidate pair.
    /// </summary>
    private void CheckMatchTType_1_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // An existing result makes this check a no-op.
        if (resultType != null) return;
            List<HexaObject> findList = new List<HexaObject>();
            HexaObject blockData = CreateManager.Instance.SelectBlockData(data.x, data.y);

            if (blockData != null)
            {
                // Colour None or Random rules the start block out before any neighbour is read.
                HexaObjectDefine.ColorType myColorType = blockData.hexaObjectAttribute.colorType;
                if (myColorType == HexaObjectDefine.ColorType.None || myColorType == HexaObjectDefine.ColorType.Random)
                    return;
                findList.Add(blockData);

                // First required cell, LeftDown; a miss leaves all shared state unchanged.
                DataPos ld = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
                if (ld != null)
                {

                    HexaObject ldb = CreateManager.Instance.SelectBlockData(ld.x, ld.y);

                    if (ldb != null && ldb.hexaObjectAttribute.isRemoveAble && myColorType == ldb.hexaObjectAttribute.colorType) { findList.Add(ldb); }
                    else
                    {
                        findList = null;
                        return;
                    }
                }
                else
                {
                    findList = null;
                    return;
                }

                // Second required cell, RightTop; its position rt is the origin of the final pair.
                DataPos rt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
                if (rt != null)
                {

                    HexaObject rtb = CreateManager.Instance.SelectBlockData(rt.x, rt.y);

                    if (rtb != null && rtb.hexaObjectAttribute.isRemoveAble && myColorType == rtb.hexaObjectAttribute.colorType) { findList.Add(rtb); }
                    else { findList = null; return; }
                }
                else
                {
                    findList = null;
                    return;
                }

                // Measured from the RightTop cell, so the final pair sits to the upper right of
                // the start cell.
                DataPos t = ObjectUtils.Instance.GetPositionType(rt.x, rt.y, ObjectUtils.PositionType.Top);
                DataPos d = ObjectUtils.Instance.GetPositionType(rt.x, rt.y, ObjectUtils.PositionType.Down);
                if (t != null && d != null)
                {
                    HexaObject tb = CreateManager.Instance.SelectBlockData(t.x, t.y);
                    HexaObject db = CreateManager.Instance.SelectBlockData(d.x, d.y);

                    // All four conditions must hold for both cells; otherwise there is no result
                    // and nothing is added.
                    if (tb != null && tb.hexaObjectAttribute.isRemoveAble && db != null && db.hexaObjectAttribute.isRemoveAble
                        && myColorType == tb.hexaObjectAttribute.colorType && myColorType == db.hexaObjectAttribute.colorType)
                    {

                        findList.Add(tb);
                        findList.Add(db);

                        // Adds only blocks not already in mainMatchList.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        // Result holds a copy of the five block references.
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    // Position is the start cell, not the RightTop cell.
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                    }
                }


            }
    }

    /// <summary>
    /// Same required line as CheckMatchTType_1_1 (LeftDown and RightTop), then tries four pairs
    /// from the start cell in order: LeftTop/LeftTopx2, Top/Topx2, Down/Downx2,
    /// RightDown/RightDownx2.
    /// </summary>
    private void CheckMatchTType_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Returns immediately when an earlier check already filled resultType.
        if (resultType != null) return;
            List<HexaObject> findList = new List<HexaObject>();
            // A missing start block returns before any neighbour lookup.
            HexaObject blockData = CreateManager.Instance.SelectBlockData(data.x, data.y);

            if (blockData != null)
            {
                HexaObjectDefine.ColorType myColorType = blockData.hexaObjectAttribute.colorType;
            // None and Random colours cannot start a match.
            if (myColorType == HexaObjectDefine.ColorType.None || myColorType == HexaObjectDefine.ColorType.Random)
                return;
                findList.Add(blockData);

            // LeftDown is required; failure returns with nothing changed.
            DataPos ld = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            if (ld != null)
            {

                HexaObject ldb = CreateManager.Instance.SelectBlockData(ld.x, ld.y);

                if (ldb != null && ldb.hexaObjectAttribute.isRemoveAble && myColorType == ldb.hexaObjectAttribute.colorType) { findList.Add(ldb); }
                else
                {
                    findList = null;
                    return;
                }
            }
            else
            {
                findList = null;
                return;
            }

            // RightTop is required as well; the pairs below are tried only once both line cells
            // match.
            DataPos rt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            if (rt != null)
            {

                HexaObject rtb = CreateManager.Instance.SelectBlockData(rt.x, rt.y);

                if(rtb != null && rtb.hexaObjectAttribute.isRemoveAble && myColorType == rtb.hexaObjectAttribute.colorType) { findList.Add(rtb); }
                else { findList = null; return; }
            }
            else
            {
                findList = null;
                return;
            }

            // First alternative; on failure findList keeps its three entries and the next pair is
            // tried.
            DataPos lt0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            DataPos lt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
            if (lt0 != null && lt != null)
            {
                HexaObject ltb0 = CreateManager.Instance.SelectBlockData(lt0.x, lt0.y);
                HexaObject ltb = CreateManager.Instance.SelectBlockData(lt.x, lt.y);

                // Both cells of the pair must be removable and of the start colour.
                if (ltb0 != null && ltb0.hexaObjectAttribute.isRemoveAble && ltb != null && ltb.hexaObjectAttribute.isRemoveAble
                    && myColorType == ltb0.hexaObjectAttribute.colorType && myColorType == ltb.hexaObjectAttribute.colorType)
                {

                    findList.Add(ltb0);
                    findList.Add(ltb);

                    // Merge into mainMatchList while skipping blocks already present.
                    for (int i = 0; i < findList.Count; i++)
                        if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }


            // Second alternative, a straight run of two cells above the start cell.
            DataPos t0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos t = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
            if (t0 != null && t != null)
            {
                HexaObject tb0 = CreateManager.Instance.SelectBlockData(t0.x, t0.y);
                HexaObject tb = CreateManager.Instance.SelectBlockData(t.x, t.y);

                if (tb0 != null && tb0.hexaObjectAttribute.isRemoveAble && tb != null && tb.hexaObjectAttribute.isRemoveAble
                    && myColorType == tb0.hexaObjectAttribute.colorType && myColorType == tb.hexaObjectAttribute.colorType)
                {

                    findList.Add(tb0);
                    findList.Add(tb);

                    // Same duplicate-skipping merge as the other branches.
                    for (int i = 0; i < findList.Count; i++)
                        if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }


            // Third alternative, two cells straight below the start cell.
            DataPos d0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            DataPos d = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
            if (d0 != null && d != null)
            {

                HexaObject dd0 = CreateManager.Instance.SelectBlockData(d0.x, d0.y);
                HexaObject dd = CreateManager.Instance.SelectBlockData(d.x, d.y);

                if (dd0 != null && dd0.hexaObjectAttribute.isRemoveAble && dd != null && dd.hexaObjectAttribute.isRemoveAble
                    && myColorType == dd0.hexaObjectAttribute.colorType && myColorType == dd.hexaObjectAttribute.colorType)
                {
                        findList.Add(dd0);
                        findList.Add(dd);

                        // Duplicate-skipping merge of the five blocks.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }

            // Last alternative; if it fails the method ends without a result.
            DataPos rd0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            DataPos rd = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
            if (rd0 != null && rd != null)
            {
                HexaObject rdd0 = CreateManager.Instance.SelectBlockData(rd0.x, rd0.y);
                HexaObject rdd = CreateManager.Instance.SelectBlockData(rd.x, rd.y);

                if (rdd0 != null && rdd0.hexaObjectAttribute.isRemoveAble && rdd != null && rdd.hexaObjectAttribute.isRemoveAble
                    && myColorType == rdd0.hexaObjectAttribute.colorType && myColorType == rdd.hexaObjectAttribute.colorType)
                {

                    findList.Add(rdd0);
                    findList.Add(rdd);

                    // Adds the five blocks, skipping any already in mainMatchList.
                    for (int i = 0; i < findList.Count; i++)
                        if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    // resultType becomes non-null here, which makes every later check in the chain
                    // return early.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Needs the Top and Down cells of the start cell, a vertical line through it, then tries four
    /// pairs from the start cell in order: LeftTop/LeftTopx2, LeftDown/LeftDownx2,
    /// RightTop/RightTopx2, RightDown/RightDownx2.
    /// </summary>
    private void CheckMatchTType_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // An earlier result stops this check before any lookup.
        if (resultType != null) return;
            List<HexaObject> findList = new List<HexaObject>();
            HexaObject blockData = CreateManager.Instance.SelectBlockData(data.x, data.y);

            // A missing start block ends the check with nothing changed.
            if (blockData != null)
            {
                HexaObjectDefine.ColorType myColorType = blockData.hexaObjectAttribute.colorType;
                // Colours None and Random are rejected for the start block.
                if (myColorType == HexaObjectDefine.ColorType.None || myColorType == HexaObjectDefine.ColorType.Random)
                    return;
                findList.Add(blockData);

                // Top is required; any failure returns before the pairs are tried.
                DataPos tb = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
                if (tb != null)
                {

                    HexaObject tbb = CreateManager.Instance.SelectBlockData(tb.x, tb.y);

                    if (tbb != null && tbb.hexaObjectAttribute.isRemoveAble && myColorType == tbb.hexaObjectAttribute.colorType) { findList.Add(tbb); }
                    else
                    {
                        findList = null;
                        return;
                    }
                }
                else
                {
                    findList = null;
                    return;
                }

                // Down is required too, completing the vertical line of three.
                DataPos db = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
                if (db != null)
                {

                    HexaObject dbb = CreateManager.Instance.SelectBlockData(db.x, db.y);

                    if (dbb != null && dbb.hexaObjectAttribute.isRemoveAble && myColorType == dbb.hexaObjectAttribute.colorType) { findList.Add(dbb); }
                    else { findList = null; return; }
                }
                else
                {
                    findList = null;
                    return;
                }

                // First alternative; when several pairs fit, only this earliest one is recorded,
                // so the order of these blocks decides which blocks end up in the result.
                DataPos lt0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
                DataPos lt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
                if (lt0 != null && lt != null)
                {
                    HexaObject ltb0 = CreateManager.Instance.SelectBlockData(lt0.x, lt0.y);
                    HexaObject ltb = CreateManager.Instance.SelectBlockData(lt.x, lt.y);

                    // Both pair cells must be removable and match the start colour.
                    if (ltb0 != null && ltb0.hexaObjectAttribute.isRemoveAble && ltb != null && ltb.hexaObjectAttribute.isRemoveAble
                        && myColorType == ltb0.hexaObjectAttribute.colorType && myColorType == ltb.hexaObjectAttribute.colorType)
                    {

                        findList.Add(ltb0);
                        findList.Add(ltb);

                        // Merge without duplicates into mainMatchList.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
                }

                // Second alternative, tried only when the LeftTop pair did not fit.
                DataPos ld0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
                DataPos ld = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
                if (ld0 != null && ld != null)
                {

                    HexaObject ldd0 = CreateManager.Instance.SelectBlockData(ld0.x, ld0.y);
                    HexaObject ldd = CreateManager.Instance.SelectBlockData(ld.x, ld.y);

                    if (ldd0 != null && ldd0.hexaObjectAttribute.isRemoveAble && ldd != null && ldd.hexaObjectAttribute.isRemoveAble
                        && myColorType == ldd0.hexaObjectAttribute.colorType && myColorType == ldd.hexaObjectAttribute.colorType)
                    {

                        findList.Add(ldd0);
                        findList.Add(ldd);

                        // Duplicate-skipping merge of the five blocks.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
                }

                // Third alternative, toward the upper right.
                DataPos rt0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
                DataPos rt = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
                if (rt0 != null && rt != null)
                {

                    HexaObject rtb0 = CreateManager.Instance.SelectBlockData(rt0.x, rt0.y);
                    HexaObject rtb = CreateManager.Instance.SelectBlockData(rt.x, rt.y);

                    if (rtb0 != null && rtb0.hexaObjectAttribute.isRemoveAble && rtb != null && rtb.hexaObjectAttribute.isRemoveAble
                        && myColorType == rtb0.hexaObjectAttribute.colorType && myColorType == rtb.hexaObjectAttribute.colorType)
                    {

                        findList.Add(rtb0);
                        findList.Add(rtb);

                        // Adds only blocks not yet in mainMatchList.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                        allMatched = true;
                        resultType = new Data_SpecialMatch();
                        resultType.sourceBlocks = new List<HexaObject>();
                        resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
                }

                // Final alternative; if it fails, resultType stays null and mainMatchList is
                // unchanged.
                DataPos rd0 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
                DataPos rd = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
                if (rd0 != null && rd != null)
                {
                    HexaObject rdd0 = CreateManager.Instance.SelectBlockData(rd0.x, rd0.y);
                    HexaObject rdd = CreateManager.Instance.SelectBlockData(rd.x, rd.y);

                    if (rdd0 != null && rdd0.hexaObjectAttribute.isRemoveAble && rdd != null && rdd.hexaObjectAttribute.isRemoveAble
                        && myColorType == rdd0.hexaObjectAttribute.colorType && myColorType == rdd.hexaObjectAttribute.colorType)
                    {

                        findList.Add(rdd0);
                        findList.Add(rdd);

                        // Merges the matched blocks, skipping duplicates, before the result is
                        // built.
                        for (int i = 0; i < findList.Count; i++)
                            if (!mainMatchList.Contains(findList[i])) mainMatchList.Add(findList[i]);
                    allMatched = true;
                    // The new result is visible to the caller through ref and anchored at the
                    // start cell.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(findList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = myColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                    return;
                }
                }


            }
    }
}
