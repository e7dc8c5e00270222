/// <summary>
/// Serializable object descriptions keyed by mode index and block and obstacle types; each field
/// defaults to Blank or None.
/// </summary>
[System.Serializable]
public class DropObjectType
{
    public int modeIndex = 0;
    public HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
    public HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
    public HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;
}

/// <summary>
/// Differs from DropObjectType by carrying an obstacle layer type instead of a color type.
/// </summary>
[System.Serializable]
public class RandomObject
{
    public int modeIndex = 0;
    public HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Blank;
    public HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;
    public HexaObjectDefine.ObstacleLayerType obstacleLayrtType = HexaObjectDefine.ObstacleLayerType.None;
}
