using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = HexaObjectDefine.BlockType;
using P = ObjectUtils.PositionType;

// A move and special blocks, and the board rules they rest on.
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

    static HexaObject At(int x, int y) { return CreateManager.Instance.SelectBlockData(x, y); }

    static int Count(T special) { return GlobalDataManager.Instance.BlockDataList.Values.Count(b => b != null && b.hexaObjectAttribute.blockType == special); }

    // Level 3 of the bundled data: a fixed board, its specials at the bottom; refills as in a new run.
    static void Level3()
    {
        UnityEngine.Random.InitState(1);
        StartTests.Boot(3);
        GameHost.Command("tap 440 1180");
        GameHost.Run(4f);
    }

    // A person's drag from the block at (x, y) onto the block at (x2, y2), in screen pixels.
    internal static void Drag(int x, int y, int x2, int y2, float seconds = 6f)
    {
        Vector3 a = Camera.main.WorldToScreenPoint(At(x, y).transform.position), b = Camera.main.WorldToScreenPoint(At(x2, y2).transform.position);
        GameHost.Command(FormattableString.Invariant($"down {a.x} {a.y}"));
        GameHost.Command(FormattableString.Invariant($"drag {b.x} {b.y}"));
        GameHost.Command(FormattableString.Invariant($"up {b.x} {b.y}"));
        GameHost.Run(seconds);
    }

    [Fact]
    public void DragSwapsAndAMatchClearsRefillsScoresAndSpendsAMove()
    {
        Level3();
        HexaObject a = At(0, 3), b = At(1, 2);
        Drag(0, 3, 1, 2);
        Assert.Same(a, At(0, 3));
        Assert.Same(b, At(1, 2));
        Assert.Equal(30, MoveManager.Instance.moveCount);

        // The yellow at (0,3) down to (0,5) lines up with (1,4) and (1,3); the refill then lines up
        // three greens.
        Drag(0, 5, 0, 3);
        Assert.Equal(new[] { 3, 3 }, new[] { GameGlobalData.quest_yellow_block_remove, GameGlobalData.quest_green_block_remove });
        Assert.Equal(TimelineManager.EventType.ReadyInput, TimelineManager.Instance.currentEventTypeRxProp.Value);
        Assert.DoesNotContain(null, GlobalDataManager.Instance.BlockDataList.Values);
        Assert.Contains("MoveCountText (360, 640) \"29\"", GameHost.Command("dump MoveCountText"));
        Assert.Contains("scoreText (360, 640) \"120\"", GameHost.Command("dump scoreText"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DraggedShapeMakesASpecialThatFiresAndTwoSpecialsCombine()
    {
        Level3();
        Assert.Equal("SpecialBlock48", At(3, 14).IdleObj.GetComponent<SpriteRenderer>().sprite.name);
        Drag(2, 9, 3, 8);
        Assert.Equal(T.Fly, At(3, 8).hexaObjectAttribute.blockType);
        Drag(2, 9, 2, 7);
        Assert.Equal(1, Count(T.Fly));
        // The level's Fly with its Star: both go and the move is spent, no swap back.
        Drag(0, 11, 0, 13);
        Assert.Equal(0, Count(T.Fly) + Count(T.Star));
        Assert.Contains("MoveCountText (360, 640) \"27\"", GameHost.Command("dump MoveCountText"));
        Assert.Contains("scoreText (360, 640) \"1,220\"", GameHost.Command("dump scoreText"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    // Stripe1 onto the Triangle hits three columns: the stripe's and one on each side.
    [Fact]
    public void StripeWithTriangleHitsThreeColumns()
    {
        Level3();
        Drag(1, 14, 1, 13, 0.6f);
        IEnumerable<string> marked = GlobalDataManager.Instance.TileDataList.Where(t => t.Value.SpecialEffectObj.activeSelf).Select(t => t.Key);
        IEnumerable<string> columns = GlobalDataManager.Instance.TileDataList.Keys.Where(k => k.StartsWith("1_") && k != "1_14" || k.StartsWith("2_") && int.Parse(k.Substring(2)) % 2 == 0);
        Assert.Equal(columns.OrderBy(k => k), marked.OrderBy(k => k));
        GameHost.Run(10f);
        Assert.Equal(TimelineManager.EventType.ReadyInput, TimelineManager.Instance.currentEventTypeRxProp.Value);
        Assert.Empty(EngineLoop.Exceptions);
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

    // Pattern 16 (a star's or triangle's cell) opens the cell's six sides and, of each neighbour,
    // only the side facing it.
    [Fact]
    public void FencePattern16OpensTheFacingSideOfEachNeighbour()
    {
        Board();
        foreach (TileObject t in GlobalDataManager.Instance.TileDataList.Values)
        {
            t.fenceType = new[] { 1, 1, 1, 1, 1, 1 };
            t.isFence = new[] { true, true, true, true, true, true };
        }
        DestroyManager.Instance.CheckDeleteFenceType(new DataPos(2, 4), 16);
        Assert.DoesNotContain(true, CreateManager.Instance.SelectTileData(2, 4).isFence);
        P[] sides = { P.Top, P.RightTop, P.RightDown, P.Down, P.LeftDown, P.LeftTop };
        for (int i = 0; i < 6; i++)
        {
            DataPos n = ObjectUtils.Instance.GetPositionType(2, 4, sides[i]);
            bool[] open = CreateManager.Instance.SelectTileData(n.x, n.y).isFence.Select(f => !f).ToArray();
            Assert.Equal(Enumerable.Range(0, 6).Select(k => k == (i + 3) % 6), open);
        }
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
