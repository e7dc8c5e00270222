using BestHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MaptoolManager : Singleton<MaptoolManager> {
    #region 서브레벨
    /// <summary>
    /// Rebuilds the sub-level dropdown for the current level: entry 0 is the main level "N - 1" and
    /// entry i is sub-level i+1, labelled "N - (i+1)" as in SubLevelPlus.
    /// </summary>
    public void InitSubLevelDropDown() {
        subLevelDropdown.ClearOptions();
        for(int i=1; i<=totalLevel[currentLevel-1].subLevel.Count+1; ++i) {
            subLevelDropdown.options.Add(new Dropdown.OptionData(string.Empty + currentLevel + " - " + i));
        }
        subLevelDropdown.value = selectedSubLevel - 1;
        subLevelDropdown.RefreshShownValue();
    }

    /// <summary>
    /// Sub-level dropdown handler. Index 0 reloads the main level; any other index loads that
    /// sub-level's row (gid, order = index+1) from the sub table into a fresh TPLevel, so unsaved
    /// edits of the level being left are dropped, as with LoadMap.
    /// </summary>
    public void SubLevelSelect(int index) {
        if(isServerNetworking || index + 1 == selectedSubLevel)
            return;
        if(index == 0) {
            LoadMap(currentLevel - 1);
            return;
        }
        loadingObject.GetComponent<Text>().color = Color.white;
        loadingObject.SetActive(true);
        loadingStart = true;
        isServerNetworking = true;
        randomData = string.Empty;
        ClearAllLevelData();
        selectedSwitch = false;
        selectedBlockImage.gameObject.SetActive(false);
        panelBlockImage.gameObject.SetActive(false);
        selectedBlock = -1;

        selectedSubLevel = index + 1;
        totalLevel[currentLevel-1].subLevel[index-1] = new TPLevel(selectedSubLevel);

        JSONObject rootObj = new JSONObject(JSONObject.Type.OBJECT);
        rootObj.AddField("cmd", "get_data");
        rootObj.AddField("id", 1);
        JSONObject paramObj = new JSONObject(JSONObject.Type.OBJECT);
        paramObj.AddField("op", "select");
        paramObj.AddField("from", SubTableName());
        JSONObject whereObj = new JSONObject(JSONObject.Type.OBJECT);
        whereObj.AddField("gid", currentLevel);
        whereObj.AddField("order", selectedSubLevel);
        paramObj.AddField("where", whereObj);
        rootObj.AddField("params", paramObj);

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("commands", rootObj.Print());
        SendSubRequest(dic, OnSubRequestFinished1);
    }

    /// <summary>
    /// Saves the selected sub-level as an update of its row (gid, order). Star points come from
    /// the sub-level (GoalInputfield edits them per sub-level), moves from the main level (LeftMove
    /// only edits the main level). The answer is handled by OnRequestFinished like SaveMap's.
    /// </summary>
    public void SubSaveMap() {
        alertObject.SetActive(false);

        TPLevel level = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        string blockDataString = ConvertBlockDataObjectListToText(level.mapBoard);
        string tileDataString = ConvertTileDataObjectListToText(level.mapBoard);
        string extraBlockData = ConvertBlockDataObjectListToText(level.extraLine);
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
        whereObj.AddField("order", selectedSubLevel);
        paramObj.AddField("where", whereObj);
        paramObj.AddField("from", SubTableName());

        JSONObject datasObj = new JSONObject(JSONObject.Type.OBJECT);
        datasObj.AddField("gid", currentLevel);
        datasObj.AddField("order", selectedSubLevel);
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
        datasObj.AddField("moves", totalLevel[currentLevel-1].leftMove.ToString());
        datasObj.AddField("is_drop", level.dropAtStart);
        paramObj.AddField("datas", datasObj);
        rootObj.AddField("params", paramObj);

        string descObj = rootObj.Print();
        Debug.Log("string : " + descObj);

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("commands", descObj);
        CallforGameDataByBestHTTP(dic);
    }

    string SubTableName() {
        if(isDB == 0)
            return "spec_game_sub_a";
        else if(isDB == 1)
            return "spec_game_sub_b";
        return "spec_game_sub_c";
    }

    /// <summary>
    /// Sends the sub-level insert of SubLevelPlus; the answer only reports on the console.
    /// </summary>
    public void SubCallforGameDataByBestHTTP2(Dictionary<string, string> _obj) {
        SendSubRequest(_obj, OnSubRequestFinished2);
    }

    void SendSubRequest(Dictionary<string, string> _obj, Action<HTTPRequest, HTTPResponse> callback) {
        HTTPRequest httprequest = new HTTPRequest(new Uri(serverURL), HTTPMethods.Post, (req, res) => callback(req, res));
        // 서버에 post로 데이터 보냄
        foreach(var field in _obj) {
            if(field.Value == null) {
                Debug.LogWarning(field.Key + " value is null");
                continue;
            }
            httprequest.AddField(field.Key, field.Value);
        }
        httprequest.Send();
    }

    /// <summary>
    /// True only for a finished request with a success status; errors and timeouts give false.
    /// </summary>
    bool IsRequestSucceeded(HTTPRequest _request) {
        Debug.Log(_request.State);
        return _request.State == HTTPRequestStates.Finished && _request.Response.IsSuccess;
    }

    void OnSubRequestFinished2(HTTPRequest _request, HTTPResponse response) {
        if(!IsRequestSucceeded(_request)) {
            Debug.Log("error");
            ShowConsole("Creating Sub Level Failed.");
            return;
        }
        Debug.Log("response.DataAsText : " + response.DataAsText);
        ShowConsole("Created Level[" + currentLevel + " - " + (totalLevel[currentLevel-1].subLevel.Count + 1) + "]");
    }

    void OnSubRequestFinished1(HTTPRequest _request, HTTPResponse response) {
        if(!IsRequestSucceeded(_request)) {
            Debug.Log("error");
            isServerNetworking = false;
            StartCoroutine(FadeOutLoadingText());
            ShowConsole("Loading Level[" + currentLevel + " - " + selectedSubLevel + "] Failed.");
            return;
        }
        SubLoadMapDataToShow(response.DataAsText);
    }

    /// <summary>
    /// Applies a sub-level row to the selected (fresh) sub-level, like LoadMapDataToShow does for
    /// the main level, then draws it through LoadLevelData.
    /// </summary>
    void SubLoadMapDataToShow(string result) {
        TPLevel level = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        gameData = new Dictionary<string, string>();
        AccessData(new JSONObject(result));
        Func<string, bool> has = key => gameData.ContainsKey(key) && !string.IsNullOrEmpty(gameData[key]);
        DataParsingManager parser = Singleton<DataParsingManager>.Instance;

        if(has("tile_data")) {
            if(has("block_data"))
                DrawBlock(parser.ConvertTextToBlockDataObjectList(gameData["block_data"]));
            DrawTile(parser.ConvertTextToTileDataObjectList(gameData["tile_data"]));
        }
        if(has("block_data_add"))
            DrawExtraBlock(parser.ConvertTextToExtraBlockDataObjectList(gameData["block_data_add"]));
        dropString = has("drop_rate") ? gameData["drop_rate"] : string.Empty;
        ParseDropBlockString(dropString);
        collectString = has("collect_data") ? gameData["collect_data"] : string.Empty;
        ParseCollectObjectString(collectString);
        if(has("random_data")) {
            randomData = gameData["random_data"];
            ParseRandomDataString(randomData);
        }
        level.dropAtStart = has("is_drop") && gameData["is_drop"] == "1";
        for(int i=0; i<3; ++i) {
            if(has("star_point_" + (i+1)))
                level.scoreGoal[i] = int.Parse(gameData["star_point_" + (i+1)]);
        }
        if(has("moves"))
            level.leftMove = int.Parse(gameData["moves"]);
        if(has("game_mode"))
            level.mode = int.Parse(gameData["game_mode"]);

        LoadLevelData(currentLevel);
    }
    #endregion

    #region 맵 크기, 블럭 색 수
    /// <summary>
    /// mapScale = number of tiled cells of the selected level, shown in mapScaleTransform's Text.
    /// </summary>
    public void ScaleCheck() {
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        mapScale = 0;
        for(int i=0; i<lvl.mapBoard.Count; ++i) {
            if(lvl.mapBoard[i].tileSet)
                ++mapScale;
        }
        mapScaleTransform.GetComponent<Text>().text = mapScale.ToString();
    }

    /// <summary>
    /// numOfBlock = number of distinct block colours (1-7, not random) the drop lines of the
    /// selected level can drop, shown in dropBlockTransform's Text. Coloured blocks are the runs of
    /// 8 from itemLayerCount[0] up to, not including, blockMenu's last (rainbow) child.
    /// </summary>
    public void NumOfBlockCheck() {
        TPLevel lvl;
        if(selectedSubLevel == 1)
            lvl = totalLevel[currentLevel-1];
        else
            lvl = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
        bool[] color = new bool[8];
        for(int i=0; i<lvl.line.Length; ++i) {
            for(int j=0; j<lvl.line[i].blocks.Count; ++j) {
                int index = lvl.line[i].blocks[j].blockColor - itemLayerCount[0];
                if(index >= 0 && index < blockMenu.childCount - 1)
                    color[index % 8] = true;
            }
        }
        numOfBlock = 0;
        for(int i=1; i<color.Length; ++i) {
            if(color[i])
                ++numOfBlock;
        }
        dropBlockTransform.GetComponent<Text>().text = numOfBlock.ToString();
    }
    #endregion

    #region 랜덤 데이터
    /// <summary>
    /// Apply toggle (checkMark) handler: random data is saved only while it is on.
    /// </summary>
    public void IsApply(bool apply) {
        isApply = apply;
    }

    /// <summary>
    /// Resets the 21 random-data counts and their input fields to 0.
    /// </summary>
    public void InitInputField() {
        LoadDataToInputFiled(new Dictionary<string, string>(), new Dictionary<string, string>(), new Dictionary<string, string>());
    }

    /// <summary>
    /// Inverse of ConvertRandomDataToText: g1 holds the special blocks, g2 the obstacles, g3 the
    /// clay/slime entries. A missing key gives 0. Setting the texts fires ValueChanged2, so its
    /// flag is cleared afterwards.
    /// </summary>
    public void LoadDataToInputFiled(Dictionary<string, string> g1, Dictionary<string, string> g2, Dictionary<string, string> g3) {
        nBlock = RandomDataValue(g1, "-1", nBlockTxt);
        fly = RandomDataValue(g1, "0", flyTxt);
        wild = RandomDataValue(g1, "1", wildTxt);
        rocket = RandomDataValue(g1, "2", rocketTxt);
        tnt = RandomDataValue(g1, "5", tntTxt);
        ufo = RandomDataValue(g1, "6", ufoTxt);
        lego_0 = RandomDataValue(g2, "0-0", lego_0Txt);
        lego_1 = RandomDataValue(g2, "0-1", lego_1Txt);
        lego_2 = RandomDataValue(g2, "0-2", lego_2Txt);
        lego_3 = RandomDataValue(g2, "0-3", lego_3Txt);
        lego_4 = RandomDataValue(g2, "0-4", lego_4Txt);
        spin_0 = RandomDataValue(g2, "4-0", spin_0Txt);
        spin_1 = RandomDataValue(g2, "4-1", spin_1Txt);
        cushion_0 = RandomDataValue(g2, "9-0", cushion_0Txt);
        clay_0 = RandomDataValue(g3, "1", clay_0Txt);
        clay_1 = RandomDataValue(g3, "7", clay_1Txt);
        slime_0 = RandomDataValue(g3, "2", slime_0Txt);
        slime_1 = RandomDataValue(g3, "3", slime_1Txt);
        slime_2 = RandomDataValue(g3, "4", slime_2Txt);
        slime_3 = RandomDataValue(g3, "5", slime_3Txt);
        slime_4 = RandomDataValue(g3, "6", slime_4Txt);
        disValueChanged2 = false;
    }

    int RandomDataValue(Dictionary<string, string> group, string key, InputField field) {
        int value = 0;
        if(group.ContainsKey(key))
            value = int.Parse(group[key]);
        field.text = value.ToString();
        return value;
    }

    // Input field handlers of the remaining random-data counts, same rule as NormalBlock.
    public void Lego_2(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    lego_2 = int.Parse(str);  disValueChanged2=false; }
    public void Lego_3(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    lego_3 = int.Parse(str);  disValueChanged2=false; }
    public void Lego_4(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    lego_4 = int.Parse(str);  disValueChanged2=false; }
    public void Spin_0(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    spin_0 = int.Parse(str);  disValueChanged2=false; }
    public void Spin_1(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    spin_1 = int.Parse(str);  disValueChanged2=false; }
    public void Cushion_0(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    cushion_0 = int.Parse(str);  disValueChanged2=false; }
    public void Slime_0(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    slime_0 = int.Parse(str);  disValueChanged2=false; }
    public void Slime_1(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    slime_1 = int.Parse(str);  disValueChanged2=false; }
    public void Slime_2(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    slime_2 = int.Parse(str);  disValueChanged2=false; }
    public void Slime_3(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    slime_3 = int.Parse(str);  disValueChanged2=false; }
    public void Slime_4(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    slime_4 = int.Parse(str);  disValueChanged2=false; }
    public void Clay_0(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    clay_0 = int.Parse(str);  disValueChanged2=false; }
    public void Clay_1(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    clay_1 = int.Parse(str);  disValueChanged2=false; }
    #endregion
}
