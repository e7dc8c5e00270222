/*
 * Detects five-block special matches on the hex board around one center cell. It reads blocks
 * through CreateManager.Instance.SelectBlockData and neighbor coordinates through
 * ObjectUtils.Instance.GetPositionType. Each check takes the center's color, rejecting None and
 * Random, and requires every other cell of its shape to hold a removable block of that same color;
 * the center itself is never tested for isRemoveAble. The public CheckMatchTType runs a fixed
 * series of triangle checks, and the Y-type checks build Star results the same way. All checks
 * share the caller's mainMatchList and resultType: a check does nothing once resultType is set,
 * and a hit merges its blocks into mainMatchList, sets the allMatched field and fills resultType.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager>
{
    //スペシャルマッチ 星
    private void CheckMatchYType_1_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Star check on four cells taken from the center: RightDown, LeftDown, Top and Topx2.
        // Returning when resultType is already set keeps an earlier match from being replaced by
        // this one.
        if (resultType != null) return;

        // Candidates are gathered here first and merged into mainMatchList only after the whole
        // shape passes, so a half-matched shape never reaches the caller's list.
        List<HexaObject> tmpMatchList = new List<HexaObject>();

        // An empty center cell, a null block, ends the check with no result.
        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // A center without a concrete color cannot start a match, and because every other cell
            // must equal this color, cells of None or Random color can never join one either.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            // The center is added first, so it is always the first entry of the result's
            // sourceBlocks.
            tmpMatchList.Add(selectHexa);

            // All four offsets are measured from the center; a null position is handled below as a
            // cell the shape cannot use.
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);

            // All four positions must exist before any block is read, and a single missing
            // position rejects the shape.
            if (tmpDataPos1 != null && tmpDataPos2 != null && tmpDataPos3 != null && tmpDataPos4 != null)
            {
                // Each lookup can still return null when a valid position has no block, which the
                // condition below tests before reading attributes.
                HexaObject tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);
                HexaObject tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);

                // Each cell must hold a block that is removable and has the center's color; the
                // null test comes first in each group, so attributes are never read from an empty
                // cell.
                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType //色一致
                    && tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType //色一致
                    && tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType //色一致
                    && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp4.hexaObjectAttribute.colorType) //色一致
                {
                    // List order becomes center, RightDown, LeftDown, Top, Topx2, and this is the
                    // order copied into sourceBlocks.
                    tmpMatchList.Add(tmp1);
                    tmpMatchList.Add(tmp2);
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);
                }
                else
                {
                    // A failing cell abandons the shape without touching mainMatchList or
                    // resultType.
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                // A missing position ends the check in the same way, with no result and nothing
                // merged.
                tmpMatchList = null;
                return;
            }

            // Every failing path has already returned, so reaching here means one center plus four
            // cells, 1 + 4 = 5 entries.
            if (tmpMatchList.Count == 5)
            {
                // Merges the shape into the caller's shared list.
                for (int i = 0; i < tmpMatchList.Count; i++)
                {
                    // A block already claimed by another match stays in mainMatchList once, so
                    // overlapping shapes do not list it twice.
                    if (!mainMatchList.Contains(tmpMatchList[i]))
                    {
                        mainMatchList.Add(tmpMatchList[i]);
                    }
                }

                // allMatched is a MatchManager field shared with the rest of the class; this check
                // only ever sets it to true.
                allMatched = true;

                // The new object is assigned through the ref parameter, so the caller sees it and
                // every later check given the same reference skips itself.
                resultType = new Data_SpecialMatch();
                resultType.sourceBlocks = new List<HexaObject>();
                // sourceBlocks is its own list holding the same five blocks, so later changes to
                // mainMatchList leave it as it is.
                resultType.sourceBlocks.AddRange(tmpMatchList);
                // The special block is anchored at the center cell passed in, not at any of the
                // four neighbors.
                resultType.posX = data.x;
                resultType.posY = data.y;
                resultType.specialMatchColorType = tmpColorType;
                // The result carries the center's color together with the Star block type.
                resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
            }
        }
    }

    private void CheckMatchYType_1_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Same Star check as CheckMatchYType_1_4 but on the Down, LeftTop, RightTop and RightTopx2
        // cells of the center; it also stops at once when resultType is already set.
        if (resultType != null) return;

        List<HexaObject> tmpMatchList = new List<HexaObject>();

        // An empty center ends the check before any neighbor is looked up.
        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // Only concrete colors can anchor a shape, so None and Random centers give no result.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            // The center is added first and stays the first entry of sourceBlocks.
            tmpMatchList.Add(selectHexa);

            // Offsets are all taken from the center, and the list order on success is center,
            // Down, LeftTop, RightTop, RightTopx2.
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);

            // One null position is enough to reject the whole shape.
            if (tmpDataPos1 != null && tmpDataPos2 != null && tmpDataPos3 != null && tmpDataPos4 != null)
            {
                HexaObject tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);
                HexaObject tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);

                // There is no alternative layout in this check: any one of the four cells failing
                // rejects the shape.
                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType //色一致
                    && tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType //色一致
                    && tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType //色一致
                    && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp4.hexaObjectAttribute.colorType) //色一致
                {
                    tmpMatchList.Add(tmp1);
                    tmpMatchList.Add(tmp2);
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);
                }
                else
                {
                    // Nothing has been merged or assigned yet, so returning here leaves the
                    // caller's state unchanged.
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }

            // Always 5 when reached, since each failure path has already returned.
            if (tmpMatchList.Count == 5)
            {
                for (int i = 0; i < tmpMatchList.Count; i++)
                {
                    // Blocks that mainMatchList already holds are not added again.
                    if (!mainMatchList.Contains(tmpMatchList[i]))
                    {
                        mainMatchList.Add(tmpMatchList[i]);
                    }
                }

                // Sets the shared flag exactly as the other Star checks do.
                allMatched = true;

                // The result is anchored at data with the center's color and the Star type,
                // holding the five blocks in list order.
                resultType = new Data_SpecialMatch();
                resultType.sourceBlocks = new List<HexaObject>();
                resultType.sourceBlocks.AddRange(tmpMatchList);
                resultType.posX = data.x;
                resultType.posY = data.y;
                resultType.specialMatchColorType = tmpColorType;
                resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
            }
        }
    }

    private void CheckMatchYType_1_6(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Star check on the LeftDown, Top, RightDown and RightDownx2 cells of the center, with the
        // same early exit when resultType is set.
        if (resultType != null) return;

        List<HexaObject> tmpMatchList = new List<HexaObject>();

        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // A None or Random center ends the check, and since neighbors must equal it, those
            // colors never match.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            tmpMatchList.Add(selectHexa);

            // List order on success is center, LeftDown, Top, RightDown, RightDownx2.
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);

            // All four positions must exist before any block is read.
            if (tmpDataPos1 != null && tmpDataPos2 != null && tmpDataPos3 != null && tmpDataPos4 != null)
            {
                HexaObject tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);
                HexaObject tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);

                // As in the other Star checks, the center is not tested for isRemoveAble; only
                // these four cells are.
                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType //色一致
                    && tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType //色一致
                    && tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType //色一致
                    && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp4.hexaObjectAttribute.colorType) //色一致
                {
                    tmpMatchList.Add(tmp1);
                    tmpMatchList.Add(tmp2);
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);
                }
                else
                {
                    // Any failed cell abandons the shape with no side effects.
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }

            // Reached only with all five blocks collected, so this test always passes here.
            if (tmpMatchList.Count == 5)
            {
                for (int i = 0; i < tmpMatchList.Count; i++)
                {
                    // Skips blocks already present, so the shared list holds each block once.
                    if (!mainMatchList.Contains(tmpMatchList[i]))
                    {
                        mainMatchList.Add(tmpMatchList[i]);
                    }
                }

                // allMatched is only set to true here, never reset.
                allMatched = true;

                // Fills the caller's resultType with the five blocks, the center's position and
                // color, and the Star type.
                resultType = new Data_SpecialMatch();
                resultType.sourceBlocks = new List<HexaObject>();
                resultType.sourceBlocks.AddRange(tmpMatchList);
                resultType.posX = data.x;
                resultType.posY = data.y;
                resultType.specialMatchColorType = tmpColorType;
                resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
            }
        }
    }

    /// <summary>
    /// Public entry for triangle detection at one cell: it runs nine checks in a fixed order
    /// against the same mainMatchList and resultType.
    /// </summary>
    public void CheckMatchTType(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A result the caller already holds stops everything here, so that earlier match is kept.
        if (resultType != null) return;

        // Call order sets priority: CheckMatchTType_1_4, _1_5 and _1_6 return at once when
        // resultType is set, so a triangle found by a call above them is kept and they add
        // nothing.
        CheckMatchTType_1(ref mainMatchList, data, ref resultType);
        CheckMatchTType_2(ref mainMatchList, data, ref resultType);
        CheckMatchTType_3(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_1(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_2(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_3(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_4(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_5(ref mainMatchList, data, ref resultType);
        CheckMatchTType_1_6(ref mainMatchList, data, ref resultType);
    }

    //スペシャルマッチ三角
    private void CheckMatchTType_1_6(ref List<HexaObject> mainMatchList ,DataPos data, ref Data_SpecialMatch resultType)
    {
        // Triangle check with a base of the center and its LeftTop and RightDown neighbors, then
        // two alternative pairs taken around the RightDown cell; the first pair that matches
        // completes the shape.
        if (resultType != null) return;

        List<HexaObject> tmpMatchList = new List<HexaObject>();

        // An empty center cell means no triangle can start here.
        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // A concrete center color is required, and neighbors must equal it, so None and Random
            // never form a triangle.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            // The center is added first and stays the first entry of sourceBlocks.
            tmpMatchList.Add(selectHexa);

            //左上
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);

            HexaObject tmp1;

            // Both base cells, LeftTop and RightDown, are required before any pair is tried; a
            // missing LeftTop position ends the check.
            if (tmpDataPos1 != null)
            {
                tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);

                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp1);
                }
                else
                {
                    // A failed base cell leaves mainMatchList and resultType untouched.
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }
            HexaObject tmp2;
            //右下
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            // RightDown is the pivot: its position tmpDataPos2 is the origin for both pair lookups
            // below.
            if (tmpDataPos2 != null)
            {
                tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);

                if (tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp2);
                }
                else
                {
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                // Without the pivot position neither pair can be located, so the check ends.
                tmpMatchList = null;
                return;
            }

            //追加した位置下位置を取得して
            //斜め向きに向かう配置（右上、左下）
            //tmpDataPos2の右上と左下を見てColorの一致を調べる
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.RightTop);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.LeftDown);

            // First pair: RightTop and LeftDown of the pivot. A missing position or failing block
            // falls through to the second pair instead of returning.
            if (tmpDataPos3 != null && tmpDataPos4 != null)
            {
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);
                // Both blocks must exist, be removable and match the center color; the null tests
                // come before the attribute reads in the && chain.
                if (tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType && tmpColorType == tmp4.hexaObjectAttribute.colorType)
                {
                    // Pair blocks are added only on success, so after a failed first pair
                    // tmpMatchList still holds only the three base blocks.
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);

                    // Merges the five blocks into the shared list, skipping any it already
                    // contains.
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    // allMatched is the class-wide flag; this check only sets it to true.
                    allMatched = true;

                    // The result holds center, LeftTop, RightDown, then the pair, and is anchored
                    // at the center's coordinates, not the pivot's.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    // Returning keeps the second pair from also being tested and appended after a
                    // success.
                    return;
                }
            }

            //縦方向に向かう配置（上、下）
            DataPos tmpDataPos5 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.Top);
            DataPos tmpDataPos6 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.Down);

            // Second pair: Top and Down of the pivot, tried only when the first pair did not
            // match; if this also fails, the method ends with no result.
            if (tmpDataPos5 != null && tmpDataPos6 != null)
            {
                HexaObject tmp5 = CreateManager.Instance.SelectBlockData(tmpDataPos5.x, tmpDataPos5.y);
                HexaObject tmp6 = CreateManager.Instance.SelectBlockData(tmpDataPos6.x, tmpDataPos6.y);

                // Same rule as the first pair: both cells present, removable and of the center's
                // color.
                if (tmp5 != null && tmp5.hexaObjectAttribute.isRemoveAble && tmp6 != null && tmp6.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp5.hexaObjectAttribute.colorType && tmpColorType == tmp6.hexaObjectAttribute.colorType)
                {
                    // Only the pair that matched is added, so the list again has exactly five
                    // entries.
                    tmpMatchList.Add(tmp5);
                    tmpMatchList.Add(tmp6);

                    // Duplicates already in mainMatchList are not added a second time.
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    // Same fields as the first pair's result; only the last two entries of
                    // sourceBlocks differ.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    return;
                }
            }
        }
    }

    //スペシャルマッチ三角
    private void CheckMatchTType_1_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Triangle check with a base of the center and its Top and Down neighbors, then two
        // alternative pairs taken around the Down cell.
        if (resultType != null) return;

        List<HexaObject> tmpMatchList = new List<HexaObject>();

        // An empty center cell ends the check before any neighbor is looked up.
        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // Neighbors must match this color, so a None or Random center rules out any triangle
            // here.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            tmpMatchList.Add(selectHexa);

            //上
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
            
            HexaObject tmp1;

            // The Top cell is required; a missing position or a failing block ends the check.
            if (tmpDataPos1 != null)
            {
                tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);

                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp1);
                }
                else
                {
                    // Nothing has been merged yet, so the caller's list and result stay as they
                    // were.
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }
            HexaObject tmp2;
            //下
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            // Down is the pivot; its position tmpDataPos2 is reused as the origin for both pair
            // lookups.
            if (tmpDataPos2 != null)
            {
                tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);

                if (tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp2);
                }
                else
                {
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                // Without the pivot position no pair can be checked.
                tmpMatchList = null;
                return;
            }

            //追加した位置下位置を取得して
            //斜め向きに向かう配置（右上、左下）
            //tmpDataPos2の右上と左下を見てColorの一致を調べる
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.RightTop);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.LeftDown);

            // First pair: RightTop and LeftDown of the Down cell; if it fails, control falls
            // through to the second pair.
            if (tmpDataPos3 != null && tmpDataPos4 != null)
            {
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);
                // Both pair blocks must be present, removable and of the center's color.
                if (tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType && tmpColorType == tmp4.hexaObjectAttribute.colorType)
                {
                    // Example: with the center, Top, Down and both pair cells all removable and of
                    // the center's color, the list ends as those five blocks in that order.
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);

                    // Merges into the caller's list without adding any block twice.
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    // Result anchored at the center with its color and the Triangle type.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    // Stops before the second pair so only one layout is recorded.
                    return;
                }
            }

            //斜め向きに向かう配置（右下、左上）
            DataPos tmpDataPos5 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.RightDown);
            DataPos tmpDataPos6 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.LeftTop);

            // Second pair: RightDown and LeftTop of the Down cell; if either is missing or fails,
            // the method ends with no result.
            if (tmpDataPos5 != null && tmpDataPos6 != null)
            {
                HexaObject tmp5 = CreateManager.Instance.SelectBlockData(tmpDataPos5.x, tmpDataPos5.y);
                HexaObject tmp6 = CreateManager.Instance.SelectBlockData(tmpDataPos6.x, tmpDataPos6.y);

                // Same membership rule as every other cell in the shape.
                if (tmp5 != null && tmp5.hexaObjectAttribute.isRemoveAble && tmp6 != null && tmp6.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp5.hexaObjectAttribute.colorType && tmpColorType == tmp6.hexaObjectAttribute.colorType)
                {
                    tmpMatchList.Add(tmp5);
                    tmpMatchList.Add(tmp6);

                    // Shared-list merge, skipping blocks it already holds.
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    // Same result fields as the first pair; only the last two sourceBlocks differ.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    return;
                }
            }
        }
    }

    //スペシャルマッチ三角
    private void CheckMatchTType_1_4(ref List<HexaObject> mainMatchList ,DataPos data, ref Data_SpecialMatch resultType)
    {
        // Triangle check with the most layouts: a base of the center with its RightDownx2 and
        // RightDown cells, then four pairs tried in turn, the first measured from the RightDown
        // cell and the other three from the center.
        if (resultType != null) return;

        List<HexaObject> tmpMatchList = new List<HexaObject>();

        // An empty center cell ends the check with no result.
        HexaObject selectHexa = CreateManager.Instance.SelectBlockData(data.x, data.y);
        if (selectHexa != null)
        {
            HexaObjectDefine.ColorType tmpColorType = selectHexa.hexaObjectAttribute.colorType;
            // None and Random centers cannot anchor a triangle, and no neighbor can match them.
            if (tmpColorType == HexaObjectDefine.ColorType.None || tmpColorType == HexaObjectDefine.ColorType.Random)
                return;

            tmpMatchList.Add(selectHexa);

            //右下2つ先
            DataPos tmpDataPos1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
            
            HexaObject tmp1;

            // A missing RightDownx2 position or a failing block there ends the check before any
            // pair is tried.
            if (tmpDataPos1 != null)
            {
                tmp1 = CreateManager.Instance.SelectBlockData(tmpDataPos1.x, tmpDataPos1.y);

                if (tmp1 != null && tmp1.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp1.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp1);
                }
                else
                {
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }
            HexaObject tmp2;
            //右下
            DataPos tmpDataPos2 = ObjectUtils.Instance.GetPositionType(data.x,data.y,ObjectUtils.PositionType.RightDown);
            // RightDown is also required, and its position becomes the origin for the first pair
            // only.
            if(tmpDataPos2 != null)
            {
                tmp2 = CreateManager.Instance.SelectBlockData(tmpDataPos2.x, tmpDataPos2.y);

                if (tmp2 != null && tmp2.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp2.hexaObjectAttribute.colorType) //色一致)
                {
                    tmpMatchList.Add(tmp2);
                }
                else
                {
                    tmpMatchList = null;
                    return;
                }
            }
            else
            {
                tmpMatchList = null;
                return;
            }
            
            //追加した位置下位置を取得して
            //上向きに向かう配置(上2つ)
            DataPos tmpDataPos3 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.Top);
            DataPos tmpDataPos4 = ObjectUtils.Instance.GetPositionType(tmpDataPos2.x, tmpDataPos2.y, ObjectUtils.PositionType.Topx2);

            // First pair: Top and Topx2 measured from the RightDown cell, not from the center; a
            // miss falls through to the next pair.
            if (tmpDataPos3 != null && tmpDataPos4 != null)
            {
                HexaObject tmp3 = CreateManager.Instance.SelectBlockData(tmpDataPos3.x, tmpDataPos3.y);
                HexaObject tmp4 = CreateManager.Instance.SelectBlockData(tmpDataPos4.x, tmpDataPos4.y);
                // Both blocks must exist, be removable and share the center's color.
                if (tmp3 != null && tmp3.hexaObjectAttribute.isRemoveAble && tmp4 != null && tmp4.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp3.hexaObjectAttribute.colorType && tmpColorType == tmp4.hexaObjectAttribute.colorType)
                {
                    // On success the list holds center, RightDownx2, RightDown, Top, Topx2, five
                    // blocks in all.
                    tmpMatchList.Add(tmp3);
                    tmpMatchList.Add(tmp4);

                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    // Returning stops later pairs from being appended after a match.
                    return;
                }
            }

            //下向きに向かう配置（下2つ）
            DataPos tmpDataPos5 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            DataPos tmpDataPos6 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);

            // Second pair: Down and Downx2 from the center itself, reached only when the first
            // pair is missing or fails.
            if (tmpDataPos5 != null && tmpDataPos6 != null)
            {
                HexaObject tmp5 = CreateManager.Instance.SelectBlockData(tmpDataPos5.x, tmpDataPos5.y);
                HexaObject tmp6 = CreateManager.Instance.SelectBlockData(tmpDataPos6.x, tmpDataPos6.y);

                // A null position or a failed block here falls through to the third pair.
                if (tmp5 != null && tmp5.hexaObjectAttribute.isRemoveAble && tmp6 != null && tmp6.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp5.hexaObjectAttribute.colorType && tmpColorType == tmp6.hexaObjectAttribute.colorType)
                {
                    // Pairs are added only on success, so only the three base blocks precede this
                    // pair.
                    tmpMatchList.Add(tmp5);
                    tmpMatchList.Add(tmp6);

                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    // Sets the shared flag as in every other successful branch.
                    allMatched = true;

                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    return;
                }
            }

            //右上2つに向かう配置
            DataPos tmpDataPos7 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            DataPos tmpDataPos8 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);

            // Third pair: RightTop and RightTopx2 from the center.
            if (tmpDataPos7 != null && tmpDataPos8 != null)
            {
                HexaObject tmp7 = CreateManager.Instance.SelectBlockData(tmpDataPos7.x, tmpDataPos7.y);
                HexaObject tmp8 = CreateManager.Instance.SelectBlockData(tmpDataPos8.x, tmpDataPos8.y);

                if (tmp7 != null && tmp7.hexaObjectAttribute.isRemoveAble && tmp8 != null && tmp8.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp7.hexaObjectAttribute.colorType && tmpColorType == tmp8.hexaObjectAttribute.colorType)
                {
                    // The list still holds just the three base blocks here, because failed pairs
                    // were never added.
                    tmpMatchList.Add(tmp7);
                    tmpMatchList.Add(tmp8);
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    return;
                }
            }

            //左下2つに向かう配置
            DataPos tmpDataPos9 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            DataPos tmpDataPos10 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);

            // Last pair: LeftDown and LeftDownx2 from the center; if it fails too, the method
            // returns with no result and nothing merged.
            if (tmpDataPos9 != null && tmpDataPos10 != null)
            {
                HexaObject tmp9 = CreateManager.Instance.SelectBlockData(tmpDataPos9.x, tmpDataPos9.y);
                HexaObject tmp10 = CreateManager.Instance.SelectBlockData(tmpDataPos10.x, tmpDataPos10.y);

                // Same rule once more: both cells present, removable and of the center's color.
                if (tmp9 != null && tmp9.hexaObjectAttribute.isRemoveAble && tmp10 != null && tmp10.hexaObjectAttribute.isRemoveAble && tmpColorType == tmp9.hexaObjectAttribute.colorType && tmpColorType == tmp10.hexaObjectAttribute.colorType)
                {
                    tmpMatchList.Add(tmp9);
                    tmpMatchList.Add(tmp10);
                    // Merges the five blocks, skipping any already in mainMatchList.
                    for (int i = 0; i < tmpMatchList.Count; i++)
                    {
                        if (!mainMatchList.Contains(tmpMatchList[i]))
                        {
                            mainMatchList.Add(tmpMatchList[i]);
                        }
                    }

                    allMatched = true;

                    // As in every branch, posX and posY are the center's coordinates and the type
                    // is Triangle.
                    resultType = new Data_SpecialMatch();
                    resultType.sourceBlocks = new List<HexaObject>();
                    resultType.sourceBlocks.AddRange(tmpMatchList);
                    resultType.posX = data.x;
                    resultType.posY = data.y;
                    resultType.specialMatchColorType = tmpColorType;
                    resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;

                    return;
                }
            }
        }
    }
}
