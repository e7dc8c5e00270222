/*
 * Converts level data between object lists and delimited text. Block and tile records become
 * Base64 strings joined by '_', and groups of them are joined by '&'. Drop-rate and collect
 * entries are written as 'block^color^obstacle:amount'. The four separator arrays at the end
 * define these characters, and the characters hard-coded in the drop and collect writers must stay
 * equal to them. Each to-text method has a matching parser, and round trips depend on both sides
 * using the same separators and nesting.
 */
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Text;

public class DataParsingManager : Singleton<DataParsingManager>
{
    protected DataParsingManager()  // Do not need constructor
    {
    }

    #region Fields
    #endregion

    #region Methods
    public void Start()
    {
    }

    /// <summary>
    /// Joins each block's Base64 record with '_' and adds no trailing separator; an empty list
    /// gives an empty string.
    /// </summary>
    public string ConvertBlockDataObjectListToText(List<BlockDataObject> dataObjectList)
    {
        StringBuilder returnData = new StringBuilder();

        for (int i = 0; i < dataObjectList.Count; i++)
        {
            returnData.Append(BlockDataObject.Serialize(dataObjectList[i]));

            if (i < dataObjectList.Count - 1)
            {
                returnData.Append(SEPARATOR_WITH_DROPBLOCKS);
            }
        }

        return returnData.ToString();
    }

    /// <summary>
    /// A null inside a group writes nothing but keeps its '_', so [[A, null], [B]] becomes
    /// "A_&amp;B". ConvertTextToExtraBlockDataObjectList turns that empty slot back into null at
    /// the same index.
    /// </summary>
    public string ConvertBlockDataObjectListToText(List<List<BlockDataObject>> dataObjectList)
    {
        StringBuilder returnData = new StringBuilder();

        for (int i = 0; i < dataObjectList.Count; i++)
        {
            for (int j = 0; j < dataObjectList[i].Count; j++)
            {
                if (dataObjectList[i][j] != null)
                {
                    returnData.Append(BlockDataObject.Serialize(dataObjectList[i][j]));
                }

                if (j < dataObjectList[i].Count - 1)
                {
                    returnData.Append(SEPARATOR_WITH_DROPBLOCKS);
                }
            }

            if (i < dataObjectList.Count - 1)
            {
                returnData.Append(SEPARATOR_OF_DROPPOINT);
            }
        }

        return returnData.ToString();
    }

    /// <summary>
    /// Expects non-empty text: an empty string splits into one empty entry, which decodes to no
    /// bytes and cannot be read as a block.
    /// </summary>
    public List<BlockDataObject> ConvertTextToBlockDataObjectList(string dataText)
    {
        List<BlockDataObject> returnData = new List<BlockDataObject>();

        string[] arrayData = dataText.Split(SEPARATOR_WITH_DROPBLOCKS);

        for (int i = 0; i < arrayData.Length; i++)
        {
            returnData.Add(BlockDataObject.DeSerialize(arrayData[i]));
        }

        return returnData;
    }

    /// <summary>
    /// Keeps empty entries on both splits so positions survive; "A_&amp;B" gives ["A", ""] and
    /// ["B"], which become [A, null] and [B].
    /// </summary>
    public List<List<BlockDataObject>> ConvertTextToExtraBlockDataObjectList(string dataText)
    {
        List<List<BlockDataObject>> returnData = new List<List<BlockDataObject>>();
        List<BlockDataObject> tempData;
        string[] dataSetPerDropPoint = dataText.Split(SEPARATOR_OF_DROPPOINT);

        for (int i = 0; i < dataSetPerDropPoint.Length; i++)
        {
            tempData = new List<BlockDataObject>();
            string[] arrayData = dataSetPerDropPoint[i].Split(SEPARATOR_WITH_DROPBLOCKS);
            for (int j = 0; j < arrayData.Length; j++)
            {
                BlockDataObject temp = null;
                if (arrayData[j] != string.Empty)
                {
                    temp = BlockDataObject.DeSerialize(arrayData[j]);
                }
                tempData.Add(temp);
            }
            returnData.Add(tempData);
        }

        return returnData;
    }

