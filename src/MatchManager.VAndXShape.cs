/*
 * Detects five-block special shapes on the hex board around one starting cell and records the
 * first shape found. Each detector reads the block at the start position from CreateManager and
 * asks ObjectUtils for neighbouring positions by direction. A neighbour counts only when a block
 * is there, it is removable, and its colour equals the start block's colour. On success a detector
 * merges the shape's blocks into the shared match list without duplicates, sets the class's
 * allMatched flag, and fills the ref result with the blocks, the start coordinates, the colour and
 * the Triangle block type. Every detector shown returns at once when the result is already set, so
 * the order in which they are called decides which shape wins when several fit.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Looks for a V made of two three-block lines meeting at the start cell. One fixed arm runs
    /// LeftDown then LeftDownx2 from the start. The second arm is tried in this order: Top,
    /// RightDown, Down, LeftTop, each with its x2 position. The first arm that fits completes a
    /// five-block result. If none fits, both ref parameters are left as they were.
    /// </summary>
    private void CheckMatchVType_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A result set by an earlier detector takes precedence, so this check keeps the earlier
        // shape from being overwritten.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // A null block means the start cell is empty; the whole body is then skipped and nothing
        // is written.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        // None is only a placeholder here; it is replaced from the start block before any
        // comparison is made.
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // None and Random colours never start a shape, because every neighbour comparison
            // below is an equality test against this colour.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            // The start block is always the first entry. Unlike the neighbours, it is not checked
            // for isRemoveAble.
            sourceBlocks.Add(sourceBlock);
            //LeftDown 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            //LeftDownx2 확인하기
            DataPos attributeDataSub = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
            // The fixed arm needs both of its positions. A null from GetPositionType means there
            // is no cell to look at in that direction, so the else branch ends the search.
            if (attributeData != null && attributeDataSub != null)
            {
                // Both positions are resolved from the start coordinates directly, not by stepping
                // from the nearer cell.
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                HexaObject attributeBlcokSub = Singleton<CreateManager>.Instance.SelectBlockData(attributeDataSub.x, attributeDataSub.y);
                // Each of the two blocks must be present, removable and the same colour as the
                // start. A single failure means no V with this fixed arm, and the method falls
                // through to its end with no result.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType
                    && attributeBlcokSub != null && attributeBlcokSub.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcokSub.hexaObjectAttribute.colorType)
                {
                    // From here the list holds three blocks. Later arms append only after both of
                    // their blocks pass, so a failed arm leaves the list at three for the next
                    // try.
                    sourceBlocks.Add(attributeBlcok);
                    sourceBlocks.Add(attributeBlcokSub);
                    // First candidate for the second arm: the two cells straight above the start.
                    DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
                    DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
                    // If either Top position is null, this arm is skipped and the RightDown arm is
                    // tried next.
                    if (attributeData2 != null && attributeData3 != null)
                    {
                        HexaObject attributeBlcok2 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                        HexaObject attributeBlcok3 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                        // Same three tests as the fixed arm. For example, a red start with red
                        // LeftDown, LeftDownx2 and Top but a blue Topx2 fails here and moves on to
                        // RightDown.
                        if (attributeBlcok2 != null && attributeBlcok2.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok2.hexaObjectAttribute.colorType
                            && attributeBlcok3 != null && attributeBlcok3.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok3.hexaObjectAttribute.colorType)
                        {
                            // These appends bring the list to five: the start, two LeftDown blocks
                            // and two Top blocks.
                            sourceBlocks.Add(attributeBlcok2);
                            sourceBlocks.Add(attributeBlcok3);
                            // Blocks already in mainMatchList, for instance from a straight-line
                            // match found earlier, are not added twice. The result below still
                            // lists all five.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Shared class flag; it is set here together with the result and is
                            // not cleared by this method.
                            allMatched = true;
                            // A fresh result object is created only on success. A null result
                            // after the call therefore means no V was found at this start.
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            // The result gets its own list holding the same block references,
                            // separate from the local list.
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            // The shape is anchored at the start cell, where the two arms meet.
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            // The V shape is reported with the Triangle block type, the same type
                            // used by the other detectors here.
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            // Returning here stops the later arms from appending more blocks to a
                            // list that is already complete.
                            return;
                        }
                    }
                    // Second candidate arm: RightDown and RightDownx2. This is reached only when
                    // the Top arm was absent or failed.
                    DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
                    DataPos attributeData5 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
                    if (attributeData4 != null && attributeData5 != null)
                    {
                        HexaObject attributeBlcok4 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                        HexaObject attributeBlcok5 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData5.x, attributeData5.y);
                        // If these pass, the list becomes start, LeftDown, LeftDownx2, RightDown,
                        // RightDownx2.
                        if (attributeBlcok4 != null && attributeBlcok4.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok4.hexaObjectAttribute.colorType
                            && attributeBlcok5 != null && attributeBlcok5.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok5.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok4);
                            sourceBlocks.Add(attributeBlcok5);
                            // Same merge as the Top arm: add only blocks not already in the shared
                            // list.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Flag and result are filled exactly as for the Top arm; only the
                            // blocks differ.
                            allMatched = true;
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            // Stops the Down and LeftTop arms from running once a shape is
                            // recorded.
                            return;
                        }
                    }
                    // Third candidate arm: the two cells straight below the start.
                    DataPos attributeData6 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
                    DataPos attributeData7 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
                    if (attributeData6 != null && attributeData7 != null)
                    {
                        HexaObject attributeBlcok6 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData6.x, attributeData6.y);
                        HexaObject attributeBlcok7 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData7.x, attributeData7.y);
                        // Blocks are accepted only when present, removable and the same colour as
                        // the start block.
                        if (attributeBlcok6 != null && attributeBlcok6.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok6.hexaObjectAttribute.colorType
                            && attributeBlcok7 != null && attributeBlcok7.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok7.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok6);
                            sourceBlocks.Add(attributeBlcok7);
                            // Merges the five blocks into the shared list, skipping duplicates.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Records the V with the start cell as anchor and Triangle as type.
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
                    // Last candidate arm: LeftTop and LeftTopx2. If this also fails, the method
                    // ends with the list at three and no result.
                    DataPos attributeData10 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
                    DataPos attributeData11 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
                    if (attributeData10 != null && attributeData11 != null)
                    {
                        HexaObject attributeBlcok10 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData10.x, attributeData10.y);
                        HexaObject attributeBlcok11 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData11.x, attributeData11.y);
                        // Same acceptance tests as every other arm.
                        if (attributeBlcok10 != null && attributeBlcok10.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok10.hexaObjectAttribute.colorType
                            && attributeBlcok11 != null && attributeBlcok11.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok11.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok10);
                            sourceBlocks.Add(attributeBlcok11);
                            // Adds the five blocks to the shared list, skipping ones already
                            // there.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Records the shape and returns, which ends the search.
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
            }
            else
            {
                // Reached when a LeftDown position is null. The local list is dropped and neither
                // ref parameter is touched.
                sourceBlocks = null;
                return;
            }
        }
    }
    /// <summary>
    /// Mirror of the previous detector with a different fixed arm: LeftTop then LeftTopx2. The
    /// second arm is tried in the order RightTop, Top, Down, LeftDown. The first arm whose two
    /// blocks pass completes a five-block result anchored at the start.
    /// </summary>
    private void CheckMatchVType_6(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Skips the work when another detector has already produced a result.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // An empty start cell ends the method without writing anything.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // A start block coloured None or Random cannot anchor a shape.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            // The start block goes in first and is not itself tested for isRemoveAble.
            sourceBlocks.Add(sourceBlock);
            //LeftTop 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            //LeftTopx2 확인하기
            DataPos attributeDataSub = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
            // Both LeftTop positions must exist, or the else branch returns with no result.
            if (attributeData != null && attributeDataSub != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                HexaObject attributeBlcokSub = Singleton<CreateManager>.Instance.SelectBlockData(attributeDataSub.x, attributeDataSub.y);
                // Both fixed-arm blocks must be removable and match the start colour. If they do
                // not, the method ends without a result.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType
                    && attributeBlcokSub != null && attributeBlcokSub.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcokSub.hexaObjectAttribute.colorType)
                {
                    // The list now holds three blocks. Each arm below adds two only after both of
                    // its blocks pass.
                    sourceBlocks.Add(attributeBlcok);
                    sourceBlocks.Add(attributeBlcokSub);
                    // First candidate arm: RightTop and RightTopx2, which together with the fixed
                    // arm opens upward.
                    DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
                    DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
                    if (attributeData2 != null && attributeData3 != null)
                    {
                        HexaObject attributeBlcok2 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                        HexaObject attributeBlcok3 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                        // For example, a green start with green LeftTop and LeftTopx2 needs green,
                        // removable RightTop and RightTopx2 to finish here.
                        if (attributeBlcok2 != null && attributeBlcok2.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok2.hexaObjectAttribute.colorType
                            && attributeBlcok3 != null && attributeBlcok3.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok3.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok2);
                            sourceBlocks.Add(attributeBlcok3);
                            // Adds the five blocks to the shared list, skipping any that are
                            // already present.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Sets the shared flag and builds the result anchored at the start
                            // cell.
                            allMatched = true;
                            resultType = new Data_SpecialMatch();
                            resultType.sourceBlocks = new List<HexaObject>();
                            resultType.sourceBlocks.AddRange(sourceBlocks);
                            resultType.posX = data.x;
                            resultType.posY = data.y;
                            resultType.specialMatchColorType = colorType;
                            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
                            // Returning keeps the Top, Down and LeftDown arms from adding to a
                            // complete list.
                            return;
                        }
                    }
                    // Second candidate arm: the two cells straight above the start.
                    DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
                    DataPos attributeData5 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
                    if (attributeData4 != null && attributeData5 != null)
                    {
                        HexaObject attributeBlcok4 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                        HexaObject attributeBlcok5 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData5.x, attributeData5.y);
                        // Blocks are accepted only when present, removable and the same colour as
                        // the start.
                        if (attributeBlcok4 != null && attributeBlcok4.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok4.hexaObjectAttribute.colorType
                            && attributeBlcok5 != null && attributeBlcok5.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok5.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok4);
                            sourceBlocks.Add(attributeBlcok5);
                            // Merges into the shared list without duplicates.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Records the shape with the Triangle type and the start coordinates.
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
                    // Third candidate arm: the two cells straight below the start.
                    DataPos attributeData6 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
                    DataPos attributeData7 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
                    if (attributeData6 != null && attributeData7 != null)
                    {
                        HexaObject attributeBlcok6 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData6.x, attributeData6.y);
                        HexaObject attributeBlcok7 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData7.x, attributeData7.y);
                        // Same tests; a null or mismatched block moves the search on to the
                        // LeftDown arm.
                        if (attributeBlcok6 != null && attributeBlcok6.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok6.hexaObjectAttribute.colorType
                            && attributeBlcok7 != null && attributeBlcok7.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok7.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok6);
                            sourceBlocks.Add(attributeBlcok7);
                            // Merges the five blocks into the shared list, skipping duplicates.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Records the result and returns.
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
                    // Final candidate arm: LeftDown and LeftDownx2. If it fails, the method ends
                    // with no result.
                    DataPos attributeData10 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
                    DataPos attributeData11 = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
                    if (attributeData10 != null && attributeData11 != null)
                    {
                        HexaObject attributeBlcok10 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData10.x, attributeData10.y);
                        HexaObject attributeBlcok11 = Singleton<CreateManager>.Instance.SelectBlockData(attributeData11.x, attributeData11.y);
                        // Both blocks must be removable and match the start colour.
                        if (attributeBlcok10 != null && attributeBlcok10.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok10.hexaObjectAttribute.colorType
                            && attributeBlcok11 != null && attributeBlcok11.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok11.hexaObjectAttribute.colorType)
                        {
                            sourceBlocks.Add(attributeBlcok10);
                            sourceBlocks.Add(attributeBlcok11);
                            // Adds the five blocks, skipping ones the shared list already holds.
                            for (int i = 0; i < sourceBlocks.Count; i++)
                            {
                                if (!mainMatchList.Contains(sourceBlocks[i]))
                                    mainMatchList.Add(sourceBlocks[i]);
                            }
                            // Records the shape and stops.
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
            }
            else
            {
                // No LeftTop pair exists on the board, so no V with this fixed arm is possible and
                // nothing is written.
                sourceBlocks = null;
                return;
            }
        }
    }

    /// <summary>
    /// Runs the X-shape detectors in a fixed order against one start position. After this,
    /// resultType is non-null only if some detector accepted a shape. The four _1_x detectors shown
    /// below each return immediately once resultType is set, so any result produced earlier in the
    /// list is kept.
    /// </summary>
    public void CheckMatchXType(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A shape found before this call is kept, and none of the detectors run.
        if (resultType != null)
            return;
        //X자형 블록의 경우
        CheckMatchXType_1(ref mainMatchList, data, ref resultType);
        //X자형 블록의 경우
        CheckMatchXType_2(ref mainMatchList, data, ref resultType);
        //X자형 블록의 경우
        CheckMatchXType_3(ref mainMatchList, data, ref resultType);
        //X자형 블록의 경우
        CheckMatchXType_4(ref mainMatchList, data, ref resultType);
        //X자형 블록의 경우
        CheckMatchXType_5(ref mainMatchList, data, ref resultType);
        // These four variants come after the _1 to _5 calls. Within the four, the order RightDown,
        // LeftDown, LeftTop, RightTop decides which direction wins when more than one fits.
        CheckMatchXType_1_1(ref mainMatchList, data, ref resultType);
        CheckMatchXType_1_2(ref mainMatchList, data, ref resultType);
        CheckMatchXType_1_3(ref mainMatchList, data, ref resultType);
        CheckMatchXType_1_4(ref mainMatchList, data, ref resultType);
    }
    /// <summary>
    /// Builds a five-block shape centred on the start's RightTop neighbour, called A here. The
    /// blocks are the start, A, and A's Top, Down and RightTop neighbours. Every block must be
    /// removable except the start, and all must share the start's colour. Any absent or mismatched
    /// cell returns at once with nothing written.
    /// </summary>
    private void CheckMatchXType_1_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Skips the search when an earlier detector has already filled the result.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // An empty start leaves the list empty, so the Count check at the end fails and nothing is
        // recorded.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // A start coloured None or Random can never form a shape.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            // The start block is entry one of five.
            sourceBlocks.Add(sourceBlock);
            //RightTop 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
            // A is the pivot: the next three lookups step from A, not from the start. Without A
            // the shape cannot exist, so a null position returns here.
            if (attributeData != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                // A must be present, removable and the same colour as the start.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
                }
                else
                {
                    // Returning on the first mismatch means the Count check below only ever sees
                    // zero or five entries.
                    sourceBlocks = null;
                    return;
                }
            }
            else
            {
                sourceBlocks = null;
                return;
            }
            //Top 확인하기
            DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Top);
            // Second block from the pivot: the cell above A.
            if (attributeData2 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                // Same three tests, always against the start block's colour.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
                }
                else
                {
                    // A mismatch above A ends the search with nothing written.
                    sourceBlocks = null;
                    return;
                }
            }
            else
            {
                sourceBlocks = null;
                return;
            }
            //Down 확인하기
            DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Down);
            // Third block from the pivot: the cell below A.
            if (attributeData3 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                // Tested the same way as the other neighbours.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
                }
                else
                {
                    // Nothing has been written to the ref parameters yet, so returning here leaves
                    // them unchanged.
                    sourceBlocks = null;
                    return;
                }
            }
            else
            {
                sourceBlocks = null;
                return;
            }
            //RightTop 확인하기
            DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.RightTop);
            // Last block: A's own RightTop neighbour, which extends the line from the start
            // through A.
            if (attributeData4 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                // Passing this test gives the fifth entry.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
        }
        // Reached with either an empty list (empty start cell) or five entries, because every
        // failure above returns first. Five means start, A, A's Top, A's Down and A's RightTop all
        // passed.
        if (sourceBlocks.Count == 5)
        {
            for (int i = 0; i < sourceBlocks.Count; i++)
            {
                // Blocks already in the shared list, for example from an overlapping straight
                // match, are not duplicated there.
                if (!mainMatchList.Contains(sourceBlocks[i]))
                    mainMatchList.Add(sourceBlocks[i]);
            }
            // Sets the shared flag alongside the result.
            allMatched = true;
            resultType = new Data_SpecialMatch();
            // The result keeps its own list of the same five block references.
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(sourceBlocks);
            // The result is anchored at the start cell, not at the pivot A where the lines cross.
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;
            // X shapes are reported with the same Triangle type as the V shapes above.
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }
    /// <summary>
    /// Same pattern as the RightTop variant but pivoting on the start's LeftTop neighbour A. It
    /// checks A's Top, Down and LeftTop neighbours, so the line from the start continues through A
    /// toward the upper left.
    /// </summary>
    private void CheckMatchXType_1_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Returns immediately if an earlier detector already produced a shape.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // An empty start cell leaves the list empty and the method records nothing.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // None and Random colours are rejected before any neighbour is read.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            sourceBlocks.Add(sourceBlock);
            //LeftTop 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
            // The pivot position must exist; all later lookups step from it.
            if (attributeData != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                // The pivot block must be removable and match the start colour.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Top 확인하기
            DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Top);
            // Checks the cell above the pivot.
            if (attributeData2 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                // A null or mismatched block above the pivot ends the search.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Down 확인하기
            DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Down);
            // Checks the cell below the pivot.
            if (attributeData3 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                // Same acceptance tests as the other cells.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //LeftTop 확인하기
            DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.LeftTop);
            // Checks the pivot's own LeftTop neighbour, extending the line that runs from the
            // start through the pivot.
            if (attributeData4 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                // Passing gives the fifth and last entry.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
        }
        // Only an empty list or a full five-entry list can reach here, since every failure returns
        // early.
        if (sourceBlocks.Count == 5)
        {
            for (int i = 0; i < sourceBlocks.Count; i++)
            {
                // Merges into the shared list while skipping blocks it already holds.
                if (!mainMatchList.Contains(sourceBlocks[i]))
                    mainMatchList.Add(sourceBlocks[i]);
            }
            // Sets the flag and builds the result exactly as the other X variants do.
            allMatched = true;
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(sourceBlocks);
            // Anchored at the start coordinates rather than the pivot.
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }
    /// <summary>
    /// Pivots on the start's LeftDown neighbour A and requires A's Top, Down and LeftDown
    /// neighbours, all removable and matching the start colour.
    /// </summary>
    private void CheckMatchXType_1_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Keeps an earlier detector's result by returning immediately.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // An empty start cell means no shape can be recorded here.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // A start coloured None or Random cannot begin a shape.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            sourceBlocks.Add(sourceBlock);
            //LeftDown 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            // A missing LeftDown position ends the search before anything is written.
            if (attributeData != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                // The pivot block itself must pass the removable and colour tests.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Top 확인하기
            DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Top);
            // Cell above the pivot.
            if (attributeData2 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                // Rejected if absent, not removable or a different colour from the start.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Down 확인하기
            DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Down);
            // Cell below the pivot.
            if (attributeData3 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                // Same three tests.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //LeftDown 확인하기
            DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.LeftDown);
            // The pivot's LeftDown neighbour continues the line from the start through the pivot.
            if (attributeData4 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                // Last of the five required blocks.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
        }
        // Five entries means every required cell passed; zero means the start cell was empty.
        if (sourceBlocks.Count == 5)
        {
            for (int i = 0; i < sourceBlocks.Count; i++)
            {
                // Adds each block only if the shared list does not already contain it.
                if (!mainMatchList.Contains(sourceBlocks[i]))
                    mainMatchList.Add(sourceBlocks[i]);
            }
            // Records the shape anchored at the start with the Triangle type.
            allMatched = true;
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(sourceBlocks);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }
    /// <summary>
    /// Pivots on the start's RightDown neighbour A and requires A's Top, Down and RightDown
    /// neighbours. It is the first of the four variants the dispatcher calls, so it wins whenever
    /// it and a later variant both fit.
    /// </summary>
    private void CheckMatchXType_1_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // Does nothing if a shape is already recorded.
        if (resultType != null) return;
        List<HexaObject> sourceBlocks = new List<HexaObject>();
        // An empty start cell leaves the list empty, so no result is recorded.
        HexaObject sourceBlock = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (sourceBlock != null)
        {
            colorType = sourceBlock.hexaObjectAttribute.colorType;
            // Rejects a start coloured None or Random.
            if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
                return;
            sourceBlocks.Add(sourceBlock);
            //RightDown 확인하기
            DataPos attributeData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            // Without a RightDown position there is no pivot and the method returns.
            if (attributeData != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData.x, attributeData.y);
                // The pivot must be removable and the same colour as the start.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Top 확인하기
            DataPos attributeData2 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Top);
            // Cell above the pivot.
            if (attributeData2 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData2.x, attributeData2.y);
                // Fails the shape if absent, not removable or a different colour.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //Down 확인하기
            DataPos attributeData3 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.Down);
            // Cell below the pivot.
            if (attributeData3 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData3.x, attributeData3.y);
                // Same tests as the other cells.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
            //RightDown 확인하기
            DataPos attributeData4 = Singleton<ObjectUtils>.Instance.GetPositionType(attributeData.x, attributeData.y, ObjectUtils.PositionType.RightDown);
            // The pivot's RightDown neighbour, on the line from the start through the pivot.
            if (attributeData4 != null)
            {
                HexaObject attributeBlcok = Singleton<CreateManager>.Instance.SelectBlockData(attributeData4.x, attributeData4.y);
                // Passing here completes the five blocks.
                if (attributeBlcok != null && attributeBlcok.hexaObjectAttribute.isRemoveAble && colorType == attributeBlcok.hexaObjectAttribute.colorType)
                {
                    sourceBlocks.Add(attributeBlcok);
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
        }
        // Only zero or five entries can reach this check, since every failed step returns.
        if (sourceBlocks.Count == 5)
        {
            for (int i = 0; i < sourceBlocks.Count; i++)
            {
                // Merges into the shared list, skipping blocks already there.
                if (!mainMatchList.Contains(sourceBlocks[i]))
                    mainMatchList.Add(sourceBlocks[i]);
            }
            // Sets the flag and records the result anchored at the start cell.
            allMatched = true;
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(sourceBlocks);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }
}
