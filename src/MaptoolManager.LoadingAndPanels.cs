/*
 * Translates saved level records into the editor's image-index scheme and rebuilds the level,
 * drop-rate and goal panels of the map tool from them. TileDataTranslration, BlockDataTranslration
 * and ExtraDataTranslration convert raw tile, block and obstacle codes into offsets into
 * blockImage. Those offsets only line up if InitAllItemImage has already filled blockImage in its
 * fixed menu order and set itemLayerCount, poketBallIndex and sandIndex. LoadLevelData then picks
 * the active level or sub-level and redraws goals, board cells and extra lines from the stored
 * data. The drop-rate and collect helpers share the line and level fields and assume that child
 * order under contents and panel matches list order.
 */
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;

public partial class MaptoolManager : Singleton<MaptoolManager>
{
    // 타일 레이어에 들어갈 오브젝트의 코드에 따라 각 오브젝트들의 데이터 타입을 치환해주는 함수
    public void TileDataTranslration(TileDataObject data, int listIndex)
    {
        // Sub-level 1 means the main level; sub-level n ≥ 2 is stored at subLevel[n - 2], so
        // sub-level 2 reads subLevel[0].
        TPLevel tpLevel;
        if (selectedSubLevel == 1) tpLevel = totalLevel[currentLevel - 1];
        else tpLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        MapBoard mapBoard = tpLevel.mapBoard[listIndex];
        mapBoard.tileSet = true;

        // Each raw tile code maps to a tile index from 0 to 21, for example 105 → 1 and 102 → 10.
        // LoadMapBoardData uses that index directly as a blockImage index. Codes not listed here
        // leave tileType unchanged while tileSet is still set to true.
        if (data.tileType == 101) mapBoard.tileType = 0;
        else if (data.tileType == 105) mapBoard.tileType = 1;
        else if (data.tileType == 106) mapBoard.tileType = 2;
        else if (data.tileType == 111) mapBoard.tileType = 3;
        else if (data.tileType == 112) mapBoard.tileType = 4;
        else if (data.tileType == 113) mapBoard.tileType = 5;
        else if (data.tileType == 114) mapBoard.tileType = 6;
        else if (data.tileType == 115) mapBoard.tileType = 7;
        else if (data.tileType == 116) mapBoard.tileType = 8;
        else if (data.tileType == 117) mapBoard.tileType = 9;
        else if (data.tileType == 102) mapBoard.tileType = 10;
        else if (data.tileType == 104) mapBoard.tileType = 11;
        else if (data.tileType == 103) mapBoard.tileType = 12;
        else if (data.tileType == 109) mapBoard.tileType = 13;
        else if (data.tileType == 110) mapBoard.tileType = 14;
        else if (data.tileType == 118) mapBoard.tileType = 15;
        else if (data.tileType == 119) mapBoard.tileType = 16;
        else if (data.tileType == 120) mapBoard.tileType = 17;
        else if (data.tileType == 121) mapBoard.tileType = 18;
        else if (data.tileType == 122) mapBoard.tileType = 19;
        else if (data.tileType == 123) mapBoard.tileType = 20;
        else if (data.tileType == 124) mapBoard.tileType = 21;

        // 타겟 타일일 경우 Goal Collect의 타겟 오브젝트 리스트에 추가
        if (data.tileType == 109 || data.tileType == 110 || data.tileType == 103 || data.tileType >= 118 && data.tileType <= 124)
        {
            while (tpLevel.pathFind.Count < data.tileIndex) tpLevel.pathFind.Add(-1);
            // pathFind is padded with -1 until it has tileIndex slots, and then slot tileIndex - 1
            // stores the board index. For example, tileIndex 3 on an empty list gives [-1, -1,
            // listIndex].
            tpLevel.pathFind[data.tileIndex - 1] = listIndex;
        }

        // Only top-layer codes 202 and 203 are recorded; both get the same top-layer image, the
        // first topMenu entry at itemLayerCount[2].
        if (data.topLayerType == 202 || data.topLayerType == 203)
        {
            mapBoard.topLayerSet = true;
            mapBoard.topLayerType = itemLayerCount[2];

            // Each tileIndex owns two warp slots: 202 takes the even slot and 203 the odd one. For
            // example, tileIndex 2 with 202 gives i = 3, so the value is stored in warpHole[2].
            // LoadMapBoardData relies on this even/odd split to choose the up or down image.
            int i = (data.tileIndex - 1) * 2 + data.topLayerType - 201;

            while (tpLevel.warpHole.Count < i) tpLevel.warpHole.Add(-1);
            tpLevel.warpHole[i - 1] = listIndex;
        }
    }

