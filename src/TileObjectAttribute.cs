/*
 * Holds one tile's type, top-layer kind, index, grid position and a block-creation velocity as
 * public component fields.
 */
using UnityEngine;

public class TileObjectAttribute : MonoBehaviour
{
    public TileObjectDefine.TileType tileType = TileObjectDefine.TileType.Blank;
    public TileObjectDefine.TopLayerType topLayerType = TileObjectDefine.TopLayerType.None;

    public int tileIndex;
    public int x;
    public int y;
    public float createBlockVelocity = 0f;


}
