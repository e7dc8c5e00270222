/*
 * Declares the tile and top-layer enums inside a Unity component, numbered from 100 and 200 so no
 * tile value can equal a top-layer value.
 */
using UnityEngine;


public class TileObjectDefine : MonoBehaviour
{
    public enum TileType
    {
        Blank = 100,
        Tile_Normal,
        Pogo_Tile_Start,
        Pogo_Tile,
        Pogo_Tile_End,
        Sand_Tile_Lv1,
        Sand_Tile_Lv2,
        Sand_Tile_Lv3,
        Sand_Tile_Lv4,
        Pogo_Tile_Sand_level1,
        Pogo_Tile_Sand_level2,
        Sand_Tile_RED_Lv1,
        Sand_Tile_ORANGE_Lv1,
        Sand_Tile_YELLOW_Lv1,
        Sand_Tile_GREEN_Lv1,
        Sand_Tile_BLUE_Lv1,
        Sand_Tile_PURPLE_Lv1,
        Sand_Tile_PINK_Lv1,
        Pogo_Tile_Sand_RED_Lv1,
        Pogo_Tile_Sand_ORANGE_Lv1,
        Pogo_Tile_Sand_YELLOW_Lv1,
        Pogo_Tile_Sand_GREEN_Lv1,
        Pogo_Tile_Sand_BLUE_Lv1,
        Pogo_Tile_Sand_PURPLE_Lv1,
        Pogo_Tile_Sand_PINK_Lv1,
        /// <summary>
        /// Implicitly 125: Blank is 100 and 25 tile types follow, so keep this entry last to mark
        /// the end of the range.
        /// </summary>
        TILE_MAX
    }

    public enum TopLayerType
    {
        /// <summary>
        /// Tile values run 100 to 125, so starting at 200 keeps the two ranges apart.
        /// </summary>
        None = 200,
        Drop_Point,
        Warp_Start,
        Warp_End,
        Wall,
    }
}
