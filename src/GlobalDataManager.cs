using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Board data of the level being played: the block and tile objects keyed by CreateManager.XYString,
/// the warp entries, the board geometry and the booster button locks.
/// </summary>
public class GlobalDataManager : Singleton<GlobalDataManager>
{
    protected GlobalDataManager() {}

    public bool isStartDropBlock = false;

    // Both exist from the start: tiles and blocks are inserted before GameManager.GameStart replaces
    // them.
    public Dictionary<string, HexaObject> BlockDataList = new Dictionary<string, HexaObject>();
    public Dictionary<string, TileObject> TileDataList = new Dictionary<string, TileObject>();

    /// <summary>
    /// Warp tiles that feed drops, by tile index; the value is the cell (x, y).
    /// </summary>
    public Dictionary<int, Vector2> StartWarp = new Dictionary<int, Vector2>();

    // Flat-top hexagons 0.7 wide and 0.64 high (the map tool's 70 x 64 at 100 px per unit). Column x
    // steps two hexagon columns; odd rows sit half a step right and half a hexagon lower.
    public float BlockWidth = 1.05f;
    public float BlockHeight = 0.32f;
    public float TileWidth = 1.05f;
    public float TileHeight = 0.32f;

    // Centre of the 5 x 18 grid at the board origin: x 0..4 (odd rows 0.5..3.5), y 0..17.
    public float TilePosAnchor_X = 2.1f;
    public float TilePosAnchor_Y = 2.72f;

    // Set while a booster is armed, so its button cannot arm it twice.
    public bool isPunchGunButton = false;
    public bool isSapButton = false;
    public bool isDartButton = false;
    public bool isNetButton = false;
    public bool isScssorsButton = false;
}
