/*
 * Fills and animates the popup shown at the start of a level, whose goal display depends on
 * GameGlobalData.GAME_MODE. ShowPopup first runs InitPopup on GameGlobalData.collectList.
 * InitPopup hides every goal panel, then turns on the one whose slot count fits the mode and the
 * list, and fills each slot with a sprite from GetImageName and a target count. In tile mode the
 * first slot holds a sand-tile total from GetSandTileCount plus matching tiles parsed from
 * NetworkManager's sub-level data, and GetSandTileCount also sets isColorTile, which picks that
 * slot's icon. The isTween flag blocks show and close requests while a PopupTween animation runs;
 * the tween callbacks clear it and, on close, reset the shared popup state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InGameStartPopup : PopupSingleton<InGameStartPopup>
{
    /// <summary>
    /// Root object, turned on at the start of ShowPopup and turned off only when the close tween
    /// finishes.
    /// </summary>
    public GameObject Switch;
    public GameObject Main;
    /// <summary>
    /// True from the moment a show or close tween starts until its PopupTween callback runs. While
    /// it is set, ShowPopup and Close return at once, so two tweens can never overlap.
    /// </summary>
    bool isTween = false;

    /// <summary>
    /// Goal panels holding one to four slots. InitPopup hides all four and then turns on at most
    /// one.
    /// </summary>
    public GameObject Collect_1;
    public GameObject Collect_2;
    public GameObject Collect_3;
    public GameObject Collect_4;

    /// <summary>
    /// Panel shown only in score mode; it holds ScoreGoalText.
    /// </summary>
    public GameObject ScoreObj;

    /// <summary>
    /// Slot icons named col&lt;panel&gt;_&lt;slot&gt;. Each one pairs with the colT label of the
    /// same panel and slot below.
    /// </summary>
    public Image col1;
    public Image col2_1;
    public Image col2_2;
    public Image col3_1;
    public Image col3_2;
    public Image col3_3;
    public Image col4_1;
    public Image col4_2;
    public Image col4_3;
    public Image col4_4;

    /// <summary>
    /// Target-count labels for the slot icons above, in the same panel and slot order.
    /// </summary>
    public Text colT1;
    public Text colT2_1;
    public Text colT2_2;
    public Text colT3_1;
    public Text colT3_2;
    public Text colT3_3;
    public Text colT4_1;
    public Text colT4_2;
    public Text colT4_3;
    public Text colT4_4;

    /// <summary>
    /// Filled only in score mode with the star_point_1 target.
    /// </summary>
    public Text ScoreGoalText;

    /// <summary>
    /// Set only by GetSandTileCount, which clears it at the start of each count, so it reflects
    /// only the current board.
    /// </summary>
    bool isColorTile = false;

    /// <summary>
    /// Protected, so only this class and its subclasses can call the constructor.
    /// </summary>
    protected InGameStartPopup () {}


    /// <summary>
    /// Maps a goal description to its icon sprite. The block type is tested first, and the obstacle
    /// type is checked only when the block type matches none of the listed ones. If nothing
    /// matches, the result is null. Special-block sprites sit in runs of eight per block type,
    /// offset by the color's enum value. For example, Star with a color value of 2 reads
    /// SpecialBlock[10].
    /// </summary>
    Sprite GetImageName(HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType color, HexaObjectDefine.ObstacleType obstacleType)
    {
        Sprite sp = null;

        // Normal blocks index their own array directly by the color value.
        if (blockType == HexaObjectDefine.BlockType.Normal)
        {
            sp = ImageManager.Instance.NormalBlock[(int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Fly)
        {
            // Fly takes the first run of SpecialBlock, with offset 0.
            sp = ImageManager.Instance.SpecialBlock[(int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Star)
        {
            sp = ImageManager.Instance.SpecialBlock[8 + (int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Stripe1)
        {
            sp = ImageManager.Instance.SpecialBlock[16 + (int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            sp = ImageManager.Instance.SpecialBlock[24 + (int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            sp = ImageManager.Instance.SpecialBlock[32 + (int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Triangle)
        {
            sp = ImageManager.Instance.SpecialBlock[40 + (int)color];
        }
        else if (blockType == HexaObjectDefine.BlockType.Rainbow)
        {
            // Rainbow ignores the color and takes the one sprite after the six eight-wide runs (6
            // × 8 = 48).
            sp = ImageManager.Instance.SpecialBlock[48];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
        {
            sp = ImageManager.Instance.GoalUIImage[1];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Lego)
        {
            sp = ImageManager.Instance.GoalUIImage[3];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
        {
            sp = ImageManager.Instance.GoalUIImage[0];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
        {
            sp = ImageManager.Instance.SpinBlock[0];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Tick)
        {
            sp = ImageManager.Instance.GoalUIImage[5];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Pack)
        {
            sp = ImageManager.Instance.packImage[5];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Cushion)
        {
            sp = ImageManager.Instance.cushionBlockImage[0];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Bubble)
        {
            sp = ImageManager.Instance.GoalUIImage[14];
        }
        else if (obstacleType == HexaObjectDefine.ObstacleType.Bunny)
        {
            sp = ImageManager.Instance.BunnyImage;
        }

        // Null when no branch matched; callers assign it to the Image as is.
        return sp;
    }


    /// <summary>
    /// Rebuilds the goal display for the current game mode. Every panel and the score object are
    /// hidden first, so a panel left from an earlier call never stays visible; at most one is shown
    /// afterwards. Pocket-ball goals take their count from GameGlobalData.pocketBallCount, which is
    /// cast to short and written into the entry's collectCount before the label is set. Modes other
    /// than the four checked leave everything hidden.
    /// </summary>
    void InitPopup(List<CollectObject> _collectList)
    {
        Collect_1.SetActive(false);
        Collect_2.SetActive(false);
        Collect_3.SetActive(false);
        Collect_4.SetActive(false);

        ScoreObj.SetActive(false);

        // Collect mode uses panel N for a list of N goals, with slot i showing entry i. A list of
        // more than four entries, or an empty one, matches no branch and leaves all panels hidden.
        if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT)
        {
            // A null list returns here, so all panels stay hidden.
            if (null == _collectList)
                return;

            if (_collectList.Count == 1)
            {
                Collect_1.SetActive(true);

                if (_collectList.Count > 0)
                {
                    col1.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                _collectList[0].collectObjectType.colorType,
                                                _collectList[0].collectObjectType.obstacleType);

                    if(_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        // The pocket-ball target replaces the entry's stored count, so the label
                        // set just below shows pocketBallCount.
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT1.text = _collectList[0].collectCount.ToString();
                    }

                    // This runs for every entry type, so the label always ends up showing
                    // collectCount after any pocket-ball overwrite.
                    colT1.text = _collectList[0].collectCount.ToString();
                }
            }

            if (_collectList.Count == 2)
            {
                Collect_2.SetActive(true);

                if (_collectList.Count > 1)
                {
                    col2_1.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                _collectList[0].collectObjectType.colorType,
                                                _collectList[0].collectObjectType.obstacleType);

                    col2_2.sprite = GetImageName(_collectList[1].collectObjectType.blockType,
                                                    _collectList[1].collectObjectType.colorType,
                                                    _collectList[1].collectObjectType.obstacleType);

                    // Each slot is checked on its own, so any mix of pocket-ball and other goals
                    // is handled.
                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT2_1.text = _collectList[0].collectCount.ToString();
                    }

                    if (_collectList[1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[1].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT2_2.text = _collectList[1].collectCount.ToString();
                    }

                    colT2_1.text = _collectList[0].collectCount.ToString();
                    colT2_2.text = _collectList[1].collectCount.ToString();
                }
            }

            if (_collectList.Count == 3)
            {
                Collect_3.SetActive(true);

                if (_collectList.Count > 2)
                {
                    col3_1.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                _collectList[0].collectObjectType.colorType,
                                                _collectList[0].collectObjectType.obstacleType);

                    col3_2.sprite = GetImageName(_collectList[1].collectObjectType.blockType,
                                                    _collectList[1].collectObjectType.colorType,
                                                    _collectList[1].collectObjectType.obstacleType);

                    col3_3.sprite = GetImageName(_collectList[2].collectObjectType.blockType,
                                                    _collectList[2].collectObjectType.colorType,
                                                    _collectList[2].collectObjectType.obstacleType);

                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT3_1.text = _collectList[0].collectCount.ToString();
                    }

                    if (_collectList[1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[1].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT3_2.text = _collectList[1].collectCount.ToString();
                    }

                    if (_collectList[2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[2].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT3_3.text = _collectList[2].collectCount.ToString();
                    }

                    // The labels are written last, after every pocket-ball overwrite in this panel
                    // has happened.
                    colT3_1.text = _collectList[0].collectCount.ToString();
                    colT3_2.text = _collectList[1].collectCount.ToString();
                    colT3_3.text = _collectList[2].collectCount.ToString();
                }

            }

            if (_collectList.Count == 4)
            {
                Collect_4.SetActive(true);

                if (_collectList.Count > 3)
                {
                    col4_1.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                _collectList[0].collectObjectType.colorType,
                                                _collectList[0].collectObjectType.obstacleType);

                    col4_2.sprite = GetImageName(_collectList[1].collectObjectType.blockType,
                                                    _collectList[1].collectObjectType.colorType,
                                                    _collectList[1].collectObjectType.obstacleType);

                    col4_3.sprite = GetImageName(_collectList[2].collectObjectType.blockType,
                                                    _collectList[2].collectObjectType.colorType,
                                                    _collectList[2].collectObjectType.obstacleType);

                    col4_4.sprite = GetImageName(_collectList[3].collectObjectType.blockType,
                                                    _collectList[3].collectObjectType.colorType,
                                                    _collectList[3].collectObjectType.obstacleType);

                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_1.text = _collectList[0].collectCount.ToString();
                    }

                    if (_collectList[1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[1].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_2.text = _collectList[1].collectCount.ToString();
                    }

                    if (_collectList[2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[2].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_3.text = _collectList[2].collectCount.ToString();
                    }

                    if (_collectList[3].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[3].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_4.text = _collectList[3].collectCount.ToString();
                    }

                    colT4_1.text = _collectList[0].collectCount.ToString();
                    colT4_2.text = _collectList[1].collectCount.ToString();
                    colT4_3.text = _collectList[2].collectCount.ToString();
                    colT4_4.text = _collectList[3].collectCount.ToString();
                }

            }
        }
        else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_SCORE)
        {
            // Score mode shows only the score panel; no collect slot is used.
            ScoreObj.SetActive(true);

            // The target shown is star_point_1; for example, a value of 5000 gives "Get 5000
            // Score!".
            ScoreGoalText.text = "Get " + GameGlobalData.star_point_1.ToString() + " Score!";
        }
        else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
        {
            // Pogostic mode uses the single-slot panel with a fixed icon.
            Collect_1.SetActive(true);

            col1.sprite = ImageManager.Instance.GoalUIImage[4];

            // The count is a fixed string and does not come from level data.
            colT1.text = "1";
        }
        else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE)
        {
            // Tile mode adds the tiles declared in sub-level data to the sand tiles on the current
            // board.
            int subTileCount = 0;
            if (NetworkManager.Instance.subLevelInfo != null)
            {
                // Every sub-level entry whose gid equals NowPlayLevel adds its tiles, so several
                // matching entries are all summed.
                for (int i = 0; i < NetworkManager.Instance.subLevelInfo.Count; i++)
                {
                    if (NetworkManager.Instance.subLevelInfo[i].gid == GameGlobalData.NowPlayLevel)
                    {
                        // The entry's tile_data text is parsed into tile objects. A null or empty
                        // result adds nothing.
                        List<TileDataObject> _subList = DataParsingManager.Instance.ConvertTextToTileDataObjectList(NetworkManager.Instance.subLevelInfo[i].tile_data);

                        if (_subList != null && _subList.Count > 0)
                        {
                            for (int t = 0; t < _subList.Count; t++)
                            {
                                // 105 ~124
                                if (_subList[t].tileType >= 105 && _subList[t].tileType <= 124)
                                {
                                    // Counts tile types in the inclusive range 105 to 124. For
                                    // example, a sub-level with types 104, 105 and 124 adds 2.
                                    subTileCount++;
                                }
                            }
                        }
                    }
                }
            }


            // The sand-tile goal always takes the first slot and the collect goals shift one slot
            // right, so a list of N entries uses panel N+1. With three entries it uses Collect_4.
            // A list of four or more entries matches no branch and shows no panel.
            if (null == _collectList || _collectList.Count == 0)
            {
                Collect_1.SetActive(true);
                // GetSandTileCount runs before isColorTile is read, because the count call resets
                // and sets that flag. For example, 4 board sand tiles plus 2 sub-level tiles shows
                // 6.
                colT1.text = (GetSandTileCount()+ subTileCount).ToString();

                // Colored sand on the board picks a different icon from plain sand.
                if (isColorTile)
                {
                    col1.sprite = ImageManager.Instance.GoalUIImage[6];
                }
                else
                {
                    col1.sprite = ImageManager.Instance.GoalUIImage[2];
                }
            }
            else if (_collectList.Count == 1)
            {
                // One collect goal plus the sand slot needs the two-slot panel.
                Collect_2.SetActive(true);

                if (_collectList.Count > 0)
                {
                    colT2_1.text = (GetSandTileCount() + subTileCount).ToString();
                    // Set before the pocket-ball check so that branch can overwrite it.
                    colT2_2.text = _collectList[0].collectCount.ToString();

                    if (isColorTile)
                    {
                        col2_1.sprite = ImageManager.Instance.GoalUIImage[6];
                    }
                    else
                    {
                        col2_1.sprite = ImageManager.Instance.GoalUIImage[2];
                    }

                    // The collect goal sits in slot 2 because slot 1 holds the sand goal.
                    col2_2.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                    _collectList[0].collectObjectType.colorType,
                                                    _collectList[0].collectObjectType.obstacleType);

                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT2_2.text = _collectList[0].collectCount.ToString();
                    }
                }
            }
            else if (_collectList.Count == 2)
            {
                Collect_3.SetActive(true);

                if (_collectList.Count > 1)
                {
                    col3_2.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                    _collectList[0].collectObjectType.colorType,
                                                    _collectList[0].collectObjectType.obstacleType);

                    col3_3.sprite = GetImageName(_collectList[1].collectObjectType.blockType,
                                                    _collectList[1].collectObjectType.colorType,
                                                    _collectList[1].collectObjectType.obstacleType);

                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT3_2.text = _collectList[0].collectCount.ToString();
                    }

                    if (_collectList[1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[1].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT3_3.text = _collectList[1].collectCount.ToString();
                    }

                    // Computed here, before the isColorTile check below, because this call is what
                    // sets the flag.
                    colT3_1.text = (GetSandTileCount() + subTileCount).ToString();
                    colT3_2.text = _collectList[0].collectCount.ToString();
                    colT3_3.text = _collectList[1].collectCount.ToString();

                    if (isColorTile)
                    {
                        col3_1.sprite = ImageManager.Instance.GoalUIImage[6];
                    }
                    else
                    {
                        col3_1.sprite = ImageManager.Instance.GoalUIImage[2];
                    }
                }
            }
            else if (_collectList.Count == 3)
            {
                // Three collect goals plus the sand slot fill the four-slot panel.
                Collect_4.SetActive(true);

                if (_collectList.Count > 2)
                {
                    col4_2.sprite = GetImageName(_collectList[0].collectObjectType.blockType,
                                                    _collectList[0].collectObjectType.colorType,
                                                    _collectList[0].collectObjectType.obstacleType);

                    col4_3.sprite = GetImageName(_collectList[1].collectObjectType.blockType,
                                                    _collectList[1].collectObjectType.colorType,
                                                    _collectList[1].collectObjectType.obstacleType);

                    col4_4.sprite = GetImageName(_collectList[2].collectObjectType.blockType,
                                                    _collectList[2].collectObjectType.colorType,
                                                    _collectList[2].collectObjectType.obstacleType);

                    if (_collectList[0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[0].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_2.text = _collectList[0].collectCount.ToString();
                    }

                    if (_collectList[1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[1].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_3.text = _collectList[1].collectCount.ToString();
                    }

                    if (_collectList[2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        _collectList[2].collectCount = (short)GameGlobalData.pocketBallCount;
                        colT4_4.text = _collectList[2].collectCount.ToString();
                    }

                    // As in the smaller panels, the count comes before the isColorTile check that
                    // depends on it.
                    colT4_1.text = (GetSandTileCount() + subTileCount).ToString();
                    colT4_2.text = _collectList[0].collectCount.ToString();
                    colT4_3.text = _collectList[1].collectCount.ToString();
                    colT4_4.text = _collectList[2].collectCount.ToString();

                    if (isColorTile)
                    {
                        col4_1.sprite = ImageManager.Instance.GoalUIImage[6];
                    }
                    else
                    {
                        col4_1.sprite = ImageManager.Instance.GoalUIImage[2];
                    }
                }

            }

        }
    }

    /// <summary>
    /// Counts the sand tiles on the current board. It scans rows 0 through maxPositionY inclusive
    /// and columns 0 to 4 through CreateManager.SelectTileData(column, row), skipping null cells.
    /// Plain sand at levels 1 to 4 and colored or pogo sand at level 1 each add one, and only the
    /// colored kinds set isColorTile. For example, 3 plain Lv2 tiles and 1 Sand_Tile_RED_Lv1 return
    /// 4 with isColorTile true.
    /// </summary>
    int GetSandTileCount()
    {
        int count = 0;
        isColorTile = false;

        for(int w=0; w<CreateManager.Instance.maxPositionY+1; w++)
        {
            // Five columns are scanned per row, and the column index is passed first to
            // SelectTileData.
            for (int h = 0; h < 5; h++)
            {
                TileObject tileData = CreateManager.Instance.SelectTileData(h, w);

                if (tileData != null)
                {
                    if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4)
                    {
                        count++;
                    }
                    else if (
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        // Only one colored tile is needed for the flag; later plain tiles do not
                        // clear it.
                        count++;
                        isColorTile = true;
                    }
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Hides the base ShowPopup with new, so this version runs only when called through this type.
    /// It is ignored while a tween runs. Otherwise the goal display is filled before Switch is
    /// turned on, so the popup never appears with stale content. The open tween then starts with
    /// TweenComp as its completion callback.
    /// </summary>
    public new void ShowPopup()
    {
        if (isTween)
        {
            return;
        }

        InitPopup(GameGlobalData.collectList);

        // Set before the tween starts, so a second ShowPopup or Close during the opening animation
        // is dropped.
        isTween = true;

        // Marks the in-game start popup as the current popup in the shared POPUP_DEFINE state.
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMESTART;

        Switch.SetActive(true);

        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    /// <summary>
    /// Completion callback for the open tween. Clearing isTween lets Close run.
    /// </summary>
    public void TweenComp()
    {
        isTween = false;
    }

    /// <summary>
    /// Starts the close tween unless a tween is already running. That includes the open tween, so a
    /// close request during opening is dropped, not queued.
    /// </summary>
    public void Close()
    {
        if (isTween)
        {
            return;
        }

        isTween = true;

        GetComponent<PopupTween>().ClosePopup(TweenCompClose);
    }

    /// <summary>
    /// Callback for the close tween. Switch is hidden only now, after the animation. The shared
    /// popup state then goes back to None, and the popup blocker is turned off only when
    /// POPUP_DEFINE reports no popups left.
    /// </summary>
    public void TweenCompClose()
    {
        isTween = false;

        Switch.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;

        if (POPUP_DEFINE.IsEmpty())
            GameManager.Instance.popUpBlocker.SetActive(false);
    }
}