    /// <summary>
    /// Uses the same layout as the flat block list but with TileDataObject's own record format;
    /// only '_' separates entries.
    /// </summary>
    public string ConvertTileDataObjectListToText(List<TileDataObject> dataObjectList)
    {
        StringBuilder returnData = new StringBuilder();

        for (int i = 0; i < dataObjectList.Count; i++)
        {
            returnData.Append(TileDataObject.Serialize(dataObjectList[i]));

            if (i < dataObjectList.Count - 1)
            {
                returnData.Append(SEPARATOR_WITH_DROPBLOCKS);
            }
        }

        return returnData.ToString();
    }

    /// <summary>
    /// Mirrors ConvertTileDataObjectListToText: each '_'-separated piece is passed to
    /// TileDataObject.DeSerialize.
    /// </summary>
    public List<TileDataObject> ConvertTextToTileDataObjectList(string dataText)
    {
        List<TileDataObject> returnData = new List<TileDataObject>();

        string[] arrayData = dataText.Split(SEPARATOR_WITH_DROPBLOCKS);

        for (int i = 0; i < arrayData.Length; i++)
        {
            returnData.Add(TileDataObject.DeSerialize(arrayData[i]));
        }

        return returnData;
    }

    /// <summary>
    /// Writes each entry as its three enum values cast to int, then ':' and the rate; entries are
    /// joined by '_' and drop points by '&amp;'. A block type 1, color 2, obstacle 0 at rate 30
    /// gives "1^2^0:30". A null list returns an empty string.
    /// </summary>
    public string ConvertDropRateToText(List<List<DropObjectItem>> dropPointList)
    {
        string stringResult = string.Empty;

        if (dropPointList == null)
        {
            return string.Empty;
        }

        for (int i = 0; i < dropPointList.Count; i++)
        {
            for (int j = 0; j < dropPointList[i].Count; j++)
            {
                stringResult += (int)dropPointList[i][j].dropObjectType.blockType
                                                + "^"
                                                + (int)dropPointList[i][j].dropObjectType.colorType
                                                + "^"
                                                + (int)dropPointList[i][j].dropObjectType.obstacleType
                                                + ":"
                                                + dropPointList[i][j].dropRate;

                if (j != dropPointList[i].Count - 1)
                {
                    stringResult += "_";
                }
            }

            if (i != dropPointList.Count - 1)
            {
                stringResult += "&";
            }
        }

        return stringResult;
    }

    /// <summary>
    /// Uses the same entry format as the drop-rate writer for a single flat list joined by '_',
    /// with collectCount as the amount; ConvertCollectObjectString reads it back.
    /// </summary>
    public string ConvertCollectListToText(List<CollectObject> collectList)
    {
        string stringResult = string.Empty;

        for (int i = 0; i < collectList.Count; i++)
        {
            stringResult += (int)collectList[i].collectObjectType.blockType
                                            + "^"
                                            + (int)collectList[i].collectObjectType.colorType
                                            + "^"
                                            + (int)collectList[i].collectObjectType.obstacleType
                                            + ":"
                                            + collectList[i].collectCount;

            if (i != collectList.Count - 1)
            {
                stringResult += "_";
            }
        }

        return stringResult;
    }

    /// <summary>
    /// A null string returns null, while an empty string returns an empty list. Each entry needs a
    /// type part of at least three '^'-separated integers and an amount after ':', or the indexing
    /// throws; int.Parse and short.Parse throw on non-numeric text.
    /// </summary>
    public List<CollectObject> ConvertCollectObjectString(string data)
    {
        List<CollectObject> listDropPoint = new List<CollectObject>();
        if (data == null)
        {
            listDropPoint = null;
            return listDropPoint;
        }

        listDropPoint = new List<CollectObject>();
        string[] blockInfomationList = data.Split(SEPARATOR_WITH_DROPBLOCKS, System.StringSplitOptions.RemoveEmptyEntries);
        CollectObject tempObj;
        for (int i = 0; i < blockInfomationList.Length; i++)
        {
            tempObj = new CollectObject
            {
                collectObjectType = new ObjectType()
            };
            string[] dropPointInfomation = blockInfomationList[i].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, System.StringSplitOptions.RemoveEmptyEntries);
            string[] dropPointIdentifier = dropPointInfomation[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);
            tempObj.collectObjectType.blockType = (HexaObjectDefine.BlockType)int.Parse(dropPointIdentifier[0]);
            tempObj.collectObjectType.colorType = (HexaObjectDefine.ColorType)int.Parse(dropPointIdentifier[1]);
            tempObj.collectObjectType.obstacleType = (HexaObjectDefine.ObstacleType)int.Parse(dropPointIdentifier[2]);
            tempObj.collectCount = short.Parse(dropPointInfomation[1]);
            listDropPoint.Add(tempObj);
        }