    /// <summary>
    /// Maps a block record onto a board cell's block and obstacle layers. The blockType range test
    /// runs first, so a record with blockType between -1 and 5 is never read as an obstacle block.
    /// </summary>
    public void BlockDataTranslration(BlockDataObject data, int listIndex)
    {
        TPLevel tpLevel;
        if (selectedSubLevel == 1) tpLevel = totalLevel[currentLevel - 1];
        else tpLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        MapBoard mapBoard = tpLevel.mapBoard[listIndex];
        mapBoard.blockSet = true;

        // The colored blocks take 8 slots per block type at the start of the block range. For
        // example, blockType 0 with colorType 3 gives itemLayerCount[0] + 8 + 3.
        if (data.blockType >= -1 && data.blockType <= 5) mapBoard.blockType = itemLayerCount[0] + (data.blockType + 1) * 8 + data.colorType;
        else if (data.obstacleType == 2)
        {
            // This offset skips blockMenu and jackMenu and lands at poketBallIndex, so poke balls
            // are colored entries in poketMenu. Their order is kept in poketBall at modeIndex - 1,
            // padded with -1.
            mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + data.colorType;

            while (tpLevel.poketBall.Count < data.modeIndex) tpLevel.poketBall.Add(-1);
            tpLevel.poketBall[data.modeIndex - 1] = listIndex;
        }
        else if (data.blockType == 6) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount - 1;
        else if (data.obstacleType == 0) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 3) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 4) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 5 || data.obstacleType == 6)
        {
            // Obstacle types 5 and 6 leave the cell with no block.
            mapBoard.blockSet = false;
            mapBoard.blockType = -1;
        }
        else if (data.obstacleType == 8) mapBoard.blockType = itemLayerCount[1] - 1;
        else if (data.obstacleType == 9) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount;
        else if (data.obstacleType == 10) mapBoard.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 + data.colorType;

        // obstacleLayerType 1 lands on the first clayMenu image (sandIndex), 7 on the last
        // clayMenu image, and 2–6 on webMenu children 1–5.
        if (data.obstacleLayerType == 1)
        {
            mapBoard.obstacleSet = true;

            mapBoard.obstacleType = itemLayerCount[1] + webMenu.childCount - 1;
        }
        else if (data.obstacleLayerType == 7)
        {
            mapBoard.obstacleSet = true;

            mapBoard.obstacleType = itemLayerCount[2] - 1;
        }
        else if (data.obstacleLayerType >= 2 && data.obstacleLayerType <= 6)
        {
            mapBoard.obstacleSet = true;

            mapBoard.obstacleType = itemLayerCount[1] + data.obstacleLayerType - 2;
        }
    }

    /// <summary>
    /// Handles cells beyond the main board, and only the block layer. listIndex 77 maps to
    /// extraLine[0]. Poke-ball order stores the full listIndex, which matches the index that
    /// LoadExtraLineData compares against.
    /// </summary>
    public void ExtraDataTranslration(BlockDataObject data, int listIndex)
    {
        TPLevel tpLevel;
        if (selectedSubLevel == 1) tpLevel = totalLevel[currentLevel - 1];
        else tpLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        ExtraLine extraLine = tpLevel.extraLine[listIndex - 77];
        extraLine.blockSet = true;

        if (data.blockType >= -1 && data.blockType <= 5) extraLine.blockType = itemLayerCount[0] + (data.blockType + 1) * 8 + data.colorType;
        else if (data.obstacleType == 2)
        {
            extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + data.colorType;

            while (tpLevel.poketBall.Count < data.modeIndex) tpLevel.poketBall.Add(-1);
            tpLevel.poketBall[data.modeIndex - 1] = listIndex;
        }
        else if (data.blockType == 6) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount - 1;
        else if (data.obstacleType == 0) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 3) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 4) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + data.modeIndex;
        else if (data.obstacleType == 5 || data.obstacleType == 6)
        {
            extraLine.blockSet = false;
            extraLine.blockType = -1;
        }
        else if (data.obstacleType == 8) extraLine.blockType = itemLayerCount[1] - 1;
        else if (data.obstacleType == 9) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount;
        else if (data.obstacleType == 10) extraLine.blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 + data.colorType;
    }

    /// <summary>
    /// Rebuilds one drop-rate row from saved data. The stored entry is replaced with the new live
    /// component, so later edits made in the input field update the level data directly.
    /// </summary>
    public void DropRateDataLoad(int index)
    {
        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        // The dropBlock prefab is expected to have an Image as child 0 and an InputField as child
        // 1.
        Transform temp = Instantiate(dropBlock).transform;

        temp.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = blockImage[line.blocks[index].blockColor];
        Blocks blockObject = temp.GetComponent<Blocks>();
        blockObject.blockColor = line.blocks[index].blockColor;
        blockObject.dropRate = line.blocks[index].dropRate;

        blockObject.input = temp.GetChild(1).GetComponent<InputField>();
        blockObject.input.text = blockObject.dropRate.ToString();
        blockObject.input.onValueChanged.AddListener(blockObject.ValueChanged);
        blockObject.input.onEndEdit.AddListener(blockObject.ModDropRate);

        line.blocks[index] = blockObject;

        temp.parent = contents;
    }

    /// <summary>
    /// Toggles a block color in the selected line's drop list. If the color is already present, its
    /// row is removed and the method returns. Otherwise a new row is added and every rate is reset
    /// to an even share.
    /// </summary>
    public void DropRateViewerCheck(int num)
    {
        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        if (line.blocks.Count != 0)
        {
            for (int i = 0; i < line.blocks.Count; i++)
            {
                if (line.blocks[i].blockColor == num)
                {
                    RemoveDropRateObject(i);
                    return;
                }
            }
        }

        Debug.Log("cc : " + num);
        Transform temp = Instantiate(dropBlock).transform;

        temp.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = blockImage[num];
        Blocks blockObject = temp.GetComponent<Blocks>();
        blockObject.blockColor = num;

        // The input field is assigned before DropRateCalculator runs below, because that method
        // writes to every row's input.text.
        line.blocks.Add(blockObject);

        blockObject.input = temp.GetChild(1).GetComponent<InputField>();
        blockObject.input.text = blockObject.dropRate.ToString();
        blockObject.input.onValueChanged.AddListener(blockObject.ValueChanged);
        blockObject.input.onEndEdit.AddListener(blockObject.ModDropRate);

        temp.parent = contents;

        DropRateCalculator();
        DropRateWindowSize();
    }

    /// <summary>
    /// Keeps the edited row's rate and splits what remains of 100 evenly among the other rows,
    /// using integer division. For example, 4 rows with the edited rate at 40 give 60 / 3 = 20
    /// each. With a rate of 50, they get 50 / 3 = 16 each, and the rates add up to 98.
    /// </summary>
    public void DropRateCalculator(int index)
    {
        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        int temp = 100 - line.blocks[index].dropRate;
        // With only one row there are no other rows to update, so the guard only avoids dividing
        // by zero.
        int numDropRate = line.blocks.Count > 1 ? temp / (line.blocks.Count - 1) : 0;

        for (int i = 0; i < line.blocks.Count; i++)
        {
            if (i == index) continue;

            line.blocks[i].dropRate = numDropRate;
        }

        for (int i = 0; i < line.blocks.Count; i++) line.blocks[i].input.text = line.blocks[i].dropRate.ToString();
    }

    /// <summary>
    /// Gives every row 100 / Count, using integer division. For example, 3 rows get 33 each.
    /// </summary>
    public void DropRateCalculator()
    {
        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        if (line.blocks.Count == 0) return;

        int whole = 100 / line.blocks.Count;

        for (int i = 0; i < line.blocks.Count; i++)
        {
            line.blocks[i].dropRate = whole;
            line.blocks[i].input.text = line.blocks[i].dropRate.ToString();
        }
    }

    public void DropRateWindowSize()
    {
        RectTransform rt = contents.gameObject.GetComponent<RectTransform>();

        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        // Up to 7 rows fit the base width of 250. Beyond that, width grows by 40 per child past
        // six. For example, 8 children give 250 + 80 = 330.
        if (line.blocks.Count > 7)
        {
            int temp = contents.childCount - 6;

            rt.offsetMax = new Vector2(250f + 40f * temp, 37.8f);
        }
        else rt.offsetMax = new Vector2(250f, 37.8f);
    }

    /// <summary>
    /// Expects the child order under contents to match line.blocks order, so index i removes both
    /// the data entry and its row.
    /// </summary>
    public void RemoveDropRateObject(int i)
    {
        if (selectedSubLevel == 1) line = totalLevel[currentLevel - 1].line[selectedLine];
        else line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[selectedLine];

        line.blocks.RemoveAt(i);
        DropRateCalculator();

        // Destroy takes effect at the end of the frame, so the row is still counted in
        // contents.childCount during the DropRateWindowSize call below.
        Destroy(contents.transform.GetChild(i).gameObject);

        DropRateWindowSize();
    }

    /// <summary>
    /// Toggles a goal object type for the current level. An existing entry is removed; otherwise a
    /// new row is added, up to a limit of 4 goals.
    /// </summary>
    public void CollectViewerCheck(int num)
    {
        if (selectedSubLevel == 1) level = totalLevel[currentLevel - 1];
        else level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        if (level.goalObject.Count != 0)
        {
            for (int i = 0; i < level.goalObject.Count; i++)
            {
                if (level.goalObject[i].objectType == num)
                {
                    RemoveCollectObject(i);
                    return;
                }
            }
        }

        if (level.goalObject.Count == 4) return;

        Transform temp = Instantiate(collectObject).transform;

        temp.GetChild(0).GetComponent<Image>().sprite = blockImage[num];
        GoalObject goalObject = temp.GetComponent<GoalObject>();
        goalObject.objectType = num;

        level.goalObject.Add(goalObject);

        goalObject.input = temp.GetChild(1).GetComponent<InputField>();
        goalObject.input.text = goalObject.numOfObject.ToString();
        goalObject.input.onValueChanged.AddListener(goalObject.ValueChanged);
        goalObject.input.onEndEdit.AddListener(goalObject.ModNumOfGoal);

        temp.parent = panel;
    }

    /// <summary>
    /// Expects the child order under panel to match level.goalObject order.
    /// </summary>
    public void RemoveCollectObject(int i)
    {
        if (selectedSubLevel == 1) level = totalLevel[currentLevel - 1];
        else level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        level.goalObject.RemoveAt(i);

        Destroy(panel.transform.GetChild(i).gameObject);
    }

    /// <summary>
    /// Like DropRateDataLoad, this replaces the stored goal entry with the newly created component,
    /// which is bound to the input field.
    /// </summary>
    public void CollectObjectDataLoad(int index)
    {
        if (selectedSubLevel == 1) level = totalLevel[currentLevel - 1];
        else level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        Transform temp = Instantiate(collectObject).transform;

        temp.GetChild(0).GetComponent<Image>().sprite = blockImage[level.goalObject[index].objectType];
        GoalObject goalObject = temp.GetComponent<GoalObject>();
        goalObject.objectType = level.goalObject[index].objectType;
        goalObject.numOfObject = level.goalObject[index].numOfObject;

        goalObject.input = temp.GetChild(1).GetComponent<InputField>();
        goalObject.input.text = goalObject.numOfObject.ToString();
        goalObject.input.onValueChanged.AddListener(goalObject.ValueChanged);
        goalObject.input.onEndEdit.AddListener(goalObject.ModNumOfGoal);

        level.goalObject[index] = goalObject;

        temp.parent = panel;
    }

    // Map Object의 자식인 9개의 프리팹 가로줄(Panel Line)에 있는 보드(Map Board)들을 리스트에 등록하고 초기화해주는 함수
    // Map Object의 자식으로 9개의 프리팹 가로줄이 아닌 맵 보드를 바로 붙일 시 GridLayout 컴포넌트를 활용하여 간단하게 구현할 수 있다.
    // 그게 유니티 문법적으로 이상적으로 보기엔 좋으나 프리팹 가로줄을 추가하여 구분지어주는 이유는 가로줄을 접어 맵 보드의 조작을 용이하게 하고
    // 차후 확장되었을 시 다른 가로줄을 조작하여 해당 기능을 써보도록 하기 위함
    private void InitMapBoard()
    {
        // Walks the nine row objects and assigns grid coordinates. Each board is appended to the
        // mapBoard list, so this must run only once.
        for (int z = 0; z < 9; z++)
        {
            Transform temp = mapPanelContents.GetChild(z);

            int zCount;
            // Rows with 9 cells get y = 0, 2, …, 16 and shorter rows start at 1, so their cells
            // sit between those of the full rows.
            if (temp.childCount == 9) zCount = 0;
            else zCount = 1;

            for (int i = 0; i < temp.childCount; i++)
            {
                MapBoard mapSizeButton = temp.GetChild(i).GetComponent<MapBoard>();
                mapBoard.Add(mapSizeButton);
                // x = z / 2 with integer division, so rows 0 and 1 share x = 0, rows 2 and 3 share
                // x = 1, and row 8 gets x = 4.
                mapSizeButton.x = z / 2;
                mapSizeButton.y = zCount;
                // listIndex equals the board's position in the list, which is the same index used
                // as listIndex by the translation methods and LoadMapBoardData.
                mapSizeButton.listIndex = mapBoard.Count - 1;

                mapSizeButton.blockSet = false;
                mapSizeButton.blockType = -1;
                mapSizeButton.tileSet = false;
                mapSizeButton.tileType = -1;

                zCount += 2;
            }
        }
    }

    // 레벨 데이터 불러오는 함수
    // Back To Level Select Button, Level Save Button, Parse Push, 동일 레벨 재클릭 시를 제외하고 호출됨
    public void LoadLevelData(int index)
    {
        poketBallAnnounceText.text = string.Empty;
        warpHoleAnnounceText.text = string.Empty;

        currentLevel = index;
        // Converts to 15 levels per stage, rounding up: levels 1–15 give stage 1, and level 16
        // gives stage 2.
        currentStage = (currentLevel + 14) / 15;

        string loadingText;
        if (selectedSubLevel == 1)
        {
            currentLevelData = totalLevel[index - 1];
            loadingText = "Loading Level[" + currentLevel + "] Complete.";
        }
        else
        {
            currentLevelData = totalLevel[index - 1].subLevel[selectedSubLevel - 2];
            loadingText = "Loading Level[" + currentLevel + " - " + selectedSubLevel + "] Complete.";
        }

        // The steps below all read currentLevel and selectedSubLevel, which must already be set by
        // this point.
        checkBox.ChangedLevelCheckBox();
        ShowConsole(loadingText);
        LoadLevelGoal();
        LoadMapBoardData();
        LoadExtraLineData();

        ShowPoketBallNum();
        ShowWarpHoleNum();

        // 모드를 선택하는 드랍다운 메뉴
        modeDropdown.value = currentLevelData.mode;

        UIButton.Instance.LineSelectButton(0);

        scrollBar.GetComponent<Scrollbar>().value = 0f;

        ScaleCheck();
        NumOfBlockCheck();
        DropPointSprite();
        
        // The randomData check below chooses between initializing random data and applying
        // existing data with the checkbox turned on.
        isServerNetworking = false;

        StartCoroutine(FadeOutLoadingText());

        if (randomData == string.Empty) InitRandomData();
        else
        {
            checkMark.isOn = true;
            IsApply(true);
        }
    }

    /// <summary>
    /// Stores the dropdown index as the mode of the main level, or of the selected sub-level.
    /// </summary>
    public void ModeSelectDropdown(int index)
    {
        if (selectedSubLevel == 1) totalLevel[currentLevel - 1].mode = index;
        else totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].mode = index;
    }

    // 사용자가 설정한 레벨 데이터를 로드해주는 함수
    // LoadLevelData()에서 호출됨
    private void LoadMapBoardData()
    {
        // Starts at -1 so that the first increment gives index 0. The loops visit cells in the
        // same order as InitMapBoard, so mapLoopCount matches each board's listIndex.
        int mapLoopCount = -1;

        TPLevel tempTotalLevel;
        if (selectedSubLevel == 1) tempTotalLevel = totalLevel[currentLevel - 1];
        else tempTotalLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < mapPanelContents.GetChild(i).childCount; j++)
            {
                mapLoopCount++;

                MapBoard load = tempTotalLevel.mapBoard[mapLoopCount];
                // Cells without a tile are skipped entirely, even if they have a block or obstacle
                // set.
                if (!load.tileSet) continue;

                Transform spawnPosition = mapPanelContents.GetChild(i).GetChild(j);

                //타일을 가장 아래에 위치
                if (load.blockSet)
                {
                    Transform tempBlockObject = Instantiate(blockInBoard).transform;

                    // 포켓볼에 넘버를 붙여주는 코드
                    // blockImage에 값이 pokeBallIndex ~ pokeBallIndex + 7 인 포켓볼에 Number가 붙어야 함
                    if (load.blockType >= poketBallIndex && load.blockType < poketBallIndex + 8)
                    {
                        // The number shown on a poke ball is its position k + 1 in poketBall.
                        for (int k = 0; k < tempTotalLevel.poketBall.Count; k++)
                        {
                            if (tempTotalLevel.poketBall[k] != mapLoopCount) continue;
                            
                            Transform textObject = Instantiate(numberingText).transform;

                            textObject.SetParent(tempBlockObject);
                            textObject.position = tempBlockObject.position;
                            textObject.GetComponent<Text>().text = (k + 1).ToString();
                        }
                    }

                    tempBlockObject.GetComponent<Image>().sprite = blockImage[load.blockType];
                    tempBlockObject.position = spawnPosition.position;
                    tempBlockObject.SetParent(spawnPosition);

                    // Sibling order builds up as follows: the block goes first, the obstacle is
                    // moved to index 1, and then the tile is put first. The result is tile, block,
                    // obstacle, and then the cell's own child.
                    tempBlockObject.SetAsFirstSibling();

                    if (load.obstacleSet)
                    {
                        Transform temp = Instantiate(blockInBoard).transform;

                        temp.SetParent(spawnPosition);
                        temp.position = spawnPosition.position;
                        temp.GetComponent<Image>().sprite = blockImage[load.obstacleType];

                        temp.SetSiblingIndex(1);                    
                    }
                }

                Transform tileObject = Instantiate(blockInBoard).transform;

                tileObject.GetComponent<Image>().sprite = blockImage[load.tileType];
                tileObject.position = spawnPosition.position;
                tileObject.SetParent(spawnPosition);

                tileObject.SetAsFirstSibling();
            }
        }

        // 타켓 타일 번호(패스파인드) 출력하는 코드
        for (int i = 0; i < tempTotalLevel.pathFind.Count; i++)
        {
            // pathFind entries are used directly as board indices; -1 padding entries are skipped.
            if (tempTotalLevel.pathFind[i] == -1) continue;
            // Child 0 of a loaded cell is its tile image, so the target number is drawn over the
            // tile.
            Transform temp = mapBoard[tempTotalLevel.pathFind[i]].transform.GetChild(0);

            Transform textObject = Instantiate(numberingText).transform;

            textObject.SetParent(temp);
            textObject.position = temp.position;

            textObject.GetComponent<Text>().text = (i + 1).ToString();

            pathFindText.Add(textObject);
        }

        //포탈 출구 뒤집기
        int whOrder;

        // Each warp pair shares a number: slots 0 and 1 show 1, and slots 2 and 3 show 2.
        for (int i = 0; i < tempTotalLevel.warpHole.Count; i++)
        {
            
            if (tempTotalLevel.warpHole[i] == -1) continue;
            Transform numTemp = mapBoard[tempTotalLevel.warpHole[i]].transform;

            Transform temp = Instantiate(blockInBoard).transform;

            temp.SetParent(numTemp);
            temp.position = numTemp.position;

            // After SetParent the new image is last. Index childCount - 2 moves it just before the
            // cell's former last child.
            temp.SetSiblingIndex(numTemp.childCount - 2);

            // 0 , 2 , 4 , 6 Warp Up
            // 1 , 3 , 5 , 7 Warp Down
            if (i % 2 == 0)
            {
                // Even slots are drawn with the cell's stored top-layer image, and odd slots with
                // warpHoleDownImage.
                whOrder = tempTotalLevel.mapBoard[tempTotalLevel.warpHole[i]].topLayerType;
                temp.GetComponent<Image>().sprite = blockImage[whOrder];
            }       
            else
            {
                temp.GetComponent<Image>().sprite = warpHoleDownImage;
            }

            Transform textObject = Instantiate(numberingText).transform;

            textObject.parent = temp;
            textObject.SetParent(temp);
            textObject.position = temp.position;

            textObject.GetComponent<Text>().text = (i / 2 + 1).ToString();
        }
    }

    /// <summary>
    /// Creates one row of 9 cells for every 9 extraLine entries. Integer division means any
    /// leftover entries get no row.
    /// </summary>
    public void LoadExtraLineData()
    {
        TPLevel tempTotalLevel;
        if (selectedSubLevel == 1) tempTotalLevel = totalLevel[currentLevel - 1];
        else tempTotalLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        for (int i = 0; i < tempTotalLevel.extraLine.Count / 9; i++)
        {
            Transform newLine = Instantiate(extraLineObject).transform;
            newLine.SetParent(mapPanelContents);
            if (i == 0)
            {
                Vector2 startPosition = mapPanelContents.GetChild(0).GetChild(0).position;

                // The first extra row is placed at a fixed world offset from the first board cell.
                newLine.position = new Vector2(startPosition.x + 2.47f, startPosition.y - 2.365f);
            }
            else
            {
                // The new row is now the last child, so childCount - 2 is the previous row, and
                // each new row is placed 37.2 above it in local space.
                Vector2 startPosition = mapPanelContents.GetChild(mapPanelContents.childCount - 2).localPosition;

                newLine.localPosition = new Vector2(startPosition.x, startPosition.y + 37.2f);
            }

            for (int j = 0; j < 9; j++)
            {
                // Extra cells continue numbering after the main board. For a 77-cell board, row 0
                // column 0 gets index 77, which is also the value ExtraDataTranslration stores for
                // poke balls.
                int index = tempTotalLevel.mapBoard.Count + i * 9 + j;
                ExtraLine extraStart = tempTotalLevel.extraLine[index - tempTotalLevel.mapBoard.Count];

                Transform ex = newLine.GetChild(j);
                // Writes y as the row and x as the column to both the stored data and the
                // on-screen cell component.
                extraStart.y = ex.GetComponent<ExtraLine>().y = i;
                extraStart.x = ex.GetComponent<ExtraLine>().x = j;
                ex.GetComponent<ExtraLine>().listIndex = index;

                if (!extraStart.blockSet) continue;

                Transform tempBlockObject = Instantiate(blockInBoard).transform;

                tempBlockObject.GetComponent<Image>().sprite = blockImage[extraStart.blockType];
                tempBlockObject.position = ex.position;
                tempBlockObject.SetParent(ex);

                // 포켓볼에 넘버를 붙여주는 코드
                // blockImage에 값이 pokeBallIndex ~ pokeBallIndex + 7 인 포켓볼에 Number가 붙어야 함
                if (extraStart.blockType >= poketBallIndex && extraStart.blockType < poketBallIndex + 8)
                {
                    for (int k = 0; k < tempTotalLevel.poketBall.Count; k++)
                    {
                        if (tempTotalLevel.poketBall[k] != index) continue;

                        Transform textObject = Instantiate(numberingText).transform;

                        textObject.SetParent(tempBlockObject);
                        textObject.position = tempBlockObject.position;

                        Text text = textObject.GetComponent<Text>();
                        text.text = (k + 1).ToString();
                    }
                }
            }
        }
        
        // The window is resized after all extra rows exist, so their number is taken into account.
        MapBoardWindowSize();
    }

    // 이전 레벨 데이터를 초기화해주는 함수
    private void ClearMapBoard()
    {
        // Destroys every child of each cell except the last one, which removes the tile, block,
        // obstacle and warp images that loading added. The pathFind number labels are children of
        // those images, so clearing the list drops only references.
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < mapPanelContents.GetChild(i).childCount; j++)
            {
                Transform panelLineTemp = mapPanelContents.GetChild(i).GetChild(j);

                for (int k = 0; k < panelLineTemp.childCount - 1; k++)
                    Destroy(panelLineTemp.GetChild(k).gameObject);
            }
        }

        pathFindText.Clear();
    }

    private void ClearExtraLine()
    {
        // Iterates backward and destroys every child of mapPanelContents at index 10 and above.
        for (int i = mapPanelContents.childCount - 1; i > 9; i--) Destroy(mapPanelContents.GetChild(i).gameObject);
    }

    // 모든 타일이미지 Initialize
    private void InitAllItemImage()
    {
        // Builds blockImage in a fixed order that the translation offsets depend on. The order is
        // tiles, blockMenu, jackMenu, poketMenu, legoMenu, topSpinMenu, cushion, eggMenu, web,
        // clayMenu and topMenu. itemLayerCount[0], [1], [2] and [3] mark where the block,
        // web-rest, top and end segments begin.
        InitTileImage();

        itemLayerCount[0] = blockImage.Count;

        pathFindIndex = blockImage.Count - 10;

        InitBlockImage(blockMenu);
        InitBlockImage(jackMenu);
        poketBallIndex = blockImage.Count;
        InitBlockImage(poketMenu);
        InitBlockImage(legoMenu);
        InitBlockImage(topSpinMenu);

        blockImage.Add(cushion.GetComponent<Image>().sprite);
        int cushionIndex = blockImage.Count - 1;
        // cushionIndex is a local variable captured by the delegate, so the button always passes
        // the index the cushion had when it was added.
        cushion.GetComponent<Button>().onClick.AddListener(delegate { ClickObject(cushionIndex); });

        InitBlockImage(eggMenu);

        blockImage.Add(webMenu.GetChild(0).GetComponent<Image>().sprite);
        int webIndex = blockImage.Count - 1;
        webMenu.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(webIndex); });

        //obstacle Block End
        itemLayerCount[1] = blockImage.Count;
        
        for (int i = 1; i < webMenu.childCount; i++)
        {
            blockImage.Add(webMenu.GetChild(i).GetComponent<Image>().sprite);
            // j is declared inside the loop, so each delegate captures its own copy and each web
            // button passes its own image index.
            int j = blockImage.Count - 1;
            webMenu.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(j); });
        }

        // sandIndex marks the first clayMenu image, which is the index BlockDataTranslration gives
        // obstacleLayerType 1.
        sandIndex = blockImage.Count;
        InitBlockImage(clayMenu);

        itemLayerCount[2] = blockImage.Count;
        
        InitBlockImage(topMenu);

        itemLayerCount[3] = blockImage.Count;
    }

    /// <summary>
    /// Appends every child sprite of parent in child order. Each button is wired to ClickObject
    /// with the index its sprite received.
    /// </summary>
    private void InitBlockImage(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            blockImage.Add(parent.GetChild(i).GetComponent<Image>().sprite);
            int imageIndex = blockImage.Count - 1;
            parent.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(imageIndex); });
        }
    }

    private void InitTileImage()
    {
        // Tile images go in the order tileMenu children 0–2, all colorTileMenu children, tileMenu
        // children 4–8, then all colorTilePogoMenu children. tileMenu child 3 is not added here.
        for (int i = 0; i < 3; i++)
        {
            blockImage.Add(tileMenu.GetChild(i).GetComponent<Image>().sprite);
            int imageIndex = blockImage.Count - 1;
            tileMenu.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(imageIndex); });
        }

        for (int i = 0; i < colorTileMenu.childCount; i++)
        {
            blockImage.Add(colorTileMenu.GetChild(i).GetComponent<Image>().sprite);
            int imageIndex = blockImage.Count - 1;
            colorTileMenu.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(imageIndex); });
        }

        for (int i = 4; i < 9; i++)
        {
            blockImage.Add(tileMenu.GetChild(i).GetComponent<Image>().sprite);
            int imageIndex = blockImage.Count - 1;
            tileMenu.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(imageIndex); });
        }

        for (int i = 0; i < colorTilePogoMenu.childCount; i++)
        {
            blockImage.Add(colorTilePogoMenu.GetChild(i).GetComponent<Image>().sprite);
            int imageIndex = blockImage.Count - 1;
            colorTilePogoMenu.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate { ClickObject(imageIndex); });
        }
    }

    // 모든 인풋필드를 초기화하는 함수
    private void InitInputfiled()
    {
        // goalInputfield and weightInputfield are overwritten on each pass. Each listener is bound
        // to that pass's component, so the three fields each call their own handler.
        for (int i = 0; i < 3; i++)
        {
            goalInput[i] = goals.GetChild(i).GetComponent<InputField>();
            goalInputfield = goals.GetChild(i).GetComponent<GoalInputfield>();
            goalInput[i].onValueChanged.AddListener(goalInputfield.ValueChanged);
            goalInput[i].onEndEdit.AddListener(goalInputfield.ScoreGoal);

            weightInput[i] = scoreWeightTransform.GetChild(i).GetComponent<InputField>();
            weightInputfield = scoreWeightTransform.GetChild(i).GetComponent<ScoreWeightInput>();
            weightInput[i].onValueChanged.AddListener(weightInputfield.ValueChanged);
            weightInput[i].onEndEdit.AddListener(weightInputfield.ScoreWeight);
        }

        leftMoveInput.onValueChanged.AddListener(ValueChanged);
        leftMoveInput.onEndEdit.AddListener(LeftMove);
    }
}
