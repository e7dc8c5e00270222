/*
 * Loads level layouts from a remote server into the map tool and writes them back. GetAllMapData
 * asks for every stored level id, and its callback adds stage slots, sets up the editor UI and
 * calls LoadMap for the saved level. LoadMap either reuses map text held in GameGlobalData or
 * posts a select for one gid; both routes end in LoadMapDataToShow, which unpacks the reply into
 * gameData and draws tiles, blocks and goals. SaveMap and ParseMapDataToString go the other way
 * and encode the selected level as a JSON command. Most methods pick their target through
 * currentLevel (1-based) and selectedSubLevel (1 for the main level, n for subLevel[n-2]), and
 * isDB picks one of three table or command names in every request built here.
 */
using BestHTTP;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class MaptoolManager : Singleton<MaptoolManager>
{
    /// <summary>
    /// Fills the level dropdown with one "LEVEL n" entry per loaded level, numbered from 1.
    /// levelTxt shows the saved level as a 1-based number, so savedLevel 4 shows "LEVEL 5". The
    /// options are cleared first, so repeated calls do not stack entries.
    /// </summary>
    void InitDropDown()
    {
        levelDropdown.ClearOptions();
        levelTxt.text = "LEVEL " + (Singleton<SavedLevel>.Instance.savedLevel + 1);

        for (int i = 0; i < totalLevel.Count; i++)
        {
            levelDropdown.options.Add(new Dropdown.OptionData("LEVEL " + (i + 1)));
        }
    }

    /// <summary>
    /// Rebuilds the drop-rate list for selectedLine of the selected level. It uses the same level
    /// choice as the rest of this class: selectedSubLevel 1 means the main level, and 3 means
    /// subLevel[1]. One entry is loaded per block in that line, by index.
    /// </summary>
    public void InitDropRateWindow()
    {
        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        // GameObject.Destroy takes effect only at the end of the frame. childCount therefore does
        // not shrink while this loop runs, and indexing by i reaches every old child.
        for (int i = 0; i < contents.childCount; i++)
        {
            GameObject.Destroy(contents.GetChild(i).gameObject);
        }

        // selectedLine must be a valid index into level.line.
        int number = level.line[selectedLine].blocks.Count;

        for (int i = 0; i < number; i++)
        {
            DropRateDataLoad(i);
        }
    }

    /// <summary>
    /// Copies the selected level's three star score thresholds and its move count into the input
    /// fields, then rebuilds the goal panel with one entry per goal object. goalInput needs at
    /// least three elements, and scoreGoal needs at least three values.
    /// </summary>
    public void LoadLevelGoal()
    {
        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        for (int i = 0; i < 3; i++)
        {
            goalInput[i].text = level.scoreGoal[i].ToString();
        }

        leftMoveInput.text = level.leftMove.ToString();

        // Same deferred-destroy pattern as InitDropRateWindow: old goal entries stay counted until
        // the frame ends, so the loop by index reaches each one.
        for (int i = 0; i < panel.childCount; i++)
        {
            GameObject.Destroy(panel.GetChild(i).gameObject);
        }
        for (int i = 0; i < level.goalObject.Count; i++)
        {
            CollectObjectDataLoad(i);
        }
    }

    /// <summary>
    /// Resets the selected level or sub-level to a blank board. The selection is cleared, every
    /// cell gets tile type 0 and the base block type itemLayerCount[0], and every line gets six
    /// drop entries. LoadLevelData then redraws from these values.
    /// </summary>
    public void ReturnDefaultState()
    {
        ClearAllLevelData();
        selectedSwitch = false;

        selectedBlockImage.gameObject.SetActive(false);
        panelBlockImage.gameObject.SetActive(false);
        // -1 marks that no block is selected, the same value LoadMap writes.
        selectedBlock = -1;

        TPLevel selectedLevel;
        if (selectedSubLevel == 1)
        {
            selectedLevel = totalLevel[currentLevel - 1];
        }
        else
        {
            selectedLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        for (int i = 0; i < selectedLevel.mapBoard.Count; i++)
        {
            MapBoard board = selectedLevel.mapBoard[i];
            board.tileSet = true;
            board.tileType = 0;
            board.blockSet = true;
            // This is the same index ParseDropBlockString produces for a basic block with
            // blockType -1 and colorType 0: itemLayerCount[0] + 0 * 8 + 0.
            board.blockType = itemLayerCount[0];
        }
        for (int i = 0; i < selectedLevel.line.Length; i++)
        {
            selectedLevel.line[i].blocks.Clear();
            // The six entries get consecutive colors itemLayerCount[0] + 1 to + 6 and a rate of 17
            // each. For example, with itemLayerCount[0] = 40 the colors are 41 to 46 and the rates
            // sum to 102.
            for (int j = 0; j < 6; j++)
            {
                selectedLevel.line[i].blocks.Add(new Blocks());
                selectedLevel.line[i].blocks[selectedLevel.line[i].blocks.Count - 1].blockColor = itemLayerCount[0] + j + 1;
                selectedLevel.line[i].blocks[selectedLevel.line[i].blocks.Count - 1].dropRate = 17;
            }
        }

        // Default goals are 50 moves, star thresholds of 10000, 20000 and 30000, and mode 0.
        selectedLevel.leftMove = 50;
        selectedLevel.scoreGoal[0] = 10000;
        selectedLevel.scoreGoal[1] = 20000;
        selectedLevel.scoreGoal[2] = 30000;

        selectedLevel.mode = 0;

        Singleton<CheckBox>.Instance.MapToolCheckBox(9);

        LoadLevelData(currentLevel);
    }

    /// <summary>
    /// Places a drop-point marker on every board cell listed in canDropPoint of the first nine
    /// lines of the selected level, so level.line must have at least nine entries. A cell that
    /// already has a child named "dropPointObject(Clone)" is skipped, so repeated calls do not
    /// stack markers on it.
    /// </summary>
    public void DropPointSprite()
    {
        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        for (int j = 0; j < 9; j++)
        {
            for (int k = 0; k < level.line[j].canDropPoint.Count; k++)
            {
                int targetBlock = level.line[j].canDropPoint[k];

                if (!mapBoard[targetBlock].transform.Find("dropPointObject(Clone)"))
                {
                    
                    // The marker is parented to the cell and then placed at a fixed world offset
                    // of -0.004 in x and +0.299 in y from the cell. SetAsLastSibling moves it to
                    // the end of the cell's child order.
                    Transform obj = Instantiate(dropPointObject).transform;
                    obj.parent = mapBoard[targetBlock].transform;


                    obj.position = new Vector2(mapBoard[targetBlock].transform.position.x - 0.004f, mapBoard[targetBlock].transform.position.y + 0.299f);
                    obj.SetAsLastSibling();
                    
                }
            }
        }
    }

    /// <summary>
    /// Starts loading one level. level is the 0-based index into totalLevel, and currentLevel
    /// becomes level + 1. The editor state is reset and selectedSubLevel is forced to 1, so the
    /// parse steps that follow write into the main level. If cached map text is present and
    /// savedSubLevel is 1, that text is shown at once. Otherwise a select request for the gid is
    /// posted, and OnRequestFinished1 handles the reply.
    /// </summary>
    public void LoadMap(int level)
    {
        // isServerNetworking is set here and cleared when the answer has been handled.
        if (isServerNetworking)
            return;
        
        // The loading text is shown in white. The failure path of OnRequestFinished1 starts
        // FadeOutLoadingText on it.
        loadingObject.GetComponent<Text>().color = Color.white;
        loadingObject.SetActive(true);

        //초기화
        loadingStart = true;
        isServerNetworking = true;
        // randomData is emptied here because LoadMapDataToShow sets it only when the reply holds
        // non-empty random_data. Without this, a level without random data would keep the previous
        // level's value.
        randomData = string.Empty;
        ClearAllLevelData();
        // The target level's sub-levels are dropped before loading, because LoadMapDataToShow
        // appends sub-levels from sub_cnt and would otherwise duplicate them.
        totalLevel[level].subLevel.Clear();
        selectedSwitch = false;
        selectedBlockImage.gameObject.SetActive(false);
        panelBlockImage.gameObject.SetActive(false);
        selectedBlock = -1;

        selectedSubLevel = 1;
        currentLevel = level + 1;

        if (GameGlobalData.mapToolData != string.Empty && Singleton<SavedLevel>.Instance.savedSubLevel == 1)
        {
            LoadMapDataToShow(GameGlobalData.mapToolData);
            // The cache is cleared only after LoadMapDataToShow returns. Inside that call
            // mapToolData is still set, so game_mode is taken from SavedLevel.savedMode instead of
            // the data.
            GameGlobalData.mapToolData = string.Empty;
        }
        else
        {
            // The request has the shape
            // {"cmd":"get_data","id":1,"params":{"op":"select","from":table,"where":{"gid":currentLevel}}}.
            // It is printed to text and posted as the form field "commands".
            JSONObject rootObj = new JSONObject(JSONObject.Type.OBJECT);
            rootObj.AddField("cmd", "get_data");
            rootObj.AddField("id", 1);

            JSONObject paramObj = new JSONObject(JSONObject.Type.OBJECT);
            paramObj.AddField("op", "select");
            if (isDB == 0)
            {
                paramObj.AddField("from", "spec_game_a");
            }
            else if (isDB == 1)
            {
                paramObj.AddField("from", "spec_game_b");
            }
            else
            {
                paramObj.AddField("from", "spec_game_c");
            }

            JSONObject whereObj = new JSONObject(JSONObject.Type.OBJECT);
            whereObj.AddField("gid", currentLevel);

            paramObj.AddField("where", whereObj);

            rootObj.AddField("params", paramObj);

            string descObj = rootObj.Print();

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("commands", descObj);

            CallforGameDataByBestHTTP1(dic);
        }
    }

    /// <summary>
    /// Requests the list of every level stored on the server, with the command name chosen by isDB.
    /// levelInfo is replaced with a fresh list here, and OnAllMapRequestFinished fills it through
    /// AccessLevelInfo.
    /// </summary>
    public void GetAllMapData()
    {
        levelInfo = new List<string>();

        JSONObject rootObj = new JSONObject(JSONObject.Type.OBJECT);
        if (isDB == 0)
        {
            rootObj.AddField("cmd", "get_game_all_a");
        }
        else if (isDB == 1)
        {
            rootObj.AddField("cmd", "get_game_all_b");
        }
        else
        {
            rootObj.AddField("cmd", "get_game_all_c");
        }
        rootObj.AddField("id", 0);

        string descObj = rootObj.Print();

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("commands", descObj);

        CallforAllGameDataByBestHTTP(dic);
    }

    /// <summary>
    /// Posts each non-null dictionary entry as a form field to serverURL; null values are logged
    /// and left out. The reply goes to OnAllMapRequestFinished.
    /// </summary>
    void CallforAllGameDataByBestHTTP(Dictionary<string, string> _obj)
    {
        HTTPRequest httprequest = new HTTPRequest(new Uri(serverURL), HTTPMethods.Post, OnAllMapRequestFinished);
        // 서버에 post로 데이터 보냄
        foreach (var field in _obj)
        {
            if (field.Value == null)
            {
                Debug.LogWarning(field.Key + " value is null");
                continue;
            }
            httprequest.AddField(field.Key, field.Value);
        }
        httprequest.Send();

    }

    /// <summary>
    /// Sorts the outcome into ret: 0 for a finished request with a success status, -1 for an error
    /// or a non-success status, and 1 for either kind of timeout. Only ret 0 continues to the setup
    /// below.
    /// </summary>
    void OnAllMapRequestFinished(HTTPRequest _request, HTTPResponse response)
    {
        int ret = 0;

        Debug.Log(_request.State);

        switch (_request.State)
        {
            case HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                { ret = 0; }
                else { ret = -1; }
                break;
            case HTTPRequestStates.Error:
                ret = -1;
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                ret = 1;
                break;
            case HTTPRequestStates.TimedOut:
                ret = 1;
                break;
        }

        if (ret == 0)
        {
            // AccessLevelInfo collects every "gid" string in the reply into levelInfo, and its
            // count decides how many stage slots are added.
            JSONObject jsonObject = new JSONObject(response.DataAsText);
            AccessLevelInfo(jsonObject);

            if (levelInfo == null)
                return;
            int number = levelInfo.Count;
            // One TPStage is added per full group of 15 levels, plus one more. For example, 31
            // gids gives 31 / 15 = 2 and adds 3 stages, and 0 gids still adds 1. Each stage
            // receives the current totalStage count, so indices continue from any stages already
            // present.
            int number2 = levelInfo.Count / 15;

            for (int i = 0; i < number2 + 1; i++)
            {
                totalStage.Add(new TPStage(totalStage.Count));
            }

            // The setup calls run in this order with totalLevel[0] as the current level data.
            // LoadMap then resets the board and loads the saved level over it.
            currentLevelData = totalLevel[0];
            InitAllItemImage();
            InitInputfiled();            
            InitDropDown();
            InitDropRateWindow();
            InitMapBoard();
            LoadLevelGoal();
            LoadMap(Singleton<SavedLevel>.Instance.savedLevel);
        }
        else
        {
            Debug.Log("error");
        }
    }

    /// <summary>
    /// Uses the same posting pattern as CallforAllGameDataByBestHTTP, but the reply goes to
    /// OnRequestFinished1, which loads one level's map.
    /// </summary>
    public void CallforGameDataByBestHTTP1(Dictionary<string, string> _obj)
    {
        HTTPRequest httprequest = new HTTPRequest(new Uri(serverURL), HTTPMethods.Post, OnRequestFinished1);
        // 서버에 post로 데이터 보냄
        foreach (var field in _obj)
        {
            if (field.Value == null)
            {
                Debug.LogWarning(field.Key + " value is null");
                continue;
            }
            httprequest.AddField(field.Key, field.Value);
        }
        httprequest.Send();
    }

    /// <summary>
    /// Uses the same ret classification as OnAllMapRequestFinished. On failure it clears
    /// isServerNetworking and fades out the loading text, so a later LoadMap call is not ignored.
    /// </summary>
    void OnRequestFinished1(HTTPRequest _request, HTTPResponse response)
    {
        int ret = 0;
        switch (_request.State)
        {
            case HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                { ret = 0; }
                else { ret = -1; }
                break;
            case HTTPRequestStates.Error:
                ret = -1;
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                ret = 1;
                break;
            case HTTPRequestStates.TimedOut:
                ret = 1;
                break;
        }

        if (ret == 0)
        {
            LoadMapDataToShow(response.DataAsText);
        }
        else
        {
            Debug.Log("error");
            isServerNetworking = false;
            StartCoroutine(FadeOutLoadingText());
        }
    }

    /// <summary>
    /// Turns one level's reply text, or the cached text, into editor state for
    /// totalLevel[currentLevel - 1]. AccessData rebuilds gameData from scratch. The method then
    /// draws the board and applies drop rates, goals, random data, sub-level count, star points,
    /// moves and game mode, ending with LoadLevelData to refresh the view.
    /// </summary>
    void LoadMapDataToShow (string result)
    {
        TPLevel level = totalLevel[currentLevel - 1];

        if (gameData != null)
        {
            gameData = null;
        }
        gameData = new Dictionary<string, string>();

        JSONObject jsonObject = new JSONObject(result);
        AccessData(jsonObject);

        // Map content is applied only when tile_data, block_data and drop_rate are all present and
        // non-null. Blocks are drawn only when tile_data is non-empty, and they are drawn before
        // the tiles.
        if (gameData.ContainsKey("tile_data") &&
            gameData.ContainsKey("block_data") &&
            gameData.ContainsKey("drop_rate") &&
            gameData["tile_data"] != null &&
            gameData["block_data"] != null &&
            gameData["drop_rate"] != null)
        {

            if (gameData["tile_data"] != string.Empty)
            {
                if (gameData["block_data"] != string.Empty)
                {
                    List<BlockDataObject> tempObj = Singleton<DataParsingManager>.Instance.ConvertTextToBlockDataObjectList(gameData["block_data"]);
                    DrawBlock(tempObj);
                }

                List<TileDataObject> tempObj1 = Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(gameData["tile_data"]);
                DrawTile(tempObj1);
            }

            List<List<BlockDataObject>> tempObj2 = null;

            // tempObj2 stays null when block_data_add is missing, null or empty, and
            // DrawExtraBlock is still called with it.
            if (gameData.ContainsKey("block_data_add") && gameData["block_data_add"] != null && gameData["block_data_add"].Length > 0)
            {
                tempObj2 = Singleton<DataParsingManager>.Instance.ConvertTextToExtraBlockDataObjectList(gameData["block_data_add"]);
            }
            dropString = gameData["drop_rate"];
            collectString = gameData["collect_data"];

            // An is_drop of "1" or "0" sets dropAtStart directly. Any other value, such as an
            // empty string, falls back to SavedLevel.savedDropAtStart.
            if (gameData["is_drop"] == "1")
            {
                level.dropAtStart = true;
            }
            else if (gameData["is_drop"] == "0")
            {
                level.dropAtStart = false;
            }
            else
            {
                level.dropAtStart = Singleton<SavedLevel>.Instance.savedDropAtStart;
            }

            DrawExtraBlock(tempObj2);

            ParseDropBlockString(dropString);
            ParseCollectObjectString(collectString);
        }

        if(gameData["random_data"] != null && gameData["random_data"] != string.Empty)
        {
            randomData = gameData["random_data"];
            ParseRandomDataString(randomData);
        }
        
        if (gameData.ContainsKey("sub_cnt"))
        {
            // New sub-levels are numbered from 2 to match selectedSubLevel, where 2 means
            // subLevel[0]. With sub_cnt 2 on an empty list, the first gets 0 + 2 = 2 and the
            // second 1 + 2 = 3. InitSubLevelDropDown runs whenever sub_cnt is present, even when
            // it is 0.
            int subCount = int.Parse(gameData["sub_cnt"]);

            if (subCount != 0)
            {
                for (int i = 0; i < subCount; i++)
                {
                    level.subLevel.Add(new TPLevel(totalLevel[currentLevel - 1].subLevel.Count + 2));
                }
            }

            InitSubLevelDropDown();
        }

        // star_point_1 to star_point_3 and moves overwrite the goals only when their key was
        // present. int.Parse throws on text that is not a whole number.
        if (gameData.ContainsKey("star_point_1"))
        {
            level.scoreGoal[0] = int.Parse(gameData["star_point_1"]);
        }
        if (gameData.ContainsKey("star_point_2"))
        {
            level.scoreGoal[1] = int.Parse(gameData["star_point_2"]);
        }
        if (gameData.ContainsKey("star_point_3"))
        {
            level.scoreGoal[2] = int.Parse(gameData["star_point_3"]);
        }
        if (gameData.ContainsKey("moves"))
        {
            level.leftMove = int.Parse(gameData["moves"]);
        }
        if (gameData.ContainsKey("game_mode"))
        {
            // game_mode from the data is used only when no cached map text is pending; with cached
            // text, the saved mode wins.
            if (GameGlobalData.mapToolData != string.Empty)
            {
                level.mode = Singleton<SavedLevel>.Instance.savedMode;
            }
            else
            {
                level.mode = int.Parse(gameData["game_mode"]);
            }
        }

        LoadLevelData(currentLevel);
    }

    /// <summary>
    /// Encodes the selected level or sub-level and posts it as an update of the row with gid
    /// currentLevel, in the table picked by isDB. OnRequestFinished reports the result. Block and
    /// tile text both come from mapBoard, and the extra blocks come from extraLine.
    /// </summary>
    public void SaveMap()
    {
        alertObject.SetActive(false);

        string blockDataString = string.Empty;
        string tileDataString = string.Empty;
        string extraBlockData = string.Empty;

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        blockDataString = ConvertBlockDataObjectListToText(level.mapBoard);
        tileDataString = ConvertTileDataObjectListToText(level.mapBoard);
        extraBlockData = ConvertBlockDataObjectListToText(level.extraLine);
        // These three calls run before dropString, collectString and randomData are read into the
        // JSON below.
        ConvertDropRateToText();
        ConvertCollectListToText();
        ConvertRandomDataToText();

        JSONObject rootObj = new JSONObject(JSONObject.Type.OBJECT);
        rootObj.AddField("cmd", "set_data");
        rootObj.AddField("id", 0);

        JSONObject paramObj = new JSONObject(JSONObject.Type.OBJECT);

        paramObj.AddField("op", "update");
        JSONObject whereObj = new JSONObject(JSONObject.Type.OBJECT);
        whereObj.AddField("gid", currentLevel);
        paramObj.AddField("where", whereObj);

        if (isDB == 0)
        {
            paramObj.AddField("from", "spec_game_a");
        }
        else if (isDB == 1)
        {
            paramObj.AddField("from", "spec_game_b");
        }
        else
        {
            paramObj.AddField("from", "spec_game_c");
        }

        // gid appears both in the where clause and in the data fields. game_mode goes in as a
        // number, while the score goals and moves go in as text.
        JSONObject datasObj = new JSONObject(JSONObject.Type.OBJECT);
        datasObj.AddField("gid", currentLevel);
        datasObj.AddField("block_data", blockDataString);
        datasObj.AddField("tile_data", tileDataString);
        datasObj.AddField("block_data_add", extraBlockData);
        datasObj.AddField("game_mode", level.mode);
        datasObj.AddField("drop_rate", dropString);
        datasObj.AddField("collect_data", collectString);
        datasObj.AddField("random_data", randomData);
        datasObj.AddField("star_point_1", level.scoreGoal[0].ToString());
        datasObj.AddField("star_point_2", level.scoreGoal[1].ToString());
        datasObj.AddField("star_point_3", level.scoreGoal[2].ToString());
        datasObj.AddField("moves", level.leftMove.ToString());
        datasObj.AddField("is_drop", level.dropAtStart);

        paramObj.AddField("datas", datasObj);

        rootObj.AddField("params", paramObj);

        string descObj = rootObj.Print();
        Debug.Log("string : " + descObj);

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("commands", descObj);

        CallforGameDataByBestHTTP(dic);
    }

    /// <summary>
    /// Builds the same kind of command as SaveMap but returns the printed JSON instead of sending
    /// it, and adds no "cmd" field. isMapExist chooses between an update with a gid where clause
    /// and an insert that carries gid in its data. is_drop is written as "1" or "0", the values
    /// LoadMapDataToShow checks for.
    /// </summary>
    public string ParseMapDataToString()
    {
        string blockDataString = string.Empty;
        string tileDataString = string.Empty;
        string extraBlockData = string.Empty;

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        blockDataString = ConvertBlockDataObjectListToText(level.mapBoard);
        tileDataString = ConvertTileDataObjectListToText(level.mapBoard);
        extraBlockData = ConvertBlockDataObjectListToText(level.extraLine);
        ConvertDropRateToText();
        ConvertCollectListToText();
        ConvertRandomDataToText();

        JSONObject rootObj = new JSONObject(JSONObject.Type.OBJECT);
        rootObj.AddField("id", 0);

        JSONObject paramObj = new JSONObject(JSONObject.Type.OBJECT);
        JSONObject whereObj;
        if (isMapExist)
        {
            paramObj.AddField("op", "update");
            whereObj = new JSONObject(JSONObject.Type.OBJECT);
            whereObj.AddField("gid", currentLevel);
            paramObj.AddField("where", whereObj);
        }
        else
        {
            paramObj.AddField("op", "insert");
        }

        if (isDB == 0)
        {
            paramObj.AddField("from", "spec_game_a");
        }
        else if (isDB == 1)
        {
            paramObj.AddField("from", "spec_game_b");
        }
        else
        {
            paramObj.AddField("from", "spec_game_c");
        }

        JSONObject datasObj = new JSONObject(JSONObject.Type.OBJECT);
        if (!isMapExist)
        {
            datasObj.AddField("gid", currentLevel);
        }

        datasObj.AddField("block_data", blockDataString);
        datasObj.AddField("tile_data", tileDataString);
        datasObj.AddField("block_data_add", extraBlockData);
        datasObj.AddField("game_mode", level.mode);
        datasObj.AddField("drop_rate", dropString);
        datasObj.AddField("collect_data", collectString);
        datasObj.AddField("random_data", randomData);
        datasObj.AddField("star_point_1", level.scoreGoal[0].ToString());
        datasObj.AddField("star_point_2", level.scoreGoal[1].ToString());
        datasObj.AddField("star_point_3", level.scoreGoal[2].ToString());
        datasObj.AddField("moves", level.leftMove.ToString());
        datasObj.AddField("is_drop", level.dropAtStart ? "1" : "0");
        // sub_cnt counts the sub-levels of the main level totalLevel[currentLevel - 1], even when
        // a sub-level is the one being encoded.
        datasObj.AddField("sub_cnt", totalLevel[currentLevel - 1].subLevel.Count);

        paramObj.AddField("datas", datasObj);

        rootObj.AddField("params", paramObj);

        string descObj = rootObj.Print();
        Debug.Log("string : " + descObj);

        return descObj;
    }

    /// <summary>
    /// Walks a parsed JSON tree depth first and appends the str value of every field named "gid" to
    /// levelInfo, in document order and at any depth inside objects and arrays. Nodes that are
    /// neither objects nor arrays are not walked further. levelInfo must be non-null before the
    /// first call.
    /// </summary>
    void AccessLevelInfo(JSONObject obj)
    {
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = obj.keys[i];
                    JSONObject j = obj.list[i];

                    if (key == "gid")
                    {
                        levelInfo.Add(j.str);                        
                    }

                    AccessLevelInfo(j);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    AccessLevelInfo(j);
                }
                break;
        }
    }

    /// <summary>
    /// Walks the tree depth first and copies the listed map fields into gameData by key.
    /// Dictionary.Add throws when a key repeats, so a reply holding the same field twice anywhere
    /// in the tree ends the load with an exception. sub_cnt is stored as the node's printed JSON
    /// form, and the other fields as their str value.
    /// </summary>
    void AccessData(JSONObject obj)
    {
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = obj.keys[i];
                    if (key == "sub_cnt")
                    {
                        gameData.Add(key, obj[i].ToString());
                    }

                    JSONObject j = obj.list[i];
                    if (key == "block_data")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "tile_data")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "block_data_add")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "game_mode")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "drop_rate")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "collect_data")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_1")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_2")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "star_point_3")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "moves")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "is_drop")
                    {
                        gameData.Add(key, j.str);
                    }
                    if (key == "random_data")
                    {
                        gameData.Add(key, j.str);
                    }

                    AccessData(j);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    AccessData(j);
                }
                break;
        }
    }

    /// <summary>
    /// Posts the save command built by SaveMap; the reply goes to OnRequestFinished.
    /// </summary>
    public void CallforGameDataByBestHTTP(Dictionary<string, string> _obj)
    {
        HTTPRequest httprequest = new HTTPRequest(new Uri(serverURL), HTTPMethods.Post, OnRequestFinished);
        // 서버에 post로 데이터 보냄
        foreach (var field in _obj)
        {
            if (field.Value == null)
            {
                Debug.LogWarning(field.Key + " value is null");
                continue;
            }
            httprequest.AddField(field.Key, field.Value);
        }
        httprequest.Send();
    }

    /// <summary>
    /// On success it logs the raw reply and shows "Saved Level[n] Data!" with n = currentLevel.
    /// Errors and timeouts only log "error".
    /// </summary>
    void OnRequestFinished(HTTPRequest _request, HTTPResponse response)
    {
        int ret = 0;

        Debug.Log(_request.State);

        switch (_request.State)
        {
            case HTTPRequestStates.Finished:
                if (_request.Response.IsSuccess)
                { ret = 0; }
                else { ret = -1; }
                break;
            case HTTPRequestStates.Error:
                ret = -1;
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                ret = 1;
                break;
            case HTTPRequestStates.TimedOut:
                ret = 1;
                break;
        }

        if (ret == 0)
        {
            Debug.Log("response.DataAsText : " + response.DataAsText);
            string str = "Saved Level[" + currentLevel + "] Data!";
            ShowConsole(str);
        }
        else
        {
            Debug.Log("error");
        }
    }

    /// <summary>
    /// Splits random data into groups with SEPARATOR_WITH_DROPBLOCKS, each group into units with
    /// SEPARATOR_OF_DROPBLOCKTYPE, and each unit into a key and a value with
    /// SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE. Groups 0, 1 and 2 go to temp1, temp2 and
    /// temp3, and later groups are ignored. A repeated key within one group throws from
    /// Dictionary.Add.
    /// </summary>
    public void ParseRandomDataString(string data)
    {
        if (data == null)
            return;

        string[] indexsWithObject = data.Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
        string[] typeAndRate;
        Dictionary<string, string> temp1 = new Dictionary<string, string>();        // daubbler
        Dictionary<string, string> temp2 = new Dictionary<string, string>();        // candyball
        Dictionary<string, string> temp3 = new Dictionary<string, string>();        // fruit

        for (int i = 0; i < indexsWithObject.Length; i++)
        {
            string[] indexUnits = indexsWithObject[i].Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);
            foreach (string value in indexUnits)
            {
                typeAndRate = value.Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, StringSplitOptions.RemoveEmptyEntries);
                if (i == 0)
                {
                    temp1.Add(typeAndRate[0], typeAndRate[1]);
                }
                else if (i == 1)
                { 
                    temp2.Add(typeAndRate[0], typeAndRate[1]);
                }
                else if (i == 2)
                {
                    temp3.Add(typeAndRate[0], typeAndRate[1]);
                }
            }
        }

        LoadDataToInputFiled(temp1, temp2, temp3);
    }

    /// <summary>
    /// Rebuilds the drop lists of the selected level's lines from text. SEPARATOR_OF_DROPPOINT
    /// splits without removing empty parts, so segment i maps to line i, and an empty segment
    /// leaves that line with no blocks. The segment count must not exceed the number of lines. Each
    /// entry holds a type part of three numbers (block, color, obstacle) and a drop rate.
    /// </summary>
    public void ParseDropBlockString(string data)             // 블록 드랍 변환
    {
        string[] blockObjects = data.Split(SEPARATOR_OF_DROPPOINT);
        LineDrop line;

        for (int i = 0; i < blockObjects.Length; i++)
        {
            var indexsWithObject = blockObjects[i].Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
            if (selectedSubLevel == 1)
            {
                line = totalLevel[currentLevel - 1].line[i];
            }
            else
            {
                line = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[i];
            }
            line.blocks.Clear();

            for (int j = 0; j < indexsWithObject.Length; j++)
            {
                var typeAndRate = indexsWithObject[j].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, StringSplitOptions.RemoveEmptyEntries);
                var indexs = typeAndRate[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);

                line.blocks.Add(new Blocks());
                int blockType = int.Parse(indexs[0]);
                int colorType = int.Parse(indexs[1]);
                int obstacleType = int.Parse(indexs[2]);

                // blockType is checked before obstacleType, so obstacleType decides only when
                // blockType lies outside -1 to 6. Basic blocks take eight slots per block type,
                // starting at itemLayerCount[0]. With itemLayerCount[0] = 40, block 1 color 2
                // gives 40 + 2 * 8 + 2 = 58, and block -1 color 0 gives 40. Combinations matching
                // no case keep the raw blockType as the color.
                if (blockType >= -1 && blockType <= 5)   // 기본
                {
                    blockType = itemLayerCount[0] + (blockType + 1) * 8 + colorType;
                }
                else if (blockType == 6)            // 젤리
                {
                    // The later cases add menu child counts in a fixed order, so each menu's items
                    // sit after those of the menus before it. Adding or removing a child in any of
                    // these menus shifts every later index.
                    blockType = itemLayerCount[0] + blockMenu.childCount - 1;
                }
                else if (obstacleType == 4)     // 잡블럭
                {
                    blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount
                        + poketMenu.childCount + legoMenu.childCount;
                }
                else if (obstacleType == 9)       //미니블럭
                {
                    blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount 
                        + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount;
                }
                else if (obstacleType == 10)       // TopSpin
                {
                    // TopSpin entries follow the mini-block index: color 0 gives that index + 1,
                    // and color 1 gives + 2.
                    blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount
                        + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + colorType + 1;
                }
                line.blocks[j].blockColor = blockType;

                // short.Parse throws on a rate that is not numeric or lies outside -32768 to
                // 32767.
                line.blocks[j].dropRate = short.Parse(typeAndRate[1]);
            }
        }
    }

    /// <summary>
    /// Uses the same scheme for goal entries of type and count, and rebuilds the selected level's
    /// goalObject list. Obstacle codes 0, 2, 3, 4, 7, 8 and 9 map to menu positions. Codes 7 and 8
    /// count from itemLayerCount[1]: with itemLayerCount[1] = 120, code 8 gives 119 and code 7
    /// gives 119 + webMenu.childCount. Null data leaves the existing goals untouched.
    /// </summary>
    public void ParseCollectObjectString(string data)           // 타깃 오브젝트 문자열 변환
    {
        if (data == null)
            return;

        string[] goalObjects = data.Split(SEPARATOR_WITH_DROPBLOCKS, StringSplitOptions.RemoveEmptyEntries);
        TPLevel selectedLevel;

        if (selectedSubLevel == 1)
        {
            selectedLevel = totalLevel[currentLevel - 1];
        }
        else
        {
            selectedLevel = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        selectedLevel.goalObject.Clear();

        for(int i = 0; i < goalObjects.Length; i++)
        {
            var numAndRate = goalObjects[i].Split(SEPARATOR_BETWEEN_DROPBLOCKTYPE_AND_DROPRATE, StringSplitOptions.RemoveEmptyEntries);
            var indexs = numAndRate[0].Split(SEPARATOR_OF_DROPBLOCKTYPE, StringSplitOptions.RemoveEmptyEntries);

            selectedLevel.goalObject.Add(new GoalObject());
            int blockType = int.Parse(indexs[0]);
            int colorType = int.Parse(indexs[1]);
            int obstacleType = int.Parse(indexs[2]);

            if (blockType >= -1 && blockType <= 5)   // 기본
            {
                blockType = itemLayerCount[0] + (blockType + 1) * 8 + colorType;
            }
            else if (blockType == 6)                    // 젤리
            {
                blockType = itemLayerCount[0] + blockMenu.childCount - 1;
            }
            else if (obstacleType == 0)             // 비스켓
            {
                blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount 
                    + poketMenu.childCount;
            }
            else if (obstacleType == 2)                 // 꿀
            {
                blockType = itemLayerCount[0] +  blockMenu.childCount + jackMenu.childCount;
            }
            else if (obstacleType == 3)        // 두꺼비
            {
                blockType = itemLayerCount[0] + blockMenu.childCount;
            }
            else if (obstacleType == 4)         // 잡블럭
            {
                blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount
                    + poketMenu.childCount + legoMenu.childCount;
            }
            else if (obstacleType == 7)                // 모찌
            {
                blockType = itemLayerCount[1] + webMenu.childCount - 1;
            }
            else if (obstacleType == 8)                        // 초콜렛
            {
                blockType = itemLayerCount[1] - 1;
            }
            else if (obstacleType == 9)       // 미니블럭
            {
                blockType = itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount
                    + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount;
            }
            selectedLevel.goalObject[i].objectType = blockType;
            selectedLevel.goalObject[i].numOfObject = short.Parse(numAndRate[1]);
        }
    }

    /// <summary>
    /// Encodes one board cell as a base64 string. BlockDataObjectTranslation fills a
    /// BlockDataObject from the cell, and BinaryWriter writes its fields in a fixed order. The byte
    /// layout follows that order and each field's declared type, so reordering the writes or
    /// changing a field type changes the encoded text.
    /// </summary>
    public string Serialize(MapBoard board)
    {
        string str = string.Empty;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);

            BlockDataObject myData = new BlockDataObject();

            BlockDataObjectTranslation(myData, board);

            writer.Write(myData.blockType);
            writer.Write(myData.colorType);
            writer.Write(myData.obstacleType);
            writer.Write(myData.positionX);
            writer.Write(myData.positionY);
            writer.Write(myData.isObstacle);
            writer.Write(myData.isSwappable);
            writer.Write(myData.isShufflable);
            writer.Write(myData.isDroppable);
            writer.Write(myData.modeIndex);

            writer.Write(myData.obstacleLayerType);

            writer.Flush();

            // After the flush, rewinding to position 0 and reading ms.Length bytes returns the
            // whole record written above.
            ms.Position = 0;
            BinaryReader reader = new BinaryReader(ms);
            byte[] bytes = reader.ReadBytes(Convert.ToInt32(ms.Length));
            str = Convert.ToBase64String(bytes);

            writer.Close();
            reader.Close();
        }
        return str;
    }

    /// <summary>
    /// Uses the same encoding as the MapBoard overload but is fed from an extra-line entry, so both
    /// produce records with the same field order.
    /// </summary>
    public string Serialize(ExtraLine xLine)
    {
        string str = string.Empty;
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);

            BlockDataObject myData = new BlockDataObject();

            BlockDataObjectTranslation(myData, xLine);

            writer.Write(myData.blockType);
            writer.Write(myData.colorType);
            writer.Write(myData.obstacleType);
            writer.Write(myData.positionX);
            writer.Write(myData.positionY);
            writer.Write(myData.isObstacle);
            writer.Write(myData.isSwappable);
            writer.Write(myData.isShufflable);
            writer.Write(myData.isDroppable);
            writer.Write(myData.modeIndex);
            writer.Write(myData.obstacleLayerType);

            writer.Flush();

            ms.Position = 0;
            BinaryReader reader = new BinaryReader(ms);
            byte[] bytes = reader.ReadBytes(Convert.ToInt32(ms.Length));
            str = Convert.ToBase64String(bytes);

            writer.Close();
            reader.Close();
        }
        return str;
    }

    /// <summary>
    /// Encodes a cell's tile layer the same way through TileDataObjectTranslation. It writes tile
    /// type, top layer, position, tile index and drop-start flag, in that order, before the base64
    /// step.
    /// </summary>
    public string SerializeTile(MapBoard board)
    {
        string str = string.Empty;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);

            TileDataObject myData = new TileDataObject();

            TileDataObjectTranslation(myData, board);

            writer.Write(myData.tileType);
            writer.Write(myData.topLayerType);
            writer.Write(myData.positionX);
            writer.Write(myData.positionY);
            writer.Write(myData.tileIndex);
            writer.Write(myData.isDropStartPoint);

            writer.Flush();

            ms.Position = 0;
            BinaryReader reader = new BinaryReader(ms);
            byte[] bytes = reader.ReadBytes(Convert.ToInt32(ms.Length));
            str = Convert.ToBase64String(bytes);

            writer.Close();
            reader.Close();
        }
        return str;
    }
}
