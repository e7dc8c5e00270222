/*
 * Plain data component describing one board piece: its grid cell, its block, color, obstacle and
 * layer kinds, and flags that other code reads. The move controller uses x, y, isDropAble and
 * obstacleLayerType to route and animate falling pieces.
 */
using UnityEngine;

public class HexaObjectAttribute : MonoBehaviour
{
	// 해당 클래스의 인덱스
    public int x;
    public int y;
    public int modeIndex;

    // 블록 속성
    public HexaObjectDefine.BlockType blockType = global::HexaObjectDefine.BlockType.Blank;
    public HexaObjectDefine.ColorType colorType = global::HexaObjectDefine.ColorType.None;

    public bool isSpecialBlock;

    /// <summary>
    /// isDropAble also ends the move controller's upward scan for falling pieces: a non-droppable
    /// block blocks the column above it.
    /// </summary>
    public bool isRemoveAble;
    public bool isSwapAble;
    public bool isShuffleAble;
    public bool isDropAble;

    // 장애물 속성
    public HexaObjectDefine.ObstacleType obstacleType = HexaObjectDefine.ObstacleType.None;
    public HexaObjectDefine.ObstacleLayerType obstacleLayerType = HexaObjectDefine.ObstacleLayerType.None;

    // 블록+장애물 속성
    public bool isObstacle;
    public bool isCombinedObstacleAndBlock = false;
    public bool isAround;
    public bool isPoint;

    public bool isChangePogo;
}
