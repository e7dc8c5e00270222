/*
 * Checks DataParsingManager's text formats: block lists, both plain and as per-line extra lists
 * that keep empty cells, and tile lists go through a full round trip, while literal drop-rate and
 * collect strings are parsed. The collect list is then encoded again. For the collect string the
 * encoded text must match the input exactly; everywhere else only the decoded values are compared.
 * The parser is used directly, with no boot or scene.
 */
using System.Collections.Generic;
using Xunit;

// A level's block, tile, drop and collect strings, decoded and encoded through the game's own
// DataParsingManager as the board builder and the map tools use it.
public class LevelCodecTests
{
    [Fact]
    public void BlockTileDropAndCollectStringsRoundTrip()
    {
        DataParsingManager parser = Singleton<DataParsingManager>.Instance;

        // Every field is given a distinct value, away from its default, so a field that is dropped
        // or swapped by the encoder or the decoder shows up in the asserts below.
        BlockDataObject block = new BlockDataObject { blockType = 3, colorType = 5, obstacleType = 2, obstacleLayerType = 1,
            positionX = 4, positionY = 7, isObstacle = true, isSwappable = false, isShufflable = true, isDroppable = true, modeIndex = 9 };
        BlockDataObject second = new BlockDataObject { blockType = 1, colorType = 2, positionX = 0, positionY = 1 };
        string blockText = parser.ConvertBlockDataObjectListToText(new List<BlockDataObject> { block, second });
        List<BlockDataObject> blocks = parser.ConvertTextToBlockDataObjectList(blockText);
        Assert.Equal(2, blocks.Count);
        BlockDataObject b = blocks[0];
        // Expected order: block, colour, obstacle, obstacle layer, x, y, mode index.
        Assert.Equal(new short[] { 3, 5, 2, 1, 4, 7, 9 }, new[] { b.blockType, b.colorType, b.obstacleType, b.obstacleLayerType, b.positionX, b.positionY, b.modeIndex });
        Assert.Equal(new[] { true, false, true, true }, new[] { b.isObstacle, b.isSwappable, b.isShufflable, b.isDroppable });
        Assert.Equal(2, blocks[1].colorType);

        // Extra lines keep an empty cell as null in its place.
        string extraText = parser.ConvertBlockDataObjectListToText(new List<List<BlockDataObject>> { new List<BlockDataObject> { block, null, second }, new List<BlockDataObject> { second } });
        List<List<BlockDataObject>> extra = parser.ConvertTextToExtraBlockDataObjectList(extraText);
        // The first line comes back with 3 entries, null included, so the entries after a hole
        // keep their index.
        Assert.Equal(new[] { 3, 1 }, new[] { extra[0].Count, extra[1].Count });
        Assert.Null(extra[0][1]);
        Assert.Equal(7, extra[0][0].positionY);

        TileDataObject tile = new TileDataObject { tileType = 101, topLayerType = 2, positionX = 3, positionY = 6, tileIndex = 12, isDropStartPoint = true };
        // A default tile as the second entry checks that an unset flag decodes as false.
        List<TileDataObject> tiles = parser.ConvertTextToTileDataObjectList(parser.ConvertTileDataObjectListToText(new List<TileDataObject> { tile, new TileDataObject() }));
        TileDataObject t = tiles[0];
        Assert.Equal(new short[] { 101, 2, 3, 6, 12 }, new[] { t.tileType, t.topLayerType, t.positionX, t.positionY, t.tileIndex });
        Assert.True(t.isDropStartPoint);
        Assert.False(tiles[1].isDropStartPoint);

        // Drop rates: "block^color^obstacle:rate", '_' between entries, '&' between drop points,
        // padded to nine drop points.
        List<List<DropRateObject>> drops = parser.ParseDropBlockString("0^1^0:60_74^0^0:40&2^3^1:100");
        Assert.Equal(9, drops.Count);
        Assert.Equal(2, drops[0].Count);
        Assert.Equal((HexaObjectDefine.ColorType)1, drops[0][0].dropObjectType.colorType);
        Assert.Equal(60, drops[0][0].dropRate);
        // The block field 74 comes back as block type -1.
        Assert.Equal((HexaObjectDefine.BlockType)(-1), drops[0][1].dropObjectType.blockType);
        Assert.Equal((HexaObjectDefine.ObstacleType)1, drops[1][0].dropObjectType.obstacleType);
        Assert.Empty(drops[8]);

        // Collect entries use the same "block^colour^obstacle:count" form, joined by '_'.
        string collectText = "3^1^0:20_4^0^2:5";
        List<CollectObject> collect = parser.ConvertCollectObjectString(collectText);
        Assert.Equal(2, collect.Count);
        Assert.Equal((HexaObjectDefine.BlockType)4, collect[1].collectObjectType.blockType);
        Assert.Equal((HexaObjectDefine.ObstacleType)2, collect[1].collectObjectType.obstacleType);
        Assert.Equal(5, collect[1].collectCount);
        Assert.Equal(collectText, parser.ConvertCollectListToText(collect));
    }
}
