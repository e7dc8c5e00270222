/*
 * Drives the level editor scenes through GameHost commands and checks that a level saved and then
 * reopened serializes to the same string through ParseMapDataToString. Each test builds its edits,
 * captures that string, saves, reopens the scene with Open and compares. Open restarts the scene,
 * so a component fetched before a reopen or a scene switch belongs to the old scene and must be
 * looked up again. The tests share the xUnit collection "server", so they run one after another
 * with the other tests in it, never alongside them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each level editor saves a level to the level server's stand-in (ServerTests.cs) and loads it back; the editor test-plays.
[Collection("server")]
public class MapToolTests
{
    /// <summary>
    /// Starts the scene and runs one second of frames so the editor can load its first level, then
    /// returns the first component of type T it finds, or null if there is none.
    /// </summary>
    static T Open<T>(string scene) where T : MonoBehaviour
    {
        GameHost.Start(scene);
        GameHost.Run(1f);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void MapToolManagerLevelSavedWithCtrlSLoadsBackUnchanged()
    {
        MapToolManager tool = Open<MapToolManager>("Maptool");
        // A freshly opened editor loads level 1, so each later reopen compares against level 1
        // unless the test moves on to another level.
        Assert.Equal("Loading Level[1] Complete.", tool.logText.text);
        // A block taken off again with the remove cursor is not saved.
        foreach (string c in new[] { "send MouseManager SetCursorItem 3", "tap 80 1150", "send MouseManager SetCursorItem -200", "tap 80 1150" })
            GameHost.Command(c);
        // Cursor item 3 then places a block at a second cell, so the saved level still holds one
        // placed block.
        GameHost.Command("send MouseManager SetCursorItem 3");
        GameHost.Command("tap 150 1118");
        // A drop row and a collect row are added so that the round trip covers drop and collect
        // data as well as the board.
        GameHost.Command("send MapToolManager CreateNewDropItem 7");
        GameHost.Command("send MapToolManager CreateNewCollectObject 5");
        // Captured after each moves value is submitted and before that Ctrl+S, so after the loop
        // it holds exactly what the second save wrote.
        string level = null;
        // Every Ctrl+S saves, not only the first.
        foreach (string moves in new[] { "33", "34" })
        {
            GameHost.Command("send movesInputField Submit " + moves);
            level = tool.ParseMapDataToString();
            // Ctrl stays held across the S key press and the 0.3 s of frames, so the shortcut is
            // read with the modifier down; it is released so the next pass starts clean.
            Input.SetKey(KeyCode.LeftControl, true);
            GameHost.Command("key S");
            GameHost.Run(0.3f);
            Input.SetKey(KeyCode.LeftControl, false);
        }
        // The second value, 34, must be what was saved, which proves the second Ctrl+S saved
        // again.
        Assert.Contains("\"moves\":\"34\"", level);
        Assert.Equal(level, Open<MapToolManager>("Maptool").ParseMapDataToString());
        // The cell whose block was removed with the -200 cursor holds no block after the reload.
        Assert.DoesNotContain("Cell0/Block", GameHost.Command("dump Line1/Cell0"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    // A pocket ball and a lego on an extra line of level 2 are saved and read back.
    [Fact]
    public void MapToolManagerExtraLineObstaclesLoadBack()
    {
        MapToolManager tool = Open<MapToolManager>("Maptool");
        // Level 2 is edited here, so after the reopen at 251 the same command is needed again
        // before comparing.
        GameHost.Command("send MapToolManager LoadNextLevel");
        GameHost.Run(0.3f);
        foreach (string c in new[] { "send MapToolManager AddExtraLine", "send MouseManager SetCursorItem 301", "tap 80 384", "send MouseManager SetCursorItem 600", "tap 150 384" })
            GameHost.Command(c);
        // Splitting the ExtraLine dump on "/Block " gives one piece more than the number of
        // blocks, so 2 means both obstacles landed on the extra line.
        Assert.Equal(2, GameHost.Command("dump ExtraLine").Split("/Block ").Length - 1);
        string level = tool.ParseMapDataToString();
        GameHost.Command("send MapToolManager SaveMap");
        GameHost.Run(0.3f);
        tool = Open<MapToolManager>("Maptool");
        GameHost.Command("send MapToolManager LoadNextLevel");
        GameHost.Run(0.3f);
        Assert.Equal(level, tool.ParseMapDataToString());
        Assert.Empty(EngineLoop.Exceptions);
    }

    // Typed into a drop row's field and ended with Enter, as the row's field calls it.
    static void TypeRate(MapToolManager tool, int row, string rate)
    {
        // The calls follow the order in which the row's field makes them: the change notice with
        // the new text, the text itself, Enter with one frame so the key is seen, then the
        // recalculation of the column total.
        InputField field = tool.dropMainMenuItems[row].GetComponent<MapToolDropItem>().dropInputField;
        tool.CheckInputFieldIsChanged(rate);
        field.text = rate;
        GameHost.Run(0.1f);
        Input.PressKey(KeyCode.Return);
        EngineLoop.Frame();
        tool.CalculateTotalDropRate(field);
    }

    // Set-up-all gives each column its own drops; a typed rate leaves the rest of 100 to the other rows, a column's
    // only row takes all 100. A level read with no collect data still takes collect objects.
    [Fact]
    public void MapToolManagerDropRatesStayPerColumnAndTotal100()
    {
        MapToolManager tool = Open<MapToolManager>("Maptool");
        foreach (string c in new[] { "SelectDropColumnByIndex 1", "SetAllDropObjectItems", "SelectDropColumnByIndex 2", "CreateNewDropItem 7" })
            GameHost.Command("send MapToolManager " + c);
        // Set-up-all gives column 1 five rows, and the row added to column 2 makes six there
        // without touching column 1, so each column keeps its own list.
        Assert.Equal(new[] { 5, 6 }, new[] { tool.dropPointList[1].Count, tool.dropPointList[2].Count });
        TypeRate(tool, 0, "41");
        Assert.Equal(100, tool.dropPointList[2].Sum(drop => drop.dropRate));
        while (tool.dropMainMenuItems.Count > 1) tool.dropMainMenuItems[0].GetComponent<MapToolDropItem>().Despawn();
        // With one row left, the typed 40 is overridden: a column's only row takes the whole 100.
        TypeRate(tool, 0, "40");
        Assert.Equal(100, tool.dropPointList[2][0].dropRate);

        // Null stands for a level read with no collect data; the send below must return an empty
        // string, which GameHost gives when no error occurs.
        tool.ParseCollectObjectString(null);
        Assert.Equal("", GameHost.Command("send MapToolManager CreateNewCollectObject 5"));
        Assert.Single(tool.collectList);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MapToolManagerCollectRowsKeepTheirGoalsAfterARightClickRemoval()
    {
        MapToolManager tool = Open<MapToolManager>("Maptool");
        GameHost.Command("send MapToolManager CreateNewCollectObject 5");
        GameHost.Command("send MapToolManager CreateNewCollectObject 6");
        int count = tool.collectList.Count;
        // The last row is taken before the removal, so the asserts can check that it still writes
        // to its own entry after that entry has moved down one index.
        MapToolCollectItem last = tool.mapToolCollectObjectList[count - 1].GetComponent<MapToolCollectItem>();
        tool.mapToolCollectObjectList[count - 2].GetComponent<MapToolCollectItem>()
            .OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Right });
        last.collectInputField.text = "12";
        last.SetCollectCount();
        Assert.Equal(count - 1, tool.collectList.Count);
        Assert.Equal(12, tool.collectList[count - 2].collectCount);
    }

    [Fact]
    public void MapToolManagerTestPlaysTheEditedLevelAndComesBack()
    {
        MapToolManager tool = Open<MapToolManager>("Maptool");
        GameHost.Command("send MouseManager SetCursorItem 3");
        GameHost.Command("tap 80 1150");
        // With the drop toggle off, the played level must start without falling blocks, which 319
        // checks.
        tool.toggleIsDrop.isOn = false;
        GameHost.Command("send MapToolManager GameStart");
        GameHost.Run(1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        // The block placed at the editor's first cell becomes board cell (0, 0) and keeps colour 3
        // from cursor item 3.
        HexaObject block = Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(0, 0)];
        Assert.Equal((HexaObjectDefine.ColorType)3, block.hexaObjectAttribute.colorType);
        Assert.False(Singleton<GlobalDataManager>.Instance.isStartDropBlock);

        GameHost.Run(2f);
        GameHost.Command("send GamePlay BackToMapTool");
        GameHost.Run(1f);
        // The returned editor is a new scene object and must be found again; it is back on level
        // 1.
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<MapToolManager>().currentLevel);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MaptoolManagerLevelWithAnEmptyDropLineLoadsBackUnchanged()
    {
        MaptoolManager tool = Open<MaptoolManager>("MaptoolB");
        foreach (int item in new[] { 0, 25 })
        {
            GameHost.Command("send MaptoolManager ClickObject " + item);
            // A separate press and release at the same point places the chosen object, as a tap
            // would in the other editor.
            GameHost.Command("down 150 1118");
            GameHost.Command("up 150 1118");
        }
        GameHost.Command("send UIButton LineSelectButton 1");
        while (tool.totalLevel[0].line[1].blocks.Count > 0) GameHost.Command("send MaptoolManager RemoveDropRateObject 0");
        string level = tool.ParseMapDataToString();
        // This call saves, as the console text below shows.
        GameHost.Command("send MaptoolManager AlertWindowEmptyIndexActive");
        GameHost.Run(0.5f);
        Assert.Equal("Saved Level[1] Data!", tool.consoleTxtLineThree.text);
        Assert.Equal(level, Open<MaptoolManager>("MaptoolB").ParseMapDataToString());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OldMapToolBoardLoadsBackAfterSaving()
    {
        Open<MapTool>("OldMapTool");
        foreach (string c in new[] { "ClickTileDataButton 1", "tap 60 1150", "tap 130 1118", "ClickBlockDataButton 2", "tap 60 1150", "ClickObstacleButton 1", "tap 130 1118", "SaveMap" })
            GameHost.Command(c.StartsWith("tap") ? c : "send MapTool " + c);
        GameHost.Run(0.5f);
        Open<MapTool>("OldMapTool");
        // A cell edited before the load does not outlive it.
        foreach (string c in new[] { "ClickTileDataButton 1", "tap 200 1150", "ClickBlockDataButton 0", "tap 200 1150", "LoadMap" })
            GameHost.Command(c.StartsWith("tap") ? c : "send MapTool " + c);
        GameHost.Run(0.5f);
        string board = GameHost.Command("dump ButtonImage");
        Assert.Contains("MapTool/ButtonObjects0/ButtonImage0 (60, 1150) [yellowImage]", board);
        Assert.Contains("MapTool/ButtonObjects5/ButtonImage5 (130, 1118) [bomb1]", board);
        // Two lines in the dump means only the two saved cells show images, so the edit at (200,
        // 1150) left nothing behind.
        Assert.Equal(2, board.Split('\n').Length);

        // The blank colour erases the block.
        GameHost.Command("send MapTool ClickBlockDataButton 7");
        // Tapping with block colour 7 removes the cell's image entirely.
        GameHost.Command("tap 60 1150");
        Assert.DoesNotContain("ButtonImage0", GameHost.Command("dump ButtonImage"));
    }
}
