/*
 * Plays levels of the bundled data and checks how obstacles, block layers, tiles and fences
 * respond to the matches that drags make. Play seeds the random generator, boots with levels up to
 * 12 unlocked, taps the level's lobby button and closes the tile help popup. Line waits for the
 * board to accept input, repaints plain blocks into a three-in-a-row through a chosen cell and
 * performs the drag; Match asserts that it found one and Hit tries every side of a block. Count,
 * Bubbles and Goals read the live block list and goal counters after each turn.
 */
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;
using C = HexaObjectDefine.ColorType;
using L = HexaObjectDefine.ObstacleLayerType;
using O = HexaObjectDefine.ObstacleType;
using P = ObjectUtils.PositionType;

// On levels of the bundled data: obstacles, layers and tiles hit by the matches a person's drags make.
public class ObstacleTests
{
    /// <summary>
    /// The six neighbour directions, in the order Line tries them, so the first direction that fits
    /// decides which blocks are repainted.
    /// </summary>
    static readonly P[] Sides = { P.Top, P.RightTop, P.RightDown, P.Down, P.LeftDown, P.LeftTop };

    static void Play(int level)
    {
        // A fixed seed makes each level start with the same colours on every run, which keeps the
        // positions asserted below stable.
        UnityEngine.Random.InitState(1);
        // Unlocks levels 1 to 12, which covers every level these tests play.
        StartTests.Boot(12);
        // Buttons sit four to a row, 160 apart from x 120, and rows drop by 150 from y 1180; level
        // 6, for example, is at (280, 1030).
        GameHost.Command("tap " + (120 + 160 * ((level - 1) % 4)) + " " + (1180 - 150 * ((level - 1) / 4)));
        GameHost.Run(4f);
        // Its result is not checked, so levels without the popup still go on.
        GameHost.Command("send TutorialPlayPopup Close");
        GameHost.Run(1f);
    }

    static HexaObject At(int x, int y) { return CreateManager.Instance.SelectBlockData(x, y); }

    /// <summary>
    /// An off-board position comes back as null, so Plain rejects it.
    /// </summary>
    static HexaObject At(DataPos p) { return p == null ? null : At(p.x, p.y); }

    static TileObject Tile(int x, int y) { return CreateManager.Instance.SelectTileData(x, y); }

    /// <summary>
    /// Only blocks that are normal, have no obstacle, have a layer no higher than Blank and can be
    /// swapped are repainted or dragged.
    /// </summary>
    static bool Plain(HexaObject b)
    {
        return b != null && b.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal && b.hexaObjectAttribute.obstacleType == O.None &&
            b.hexaObjectAttribute.obstacleLayerType <= L.Blank && b.hexaObjectAttribute.isSwapAble;
    }

    /// <summary>
    /// False once the block has been despawned back to its pool, which is how these tests tell that
    /// a block was cleared.
    /// </summary>
    static bool Spawned(HexaObject b) { return PoolManager.Pools["PoolManager_GameBlock"].IsSpawned(b.transform); }

    /// <summary>
    /// Used by Hit: the neighbour itself must be plain before a line through it is tried.
    /// </summary>
    static bool Line(DataPos p) { return p != null && Plain(At(p)) && Line(p.x, p.y); }

