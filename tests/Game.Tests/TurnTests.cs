using System.Collections.Generic;
using UnityEngine;
using Xunit;
using T = HexaObjectDefine.BlockType;
using P = ObjectUtils.PositionType;

// J3 a move and J4 special blocks, and the board rules they rest on.
public class TurnTests
{
    // A bare board: a tile on every cell, red normal blocks only on the given (x, y) pairs.
    static void Board(params int[] cells)
    {
        EngineLoop.Reset();
        GlobalDataManager g = GlobalDataManager.Instance;
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 17; y++)
                g.TileDataList[CreateManager.Instance.XYString(x, y)] = new GameObject().AddComponent<TileObject>();
        for (int i = 0; i < cells.Length; i += 2)
        {
            GameObject go = new GameObject();
            HexaObjectAttribute a = go.AddComponent<HexaObjectAttribute>();
            a.x = cells[i];
            a.y = cells[i + 1];
            a.colorType = HexaObjectDefine.ColorType.Red;
            a.blockType = T.Normal;
            a.isRemoveAble = true;
            g.BlockDataList[CreateManager.Instance.XYString(a.x, a.y)] = go.AddComponent<HexaObject>();
        }
    }

    [Fact]
    public void HexNeighboursFollowRowParity()
    {
        Board();
        P[] sides = { P.Top, P.RightTop, P.RightDown, P.Down, P.LeftDown, P.LeftTop };
        int[] even = { 2, 2, 2, 3, 2, 5, 2, 6, 1, 5, 1, 3 }, odd = { 2, 1, 3, 2, 3, 4, 2, 5, 2, 4, 2, 2 };
        for (int i = 0; i < 6; i++)
        {
            DataPos e = ObjectUtils.Instance.GetPositionType(2, 4, sides[i]), o = ObjectUtils.Instance.GetPositionType(2, 3, sides[i]);
            Assert.Equal(new[] { even[2 * i], even[2 * i + 1], odd[2 * i], odd[2 * i + 1] }, new[] { e.x, e.y, o.x, o.y });
        }
        Assert.Null(ObjectUtils.Instance.GetPositionType(0, 4, P.LeftTop));
        Assert.Null(ObjectUtils.Instance.GetPositionType(4, 3, P.RightTop));
    }

    // The swap path's checks, in CheckMatchBySwap's order, at the first cell (the swapped one).
    [Theory]
    [InlineData(T.Stripe1, new[] { 2, 6, 2, 4, 2, 8, 2, 10 })]
    [InlineData(T.Rainbow, new[] { 2, 6, 2, 2, 2, 4, 2, 8, 2, 10 })]
    [InlineData(T.Triangle, new[] { 2, 6, 1, 7, 2, 5, 1, 5, 1, 4 })]
    [InlineData(T.Star, new[] { 2, 6, 1, 5, 2, 5, 2, 8, 2, 10 })]
    [InlineData(T.Triangle, new[] { 2, 8, 2, 6, 2, 4, 2, 7, 3, 6 })]
    [InlineData(T.Fly, new[] { 2, 6, 1, 5, 1, 6, 1, 7 })]
    public void EachShapeMakesItsSpecial(T special, int[] cells)
    {
        Board(cells);
        MatchManager m = MatchManager.Instance;
        List<HexaObject> list = new List<HexaObject>();
        Data_SpecialMatch r = null;
        DataPos p = new DataPos(cells[0], cells[1]);
        m.CheckMatch_5LineMatch_re(ref list, p, ref r);
        m.CheckMatchYType(ref list, p, ref r);
        m.CheckMatchXType(ref list, p, ref r);
        m.CheckMatchVType_re(ref list, p, ref r);
        m.CheckMatchTType(ref list, p, ref r);
        m.CheckMatch_4LineMatch(ref list, p, ref r);
        m.CheckMatchTwoByTwo(ref list, p, ref r);
        Assert.Equal(special, r.specialMatchType);
        Assert.Equal(cells.Length / 2, r.sourceBlocks.Count);
    }
}
