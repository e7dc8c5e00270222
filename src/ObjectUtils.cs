/*
 * Supplies hex-grid geometry and board queries for a match board addressed by cell (x, y): odd
 * rows sit half a block to the right, vertical neighbours are two rows apart, and diagonal
 * neighbours are one row apart with a column that depends on row parity. GetPositionType and its
 * variants turn a cell and a PositionType into another cell, checked against CreateManager tiles
 * or fixed row limits. The line walkers, match tests and fly-target pickers are built on those
 * lookups. The GetPos methods map cells to local coordinates from GlobalDataManager sizes and
 * anchors. ChangeBlock swaps a block for a pooled special block, and every call reads the
 * singletons' current state.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectUtils : Singleton<ObjectUtils> {
    /// <summary>
    /// Relative moves resolved by the position methods below. Diagonal moves (LeftTop, RightTop,
    /// LeftDown, RightDown) change the row by one and take the column from the row parity. Top and
    /// Down keep the column and change the row by two. The x2 forms of the diagonals and of Top and
    /// Down take the same move twice. LeftX2 and RightX2 move one column within the same row. The
    /// compound names chain moves: LeftTopTop is LeftTop taken after Top. Each method handles its
    /// own subset of these values.
    /// </summary>
    public enum PositionType {
        LeftTop,
        LeftTopx2,
        RightTop,
        RightTopx2,
        Top,
        Topx2,
        Down,
        Downx2,
        LeftDown,
        LeftDownx2,
        RightDown,
        RightDownx2,
        LeftX2,
        RightX2,
        LeftTopTop,
        LeftTopTopLeftTop,
        RightTopTop,
        RightTopTopRightTop,
        LeftDownDown,
        LeftDownDownLeftDown,
        RightDownDown,
        RightDownDownRightDown

    }
    /// <summary>
    /// The six sides of a tile in the order of TileObject.isFence: Top, RightTop, RightDown,
    /// Down, LeftDown, LeftTop.
    /// </summary>
    public enum ComponentDirectionType {
        /// <summary>
        /// Opposite sides are three apart in this order: TOP 0 with DOWN 3, RIGHT_TOP 1 with
        /// LEFT_DOWN 4, RIGHT_DOWN 2 with LEFT_TOP 5. isStreakForSpecial relies on that pairing
        /// when it reads isFence on two touching tiles.
        /// </summary>
        TOP,
        RIGHT_TOP,
        RIGHT_DOWN,
        DOWN,
        LEFT_DOWN,
        LEFT_TOP
    }
    /// <summary>
    /// Hint kinds as numbered in a hint order; the built-in order searches 7 down to 1.
    /// </summary>
    public enum HintType {
        /// <summary>
        /// Values start at 1, so default(HintType), which is 0, is not a named member.
        /// </summary>
        NormalMatch = 1,
        Match_2X2 = 2,
        Match4 = 3,
        Match_T_X_V = 4,
        MatchY = 5,
        Match5 = 6,
        Special_X_Special = 7
    }
    /// <summary>
    /// The protected constructor keeps other classes from creating instances with new, so access
    /// goes through Singleton&lt;ObjectUtils&gt;.Instance.
    /// </summary>
    protected ObjectUtils() { }


    /// <summary>
    /// Destroy GameObject.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void DestroyGameObject(GameObject obj) {
        // UnityEngine.Object's == operator also reports destroyed objects as null, so both null
        // and already-destroyed inputs are skipped. Destroy takes effect after the current Update
        // loop rather than at once.
        if (obj != null) {
            UnityEngine.Object.Destroy(obj);
        }
    }

    /// <summary>
    /// Returns the smallest row index that holds a tile in columns 0 to 4, scanning rows
    /// maxPositionY + 1 down to 0. If no tile is found anywhere, the start value maxPositionY + 1
    /// comes back unchanged. Example: if the highest tiles are at (3, 1) and (0, 2), the result is
    /// 1.
    /// </summary>
    public int GetNewblockAbleTopPosY() {
        int topTileRow = Singleton<CreateManager>.Instance.maxPositionY + 1;
        // Only the first five columns are read, the same column range the fly-target scans use.
        for (int i = 0; i < 5; i++) {

            for (int j = Singleton<CreateManager>.Instance.maxPositionY + 1; j >= 0; j--) {

                TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(i, j);
                // The minimum is kept explicitly, so the downward scan order does not change the
                // result; every tiled row in range is compared.
                if (tileObject != null && topTileRow > j) {
                    topTileRow = j;
                }

            }
        }
        return topTileRow;
    }

    /// <summary>
    /// Counts how many empty tiled cells lie straight below (x, y). It steps Down (two rows, same
    /// column) while GetPositionType finds a tile there and the cell has no block. It stops at the
    /// first block, at the first cell without a tile, or after 200 steps. Example: from (2, 3),
    /// with empty tiles at (2, 5) and (2, 7) and a block at (2, 9), the result is 2. The starting
    /// cell itself is never counted or checked.
    /// </summary>
    public int WhatIsMyTopPostion(int x, int y) {
        int result = 0;
        for (int i = 0; i < 200; i++) {
            // Down adds two to y, so the walk keeps both the column and the row parity. A null
            // result means the cell below has no tile and ends the count.
            DataPos positionType = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, ObjectUtils.PositionType.Down);
            if (positionType != null) {
                HexaObject dst_blockObject = Singleton<CreateManager>.Instance.SelectBlockData(positionType.x, positionType.y);
                if (dst_blockObject != null) {
                    break;
                }
                result++;
                // Only y advances, because Down never changes x; the next probe starts from the
                // cell just counted.
                y = positionType.y;
            } else {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Get around position with position data.
    /// </summary>
    /// <returns>The around position list.</returns>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public List<DataPos> GetAroundPositionList(int posX, int posY) {

        // 주변에 있는 애들 추가
        List<DataPos> list = new List<DataPos>();

        // Each direction is resolved twice, once to test and once to add, so every added entry is
        // a new DataPos from a separate call. Neighbours without a tile are left out. The order of
        // entries is Top, LeftTop, RightTop, RightDown, LeftDown, Down.
        if (GetPositionType(posX, posY, ObjectUtils.PositionType.Top) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.Top));
        }

        if (GetPositionType(posX, posY, ObjectUtils.PositionType.LeftTop) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.LeftTop));
        }
        if (GetPositionType(posX, posY, ObjectUtils.PositionType.RightTop) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.RightTop));
        }

        if (GetPositionType(posX, posY, ObjectUtils.PositionType.RightDown) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.RightDown));
        }

        if (GetPositionType(posX, posY, ObjectUtils.PositionType.LeftDown) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.LeftDown));
        }
        if (GetPositionType(posX, posY, ObjectUtils.PositionType.Down) != null) {
            list.Add(GetPositionType(posX, posY, ObjectUtils.PositionType.Down));
        }

        // An empty result becomes null rather than an empty list, so callers such as
        // GetPositionsOfDirection must test for null before iterating.
        if (list.Count == 0) {
            list = null;
        }

        return list;
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public Vector2 GetPos(int x, int y) {
        // x grows by BlockWidth per column and y falls by BlockHeight per row. Odd rows are
        // shifted right by half a block, which makes rows one apart interlock as a hex grid.
        // Example with BlockWidth 1, BlockHeight 0.5 and anchors (2, 4): cell (1, 3) gives x = 1 -
        // 2 + 0.5 = -0.5 and y = 3 * -0.5 + 4 = 2.5.
        float _x = 0;
        float _y = 0;

        // Rows are split by y % 2 == 0. In C# a negative odd y gives -1 and still takes the
        // shifted branch.
        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y;
        }

        return new Vector2(_x, _y);
    }

    //Tile postion 구하기
    public Vector2 GetPosTile(int x, int y) {
        // Same layout as GetPos, but spaced by TileWidth and TileHeight with an odd-row shift of
        // half a TileWidth. When tile and block sizes differ, GetPos and GetPosTile place the same
        // cell at different points.
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.TileWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y;
        }

        return new Vector2(_x, _y);
    }

    /// <summary>
    /// Tile-spaced position for effects. y follows GetPosTile plus offsetY. The odd-row shift here
    /// is half of BlockWidth rather than half of TileWidth, so it equals GetPosTile only when the
    /// two widths match. z is fixed at -350.
    /// </summary>
    public Vector3 GetPosFX_Tile(int x, int y, float offsetY) {
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -350f);
    }

    // 배경 Paper
    public Vector3 GetPosFX_TilePaper(int x, int y, float offsetY = 0f) {
        // Same computation as GetPosFX_Tile, including the half-BlockWidth odd-row shift, with
        // offsetY optional and a depth of -300 instead of -350. The two results differ only in z.
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.TileWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.TileHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -300f);
    }

    /// <summary>
    /// Gets the position F.
    /// </summary>
    /// <returns>The _ Dest SFX.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="offsetY"></param>
    public Vector3 GetPosFX(int x, int y, float offsetY = 0f) {
        // Block-spaced like GetPos, with offsetY added to y, at depth -750. GetPosFXForGoal,
        // GetPosCollectFX and the tutorial methods repeat this formula and differ only in z and in
        // the offsets they add.
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -750f);
    }

    /// <summary>
    /// Gets the position F.
    /// </summary>
    /// <returns>The _ Dest SFX.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="offsetY"></param>
    public Vector3 GetPosFXForGoal(int x, int y, float offsetY = 0f) {
        // Identical to GetPosFX except that z is -800.
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -800f);
    }

    /// <summary>
    /// Block-spaced position with offsetX and offsetY both added after the odd-row shift, at depth
    /// -1401. That is the depth of GetPosFXTutoFinger and one unit beyond the -1400 of
    /// GetPosCollectFX.
    /// </summary>
    public Vector3 GetPosFXTuto(int x, int y, float offsetX, float offsetY) {
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + offsetX;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2) + offsetX;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -1401f);
    }

    /// <summary>
    /// Like GetPosFXTuto, but the x offset is fixed at 0.3 and only offsetY is passed in. Example:
    /// cell (0, 0) with TilePosAnchor_X 2 gives x = -2 + 0.3 = -1.7.
    /// </summary>
    public Vector3 GetPosFXTutoFinger(int x, int y, float offsetY) {
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + 0.3f;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2) + 0.3f;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -1401f);
    }

    /// <summary>
    /// Gets the position F.
    /// </summary>
    /// <returns>The position F.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="offsetY"></param>
    public Vector3 GetPosCollectFX(int x, int y, float offsetY = 0f) {
        // Same as GetPosFX at depth -1400.
        float _x = 0;
        float _y = 0;

        if (y % 2 == 0) {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X;
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        } else {
            _x = x * Singleton<GlobalDataManager>.Instance.BlockWidth - Singleton<GlobalDataManager>.Instance.TilePosAnchor_X + (Singleton<GlobalDataManager>.Instance.BlockWidth / 2);
            _y = y * -Singleton<GlobalDataManager>.Instance.BlockHeight + Singleton<GlobalDataManager>.Instance.TilePosAnchor_Y + offsetY;
        }

        return new Vector3(_x, _y, -1400f);
    }

    /// <summary>
    /// 아래쪽 포인트 얻기
    /// </summary>
    /// <returns></returns>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public DataPos GetVerticalLine_BottomPostion(int posX, int posY) {
        // Walks Down from (posX, posY) with the drop lookup, which limits rows by number (16 after
        // even source rows, 15 after odd ones) rather than by tile. The walk moves only onto cells
        // that have a tile. At the first tileless cell the position stops advancing and the
        // remaining iterations repeat the same probe until the cap of 100. The result is the last
        // tiled cell reached, or the start itself; tempWithNextPos starts as the same object as
        // hitBlockData. Example: from (2, 8) with tiles at (2, 10) and (2, 12) but none at (2,
        // 14), it returns (2, 12).
        DataPos tempWithNextPos, hitBlockData = new DataPos();

        hitBlockData.x = posX;
        hitBlockData.y = posY;

        tempWithNextPos = hitBlockData;
        // The loop cap of 100 bounds the walk; a break happens only when the drop lookup passes
        // its row limit.
        for (int i = 0; i < 100; i++) {
            DataPos downWithNewPos = GetPositionWithPositionTypeForDrop(tempWithNextPos.x, tempWithNextPos.y, PositionType.Down);
            if (downWithNewPos != null) {
                TileObject temptile = Singleton<CreateManager>.Instance.SelectTileData(downWithNewPos.x, downWithNewPos.y);
                if (temptile != null) {
                    tempWithNextPos = downWithNewPos;
                }
            } else {
                break;
            }
        }
        return tempWithNextPos;
    }
    /// <summary>
    /// 위쪽 포인트 얻기
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    /// <returns></returns>
    public DataPos GetVerticalLine_TopPostion(int posX, int posY) {
        // Mirror of GetVerticalLine_BottomPostion going Top. The drop lookup returns null once y -
        // 2 falls below 0 from an even row, or below 1 from an odd row, and the walk advances only
        // onto tiled cells. Example: from (1, 7) with tiles at (1, 5) and (1, 3) but not at (1,
        // 1), the result is (1, 3).
        DataPos tempWithNextPos, hitBlockData = new DataPos();

        hitBlockData.x = posX;
        hitBlockData.y = posY;

        tempWithNextPos = hitBlockData;
        for (int i = 0; i < 100; i++) {
            DataPos withNextPosCell = GetPositionWithPositionTypeForDrop(tempWithNextPos.x, tempWithNextPos.y, PositionType.Top);
            if (withNextPosCell != null) {
                TileObject temptile = Singleton<CreateManager>.Instance.SelectTileData(withNextPosCell.x, withNextPosCell.y);
                if (temptile != null) {
                    tempWithNextPos = withNextPosCell;
                }
            } else {
                break;
            }
        }
        return tempWithNextPos;
    }
    /// <summary>
    /// Get position data type.
    /// </summary>
    /// <returns>The position data type.</returns>
    /// <param name="srcX"></param>
    /// <param name="srcY"></param>
    /// <param name="posType">Position type.</param>
    public DataPos GetPositionType(int srcX, int srcY, PositionType posType) {
        // The target is returned only when CreateManager has a tile there, otherwise null. Bounds
        // are left to SelectTileData, so the result is null exactly when it returns no tile. A new
        // DataPos is allocated on every call. Diagonal steps depend on row parity because odd rows
        // are shifted right: from even (2, 4), LeftTop is (1, 3) and RightTop is (2, 3); from odd
        // (2, 3), they are (2, 2) and (3, 2).
        DataPos position = new DataPos();

        if (posType == PositionType.LeftTop) {
            if (srcY % 2 == 0) {
                position.x = srcX - 1;
                position.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX;
                position.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.LeftTopx2) {
            // Two steps in the same diagonal direction cancel the parity effect, so both branches
            // give (srcX - 1, srcY - 2). Example: from even (2, 4), LeftTop twice passes (1, 3)
            // and ends at (1, 2).
            if (srcY % 2 == 0) {
                position.x = srcX - 1;
                position.y = srcY - 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX - 1;
                position.y = srcY - 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.RightTop) {
            // On even rows the upper-right neighbour keeps x; on odd rows it is x + 1, mirroring
            // LeftTop.
            if (srcY % 2 == 0) {
                position.x = srcX;
                position.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX + 1;
                position.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.RightTopx2) {
            if (srcY % 2 == 0) {
                position.x = srcX + 1;
                position.y = srcY - 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX + 1;
                position.y = srcY - 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.LeftDown) {
            // Downward diagonals use the same column rule as the upward ones, with the row
            // increased by one. Example: from even (2, 4), LeftDown is (1, 5); from odd (2, 5), it
            // is (2, 6).
            if (srcY % 2 == 0) {
                position.x = srcX - 1;
                position.y = srcY + 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX;
                position.y = srcY + 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.LeftDownx2) {
            if (srcY % 2 == 0) {
                position.x = srcX - 1;
                position.y = srcY + 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX - 1;
                position.y = srcY + 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.RightDown) {
            if (srcY % 2 == 0) {
                position.x = srcX;
                position.y = srcY + 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX + 1;
                position.y = srcY + 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.RightDownx2) {
            if (srcY % 2 == 0) {
                position.x = srcX + 1;
                position.y = srcY + 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            } else {
                position.x = srcX + 1;
                position.y = srcY + 2;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
                if (chkTempTile == null) {
                    position = null;
                }
            }
        } else if (posType == PositionType.Top) {
            // Vertical neighbours are two rows apart in the same column, so row parity and the
            // half-block shift stay the same.
            position.x = srcX;
            position.y = srcY - 2;
            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.Topx2) {
            // Two vertical steps: four rows up in the same column.
            position.x = srcX;
            position.y = srcY - 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.Down) {
            position.x = srcX;
            position.y = srcY + 2;
            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.Downx2) {
            position.x = srcX;
            position.y = srcY + 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.LeftX2) {
            // LeftX2 and RightX2 stay in the same row and move one column. That is the cell
            // reached by LeftTop followed by LeftDown, or by RightTop followed by RightDown.
            position.x = srcX - 1;
            position.y = srcY;
            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.RightX2) {
            position.x = srcX + 1;
            position.y = srcY;
            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.LeftTopTop) {
            // Top first (two rows up, same parity), then LeftTop from there, hence three rows up
            // with the LeftTop column rule. Example: from odd (3, 7) this gives (3, 4); from even
            // (3, 6) it gives (2, 3).
            if (srcY % 2 != 0) {
                position.x = srcX;

            } else {
                position.x = srcX - 1;

            }
            position.y = srcY - 3;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.LeftTopTopLeftTop) {
            // LeftTop once more after LeftTopTop. The two diagonal steps have opposite parities
            // and cancel, so the result is (srcX - 1, srcY - 4) for either row parity.
            position.x = srcX - 1;
            position.y = srcY - 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.RightTopTop) {
            // Right-hand counterpart of LeftTopTop: three rows up, x + 1 from odd rows and x from
            // even rows.
            if (srcY % 2 != 0) {
                position.x = srcX + 1;

            } else {
                position.x = srcX;

            }
            position.y = srcY - 3;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.RightTopTopRightTop) {
            // Always (srcX + 1, srcY - 4), by the same parity cancellation as LeftTopTopLeftTop.
            position.x = srcX + 1;
            position.y = srcY - 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.LeftDownDown) {
            // Down then LeftDown: three rows down with the LeftDown column rule. Example: from
            // even (3, 6) this gives (2, 9).
            if (srcY % 2 != 0) {
                position.x = srcX;

            } else {
                position.x = srcX - 1;

            }
            position.y = srcY + 3;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.LeftDownDownLeftDown) {
            // (srcX - 1, srcY + 4) for either parity, since the two diagonal steps cancel.
            position.x = srcX - 1;
            position.y = srcY + 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.RightDownDown) {
            // Down then RightDown: three rows down, x + 1 from odd rows and x from even rows.
            if (srcY % 2 != 0) {
                position.x = srcX + 1;
            } else {
                position.x = srcX;
            }
            position.y = srcY + 3;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        } else if (posType == PositionType.RightDownDownRightDown) {
            // (srcX + 1, srcY + 4) for either parity.
            position.x = srcX + 1;
            position.y = srcY + 4;

            TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(position.x, position.y);
            if (chkTempTile == null) {
                position = null;
            }
        }

        // Null here means the target cell has no tile. A tiled cell without a block still returns
        // a position, so callers that need a block look it up separately.
        return position;
    }

    /// <summary>
    /// Neighbour lookup used by the vertical walkers. Top, Down, LeftDown and RightDown are limited
    /// by fixed row numbers rather than by tiles, so they can return tileless cells. LeftTop and
    /// RightTop are tile-checked like GetPositionType. Any other PositionType returns the newly
    /// constructed DataPos unchanged rather than null. No type checks the column.
    /// </summary>
    public DataPos GetPositionWithPositionTypeForDrop(int srcX, int srcY, PositionType posType) {
        DataPos posData = new DataPos();
        // Top is rejected once the target row leaves the top: below 0 from even source rows and
        // below 1 from odd ones. Example: from (x, 1) the result is null, while from (x, 2) it is
        // (x, 0).
        if (posType == PositionType.Top) {
            posData.x = srcX;
            posData.y = srcY - 2;
            if (srcY % 2 == 0) {
                if (posData.y < 0) {
                    posData = null;
                }
            } else {
                if (posData.y < 1) {
                    posData = null;
                }
            }
        }

        // Down accepts target rows up to 16 from an even source and up to 15 from an odd source.
        // Example: from (x, 14) it returns (x, 16); from (x, 15) it returns null because 17
        // exceeds 15.
        if (posType == PositionType.Down) {
            posData.x = srcX;
            posData.y = srcY + 2;

            if (srcY % 2 == 0) {

                if (posData.y > 16) {
                    posData = null;
                }
            } else {
                if (posData.y > 15) {
                    posData = null;
                }
            }

        } else
             if (posType == PositionType.LeftDown) {
            // Downward diagonals use the parity column rule of GetPositionType and the same
            // numeric limits: 16 after an even source row, 15 after an odd one. Example: LeftDown
            // from odd (2, 15) is null because row 16 exceeds 15.
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY + 1;

                if (posData.y > 16) {
                    posData = null;
                }

            } else {
                posData.x = srcX;
                posData.y = srcY + 1;

                if (posData.y > 15) {
                    posData = null;
                }
            }
        } else if (posType == PositionType.RightDown) {
            // Same limits as LeftDown. Example: RightDown from even (2, 14) is (2, 15); from odd
            // (2, 13) it is (3, 14).
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY + 1;

                if (posData.y > 16) {
                    posData = null;
                }

            } else {
                posData.x = srcX + 1;
                posData.y = srcY + 1;

                if (posData.y > 15) {
                    posData = null;
                }
            }
        }

        // Upward diagonals are tile-checked, so null here means the target has no tile rather than
        // that it lies past an edge row.
        if (posType == PositionType.LeftTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(posData.x, posData.y);
                if (chkTempTile == null) {
                    posData = null;
                }
            } else {
                posData.x = srcX;
                posData.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(posData.x, posData.y);
                if (chkTempTile == null) {
                    posData = null;
                }
            }
        }

        if (posType == PositionType.RightTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(posData.x, posData.y);
                if (chkTempTile == null) {
                    posData = null;
                }
            } else {
                posData.x = srcX + 1;
                posData.y = srcY - 1;
                TileObject chkTempTile = Singleton<CreateManager>.Instance.SelectTileData(posData.x, posData.y);
                if (chkTempTile == null) {
                    posData = null;
                }
            }
        }

        return posData;
    }

    /// <summary>
    /// Vector2 form of the neighbour step, with no tile or bounds check, so it can return
    /// coordinates off the board, including negative ones. It handles the four diagonals and their
    /// x2 forms, Top, Topx2, Down and Downx2. For LeftX2, RightX2 and the compound types no branch
    /// matches, and Vector2.zero, cell (0, 0), comes back.
    /// </summary>
    public Vector2 GetPositionWithPositionType(int srcX, int srcY, PositionType posType) {
        Vector2 posData = Vector2.zero;

        if (posType == PositionType.LeftTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY - 1;
            } else {
                posData.x = srcX;
                posData.y = srcY - 1;
            }
        }

        // Both parity branches give the same cell, since two diagonal steps cancel the row shift.
        if (posType == PositionType.LeftTopx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY - 2;
            } else {
                posData.x = srcX - 1;
                posData.y = srcY - 2;
            }
        }

        if (posType == PositionType.RightTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY - 1;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY - 1;
            }
        }

        if (posType == PositionType.RightTopx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX + 1;
                posData.y = srcY - 2;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY - 2;
            }
        }

        if (posType == PositionType.LeftDown) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY + 1;
            } else {
                posData.x = srcX;
                posData.y = srcY + 1;
            }
        }

        if (posType == PositionType.LeftDownx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY + 2;
            } else {
                posData.x = srcX - 1;
                posData.y = srcY + 2;
            }
        }

        if (posType == PositionType.RightDown) {
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY + 1;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY + 1;
            }
        }

        if (posType == PositionType.RightDownx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX + 1;
                posData.y = srcY + 2;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY + 2;
            }
        }

        if (posType == PositionType.Top) {
            posData.x = srcX;
            posData.y = srcY - 2;
        }

        if (posType == PositionType.Topx2) {
            posData.x = srcX;
            posData.y = srcY - 4;
        }

        if (posType == PositionType.Down) {
            posData.x = srcX;
            posData.y = srcY + 2;
        }

        if (posType == PositionType.Downx2) {
            posData.x = srcX;
            posData.y = srcY + 4;
        }

        return posData;
    }

    /// <summary>
    /// Same arithmetic as GetPositionWithPositionType, but the result is a new DataPos with integer
    /// fields, again without tile or bounds checks. For types without a branch, the DataPos is
    /// returned as constructed. Because no tile is checked, GetPositionsOfDirection_StarStripe can
    /// step across tileless cells with it.
    /// </summary>
    public DataPos GetPositionWithPositionType_SS(int srcX, int srcY, PositionType posType) {
        DataPos posData = new DataPos();

        if (posType == PositionType.LeftTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY - 1;
            } else {
                posData.x = srcX;
                posData.y = srcY - 1;
            }
        }

        if (posType == PositionType.LeftTopx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY - 2;
            } else {
                posData.x = srcX - 1;
                posData.y = srcY - 2;
            }
        }

        if (posType == PositionType.RightTop) {
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY - 1;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY - 1;
            }
        }

        if (posType == PositionType.RightTopx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX + 1;
                posData.y = srcY - 2;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY - 2;
            }
        }

        if (posType == PositionType.LeftDown) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY + 1;
            } else {
                posData.x = srcX;
                posData.y = srcY + 1;
            }
        }

        if (posType == PositionType.LeftDownx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX - 1;
                posData.y = srcY + 2;
            } else {
                posData.x = srcX - 1;
                posData.y = srcY + 2;
            }
        }

        if (posType == PositionType.RightDown) {
            if (srcY % 2 == 0) {
                posData.x = srcX;
                posData.y = srcY + 1;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY + 1;
            }
        }

        if (posType == PositionType.RightDownx2) {
            if (srcY % 2 == 0) {
                posData.x = srcX + 1;
                posData.y = srcY + 2;
            } else {
                posData.x = srcX + 1;
                posData.y = srcY + 2;
            }
        }

        if (posType == PositionType.Top) {
            posData.x = srcX;
            posData.y = srcY - 2;
        }

        if (posType == PositionType.Topx2) {
            posData.x = srcX;
            posData.y = srcY - 4;
        }

        if (posType == PositionType.Down) {
            posData.x = srcX;
            posData.y = srcY + 2;
        }

        if (posType == PositionType.Downx2) {
            posData.x = srcX;
            posData.y = srcY + 4;
        }

        return posData;
    }

    /// <summary>
    /// Collects a straight line of cells from nowPos in one direction, ignoring tiles and blocks.
    /// nowPos is added first, then each step from GetPositionWithPositionType_SS is appended until
    /// a step leaves columns 0 to 5 or rows 0 to maxPositionY + 1. positionList must already exist;
    /// entries are appended to it, not replaced. The loop is capped at 1000 steps.
    /// </summary>
    public void GetPositionsOfDirection_StarStripe(DataPos nowPos, PositionType positionType,
      ref List<DataPos> positionList) {

        Vector2 position = Vector2.zero;
        DataPos addPos = null;
        Vector2 chkPos = Vector2.zero;

        position.x = nowPos.x;
        position.y = nowPos.y;

        // nowPos is added as given, before any range test, so a start outside the range still
        // appears in the list.
        positionList.Add(nowPos);

        for (int i = 0; i < 1000; i++) {

            addPos = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType_SS((int)position.x, (int)position.y, positionType);

            // Range test on the next step. Example with maxPositionY 16 and Top from (2, 6): (2,
            // 4), (2, 2) and (2, 0) are added, then (2, -2) fails and the walk ends at (2, 0).
            if (addPos.x > 5
            || addPos.y > Singleton<CreateManager>.Instance.maxPositionY + 1
            || addPos.x < 0
            || addPos.y < 0) {
                // pt rebuilds the last in-range cell. It is added only when Contains does not
                // already report it, since that cell was appended either on the previous step or
                // as nowPos.
                DataPos pt = new DataPos();
                pt.x = (int)position.x;
                pt.y = (int)position.y;

                if (!positionList.Contains(pt)) {
                    positionList.Add(pt);
                }
                break;
            }

            positionList.Add(addPos);
            position.x = addPos.x;
            position.y = addPos.y;
        }
    }

    /// <summary>
    /// Appends the cells a line effect covers from block's cell in positionType's direction. Each
    /// iteration computes the raw next cell (GetPositionWithPositionType) and the tile-checked one
    /// (GetPositionType). Tiled cells are appended; tileless cells inside the range are skipped but
    /// walked through. The walk ends once the raw cell leaves columns 0 to 5 or rows 0 to
    /// maxPositionY + 1. With additionalType other than Normal, the tiled neighbours of every raw
    /// cell visited are added too, without duplicates.
    /// </summary>
    public void GetPositionsOfDirection(HexaObject block, PositionType positionType,
       ref List<DataPos> positionList, HexaObjectDefine.BlockType additionalType = HexaObjectDefine.BlockType.Normal) {
        // A null block leaves positionList untouched.
        if (block == null) {
            return;
        }

        Vector2 position = Vector2.zero;
        Vector2 addPos = Vector2.zero;
        Vector2 chkPos = Vector2.zero;

        // position holds the current cell as a Vector2 and is cast back to int for each lookup;
        // the coordinates are whole numbers, so the casts are exact.
        position.x = block.hexaObjectAttribute.x;
        position.y = block.hexaObjectAttribute.y;
        DataPos posdata = null;
        List<DataPos> aroundPosList = new List<DataPos>();
        // The cap of 1000 iterations bounds the walk; the usual exit is the break once the raw
        // step leaves the range.
        for (int i = 0; i < 1000; i++) {
            addPos = Singleton<ObjectUtils>.Instance.GetPositionWithPositionType((int)position.x, (int)position.y, positionType);
            posdata = Singleton<ObjectUtils>.Instance.GetPositionType((int)position.x, (int)position.y, positionType);

            // Neighbours are taken around the raw next cell, so they are found even when that cell
            // has no tile. GetAroundPositionList returns null when none exist, hence the null
            // tests below.
            aroundPosList = GetAroundPositionList((int)addPos.x, (int)addPos.y);

            if (posdata == null)  // 이웃들이 없거나 마지막 일때
            {
                // A null posdata inside the range is a hole in the board: nothing is added for it,
                // and the walk continues beyond it on the next iteration. The walk finishes only
                // when the raw step also leaves the range.
                if (addPos.x > 5
                    || addPos.y > Singleton<CreateManager>.Instance.maxPositionY + 1
                    || addPos.x < 0
                    || addPos.y < 0) {
                    // The last in-range cell is added only if it holds a block and Contains does
                    // not already report it; it was usually appended as posdata on the previous
                    // step.
                    if (Singleton<CreateManager>.Instance.SelectBlockData((int)position.x, (int)position.y) != null) {
                        DataPos pt = new DataPos();
                        pt.x = (int)position.x;
                        pt.y = (int)position.y;
                        if (!positionList.Contains(pt)) {
                            positionList.Add(pt);
                        }
                    }

                    // For non-Normal effects, the tiled neighbours of the out-of-range raw cell
                    // are added before the break, which widens the line at its far end.
                    if (additionalType != HexaObjectDefine.BlockType.Normal) {
                        if (aroundPosList != null) {
                            for (int j = 0; j < aroundPosList.Count; j++) {
                                if (!positionList.Contains(aroundPosList[j])) {
                                    positionList.Add(aroundPosList[j]);
                                }
                            }
                        }
                    }
                    break;
                }
            } else {
                // Tiled cells are appended without a Contains check, so a cell already in the list
                // from an earlier call can appear twice.
                positionList.Add(posdata);
            }

            // Widening for non-Normal effects: every tiled neighbour of the raw cell joins the
            // list once.
            if (additionalType != HexaObjectDefine.BlockType.Normal) {
                if (aroundPosList != null) {
                    for (int j = 0; j < aroundPosList.Count; j++) {
                        if (!positionList.Contains(aroundPosList[j])) {
                            positionList.Add(aroundPosList[j]);
                        }
                    }
                }
            }

            // The walk advances from the raw cell, not from posdata, so it keeps a straight course
            // across tileless cells. Example: block at (2, 4), direction Down, maxPositionY 16, no
            // tile at (2, 8): (2, 6) is added, (2, 8) is skipped, and (2, 10) onward are added
            // until the raw step reaches row 18.
            posdata = null;
            aroundPosList = null;
            position = addPos;
        }
    }

    /// <summary>
    /// Determines whether the specified srcX srcY dstX dstY is around position.
    /// </summary>
    /// <returns><c>true</c> if the specified srcX srcY dstX dstY is around position; otherwise, <c>false</c>.</returns>
    /// <param name="srcX">The source x coordinate.</param>
    /// <param name="srcY">The source y coordinate.</param>
    /// <param name="dstX">The dst x coordinate.</param>
    /// <param name="dstY">The dst y coordinate.</param>
    public bool IsAroundPosition(int srcX, int srcY, int dstX, int dstY) {
        // Pure coordinate arithmetic with no tile or block lookup. The result is true when (dstX,
        // dstY) is one of the six neighbours of (srcX, srcY) under the parity rules of
        // GetPositionType. Examples: from even (2, 4), both (1, 3) and (2, 5) are neighbours; from
        // odd (2, 3), (3, 2) is a neighbour but (1, 2) is not. A cell is never its own neighbour.
        bool result = false;

        // Vertical neighbours are tested first because they do not depend on parity; only the
        // diagonals branch on srcY % 2.
        if (srcX == dstX && srcY - 2 == dstY) {
            result = true;  // 위
        } else if (srcX == dstX && srcY + 2 == dstY) {
            result = true; // 아래
        } else {
            if (srcY % 2 == 0) {
                if (srcX - 1 == dstX && srcY - 1 == dstY) {

                    result = true; // 좌 위
                } else if (srcX == dstX && srcY - 1 == dstY) {

                    result = true;  // 우 위
                } else if (srcX - 1 == dstX && srcY + 1 == dstY) {
                    result = true; // 좌 아래

                } else if (srcX == dstX && srcY + 1 == dstY) {

                    result = true; // 우 아래
                }
            } else {
                if (srcX == dstX && srcY - 1 == dstY) {

                    result = true; // 좌 위
                } else if (srcX + 1 == dstX && srcY - 1 == dstY) {
                    result = true; // 우 위

                } else if (srcX == dstX && srcY + 1 == dstY) {
                    result = true;  // 좌 아래
                } else if (srcX + 1 == dstX && srcY + 1 == dstY) {
                    result = true;  // 우 아래
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Changes the type of the block.
    /// </summary>
    /// <returns>The block.</returns>
    /// <param name="block">Block.</param>
    /// <param name="blockType">Block type.</param>
    public HexaObject ChangeBlock(HexaObject block, HexaObjectDefine.BlockType blockType, bool isUfo = false, bool isNoRandom = true) {

        // Replaces block with a pooled Special_Block at the same cell and returns the new block.
        // Position, color and obstacle layer are read before the old block is despawned and
        // deleted, so the replacement gets the old block's values whatever happens to its object
        // afterwards. block must not be null, since its attributes are read at once.
        int tempX = block.hexaObjectAttribute.x;
        int tempY = block.hexaObjectAttribute.y;

        bool isUsedPocketBlock = false;

        // Color and obstacle layer carry over to the replacement; obstacleType does not and is
        // reset to None below.
        HexaObjectDefine.ColorType colorType = block.hexaObjectAttribute.colorType;
        HexaObjectDefine.ObstacleLayerType obstacleLayerType = block.hexaObjectAttribute.obstacleLayerType;

        // Order: despawn the old transform, delete the old block data, spawn the new block. The
        // new block is inserted with InsertBlockData only after InitBlock.
        PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Despawn(block.transform);

        Singleton<CreateManager>.Instance.DeleteBlockData(block, false);
        Transform temp = null;


        temp = PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Spawn("Special_Block");
        // With isNoRandom true, the default, a requested stripe is replaced by one of the three
        // stripe types, each with chance 1/3; Random.Range with int bounds 0 and 3 yields 0, 1 or
        // 2. With isNoRandom false, the requested stripe is kept.
        if (blockType == HexaObjectDefine.BlockType.Stripe1 || blockType == HexaObjectDefine.BlockType.Stripe2 || blockType == HexaObjectDefine.BlockType.Stripe3) {
            if (isNoRandom) {
                HexaObjectDefine.BlockType[] stripeTypes = { HexaObjectDefine.BlockType.Stripe1, HexaObjectDefine.BlockType.Stripe2, HexaObjectDefine.BlockType.Stripe3 };

                blockType = stripeTypes[UnityEngine.Random.Range(0, 3)];
            }
        }
        // The selector receives the old color even for Rainbow; the attribute color is set to None
        // separately below.
        temp.GetComponent<SpecialBlockSelector>().SetTypeAndColor(blockType, colorType);

        // 튜토리얼 Layer 체크
        if (Singleton<GameManager>.Instance.showedSubLevelCount == 0) {
            // The block is reparented under Blocks only while showedSubLevelCount is 0, with
            // worldPositionStays false so the local position set next is relative to Blocks.
            // Otherwise its parent is left as it is.
            temp.SetParent(Singleton<CreateManager>.Instance.Blocks, false);
        }

        // The block sits 0.03 above the cell centre on y, at local z 0.
        temp.localPosition = new Vector3(GetPos(tempX, tempY).x, GetPos(tempX, tempY).y + 0.03f, 0);

        HexaObject newTempBlock = temp.GetComponent<HexaObject>();
        newTempBlock.hexaObjectAttribute.x = tempX;
        newTempBlock.hexaObjectAttribute.y = tempY;
        // Rainbow blocks carry ColorType.None; every other type keeps the old block's color.
        if (blockType == HexaObjectDefine.BlockType.Rainbow) {
            newTempBlock.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
        } else {
            newTempBlock.hexaObjectAttribute.colorType = colorType;
        }
        // The replacement is never an obstacle. It is flagged special, removable, swappable and
        // droppable but not shuffleable, unless the layer check below changes it.
        newTempBlock.hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.None;
        newTempBlock.hexaObjectAttribute.blockType = blockType;
        newTempBlock.hexaObjectAttribute.obstacleLayerType = obstacleLayerType;
        newTempBlock.hexaObjectAttribute.isSwapAble = true;
        newTempBlock.hexaObjectAttribute.isDropAble = true;
        newTempBlock.hexaObjectAttribute.isShuffleAble = false;
        newTempBlock.hexaObjectAttribute.isSpecialBlock = true;
        newTempBlock.hexaObjectAttribute.isRemoveAble = true;

        // 포켓일 경우
        if (newTempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1
            || newTempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2) {
            // An inherited Tick_1 or Tick_2 layer keeps the new block in place: swapping and
            // dropping are turned off.
            newTempBlock.hexaObjectAttribute.isSwapAble = false;
            newTempBlock.hexaObjectAttribute.isDropAble = false;
            newTempBlock.hexaObjectAttribute.isShuffleAble = false;

        }

        // InitBlock runs after all attributes are set, so it sees the final type, color and flags.
        newTempBlock.InitBlock();

        // The block is inserted into CreateManager before SetDeleteBlock is called for the isUfo
        // case, so it is already in the board data at that point.
        Singleton<CreateManager>.Instance.InsertBlockData(newTempBlock, 0);
        if (isUfo) {
            newTempBlock.SetDeleteBlock();
        }



        return newTempBlock;
    }

    /// <summary>
    /// 날아갈 대상으로 블럭 얻기
    /// </summary>
    /// <returns>The random block by fly.</returns>
    /// <param name="flyBlock">Fly block.</param>
    public HexaObject GetRandomBlockByFly(HexaObject flyBlock,
        List<HexaObject> exceptBlock = null) {

        // Picks a target block for flyBlock in priority order: a bunny, then an obstacle
        // candidate, then goal candidates by chance, then an ordinary block. A null exceptBlock is
        // replaced by an empty local list, so the exclusion tests below never see null; the
        // caller's argument is not changed.
        if (exceptBlock == null) {
            exceptBlock = new List<HexaObject>();
        }

        // Bunny objects come first: if any is not excluded, one is returned at random before the
        // board is scanned, in every game mode.
        if (Singleton<GameManager>.Instance.BunnyObjects.Count > 0) {
            List<HexaObject> bunnyCandidates = new List<HexaObject>();
            for (int i = 0; i < Singleton<GameManager>.Instance.BunnyObjects.Count; i++) {
                if (!exceptBlock.Contains(Singleton<GameManager>.Instance.BunnyObjects[i])) {
                    bunnyCandidates.Add(Singleton<GameManager>.Instance.BunnyObjects[i]);
                }
            }

            if (bunnyCandidates.Count > 0) {
                // Random.Range with int arguments excludes the upper bound, so every index from 0
                // to Count - 1 can come up and Count itself never does.
                return bunnyCandidates[UnityEngine.Random.Range(0, bunnyCandidates.Count)];
            }
        }


        List<HexaObject> pockeTballCandidate_block = new List<HexaObject>();
        List<HexaObject> pierrotCandidate_block = new List<HexaObject>();
        List<HexaObject> topspinCandidate_block = new List<HexaObject>();
        List<HexaObject> normalCandidate_block = new List<HexaObject>();
        List<HexaObject> sandCandidateList = new List<HexaObject>();
        List<HexaObject> lifeTimeList = new List<HexaObject>();
        List<HexaObject> collectObstacleCandidate_block = new List<HexaObject>();
        List<HexaObject> pogoCandidate_block = new List<HexaObject>();

        // Mode flags set from the current goals. They decide which candidate lists are filled
        // during the scan and which chance rolls run afterwards.
        bool isPocketBall = false;
        bool isCollectObstacleCandidate_pierrot = false;
        bool isCollectObstacleCandidate_topSpin = false;
        bool isCollectObstacleCandidate_normal = false;
        bool isSand = false;
        bool isPogo = false;

        HexaObject temp = null;
        // 콜렉트일경우
        if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT) {
            // In collect mode a goal counts only while the GoalManager colCount at the same index
            // is above 0. PocketBall, Pierrot and TopSpin goals set their own flags, while None
            // and Pack goals both set the normal flag.
            if (GameGlobalData.collectList != null && GameGlobalData.collectList.Count > 0) {
                for (int i = 0; i < GameGlobalData.collectList.Count; i++) {
                    //모자
                    if (GameGlobalData.collectList[i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
                        && Singleton<GoalManager>.Instance.colCount[i] > 0) {
                        isPocketBall = true;
                    } else if (GameGlobalData.collectList[i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot
                               && Singleton<GoalManager>.Instance.colCount[i] > 0) {
                        isCollectObstacleCandidate_pierrot = true;
                    } else if (GameGlobalData.collectList[i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin
                               && Singleton<GoalManager>.Instance.colCount[i] > 0) {
                        isCollectObstacleCandidate_topSpin = true;
                    } else if ((GameGlobalData.collectList[i].collectObjectType.obstacleType) == HexaObjectDefine.ObstacleType.None
                               && Singleton<GoalManager>.Instance.colCount[i] > 0) {
                        isCollectObstacleCandidate_normal = true;
                    } else if (GameGlobalData.collectList[i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pack
                               && Singleton<GoalManager>.Instance.colCount[i] > 0) {
                        isCollectObstacleCandidate_normal = true;
                    }
                }

            }
        }
        // 포고스틱일경우
        else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC) {
            // Pogo targeting is enabled only while INGAME_STATE is GAME_PLAY.
            if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY) {
                isPogo = true;
            }
        }
        //타일
        else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
            //모래 타일
            if (Singleton<GoalManager>.Instance.GetSandTileCount() > 0) {
                // Sand candidates are gathered only while GetSandTileCount is positive.
                isSand = true;
            }
            //타일 콜렉트
            if (GameGlobalData.collectList != null && GameGlobalData.collectList.Count > 0) {
                for (int y = 0; y < GameGlobalData.collectList.Count; y++) {
                    // Tile mode reads colCount one index past collectList, so goal y uses
                    // colCount[y + 1]; the Length test skips goals whose shifted index would be
                    // out of range. Unlike collect mode, Pack goals are not tested here.
                    if (Singleton<GoalManager>.Instance.colCount.Length > y + 1) {
                        if (GameGlobalData.collectList[y].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
                               && Singleton<GoalManager>.Instance.colCount[y + 1] > 0) {
                            isPocketBall = true;
                        } else if (GameGlobalData.collectList[y].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot
                                   && Singleton<GoalManager>.Instance.colCount[y + 1] > 0) {
                            isCollectObstacleCandidate_pierrot = true;
                        } else if (GameGlobalData.collectList[y].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin
                                   && Singleton<GoalManager>.Instance.colCount[y + 1] > 0) {
                            isCollectObstacleCandidate_topSpin = true;
                        } else if ((GameGlobalData.collectList[y].collectObjectType.obstacleType) == HexaObjectDefine.ObstacleType.None
                                   && Singleton<GoalManager>.Instance.colCount[y + 1] > 0) {
                            isCollectObstacleCandidate_normal = true;
                        }

                    }

                }

            }
        }

        // Scans columns 0 to 4 and rows 0 to maxPositionY. Blocks pending in DestroyManager's
        // delete list, excluded blocks, and pogo-stick start and end pieces are never candidates.
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < (Singleton<CreateManager>.Instance.maxPositionY + 1); j++) {
                HexaObject tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(i, j);
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(i, j);

                if (tempBlock != null && !Singleton<DestroyManager>.Instance._deleteList.Contains(tempBlock) && !exceptBlock.Contains(tempBlock) && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.PogoStick_Start
                    && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.PogoStick_End) {

                    // lifeTimeList is the last-resort pool: normal blocks without an obstacle
                    // layer, and special blocks without a layer except Rainbow.
                    if (tempBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal 
                       && tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                            lifeTimeList.Add(tempBlock);
                        }

                    if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None 
                        && tempBlock.hexaObjectAttribute.isSpecialBlock 
                        && tempBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow) {
                        lifeTimeList.Add(tempBlock);
                    }

                    //장해물일 경우 리스트에 추가 (화성인&모자타입은 제외한다)
                    if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                            if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                collectObstacleCandidate_block.Add(tempBlock);
                            } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        } else {
                            collectObstacleCandidate_block.Add(tempBlock);
                        }
                    }

                    // Any block with a real obstacle layer (neither None nor Blank) is also a
                    // candidate. The same block can be added by several of these tests, and each
                    // copy raises its chance in the uniform pick later.
                    if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                        && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                        // Among layered blocks, an inactive PocketBall is left out when its layer
                        // is Tick_1 or Tick_2.
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                            if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                collectObstacleCandidate_block.Add(tempBlock);
                            } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Tick_1
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Tick_2
                                       ) {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        } else {
                            collectObstacleCandidate_block.Add(tempBlock);
                        }
                    }


                    // With a PocketBall goal, active pocket balls go to their own list and, if
                    // layered, to the obstacle list as well. The other branches repeat the general
                    // obstacle and layer tests, adding more copies.
                    if (isPocketBall) {
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                            if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                pockeTballCandidate_block.Add(tempBlock);
                                if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                    && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Tick_1
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Tick_2
                                       ) {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {
                            collectObstacleCandidate_block.Add(tempBlock);
                        } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                            collectObstacleCandidate_block.Add(tempBlock);
                        }

                    }

                    // Pierrot goal: Pierrot blocks form their own list, and other obstacles and
                    // layered blocks are added to the obstacle list again.
                    if (isCollectObstacleCandidate_pierrot) {
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
                            pierrotCandidate_block.Add(tempBlock);
                        } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }

                        } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                   && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }

                        }

                    }

                    // TopSpin goal: same pattern as the Pierrot goal, with TopSpin blocks in their
                    // own list.
                    if (isCollectObstacleCandidate_topSpin) {
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
                            topspinCandidate_block.Add(tempBlock);
                        } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }

                        } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                   && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }

                        }

                    }

                    // Normal goal: every block whose obstacleType is None is a normal candidate,
                    // whatever its color or block type.
                    if (isCollectObstacleCandidate_normal) {
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.None) {
                            normalCandidate_block.Add(tempBlock);
                        } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                           && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }

                        } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                   && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                            collectObstacleCandidate_block.Add(tempBlock);
                        }
                    }

                    // Pogo mode considers only blocks on pogo tiles. On a Pogo_Tile, active pocket
                    // balls and blocks with any obstacle type join the pogo list. On a tile
                    // flagged isPogoTile, every block joins the pogo list, whichever of the three
                    // branches matches.
                    if (isPogo) {
                        if (tempTile != null && tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile) {
                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    pogoCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else if (tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.None) {
                                pogoCandidate_block.Add(tempBlock);
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        } else if (tempTile != null && tempTile.isPogoTile) {
                            if (tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.None
                                && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {
                                pogoCandidate_block.Add(tempBlock);
                            } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                pogoCandidate_block.Add(tempBlock);
                            } else {
                                pogoCandidate_block.Add(tempBlock);
                            }
                        }
                    }


                    // Sand goal: blocks on sand tiles of any level, on pogo sand tiles or on color
                    // tiles are sand candidates; an inactive layered pocket ball goes to the
                    // obstacle list instead. Off those tiles, obstacles and layered blocks are
                    // added to the obstacle list.
                    if (isSand && (tempTile != null)) {
                        if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1
                            || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2
                            || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3
                            || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4
                            || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1
                            || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                            || tempTile.isColorTile
                           ) {
                            if (tempBlock != null) {
                                if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                    if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                        sandCandidateList.Add(tempBlock);
                                    } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                        collectObstacleCandidate_block.Add(tempBlock);
                                    }
                                } else {
                                    sandCandidateList.Add(tempBlock);
                                }
                            } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {
                                if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                    if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                        collectObstacleCandidate_block.Add(tempBlock);
                                    } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                        collectObstacleCandidate_block.Add(tempBlock);
                                    }
                                } else {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
                                       && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                    if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                        collectObstacleCandidate_block.Add(tempBlock);
                                    } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                        collectObstacleCandidate_block.Add(tempBlock);
                                    }
                                } else {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            }
                        } else if (tempBlock.hexaObjectAttribute.isObstacle && tempBlock.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Pierrot) {

                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                            if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                                if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                                    collectObstacleCandidate_block.Add(tempBlock);
                                } else if (tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && tempBlock.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank) {
                                    collectObstacleCandidate_block.Add(tempBlock);
                                }
                            } else {
                                collectObstacleCandidate_block.Add(tempBlock);
                            }
                        }
                    }


                }
            }
        }


        // isJackObstacleCandidate records that a chance roll failed or found an empty list.
        bool isJackObstacleCandidate = false;
        // Obstacle candidates win outright: one is returned uniformly at random. In pocket-ball or
        // pogo mode this happens only while moveCount is not 0; at 0 moves those modes fall
        // through to their own rolls, which are then forced to 100.
        if (collectObstacleCandidate_block.Count > 0) {
            if (isPocketBall || isPogo) {
                if (Singleton<MoveManager>.Instance.moveCount != 0) {
                    // 모자
                    temp = collectObstacleCandidate_block[UnityEngine.Random.Range(0, collectObstacleCandidate_block.Count)];
                    return temp;
                }
            } else {
                temp = collectObstacleCandidate_block[UnityEngine.Random.Range(0, collectObstacleCandidate_block.Count)];
                return temp;
            }
        }


        // Each goal roll passes when randRate >= Random.Range(0, 100), which yields 0 to 99. A
        // randRate of 100 always passes, and 50 passes 51 times in 100. The rate can come from a
        // server option parsed with int.Parse, which throws on a non-numeric option_value. A
        // passing roll with an empty list leaves temp as it was.
        if (isSand) {
            int randRate = 100;

            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "tile_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "tile_boomerang").option_value);
                }
            }
            if (randRate >= UnityEngine.Random.Range(0, 100)) {
                if (sandCandidateList.Count > 0) {
                    temp = sandCandidateList[UnityEngine.Random.Range(0, sandCandidateList.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }

        // Rolls run in the order sand, pocket ball, Pierrot, TopSpin, normal, pogo, and each
        // success overwrites temp, so the last successful roll decides. The pocket-ball default is
        // 50.
        if (isPocketBall) {
            int randRate = 50;

            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "poketball_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "poketball_boomerang").option_value);
                }
            }

            if (Singleton<MoveManager>.Instance.moveCount == 0) {
                // With no moves left, the pocket-ball roll always passes.
                randRate = 100;
            }

            if (randRate >= UnityEngine.Random.Range(0, 100)) {

                if (pockeTballCandidate_block.Count > 0) {
                    temp = pockeTballCandidate_block[UnityEngine.Random.Range(0, pockeTballCandidate_block.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }

        // Pierrot, TopSpin and normal goals all read the shared collect_boomerang option, with a
        // default of 100.
        if (isCollectObstacleCandidate_pierrot) {
            int randRate = 100;
            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang").option_value);
                }
            }

            if (randRate >= UnityEngine.Random.Range(0, 100)) {
                if (pierrotCandidate_block.Count > 0) {
                    temp = pierrotCandidate_block[UnityEngine.Random.Range(0, pierrotCandidate_block.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }

        if (isCollectObstacleCandidate_topSpin) {
            int randRate = 100;
            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang").option_value);
                }
            }

            if (randRate >= UnityEngine.Random.Range(0, 100)) {
                if (topspinCandidate_block.Count > 0) {
                    temp = topspinCandidate_block[UnityEngine.Random.Range(0, topspinCandidate_block.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }

        if (isCollectObstacleCandidate_normal) {
            int randRate = 100;
            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "collect_boomerang").option_value);
                }
            }

            if (randRate >= UnityEngine.Random.Range(0, 100)) {
                if (normalCandidate_block.Count > 0) {
                    temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }


        // Pogo uses its own option, with a default of 50, again forced to 100 at zero moves.
        if (isPogo) {
            int randRate = 50;
            if (Singleton<NetworkManager>.Instance.gameOptionList != null) {
                if (Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "pogostick_boomerang") != null) {
                    randRate = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "pogostick_boomerang").option_value);
                }
            }

            if (Singleton<MoveManager>.Instance.moveCount == 0) {
                randRate = 100;
            }

            if (randRate >= UnityEngine.Random.Range(0, 100)) {
                if (pogoCandidate_block.Count > 0) {
                    temp = pogoCandidate_block[UnityEngine.Random.Range(0, pogoCandidate_block.Count)];
                } else {
                    isJackObstacleCandidate = true;
                }
            } else {
                isJackObstacleCandidate = true;
            }
        }


        // Fallback when no roll set temp: a random lifeTimeList block, else a random excluded
        // block, else flyBlock itself. Both flag branches follow this same order, so the result
        // can be a block the caller asked to exclude.
        if (temp == null) {
            if (isJackObstacleCandidate) {
                if (lifeTimeList.Count > 0) {
                    temp = lifeTimeList[UnityEngine.Random.Range(0, lifeTimeList.Count)];
                } else if (exceptBlock.Count > 0) {
                    temp = exceptBlock[UnityEngine.Random.Range(0, exceptBlock.Count)];
                } else {
					temp = flyBlock;
				}
            } else {
                if (lifeTimeList.Count > 0) {
                    temp = lifeTimeList[UnityEngine.Random.Range(0, lifeTimeList.Count)];
                } else if (exceptBlock.Count > 0) {
                    temp = exceptBlock[UnityEngine.Random.Range(0, exceptBlock.Count)];
                } else {
                    temp = flyBlock;
                }
            }
        }

        return temp;
    }
    /// <summary>
    /// Alternate picker that weights categories instead of following goals. The board is sorted
    /// into category lists, and each non-empty category adds its rate in copies of a code to
    /// ratingList. One code is drawn, then a second draw decides between that category and the
    /// normal-or-special fallback. exceptBlock is applied only when a list is used, and a result
    /// equal to flyBlock is replaced by a random excluded block if any exist.
    /// </summary>
    public HexaObject GetRandomBlockByFly1(HexaObject flyBlock,
        List<HexaObject> exceptBlock = null) {
        List<HexaObject> pockeTballCandidate_block = new List<HexaObject>();
        List<HexaObject> pierrotCandidate_block = new List<HexaObject>();
        List<HexaObject> topspinCandidate_block = new List<HexaObject>();
        List<HexaObject> legoCandidate_block = new List<HexaObject>();
        List<HexaObject> sandCandidate_block = new List<HexaObject>();
        List<HexaObject> normalCandidate_block = new List<HexaObject>();
        List<HexaObject> streakList = new List<HexaObject>();
        List<HexaObject> tickCandidate_block = new List<HexaObject>();

        // Rates stay 0 for absent categories. Present ones take GameManager's value when it is
        // non-zero, otherwise a built-in default.
        int poRate = 0;
        int jackRate = 0;
        int topRate = 0;
        int sandRate = 0;
        int legoRate = 0;
        int streakRate = 0;
        int tickRate = 0;
        HexaObject temp = null;

        // Same board range as GetRandomBlockByFly. Blocks in DestroyManager's delete list are
        // skipped here; excluded blocks are removed later, list by list.
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++) {
                HexaObject tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(i, j);
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(i, j);

                if (tempBlock != null && !Singleton<DestroyManager>.Instance._deleteList.Contains(tempBlock)) {
                    // Tick-layer blocks are counted here whatever else they are, so a block can be
                    // both in the tick list and in one of the lists below.
                    if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1
                        || tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2) {
                        tickCandidate_block.Add(tempBlock);
                    }

                    // Classification is first match wins: Normal block type, then obstacleType
                    // None, then Pierrot, TopSpin and PocketBall. Only blocks matching none of
                    // those reach the special-block test, so a non-normal block with obstacleType
                    // None lands in legoCandidate_block.
                    if (tempBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal) {
                        normalCandidate_block.Add(tempBlock);
                    } else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.None) {
                        legoCandidate_block.Add(tempBlock);
                    } else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
                        pierrotCandidate_block.Add(tempBlock);
                    } else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
                        topspinCandidate_block.Add(tempBlock);
                    } else if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
                        if (tempBlock.GetComponent<Pocket_Block>().isActive) {

                            pockeTballCandidate_block.Add(tempBlock);
                        } else {
                            // An inactive PocketBall is taken back out of the tick list it may
                            // have entered just above.
                            if (tickCandidate_block.IndexOf(tempBlock) != -1) {
                                tickCandidate_block.Remove(tempBlock);
                            }
                        }
                    } else if (tempBlock.hexaObjectAttribute.isSpecialBlock
                               && tempBlock != flyBlock
                               && tempBlock.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow) {
                        streakList.Add(tempBlock);
                    }
                }

                // Blocks on sand tiles, including pogo sand tiles, also enter the sand list,
                // independent of the classification above.
                if (tempTile != null) {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1
                        || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2
                        || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3
                        || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4
                        || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1
                        || tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        ) {
                        if (tempBlock != null) {

                            sandCandidate_block.Add(tempBlock);
                        }
                    }
                }
            }
        }

        // initRate ends as the largest rate among the present categories. It sets how strongly the
        // drawn category is favoured over the fallback.
        int initRate = 0;

        List<int> ratingList = new List<int>();


        // Codes: 3 Pierrot, 2 pocket ball, 4 TopSpin, 105 sand, 0 lego, 7 tick. Each category's
        // weight equals its rate.
        if (pierrotCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.jackRate != 0) {
                jackRate = Singleton<GameManager>.Instance.jackRate;
            } else {
                jackRate = 40;
            }

            if (initRate < jackRate) {
                initRate = jackRate;
            }
            // Example: Pierrot (40) and sand (80) present give 120 entries, so resultRand is 3
            // with chance 40/120 and 105 with chance 80/120, and initRate becomes 80.
            for (int i = 0; i < jackRate; i++) {
                ratingList.Add(3);
            }
        }

        if (pockeTballCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.poRate != 0) {
                poRate = Singleton<GameManager>.Instance.poRate;
            } else {
                poRate = 50;
            }

            if (initRate < poRate) {
                initRate = poRate;
            }

            for (int i = 0; i < poRate; i++) {
                ratingList.Add(2);
            }
        }

        if (topspinCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.topRate != 0) {
                topRate = Singleton<GameManager>.Instance.topRate;
            } else {
                topRate = 60;
            }

            if (initRate < topRate) {
                initRate = topRate;
            }
            for (int i = 0; i < topRate; i++) {
                ratingList.Add(4);
            }
        }

        if (sandCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.sandRate != 0) {
                sandRate = Singleton<GameManager>.Instance.sandRate;
            } else {
                sandRate = 80;
            }

            if (initRate < sandRate) {
                initRate = sandRate;
            }

            for (int i = 0; i < sandRate; i++) {
                ratingList.Add(105);
            }
        }

        if (legoCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.legoRate != 0) {
                legoRate = Singleton<GameManager>.Instance.legoRate;
            } else {
                legoRate = 100;
            }

            if (initRate < legoRate) {
                initRate = legoRate;
            }
            for (int i = 0; i < legoRate; i++) {
                ratingList.Add(0);
            }
        }

        if (tickCandidate_block.Count > 0) {
            if (Singleton<GameManager>.Instance.tickRate != 0) {
                tickRate = Singleton<GameManager>.Instance.tickRate;
            } else {
                tickRate = 80;
            }
            if (initRate < tickRate) {
                initRate = tickRate;
            }
            for (int i = 0; i < tickRate; i++) {
                ratingList.Add(7);
            }
        }


        // streakRate is the share left after the strongest category: 100 - 80 = 20 in the example
        // above. A rate of 100 or more makes it 0 or negative, which skips the second draw.
        streakRate = 100 - initRate;

        int resultRand = 0;

        // With an empty ratingList, resultRand stays 0, but that value is read only inside the
        // non-empty branch.
        if (ratingList.Count > 0) {
            resultRand = ratingList[UnityEngine.Random.Range(0, ratingList.Count)];
        }

        List<int> lastRandList = new List<int>();

        if (ratingList.Count > 0) {
            if (streakRate > 0) {

                // lastRandList holds streakRate copies of -4 and initRate copies of resultRand.
                // With 20 and 80, the fallback path (-4) is taken with chance 20/100.
                for (int i = 0; i < streakRate; i++) {
                    lastRandList.Add(-4);
                }
                for (int i = 0; i < initRate; i++) {
                    lastRandList.Add(resultRand);
                }

                int finalRand = lastRandList[UnityEngine.Random.Range(0, lastRandList.Count)];

                // -4 means the fallback: normal blocks minus excluded ones, then special blocks
                // minus excluded ones, then flyBlock.
                if (finalRand == -4) {

                    // The outer Count test runs before excluded blocks are removed. If every
                    // normal block is excluded, the inner chain moves on to the special list.
                    if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                } else {
                    // The drawn category is used: its list minus excluded blocks, then the same
                    // normal and special fallback. Exactly one of the following blocks runs, since
                    // resultRand holds a single code.
                    if (resultRand == 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                legoCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (legoCandidate_block.Count > 0) {
                            temp = legoCandidate_block[UnityEngine.Random.Range(0, legoCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }

                    // Pierrot category (code 3), with the same fallback chain.
                    if (resultRand == 3) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                pierrotCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (pierrotCandidate_block.Count > 0) {
                            temp = pierrotCandidate_block[UnityEngine.Random.Range(0, pierrotCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }

                    // TopSpin category (code 4), with the same fallback chain.
                    if (resultRand == 4) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                topspinCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (topspinCandidate_block.Count > 0) {
                            temp = topspinCandidate_block[UnityEngine.Random.Range(0, topspinCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }

                    // Pocket-ball category (code 2); only active pocket balls were collected into
                    // its list.
                    if (resultRand == 2) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                pockeTballCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (pockeTballCandidate_block.Count > 0) {
                            temp = pockeTballCandidate_block[UnityEngine.Random.Range(0, pockeTballCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }

                    // Sand category (code 105); the list can include blocks that are also in the
                    // other lists.
                    if (resultRand == 105) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                sandCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (sandCandidate_block.Count > 0) {
                            temp = sandCandidate_block[UnityEngine.Random.Range(0, sandCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }

                    // Tick category (code 7), with the same fallback chain.
                    if (resultRand == 7) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                tickCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (tickCandidate_block.Count > 0) {
                            temp = tickCandidate_block[UnityEngine.Random.Range(0, tickCandidate_block.Count)];
                        } else if (normalCandidate_block.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    normalCandidate_block.Remove(exceptBlock[i]);
                                }
                            }
                            if (normalCandidate_block.Count > 0) {
                                temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                            } else if (streakList.Count > 0) {
                                if (exceptBlock != null) {
                                    for (int i = 0; i < exceptBlock.Count; i++) {
                                        streakList.Remove(exceptBlock[i]);
                                    }
                                }
                                if (streakList.Count > 0) {
                                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                                } else {
                                    temp = flyBlock;
                                }
                            } else {
                                temp = flyBlock;
                            }
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    }
                }
            } else {
                // streakRate is 0 or below, so the drawn category is used directly, with the same
                // per-category fallbacks as above.
                if (resultRand == 0) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            legoCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (legoCandidate_block.Count > 0) {
                        temp = legoCandidate_block[UnityEngine.Random.Range(0, legoCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }

                if (resultRand == 3) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            pierrotCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (pierrotCandidate_block.Count > 0) {
                        temp = pierrotCandidate_block[UnityEngine.Random.Range(0, pierrotCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }

                if (resultRand == 4) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            topspinCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (topspinCandidate_block.Count > 0) {
                        temp = topspinCandidate_block[UnityEngine.Random.Range(0, topspinCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }

                if (resultRand == 2) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            pockeTballCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (pockeTballCandidate_block.Count > 0) {
                        temp = pockeTballCandidate_block[UnityEngine.Random.Range(0, pockeTballCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }

                if (resultRand == 105) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            sandCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (sandCandidate_block.Count > 0) {
                        temp = sandCandidate_block[UnityEngine.Random.Range(0, sandCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }

                if (resultRand == 7) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            tickCandidate_block.Remove(exceptBlock[i]);
                        }
                    }
                    if (tickCandidate_block.Count > 0) {
                        temp = tickCandidate_block[UnityEngine.Random.Range(0, tickCandidate_block.Count)];
                    } else if (normalCandidate_block.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                normalCandidate_block.Remove(exceptBlock[i]);
                            }
                        }
                        if (normalCandidate_block.Count > 0) {
                            temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                        } else if (streakList.Count > 0) {
                            if (exceptBlock != null) {
                                for (int i = 0; i < exceptBlock.Count; i++) {
                                    streakList.Remove(exceptBlock[i]);
                                }
                            }
                            if (streakList.Count > 0) {
                                temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                            } else {
                                temp = flyBlock;
                            }
                        } else {
                            temp = flyBlock;
                        }
                    } else if (streakList.Count > 0) {
                        if (exceptBlock != null) {
                            for (int i = 0; i < exceptBlock.Count; i++) {
                                streakList.Remove(exceptBlock[i]);
                            }
                        }
                        if (streakList.Count > 0) {
                            temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                        } else {
                            temp = flyBlock;
                        }
                    } else {
                        temp = flyBlock;
                    }
                }
            }

        } else {
            // No category is present: normal blocks, then special blocks, each minus excluded
            // ones, then flyBlock.
            if (normalCandidate_block.Count > 0) {
                if (exceptBlock != null) {
                    for (int i = 0; i < exceptBlock.Count; i++) {
                        normalCandidate_block.Remove(exceptBlock[i]);
                    }
                }
                if (normalCandidate_block.Count > 0) {
                    temp = normalCandidate_block[UnityEngine.Random.Range(0, normalCandidate_block.Count)];
                } else if (streakList.Count > 0) {
                    if (exceptBlock != null) {
                        for (int i = 0; i < exceptBlock.Count; i++) {
                            streakList.Remove(exceptBlock[i]);
                        }
                    }
                    if (streakList.Count > 0) {
                        temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                    } else {
                        temp = flyBlock;
                    }
                } else {
                    temp = flyBlock;
                }
            } else if (streakList.Count > 0) {
                if (exceptBlock != null) {
                    for (int i = 0; i < exceptBlock.Count; i++) {
                        streakList.Remove(exceptBlock[i]);
                    }
                }
                if (streakList.Count > 0) {
                    temp = streakList[UnityEngine.Random.Range(0, streakList.Count)];
                } else {
                    temp = flyBlock;
                }
            } else {
                temp = flyBlock;
            }
        }

        // When the chain ended at flyBlock, an excluded block is chosen instead if one exists, so
        // exceptBlock acts as a filter first and as a last resort afterwards.
        if (temp == flyBlock && exceptBlock != null && exceptBlock.Count > 0) {
            temp = exceptBlock[UnityEngine.Random.Range(0, exceptBlock.Count)];
        }

        return temp;

    }

    /// <summary>
    /// Reports whether the block at (_x, _y) is already part of a same-color match: a line of 3 or
    /// more along any of the three axes, or any of twelve four-cell shapes tested by NemoCheck_1_1
    /// to NemoCheck_12_1. Only removable blocks with a color other than None count, the cell itself
    /// included. An empty or non-qualifying cell returns false before any helper runs, which also
    /// keeps the helpers from reading a null block.
    /// </summary>
    public bool isStreak_1(int _x, int _y) {
        bool isMatch = false;

        if (Singleton<CreateManager>.Instance.SelectBlockData(_x, _y) != null &&
                Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.isRemoveAble &&
                Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None) {

            // The || chain stops at the first helper that finds a match, so the order affects only
            // how many checks run.
            isMatch = rowStreak_1_1(_x, _y) > 2 ||
            rowStreak_2_1(_x, _y) > 2 ||
            colStreak_1(_x, _y) > 2 ||
             NemoCheck_2_1(_x, _y) ||
            NemoCheck_3_1(_x, _y) ||
            NemoCheck_4_1(_x, _y) ||
            NemoCheck_5_1(_x, _y) ||
            NemoCheck_6_1(_x, _y) ||
            NemoCheck_7_1(_x, _y) ||
            NemoCheck_8_1(_x, _y) ||
            NemoCheck_9_1(_x, _y) ||
            NemoCheck_10_1(_x, _y) ||
            NemoCheck_1_1(_x, _y) ||
            NemoCheck_11_1(_x, _y) ||
            NemoCheck_12_1(_x, _y);

        }

        return isMatch;
    }
    /// <summary>
    /// Length of the same-color run through (_x, _y) on the vertical axis. It starts at 1 for the
    /// cell itself and extends Top and Down while the next cell has a tile and a removable block of
    /// that color. Example: matching blocks at (2, 2), (2, 4) and (2, 6) give 3 from any of them.
    /// The cell at (_x, _y) must hold a block, since its color is read first.
    /// </summary>
    public int colStreak_1(int _x, int _y) {

        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.Down);
        HexaObject tempBlock_down = null;

        // A tileless cell ends the walk when GetPositionType returns null; an empty or different
        // cell ends it through break.
        while (tempPos_up != null) {

            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {

            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.isRemoveAble && tempBlock_down.hexaObjectAttribute.colorType == curColorType) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.Down);
                result++;
            } else {
                break;
            }
        }

        return result;
    }
    /// <summary>
    /// Same count along the RightTop/LeftDown diagonal. Example: from even (2, 4) the walk visits
    /// (2, 3) and (3, 2) upward, and (1, 5) and (1, 6) downward.
    /// </summary>
    public int rowStreak_1_1(int _x, int _y) {

        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.LeftDown);
        HexaObject tempBlock_down = null;

        while (tempPos_up != null) {

            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {
            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.isRemoveAble && tempBlock_down.hexaObjectAttribute.colorType == curColorType) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.LeftDown);
                result++;
            } else {
                break;
            }
        }

        return result;
    }
    /// <summary>
    /// Same count along the LeftTop/RightDown diagonal.
    /// </summary>
    public int rowStreak_2_1(int _x, int _y) {

        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_down = null;

        while (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {
            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.isRemoveAble && tempBlock_down.hexaObjectAttribute.colorType == curColorType) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.RightDown);
                result++;
            } else {
                break;
            }
        }

        return result;
    }


    //완료 1
    private bool NemoCheck_1_1(int _x, int _y) {
        // Tests one four-cell shape: step Top, then RightTop, then Down, and require each cell
        // reached to have a tile and a removable block of the cell's color. From even (2, 6) the
        // path is (2, 4), (2, 3), (2, 5); with (2, 6), every pair of these four is adjacent except
        // (2, 6) and (2, 3). Every early return yields false.
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 2
    private bool NemoCheck_2_1(int _x, int _y) {
        // Path RightTop, Down, RightTop. From even (2, 6) it visits (2, 5), (2, 7) and (3, 6), a
        // cluster lying to the right of the cell.
        bool result = false;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }



        return true;
    }

    //완료 3
    private bool NemoCheck_3_1(int _x, int _y) {
        // Path RightDown, Down, LeftTop. From even (2, 6) it visits (2, 7), (2, 9) and (2, 8).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 4
    private bool NemoCheck_4_1(int _x, int _y) {
        // Path Down, LeftDown, Top. From even (2, 6) it visits (2, 8), (1, 9) and (1, 7).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Down);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }


    //완료 5
    private bool NemoCheck_5_1(int _x, int _y) {
        // Path LeftDown, LeftTop, RightTop. From even (2, 6) it visits (1, 7), (1, 6) and (1, 5).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 6
    private bool NemoCheck_6_1(int _x, int _y) {
        // Path LeftTop, Top, RightDown. From even (2, 6) it visits (1, 5), (1, 3) and (2, 4).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 7
    private bool NemoCheck_7_1(int _x, int _y) {
        // Path Top, RightDown, Down. From even (2, 6) it visits (2, 4), (2, 5) and (2, 7).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) { } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) { } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) { } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 8
    private bool NemoCheck_8_1(int _x, int _y) {
        // Path RightTop, Down, LeftDown. From even (2, 6) it visits (2, 5), (2, 7) and (2, 8).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 9
    private bool NemoCheck_9_1(int _x, int _y) {
        // Path RightDown, LeftDown, LeftTop. From even (2, 6) it visits (2, 7), (2, 8) and (1, 7).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 10
    private bool NemoCheck_10_1(int _x, int _y) {
        // Path Down, LeftTop, Top. From even (2, 6) it visits (2, 8), (1, 7) and (1, 5).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Down);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }

    //완료 11
    private bool NemoCheck_11_1(int _x, int _y) {
        // Path LeftDown, Top, RightTop. From even (2, 6) it visits (1, 7), (1, 5) and (2, 4).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }
        return true;
    }

    //완료 12
    private bool NemoCheck_12_1(int _x, int _y) {
        // Path LeftTop, RightTop, RightDown. From even (2, 6) it visits (1, 5), (2, 4) and (2, 5).
        bool result = false;
        HexaObjectDefine.ColorType curColorType = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.isRemoveAble && tempBlock_up.hexaObjectAttribute.colorType == curColorType) {
            } else {
                return result;
            }
        } else {
            return result;
        }


        return true;
    }












    /// <summary>
    /// Returns true at the first of the six neighbours, tried as Top, RightTop, RightDown, Down,
    /// LeftDown, LeftTop, that holds a swappable block with no fence between the two cells. A fence
    /// counts on either side: the cell's own isFence entry for that direction and the neighbour's
    /// entry for the opposite side, three indices away. An empty cell returns false. selectTile is
    /// read without a null test, so a block at (x, y) is expected to sit on a tile.
    /// </summary>
    public bool isStreakForSpecial(int x, int y) {

        if (Singleton<CreateManager>.Instance.SelectBlockData(x, y) != null) {
            DataPos addRandomPos;
            TileObject selectTile = Singleton<CreateManager>.Instance.SelectTileData(x, y);

            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.Top);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                // twoWayTile is non-null here, because GetPositionType returns only tiled cells.
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                // Top pairs isFence[0] on this tile with isFence[3] (DOWN) on the upper tile; the
                // other five directions pair the same way.
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[0] == false
                    && twoWayTile.isFence[3] == false) {
                    return true;
                }
            }
            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.RightTop);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[1] == false
                    && twoWayTile.isFence[4] == false) {

                    return true;
                }
            }
            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.RightDown);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[2] == false
                    && twoWayTile.isFence[5] == false) {

                    return true;

                }
            }
            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.Down);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[3] == false
                    && twoWayTile.isFence[0] == false) {

                    return true;

                }
            }
            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.LeftDown);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[4] == false
                    && twoWayTile.isFence[1] == false) {

                    return true;

                }
            }
            addRandomPos = Singleton<ObjectUtils>.Instance.GetPositionType(x, y, PositionType.LeftTop);
            if (addRandomPos != null) {
                HexaObject twoWay;
                twoWay = Singleton<CreateManager>.Instance.SelectBlockData(addRandomPos.x, addRandomPos.y);
                TileObject twoWayTile = Singleton<CreateManager>.Instance.SelectTileData(addRandomPos.x, addRandomPos.y);
                if (twoWay != null
                    && twoWay.hexaObjectAttribute.isSwapAble
                    && selectTile.isFence[5] == false
                    && twoWayTile.isFence[2] == false) {

                    return true;

                }
            }
        }
        return false;
    }

    /// <summary>
    /// Tests whether an occupied cell has four or more in a line, or any of ten four-cell shapes,
    /// made of colored, swappable blocks. Colors are not compared with one another or with the
    /// cell, and the cell itself only has to hold a block. Lines need more than 3, the cell
    /// included.
    /// </summary>
    public bool isStreak(int _x, int _y) {
        bool isMatch = false;

        if (Singleton<CreateManager>.Instance.SelectBlockData(_x, _y) != null) {
            isMatch = rowStreak_1(_x, _y) > 3 ||
                rowStreak_2(_x, _y) > 3 ||
                colStreak(_x, _y) > 3 ||
                NemoCheck_2(_x, _y) ||
                NemoCheck_3(_x, _y) ||
                NemoCheck_4(_x, _y) ||
                NemoCheck_5(_x, _y) ||
                NemoCheck_6(_x, _y) ||
                NemoCheck_7(_x, _y) ||
                NemoCheck_8(_x, _y) ||
                NemoCheck_9(_x, _y) ||
                NemoCheck_10(_x, _y) ||
                NemoCheck_1(_x, _y);

        }

        return isMatch;
    }

    /// <summary>
    /// Counts the cell plus the unbroken run of colored, swappable blocks above (Top steps) and
    /// below (Down steps). Unlike colStreak_1 it does not read the cell's own block, so an empty
    /// cell still returns at least 1.
    /// </summary>
    public int colStreak(int _x, int _y) {

        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.Down);
        HexaObject tempBlock_down = null;

        while (tempPos_up != null) {

            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Top);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {

            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_down.hexaObjectAttribute.isSwapAble) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.Down);
                result++;
            } else {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Version of colStreak along the RightTop/LeftDown diagonal.
    /// </summary>
    public int rowStreak_1(int _x, int _y) {
        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.LeftDown);
        HexaObject tempBlock_down = null;

        while (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {
            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_down.hexaObjectAttribute.isSwapAble) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.LeftDown);
                result++;
            } else {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Version of colStreak along the LeftTop/RightDown diagonal.
    /// </summary>
    public int rowStreak_2(int _x, int _y) {
        int result = 1;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;

        DataPos tempPos_down = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_down = null;

        while (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);

            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
                tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
                result++;
            } else {
                break;
            }
        }

        while (tempPos_down != null) {
            tempBlock_down = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_down.x, tempPos_down.y);

            if (tempBlock_down != null && tempBlock_down.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_down.hexaObjectAttribute.isSwapAble) {
                tempPos_down = GetPositionType(tempPos_down.x, tempPos_down.y, PositionType.RightDown);
                result++;
            } else {
                break;
            }
        }

        return result;
    }


    //완료 1
    private bool NemoCheck_1(int _x, int _y) {
        // Same path as NemoCheck_1_1 (Top, RightTop, Down), but each cell only needs a colored,
        // swappable block.
        bool result = false;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 2
    private bool NemoCheck_2(int _x, int _y) {
        // Path RightTop, Down, RightTop, as in NemoCheck_2_1, with the colored-and-swappable test.
        bool result = false;

        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 3
    private bool NemoCheck_3(int _x, int _y) {
        // Path RightTop, Down, LeftDown, the path of NemoCheck_8_1.
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 4
    private bool NemoCheck_4(int _x, int _y) {
        // Path RightDown, Down, LeftTop, the path of NemoCheck_3_1.
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }


    //완료 5
    private bool NemoCheck_5(int _x, int _y) {
        // Path RightDown, LeftDown, LeftTop, the path of NemoCheck_9_1.
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.RightDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 6
    private bool NemoCheck_6(int _x, int _y) {
        // Path LeftDown, Down, RightTop. From even (2, 6) it visits (1, 7), (1, 9) and (2, 8).
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftDown);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 7
    private bool NemoCheck_7(int _x, int _y) {
        // Path LeftTop, Down, RightDown. From even (2, 6) it visits (1, 5), (1, 7) and (2, 8).
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) { } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) { } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.RightDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) { } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 8
    private bool NemoCheck_8(int _x, int _y) {
        // Path LeftTop, Down, LeftTop. From even (2, 6) it visits (1, 5), (1, 7) and (1, 6), a
        // cluster lying to the left of the cell.
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.LeftTop);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 9
    private bool NemoCheck_9(int _x, int _y) {
        // Path Top, LeftDown, Down. From even (2, 6) it visits (2, 4), (1, 5) and (1, 7).
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftDown);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }

    //완료 10
    private bool NemoCheck_10(int _x, int _y) {
        // Path Top, LeftTop, Down. From even (2, 6) it visits (2, 4), (1, 3) and (1, 5).
        bool result = false;
        DataPos tempPos_up = GetPositionType(_x, _y, PositionType.Top);
        HexaObject tempBlock_up = null;
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.LeftTop);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        tempPos_up = GetPositionType(tempPos_up.x, tempPos_up.y, PositionType.Down);
        if (tempPos_up != null) {
            tempBlock_up = Singleton<CreateManager>.Instance.SelectBlockData(tempPos_up.x, tempPos_up.y);
            if (tempBlock_up != null && tempBlock_up.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && tempBlock_up.hexaObjectAttribute.isSwapAble) {
            } else {
                return result;
            }
        } else {
            return result;
        }

        return true;
    }























    /// <summary>
    /// Compares a color given as the integer value of a ColorType with the block at (_x, _y); an
    /// empty cell gives false. Example: a block whose colorType has integer value 2 matches only
    /// when _currentColor is 2.
    /// </summary>
    public bool checkBlock(int _currentColor, int _x, int _y) {
        bool result = false;

        HexaObject tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(_x, _y);

        if (tempBlock == null) {
            return false;
        }

        // The block is looked up a second time; the null test above makes the dereference valid.
        int blockColorIndex = (int)Singleton<CreateManager>.Instance.SelectBlockData(_x, _y).hexaObjectAttribute.colorType;

        if (_currentColor == blockColorIndex) {
            result = true;
        }

        return result;
    }
}