    // Once the board waits for input, a line of three through (x, y) in the colour: two blocks in line with a
    // plain (x, y) are painted and a painted neighbour is dragged onto it; a coloured obstacle at (x, y) stays and
    // lends its colour to the line's far end instead. Then the turn plays out.
    static bool Line(int x, int y, C colour = C.Pink)
    {
        // Waits at most 600 × 0.02 s = 12 s for earlier cascades to settle, then goes on even if
        // input is still not ready.
        for (int i = 0; i < 600 && TimelineManager.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.ReadyInput; i++) GameHost.Run(0.02f);
        bool plain = Plain(At(x, y));
        // A stripe, obstacle or layered block at (x, y) keeps its colour and the line is built in
        // that colour instead.
        if (!plain) colour = At(x, y).hexaObjectAttribute.colorType;
        foreach (P d in Sides)
        {
            // p1 and p2 are one and two steps away in direction d; p2 is null when p1 is off the
            // board.
            DataPos p1 = ObjectUtils.Instance.GetPositionType(x, y, d), p2 = p1 == null ? null : ObjectUtils.Instance.GetPositionType(p1.x, p1.y, d);
            DataPos to = plain ? new DataPos(x, y) : p2;
            if (!Plain(At(p1)) || !Plain(At(p2))) continue;
            foreach (P e in Sides)
            {
                DataPos n = ObjectUtils.Instance.GetPositionType(to.x, to.y, e);
                // The dragged block must not be part of the line, or the swap would break the
                // three.
                if (n == null || n.Equals(p1) || n.Equals(new DataPos(x, y)) || !Plain(At(n))) continue;
                foreach (HexaObject b in new[] { At(p1), At(p2), At(n) }) b.hexaObjectAttribute.colorType = colour;
                Vector3 a = Camera.main.WorldToScreenPoint(At(n).transform.position), z = Camera.main.WorldToScreenPoint(At(to).transform.position);
                // Invariant formatting keeps the coordinates with a dot as the decimal point under
                // any culture, so GameHost can read them.
                GameHost.Command(FormattableString.Invariant($"down {a.x} {a.y}"));
                GameHost.Command(FormattableString.Invariant($"drag {z.x} {z.y}"));
                GameHost.Command(FormattableString.Invariant($"up {z.x} {z.y}"));
                GameHost.Run(6f);
                return true;
            }
        }
        // No direction had two plain blocks in line together with a free plain neighbour to drag.
        return false;
    }

    static void Match(int x, int y, C colour = C.Pink) { Assert.True(Line(x, y, colour)); }

    // A match beside the block.
    static void Hit(HexaObject b)
    {
        // Any stops at the first side where a line can be built, so only one match is made.
        Assert.True(Sides.Any(d => Line(ObjectUtils.Instance.GetPositionType(b.hexaObjectAttribute.x, b.hexaObjectAttribute.y, d))));
    }

    static int Count(O kind) { return GlobalDataManager.Instance.BlockDataList.Values.Count(b => b != null && b.hexaObjectAttribute.obstacleType == kind); }

    static int Bubbles() { return GlobalDataManager.Instance.BlockDataList.Values.Count(b => b != null && b.hexaObjectAttribute.obstacleLayerType == L.Bubble); }

    /// <summary>
    /// Returns the live array, so values read after a later turn reflect that turn.
    /// </summary>
    static int[] Goals() { return GoalManager.Instance.colCount; }

