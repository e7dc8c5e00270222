/*
 * Detects a four-block two-by-two cluster on the hex grid anchored at a given cell. One variant
 * checks the left side (Down, LeftDown, LeftTop) and the other the right side (Down, RightDown,
 * RightTop). Each variant reads blocks from CreateManager at positions computed by ObjectUtils,
 * and every neighbor must exist, be removable and share the anchor's color. On success it merges
 * the blocks into the caller's match list without duplicates, sets the shared allMatched flag and
 * fills resultType with a Fly special match at the anchor. Both return at once when resultType is
 * already set, so when called in sequence the first check that succeeds decides the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager>
{
    /// <summary>
    /// Left-side check: the anchor plus its Down, LeftDown and LeftTop neighbors.
    /// </summary>
    private void CheckMatchTwoByTwo_3_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        // A previous check already produced a special match, and returning here keeps it from
        // being overwritten.
        if (resultType != null) return;

        var matchs = new List<HexaObject>();
        var objA = CreateManager.Instance.SelectBlockData(data.x, data.y);
        // This stays None when the anchor cell is empty; matchs then stays empty, the Count test
        // below fails, and nothing is changed.
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (objA != null)
        {
            colorType = objA.hexaObjectAttribute.colorType;
            // A colorless anchor cannot form a color match. Only the neighbors are tested for
            // isRemoveAble; the anchor is accepted on color alone.
            if (colorType == HexaObjectDefine.ColorType.None) { matchs = null; return; }

            matchs.Add(objA);
            var dataDown = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            var dataDownLeft = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
            var dataTopLeft = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);

            // A null position means that neighbor does not exist, so the cluster cannot be
            // complete.
            if (dataDown != null && dataDownLeft != null && dataTopLeft != null)
            {
                var blockDown = CreateManager.Instance.SelectBlockData(dataDown.x, dataDown.y);
                var blockDownLeft = CreateManager.Instance.SelectBlockData(dataDownLeft.x, dataDownLeft.y);
                var blockTopLeft = CreateManager.Instance.SelectBlockData(dataTopLeft.x, dataTopLeft.y);

                // For example, a Red anchor with Red, Red and Blue neighbors fails here and
                // returns without touching mainMatchList or resultType.
                if (blockDown != null && blockDown.hexaObjectAttribute.isRemoveAble && colorType == blockDown.hexaObjectAttribute.colorType &&
                    blockDownLeft != null && blockDownLeft.hexaObjectAttribute.isRemoveAble && colorType == blockDownLeft.hexaObjectAttribute.colorType &&
                    blockTopLeft != null && blockTopLeft.hexaObjectAttribute.isRemoveAble == true && colorType == blockTopLeft.hexaObjectAttribute.colorType)
                {

                    matchs.Add(blockDown);
                    matchs.Add(blockDownLeft);
                    matchs.Add(blockTopLeft);
                }
                else { matchs = null; return; }
            }
            else { matchs = null; return; }
        }

        // This point is reached with either zero blocks (empty anchor) or all four, so the test is
        // true only for a full cluster.
        if (matchs.Count >= 4)
        {
            for (var i = 0; i < matchs.Count; i++)
            {
                // Blocks that another pattern already added are skipped, so a block shared by two
                // matches is listed once.
                if (!mainMatchList.Contains(matchs[i]))
                {
                    mainMatchList.Add(matchs[i]);
                }
            }

            // This is a class-level flag shared with the rest of MatchManager; the checks here
            // only set it and never clear it.
            allMatched = true;

            // The special block is placed at the anchor cell and takes the anchor's color;
            // sourceBlocks gets its own list of the four blocks.
            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchs);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;

            // Both two-by-two checks produce the Fly type.
            resultType.specialMatchType = HexaObjectDefine.BlockType.Fly;
        }
    }
    /// <summary>
    /// Right-side mirror of CheckMatchTwoByTwo_3_3: the steps are the same apart from the RightDown
    /// and RightTop neighbor directions.
    /// </summary>
    private void CheckMatchTwoByTwo_3_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
    {
        if (resultType != null) return;

        var matchs = new List<HexaObject>();
        var objA = CreateManager.Instance.SelectBlockData(data.x, data.y);
        HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
        if (objA != null)
        {
            colorType = objA.hexaObjectAttribute.colorType;
            if (colorType == HexaObjectDefine.ColorType.None) { matchs = null; return; }

            matchs.Add(objA);
            var dataDown = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
            var dataDownRight = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
            var dataTopRight = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);

            // A missing neighbor position ends the check with no result.
            if (dataDown != null && dataDownRight != null && dataTopRight != null)
            {
                var blockDown = CreateManager.Instance.SelectBlockData(dataDown.x, dataDown.y);
                var blockDownRight = CreateManager.Instance.SelectBlockData(dataDownRight.x, dataDownRight.y);
                var blockTopRight = CreateManager.Instance.SelectBlockData(dataTopRight.x, dataTopRight.y);

                if (blockDown != null && blockDown.hexaObjectAttribute.isRemoveAble && colorType == blockDown.hexaObjectAttribute.colorType &&
                    blockDownRight != null && blockDownRight.hexaObjectAttribute.isRemoveAble && colorType == blockDownRight.hexaObjectAttribute.colorType &&
                    blockTopRight != null && blockTopRight.hexaObjectAttribute.isRemoveAble == true && colorType == blockTopRight.hexaObjectAttribute.colorType)
                {

                    matchs.Add(blockDown);
                    matchs.Add(blockDownRight);
                    matchs.Add(blockTopRight);
                }
                else { matchs = null; return; }
            }
            else { matchs = null; return; }
        }

        // Only a complete four-block cluster passes this test.
        if (matchs.Count >= 4)
        {
            for (var i = 0; i < matchs.Count; i++)
            {
                if (!mainMatchList.Contains(matchs[i]))
                {
                    mainMatchList.Add(matchs[i]);
                }
            }

            allMatched = true;

            resultType = new Data_SpecialMatch();
            resultType.sourceBlocks = new List<HexaObject>();
            resultType.sourceBlocks.AddRange(matchs);
            resultType.posX = data.x;
            resultType.posY = data.y;
            resultType.specialMatchColorType = colorType;

            resultType.specialMatchType = HexaObjectDefine.BlockType.Fly;
        }
    }
}
