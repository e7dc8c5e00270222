/*
 * Plain data types describe a board object by its block, color and obstacle type, each defaulting
 * to blank or none, paired with either a drop rate or a collect count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropObjectItem
{
    public ObjectType dropObjectType;
    public short dropRate;
}

[System.Serializable]
public class ObjectType
{
    public HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
    public HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
    public HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;
}

[System.Serializable]
public class CollectObject
{
    public ObjectType collectObjectType;
    public short collectCount;
}