    [Fact]
    public void LegoTopSpinPierrotAndCushionTakeTheirHitsAndCount()
    {
        Play(6);
        HexaObject cushion = At(1, 8), lego = At(0, 9), jack = At(2, 10), spin = At(1, 4);
        Match(1, 10);
        // Goals: lego, pierrot, top spin, cushion. The one-stage lego and the cushion beside the match go, the pierrot stays.
        Assert.Equal(new[] { 1, 2, 2, 1 }, Goals());
        Assert.False(Spawned(cushion) || Spawned(lego));
        Assert.Same(jack, At(2, 10));
        // The top spin needs two hits: the first leaves it in state 1 and the second clears it,
        // taking goal 2 from 2 to 1.
        Hit(spin);
        Assert.True(Spawned(spin) && spin.GetComponent<TopSpinBlock>().nowState == 1);
        Hit(spin);
        Assert.False(Spawned(spin));
        Assert.Equal(1, Goals()[2]);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PackTickAndBubbleLayersPeelAndCount()
    {
        Play(9);
        HexaObject bubble = At(2, 4), tick = At(2, 11), pack = At(1, 8);
        Match(2, 4);
        Assert.Equal(L.None, bubble.hexaObjectAttribute.obstacleLayerType);
        Assert.Equal(3, Goals()[2]);
        Match(2, 11);
        Assert.Equal(L.Tick_1, tick.hexaObjectAttribute.obstacleLayerType);
        Match(2, 11);
        Assert.Equal(L.None, tick.hexaObjectAttribute.obstacleLayerType);
        // Once both tick stages are peeled, the block can be swapped again.
        Assert.True(tick.hexaObjectAttribute.isSwapAble);
        Assert.Equal(3, Goals()[1]);
        Hit(pack);
        Assert.False(Spawned(pack));
        Assert.Equal(0, Goals()[0]);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SandAndColourTilesClearAndOnlyPlainFencesBreak()
    {
        Play(4);
        Match(1, 11);
        Assert.Equal(TileObjectDefine.TileType.Tile_Normal, Tile(1, 11).tileObjectAttribute.tileType);
        Match(1, 8);
        Assert.Equal(TileObjectDefine.TileType.Sand_Tile_RED_Lv1, Tile(1, 8).tileObjectAttribute.tileType);
        Match(1, 8, C.Red);
        Assert.Equal(TileObjectDefine.TileType.Tile_Normal, Tile(1, 8).tileObjectAttribute.tileType);
        Assert.Equal(new[] { 11, 2 }, Goals().Take(2));

        // A vertical stripe through (2,8) breaks its top fence (type 1) and leaves its bottom one (type 2).
        Play(10);
        TileObject t = Tile(2, 8);
        Assert.Equal(new[] { true, true }, new[] { t.isFence[0], t.isFence[3] });
        // Stripe1 makes the block non-plain, so Line keeps it at (2,10) and builds the line beside
        // it in its colour.
        ObjectUtils.Instance.ChangeBlock(At(2, 10), HexaObjectDefine.BlockType.Stripe1, false, false);
        Match(2, 10);
        Assert.Equal(new[] { false, true }, new[] { t.isFence[0], t.isFence[3] });
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BunnyFishBombBoxAndPocketBallsActAtTheirTurn()
    {
        Play(7);
        HexaObject grass = At(2, 11), fish = At(0, 5);
        Match(2, 9);
        Assert.False(Spawned(grass));
        Assert.Equal(0, Goals()[0]);
        Match(1, 6);
        Assert.True(Bubbles() > 0 && !fish.GetComponent<BubbleFish_Block>().isReadyToShot);
        // Three shots with four blocks left to take them make three bubbles.
        int bubbles = Bubbles();
        // Every plain-layer block after the first four gets a tick layer, so only four blocks can
        // take bubbles.
        foreach (HexaObject b in GlobalDataManager.Instance.BlockDataList.Values.Where(b => b != null && b.hexaObjectAttribute.obstacleLayerType <= L.Blank).Skip(4))
            b.hexaObjectAttribute.obstacleLayerType = L.Tick_1;
        GameManager.Instance.ChangeBubble(3, fish);
        GameHost.Run(1f);
        Assert.Equal(bubbles + 3, Bubbles());

        Play(8);
        Bomb_Block bomb = At(0, 9).GetComponent<Bomb_Block>(), bomb2 = At(2, 8).GetComponent<Bomb_Block>();
        HexaObject ball = At(1, 12), ball2 = At(2, 12);
        Assert.True(bomb.currentState == Bomb_Block.State.Step_3 && ball.GetComponent<Pocket_Block>().isActive && ball.hexaObjectAttribute.colorType == C.Red);
        Match(1, 6);
        Assert.Equal(1, Count(O.RandomBox));
        // The match moves the first bomb one step on to Step_4 and the second to Step_2.
        Assert.Equal(new[] { Bomb_Block.State.Step_4, Bomb_Block.State.Step_2 }, new[] { bomb.currentState, bomb2.currentState });
        Match(1, 12);
        Assert.False(Spawned(ball) || Spawned(bomb.GetComponent<HexaObject>()));
        Assert.Equal(Bomb_Block.State.Step_3, bomb2.currentState);
        // After the first pocket ball goes, the second becomes active in orange.
        Assert.True(ball2.GetComponent<Pocket_Block>().isActive && ball2.hexaObjectAttribute.colorType == C.Orange);
        Assert.Equal(2, Goals()[0]);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WarpsCarryBlocksAndThePogoHopsAlongItsRoute()
    {
        Play(10);
        HexaObject warped = At(1, 14);
        Match(2, 3);
        // The warped block ends up in column 2, higher than row 14.
        Assert.True(warped.hexaObjectAttribute.x == 2 && warped.hexaObjectAttribute.y < 14);
        Play(5);
        HexaObject pogo = At(0, 13);
        Match(1, 14);
        // The pogo hops from (0,13) onto (1,14), which stays a pogo tile.
        Assert.Same(pogo, At(1, 14));
        Assert.Equal(TileObjectDefine.TileType.Pogo_Tile, Tile(1, 14).tileObjectAttribute.tileType);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