        return listDropPoint;
    }

    /// <summary>
    /// Empty pieces are removed at both levels, so "a&amp;&amp;b" yields two drop-point lists, not
    /// three, and later drop points move to lower indices.
    /// </summary>
    public List<List<DropRateObject>> ParseDropBlockString(string data)
    {
        List<List<DropRateObject>> listDropPoint = new List<List<DropRateObject>>();
        string[] dropPointList = data.Split(SEPARATOR_OF_DROPPOINT, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < dropPointList.Length; i++)
        {
            string[] blockInfomationList = dropPointList[i].Split(SEPARATOR_WITH_DROPBLOCKS, System.StringSplitOptions.RemoveEmptyEntries);
            List<DropRateObject> listDropPointObj = new List<DropRateObject>();
            for (int j = 0; j < blockInfomationList.Length; j++)
            {
                DropRateObject tempObj = new DropRateObject();
                tempObj.dropObjectType = new DropObjectType();
                string[] dropPointInfomation = blockInfomationList[j].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, System.StringSplitOptions.RemoveEmptyEntries);
                string[] dropPointIdentifier = dropPointInfomation[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);
                // Only the exact text "74" in the block position is replaced by "-1" before the
                // cast; other values are cast as written.
                if (dropPointIdentifier[0] == "74") dropPointIdentifier[0] = "-1";
                tempObj.dropObjectType.blockType = (HexaObjectDefine.BlockType)int.Parse(dropPointIdentifier[0]);
                tempObj.dropObjectType.colorType = (HexaObjectDefine.ColorType)int.Parse(dropPointIdentifier[1]);
                tempObj.dropObjectType.obstacleType = (HexaObjectDefine.ObstacleType)int.Parse(dropPointIdentifier[2]);
                // The rate is parsed as a short, so values outside -32768..32767 throw
                // OverflowException.
                tempObj.dropRate = short.Parse(dropPointInfomation[1]);
                listDropPointObj.Add(tempObj);
                tempObj = null;
            }

            listDropPoint.Add(listDropPointObj);
        }

        // Pads with empty lists up to nine drop points; two parsed points get seven empty lists
        // added. With nine or more, the loop runs zero times and the result keeps its parsed
        // count.
        for (int i = 0; i < 9 - dropPointList.Length; i++)
        {
            List<DropRateObject> listDropPointObj = new List<DropRateObject>();
            listDropPoint.Add(listDropPointObj);
        }

        return listDropPoint;
    }
    #endregion

    #region Validation
    /// <summary>
    /// These separator characters are shared by every writer and parser here. Changing one breaks
    /// text written with the old character, and the drop and collect writers hard-code the same
    /// characters.
    /// </summary>
    private readonly char[] SEPARATOR_OF_DROPPOINT = new char[] { '&' };
    private readonly char[] SEPARATOR_WITH_DROPBLOCKS = new char[] { '_' };
    private readonly char[] SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE = new char[] { ':' };
    private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = new char[] { '^' };

    /// <summary>
    /// Round-trip check that logs one encoded block and then the decoded blockType, positionX,
    /// positionY and isObstacle, re-encoding the block for each decode.
    /// </summary>
    private void TestBinaryCheck()
    {
        BlockDataObject data = new BlockDataObject();
        data.blockType = 1;
        data.positionX = 2;
        data.positionY = 3;
        data.isObstacle = false;

        print(BlockDataObject.Serialize(data));
        print(BlockDataObject.DeSerialize(BlockDataObject.Serialize(data)).blockType);
        print(BlockDataObject.DeSerialize(BlockDataObject.Serialize(data)).positionX);
        print(BlockDataObject.DeSerialize(BlockDataObject.Serialize(data)).positionY);
        print(BlockDataObject.DeSerialize(BlockDataObject.Serialize(data)).isObstacle);
    }
    #endregion
}
