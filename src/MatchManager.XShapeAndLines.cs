/*
 * Detects matches centred on one board cell of a hex grid and merges the matched blocks into a
 * list the caller passes in. Every check looks up neighbour positions through
 * ObjectUtils.GetPositionType and reads blocks through CreateManager.SelectBlockData. The X-shape
 * and 5-line checks fill a shared ref Data_SpecialMatch with the source blocks, the centre
 * position and the special block to create: Triangle for X shapes, Rainbow for lines of five or
 * more. Most of them return at once when that ref is already set, so the first to succeed in call
 * order is kept. The 3-line checks create no special block; they only merge blocks and set isPoint
 * on the centre. The checks shown here only append to mainMatchList, skip duplicates, and set the
 * shared allMatched field whenever they record a match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 매치 블럭
#pragma warning disable CS0660 // 형식이 System.Object.Equals(object o)를 재정의하지 않지만 == 및 != 연산자를 재정의합니다.
#pragma warning disable CS0661 // 형식이 System.Object.Equals(object o)를 재정의하지 않지만 == 및 != 연산자를 재정의합니다.
public partial class MatchManager : Singleton<MatchManager>
{
    #region X타입 매치
    /// <summary>
    /// Checks the X shape made of the centre and its four diagonal neighbours: LeftTop, LeftDown,
    /// RightTop and RightDown. Each neighbour must exist, be removable and share the centre's
    /// colour. They are tested in that order and the method returns at the first failure, so
    /// mainMatchList, allMatched and resultType change only when all four pass.
    /// </summary>
    private void CheckMatchXType_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // An earlier check in the same pass already produced a special match, so this one leaves
        // it in place and does nothing.
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> resultList = new List<HexaObject>();

        // Only the centre's colour is tested, not its isRemoveAble flag. If the cell has no block,
        // resultList stays empty, the Count == 5 test below fails and nothing is recorded.
        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        if (selectBlock != null)
        {
            matchColor = selectBlock.hexaObjectAttribute.colorType;

            // A None or Random colour cannot anchor a shape, so such a centre ends the check with
            // no result.
            if (matchColor == HexaObjectDefine.ColorType.None || matchColor == HexaObjectDefine.ColorType.Random)
                return;

            resultList.Add(selectBlock);

            // A null position fails the shape in the same way as a block of another colour,
            // because neither one can complete the X.
            DataPos tempData1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);

            if (tempData1 != null)
            {
                var tempObj1 = CreateManager.Instance.SelectBlockData(tempData1.x, tempData1.y);

                if (tempObj1 != null && tempObj1.hexaObjectAttribute.isRemoveAble && matchColor == tempObj1.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj1);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            // Every neighbour position is resolved from the centre's coordinates, not from the
            // previously accepted neighbour.
            DataPos tempData2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);

            if (tempData2 != null)
            {
                var tempObj2 = CreateManager.Instance.SelectBlockData(tempData2.x, tempData2.y);

                if (tempObj2 != null && tempObj2.hexaObjectAttribute.isRemoveAble && matchColor == tempObj2.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj2);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);

            if (tempData3 != null)
            {
                var tempObj3 = CreateManager.Instance.SelectBlockData(tempData3.x, tempData3.y);

                if (tempObj3 != null && tempObj3.hexaObjectAttribute.isRemoveAble && matchColor == tempObj3.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj3);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

            if (tempData4 != null)
            {
                var tempObj4 = CreateManager.Instance.SelectBlockData(tempData4.x, tempData4.y);

                if (tempObj4 != null && tempObj4.hexaObjectAttribute.isRemoveAble && matchColor == tempObj4.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj4);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }
        }

        // Reaching here with a centre block means all four neighbour checks passed. The list then
        // holds exactly five blocks: the centre first, then the neighbours in the order they were
        // checked.
        if (resultList.Count == 5)
        {
            // Blocks already gathered by another check are skipped, so a block shared by two
            // shapes appears only once in the caller's list.
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            // allMatched is a class field shared with the other checks; this code only ever sets
            // it to true.
            allMatched = true;

            // The special match sits at the centre cell and takes the centre's colour.
            // sourceBlocks gets its own list holding the same five blocks.
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = matchColor;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }

    /// <summary>
    /// Same X-shape test as CheckMatchXType_1, but the four required neighbours are LeftTop, Top,
    /// Down and RightDown, checked in that order. It returns on the first failure in the same way
    /// and produces the same Triangle result at the centre.
    /// </summary>
    private void CheckMatchXType_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> resultList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        if (selectBlock != null)
        {
            matchColor = selectBlock.hexaObjectAttribute.colorType;

            if (matchColor == HexaObjectDefine.ColorType.None || matchColor == HexaObjectDefine.ColorType.Random)
                return;

            resultList.Add(selectBlock);

            DataPos tempData1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);

            if (tempData1 != null)
            {
                var tempObj1 = CreateManager.Instance.SelectBlockData(tempData1.x, tempData1.y);

                if (tempObj1 != null && tempObj1.hexaObjectAttribute.isRemoveAble && matchColor == tempObj1.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj1);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            // If this Top check fails, the LeftTop block already added stays only in the local
            // list and never reaches the caller.
            DataPos tempData2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);

            if (tempData2 != null)
            {
                var tempObj2 = CreateManager.Instance.SelectBlockData(tempData2.x, tempData2.y);

                if (tempObj2 != null && tempObj2.hexaObjectAttribute.isRemoveAble && matchColor == tempObj2.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj2);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            if (tempData3 != null)
            {
                var tempObj3 = CreateManager.Instance.SelectBlockData(tempData3.x, tempData3.y);

                if (tempObj3 != null && tempObj3.hexaObjectAttribute.isRemoveAble && matchColor == tempObj3.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj3);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

            if (tempData4 != null)
            {
                var tempObj4 = CreateManager.Instance.SelectBlockData(tempData4.x, tempData4.y);

                if (tempObj4 != null && tempObj4.hexaObjectAttribute.isRemoveAble && matchColor == tempObj4.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj4);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }
        }

        // Five means the centre plus all four required neighbours. Any shortfall would already
        // have returned above.
        if (resultList.Count == 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = matchColor;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }

    /// <summary>
    /// X-shape variant whose required neighbours are Top, RightTop, LeftDown and Down. The rules
    /// are the same: colour taken from the centre, each neighbour removable and the same colour,
    /// and all four present.
    /// </summary>
    private void CheckMatchXType_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> resultList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        if (selectBlock != null)
        {
            matchColor = selectBlock.hexaObjectAttribute.colorType;

            if (matchColor == HexaObjectDefine.ColorType.None || matchColor == HexaObjectDefine.ColorType.Random)
                return;

            resultList.Add(selectBlock);

            // Top is checked first here. A board edge where Top is unavailable ends the check
            // before any other neighbour is looked at.
            DataPos tempData1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);

            if (tempData1 != null)
            {
                var tempObj1 = CreateManager.Instance.SelectBlockData(tempData1.x, tempData1.y);

                if (tempObj1 != null && tempObj1.hexaObjectAttribute.isRemoveAble && matchColor == tempObj1.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj1);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);

            if (tempData2 != null)
            {
                var tempObj2 = CreateManager.Instance.SelectBlockData(tempData2.x, tempData2.y);

                if (tempObj2 != null && tempObj2.hexaObjectAttribute.isRemoveAble && matchColor == tempObj2.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj2);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);

            if (tempData3 != null)
            {
                var tempObj3 = CreateManager.Instance.SelectBlockData(tempData3.x, tempData3.y);

                if (tempObj3 != null && tempObj3.hexaObjectAttribute.isRemoveAble && matchColor == tempObj3.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj3);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            if (tempData4 != null)
            {
                var tempObj4 = CreateManager.Instance.SelectBlockData(tempData4.x, tempData4.y);

                if (tempObj4 != null && tempObj4.hexaObjectAttribute.isRemoveAble && matchColor == tempObj4.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj4);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }
        }

        // Five means the centre and its four neighbours. The blocks are merged without duplicates
        // and a Triangle of the centre's colour is recorded.
        if (resultList.Count == 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = matchColor;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }

    /// <summary>
    /// X-shape variant whose required cells are LeftDown, LeftX2, LeftDownx2 and Down, each
    /// resolved relative to the centre. It follows the same early-return and Triangle rules as the
    /// other X types.
    /// </summary>
    private void CheckMatchXType_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> resultList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        if (selectBlock != null)
        {
            matchColor = selectBlock.hexaObjectAttribute.colorType;

            if (matchColor == HexaObjectDefine.ColorType.None || matchColor == HexaObjectDefine.ColorType.Random)
                return;

            resultList.Add(selectBlock);

            DataPos tempData1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);

            if (tempData1 != null)
            {
                var tempObj1 = CreateManager.Instance.SelectBlockData(tempData1.x, tempData1.y);

                if (tempObj1 != null && tempObj1.hexaObjectAttribute.isRemoveAble && matchColor == tempObj1.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj1);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            // LeftX2 is computed from the centre coordinates, like the other positions, not from
            // the LeftDown cell found just above.
            DataPos tempData2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftX2);

            if (tempData2 != null)
            {
                var tempObj2 = CreateManager.Instance.SelectBlockData(tempData2.x, tempData2.y);

                if (tempObj2 != null && tempObj2.hexaObjectAttribute.isRemoveAble && matchColor == tempObj2.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj2);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);

            if (tempData3 != null)
            {
                var tempObj3 = CreateManager.Instance.SelectBlockData(tempData3.x, tempData3.y);

                if (tempObj3 != null && tempObj3.hexaObjectAttribute.isRemoveAble && matchColor == tempObj3.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj3);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            if (tempData4 != null)
            {
                var tempObj4 = CreateManager.Instance.SelectBlockData(tempData4.x, tempData4.y);

                if (tempObj4 != null && tempObj4.hexaObjectAttribute.isRemoveAble && matchColor == tempObj4.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj4);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }
        }

        // Five means all four required cells matched the centre's colour.
        if (resultList.Count == 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = matchColor;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }

    /// <summary>
    /// Same structure as CheckMatchXType_4, with RightDown, RightX2, RightDownx2 and Down as the
    /// required cells.
    /// </summary>
    private void CheckMatchXType_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        List<HexaObject> resultList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        if (selectBlock != null)
        {
            matchColor = selectBlock.hexaObjectAttribute.colorType;

            if (matchColor == HexaObjectDefine.ColorType.None || matchColor == HexaObjectDefine.ColorType.Random)
                return;

            resultList.Add(selectBlock);

            DataPos tempData1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

            if (tempData1 != null)
            {
                var tempObj1 = CreateManager.Instance.SelectBlockData(tempData1.x, tempData1.y);

                if (tempObj1 != null && tempObj1.hexaObjectAttribute.isRemoveAble && matchColor == tempObj1.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj1);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            // RightX2 is also computed from the centre coordinates.
            DataPos tempData2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightX2);

            if (tempData2 != null)
            {
                var tempObj2 = CreateManager.Instance.SelectBlockData(tempData2.x, tempData2.y);

                if (tempObj2 != null && tempObj2.hexaObjectAttribute.isRemoveAble && matchColor == tempObj2.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj2);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);

            if (tempData3 != null)
            {
                var tempObj3 = CreateManager.Instance.SelectBlockData(tempData3.x, tempData3.y);

                if (tempObj3 != null && tempObj3.hexaObjectAttribute.isRemoveAble && matchColor == tempObj3.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj3);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }

            DataPos tempData4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);

            if (tempData4 != null)
            {
                var tempObj4 = CreateManager.Instance.SelectBlockData(tempData4.x, tempData4.y);

                if (tempObj4 != null && tempObj4.hexaObjectAttribute.isRemoveAble && matchColor == tempObj4.hexaObjectAttribute.colorType)
                {
                    resultList.Add(tempObj4);
                }
                else
                {
                    resultList = null;
                    return;
                }
            }
            else
            {
                resultList = null;
                return;
            }
        }

        // Five means success. The result is again a Triangle of the centre's colour, placed at the
        // centre cell.
        if (resultList.Count == 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = matchColor;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
        }
    }
    #endregion

    #region 5라인 매치
    /// <summary>
    /// Tests the three straight lines through the centre in order: the Top/Down column, then the
    /// RightTop/LeftDown line, then the LeftTop/RightDown line. colStreak_1 does not look at
    /// resultType, so it replaces any value set before this call when the column qualifies. The two
    /// row checks return early when resultType is set, so a qualifying column keeps priority over
    /// them.
    /// </summary>
    public void CheckMatch_5LineMatch_re(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        colStreak_1(ref mainMatchList, data.x, data.y, ref resultType);

        rowStreak_1_1(ref mainMatchList, data.x, data.y, ref resultType);
        rowStreak_2_1(ref mainMatchList, data.x, data.y, ref resultType);
    }

    /// <summary>
    /// Counts the run of same-coloured removable blocks that passes through the centre along Top
    /// and Down. Each direction walks cell by cell until a null position, an empty cell, a
    /// non-removable block or another colour. A total of five or more, centre included, yields a
    /// Rainbow match.
    /// </summary>
    private void colStreak_1(ref List<HexaObject> mainMatchList, int _x, int _y, ref Data_SpecialMatch resultType)
    {
        HexaObject thisBlock = CreateManager.Instance.SelectBlockData(_x, _y); // 현재 블럭 정보
        if (thisBlock == null)
        {
            return;
        }

        HexaObjectDefine.ColorType colorType = thisBlock.hexaObjectAttribute.colorType;

        // A None or Random centre cannot start a line. The centre itself is not required to be
        // removable.
        if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
            return;

        List<HexaObject> resultList = new List<HexaObject>();

        resultList.Add(thisBlock);

        // 위아래 확인
        DataPos topData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.Top);
        HexaObject topObj = null;

        DataPos downData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.Down);
        HexaObject downObj = null;

        // Walks upward. The next Top position is computed from the cell just accepted, so only an
        // unbroken run is counted and the first gap stops the walk.
        while (topData != null)
        {
            topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);

            if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && topObj.hexaObjectAttribute.colorType == colorType)
            {
                topData = ObjectUtils.Instance.GetPositionType(topData.x, topData.y, ObjectUtils.PositionType.Top);
                resultList.Add(topObj);
            }
            else
            {
                break;
            }
        }

        // The downward walk starts again from the centre, not from where the upward walk stopped,
        // so the two halves join at the centre.
        while (downData != null)
        {
            downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);

            if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && downObj.hexaObjectAttribute.colorType == colorType)
            {
                downData = ObjectUtils.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.Down);
                resultList.Add(downObj);
            }
            else
            {
                break;
            }
        }

        // Example: two matching blocks above and two below give 1 + 2 + 2 = 5 and qualify, while
        // three above and none below give 4 and do not. Runs longer than five are accepted as
        // well, and all of their blocks are recorded.
        if (resultList.Count >= 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            // Each block of the run joins mainMatchList once. Then allMatched and resultType
            // record the special match.
            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = _x;
            resultType.posY = _y;
            // A Rainbow match carries no colour, so specialMatchColorType is None. Its position is
            // still the centre cell.
            resultType.specialMatchType = HexaObjectDefine.BlockType.Rainbow;
            resultType.specialMatchColorType = HexaObjectDefine.ColorType.None;
        }
    }

    /// <summary>
    /// Same run count as colStreak_1, but along RightTop and LeftDown. It returns at once when
    /// resultType is already set, so a column result found just before is kept.
    /// </summary>
    private void rowStreak_1_1(ref List<HexaObject> mainMatchList, int _x, int _y, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        HexaObject thisBlock = CreateManager.Instance.SelectBlockData(_x, _y); // 현재 블럭 정보
        if (thisBlock == null)
        {
            return;
        }

        HexaObjectDefine.ColorType colorType = thisBlock.hexaObjectAttribute.colorType;

        if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
            return;

        if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
            return;

        List<HexaObject> resultList = new List<HexaObject>();

        resultList.Add(thisBlock);

        // 위아래 확인
        DataPos topData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.RightTop);
        // Despite their names, topObj walks the RightTop direction and downObj walks the LeftDown
        // direction.
        HexaObject topObj = null;

        DataPos downData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.LeftDown);
        HexaObject downObj = null;

        // Each step moves one more RightTop from the last accepted cell and stops at the first
        // cell that fails the colour or removable test.
        while (topData != null)
        {
            topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);

            if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && topObj.hexaObjectAttribute.colorType == colorType)
            {
                topData = ObjectUtils.Instance.GetPositionType(topData.x, topData.y, ObjectUtils.PositionType.RightTop);
                resultList.Add(topObj);
            }
            else
            {
                break;
            }
        }

        // The LeftDown walk also begins at the centre's neighbour, so the run counted is the full
        // segment through the centre.
        while (downData != null)
        {
            downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);

            if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && downObj.hexaObjectAttribute.colorType == colorType)
            {
                downData = ObjectUtils.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.LeftDown);
                resultList.Add(downObj);
            }
            else
            {
                break;
            }
        }

        // The same threshold of five applies here, including the centre.
        if (resultList.Count >= 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = _x;
            resultType.posY = _y;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Rainbow;
            resultType.specialMatchColorType = HexaObjectDefine.ColorType.None;
        }
    }

    /// <summary>
    /// Third line through the centre, walking LeftTop and RightDown. It yields to any result
    /// already produced by the column or the RightTop/LeftDown line.
    /// </summary>
    private void rowStreak_2_1(ref List<HexaObject> mainMatchList, int _x, int _y, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        HexaObject thisBlock = CreateManager.Instance.SelectBlockData(_x, _y); // 현재 블럭 정보
        if (thisBlock == null)
        {
            return;
        }

        HexaObjectDefine.ColorType colorType = thisBlock.hexaObjectAttribute.colorType;

        if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
            return;

        List<HexaObject> resultList = new List<HexaObject>();

        resultList.Add(thisBlock);

        // 위아래 확인
        DataPos topData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.LeftTop);
        HexaObject topObj = null;

        DataPos downData = ObjectUtils.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.RightDown);
        HexaObject downObj = null;

        // Walks LeftTop one cell at a time from the last accepted block.
        while (topData != null)
        {
            topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);

            if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && topObj.hexaObjectAttribute.colorType == colorType)
            {
                topData = ObjectUtils.Instance.GetPositionType(topData.x, topData.y, ObjectUtils.PositionType.LeftTop);
                resultList.Add(topObj);
            }
            else
            {
                break;
            }
        }

        // Walks RightDown from the centre's neighbour until the run breaks.
        while (downData != null)
        {
            downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);

            if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && downObj.hexaObjectAttribute.colorType == colorType)
            {
                downData = ObjectUtils.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.RightDown);
                resultList.Add(downObj);
            }
            else
            {
                break;
            }
        }

        // Five or more blocks produce a colourless Rainbow match at the centre, in the same way as
        // the other two lines.
        if (resultList.Count >= 5)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                if (mainMatchList.Contains(resultList[i]) == false)
                {
                    mainMatchList.Add(resultList[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(resultList);
            resultType.posX = _x;
            resultType.posY = _y;
            resultType.specialMatchType = HexaObjectDefine.BlockType.Rainbow;
            resultType.specialMatchColorType = HexaObjectDefine.ColorType.None;
        }
    }

    #endregion

    #region 4라인
    /// <summary>
    /// Skips every 4-line check when a higher-priority special match is already in resultType.
    /// </summary>
    public void CheckMatch_4LineMatch(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null)
        {
            return;
        }

        // The six checks run in a fixed order with one shared resultType, so this order decides
        // which check gets the first chance to fill it.
        CheckMatch_4LineMatch_1_1(ref mainMatchList, data, ref resultType);
        CheckMatch_4LineMatch_1_2(ref mainMatchList, data, ref resultType);
        CheckMatch_4LineMatch_1_3(ref mainMatchList, data, ref resultType);
        CheckMatch_4LineMatch_1_4(ref mainMatchList, data, ref resultType);
        CheckMatch_4LineMatch_1_5(ref mainMatchList, data, ref resultType);
        CheckMatch_4LineMatch_1_6(ref mainMatchList, data, ref resultType);
    }
    #endregion

    #region 3라인 매치(일반 블럭)

    /// <summary>
    /// Plain three-in-a-row check along three line directions. It takes no resultType and creates
    /// no special block, so it can still add blocks after a special match was found. Each direction
    /// builds its own list, and the merge skips blocks already present, so a block on two lines is
    /// added once.
    /// </summary>
    public void CheckMatch_3LineMatch(ref List<HexaObject> mainMatchList, DataPos data)
    {
        // Each direction reads the centre afresh. isPoint may be set on the centre more than once,
        // with the same effect.
        CheckMatchLine_LeftTopRightDown(ref mainMatchList, data);
        CheckMatchLine_LeftDownRightTop(ref mainMatchList, data);
        CheckMatchLine_Vertical(ref mainMatchList, data);
    }

    /// <summary>
    /// Collects the run along the LeftTop/RightDown line through the centre. Three or more blocks,
    /// centre included, are merged into mainMatchList, allMatched is set, and the centre is flagged
    /// with isPoint.
    /// </summary>
    private void CheckMatchLine_LeftTopRightDown(ref List<HexaObject> mainMatchList, DataPos data)
    {
        List<HexaObject> matchList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        // Unlike the special-match checks, this one requires the centre itself to be removable. A
        // missing or fixed centre fails the line at once.
        if (selectBlock != null && selectBlock.hexaObjectAttribute.isRemoveAble && !matchList.Contains(selectBlock))
        {
            var matchBlockColor = selectBlock.hexaObjectAttribute.colorType;

            if (!matchList.Contains(selectBlock)) matchList.Add(selectBlock);
            // With a None colour no neighbours are gathered, so the count stays at 1 and the line
            // fails.
            if (matchBlockColor != HexaObjectDefine.ColorType.None)
            {
                CheckMatchLine_LeftTopRightDown_Rotation(data, matchBlockColor, ref matchList);
            }

            // Example: the centre, one LeftTop block and one RightDown block of its colour give 3
            // and match. The centre with a single matching neighbour gives 2, and nothing is
            // added.
            if (matchList.Count >= 3)
            {
                allMatched = true;
                // isPoint is set only on the centre block, not on the other blocks in the run.
                selectBlock.hexaObjectAttribute.isPoint = true;
            }
            else
            {
                matchList = null;
            }
        }
        else
        {
            matchList = null;
        }

        // When mainMatchList is null, a match still sets allMatched and isPoint, but no blocks are
        // merged.
        if (matchList != null && mainMatchList != null)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (mainMatchList.Contains(matchList[i]) == false)
                {
                    mainMatchList.Add(matchList[i]);
                }
            }
        }
    }
    /// <summary>
    /// Recursively extends matchList along the LeftTop/RightDown line from data. It adds each
    /// neighbouring removable block of matchColor and then continues the walk from that block.
    /// </summary>
    private void CheckMatchLine_LeftTopRightDown_Rotation(DataPos data, HexaObjectDefine.ColorType matchColor, ref List<HexaObject> matchList)
    {
        // A null position ends the walk in this direction without error.
        DataPos leftTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
        HexaObject leftTopObj = null; ;

        if (leftTopData != null)
        {
            leftTopObj = CreateManager.Instance.SelectBlockData(leftTopData.x, leftTopData.y);

            // Without the Contains test, a cell reached by LeftTop could step back by RightDown to
            // a cell already in the list and recurse without end. The test also keeps each block
            // in matchList only once.
            if (leftTopObj != null && leftTopObj.hexaObjectAttribute.colorType == matchColor
                && leftTopObj.hexaObjectAttribute.isRemoveAble && !matchList.Contains(leftTopObj))
            {
                matchList.Add(leftTopObj);
                // Recursion depth grows by one for each matched cell, so it is bounded by the
                // length of the same-coloured run.
                CheckMatchLine_LeftTopRightDown_Rotation(leftTopData, matchColor, ref matchList);
            }
        }

        // Both directions are probed from every visited cell. The RightDown probe from a cell
        // reached by LeftTop finds an already-listed block and stops there.
        DataPos rightDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);

        if (rightDownData != null)
        {
            HexaObject rightDownObj = CreateManager.Instance.SelectBlockData(rightDownData.x, rightDownData.y);

            if (rightDownObj != null && rightDownObj.hexaObjectAttribute.colorType == matchColor
                && rightDownObj.hexaObjectAttribute.isRemoveAble && !matchList.Contains(rightDownObj))
            {
                matchList.Add(rightDownObj);
                CheckMatchLine_LeftTopRightDown_Rotation(rightDownData, matchColor, ref matchList);
            }
        }
    }

    /// <summary>
    /// Same as CheckMatchLine_LeftTopRightDown, but along the LeftDown/RightTop line. It hands the
    /// walk to CheckMatchLine_LeftDownRightTop_Rotation and keeps the same rules for removable
    /// centres, the None colour and the threshold of three.
    /// </summary>
    private void CheckMatchLine_LeftDownRightTop(ref List<HexaObject> mainMatchList, DataPos data)
    {
        List<HexaObject> matchList = new List<HexaObject>();

        var selectBlock = CreateManager.Instance.SelectBlockData(data.x, data.y);

        // Here too the centre must exist and be removable, or the line fails without touching
        // mainMatchList.
        if (selectBlock != null && selectBlock.hexaObjectAttribute.isRemoveAble && !matchList.Contains(selectBlock))
        {
            var matchBlockColor = selectBlock.hexaObjectAttribute.colorType;

            if (!matchList.Contains(selectBlock)) matchList.Add(selectBlock);
            // A None colour skips the walk and leaves a single block, which is below the
            // threshold.
            if (matchBlockColor != HexaObjectDefine.ColorType.None)
            {
                CheckMatchLine_LeftDownRightTop_Rotation(data, matchBlockColor, ref matchList);
            }

            // Three or more blocks along this line, centre included, count as a match and flag the
            // centre with isPoint.
            if (matchList.Count >= 3)
            {
                allMatched = true;
                selectBlock.hexaObjectAttribute.isPoint = true;
            }
            else
            {
                matchList = null;
            }
        }
        else
        {
            matchList = null;
        }

        // The merge is skipped when either list is null. Otherwise each block is appended once.
        if (matchList != null && mainMatchList != null)
        {
            for (int i = 0; i < matchList.Count; i++)
            {
                if (mainMatchList.Contains(matchList[i]) == false)
                {
                    mainMatchList.Add(matchList[i]);
                }
            }
        }
    }
    #endregion
}
#pragma warning restore CS0661 // 형식이 System.Object.Equals(object o)를 재정의하지 않지만 == 및 != 연산자를 재정의합니다.
#pragma warning restore CS0660 // 형식이 System.Object.Equals(object o)를 재정의하지 않지만 == 및 != 연산자를 재정의합니다.
