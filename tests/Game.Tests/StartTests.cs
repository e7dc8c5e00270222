/*
 * Starts a fresh player on the lobby and, by a tapped level button, on a level, checking scene,
 * log, screen dump and managers. Boot is also used by the server and turn tests. It writes
 * LevelNum and MyCoin into a new PlayerPrefs file before GameHost.Start, so the game starts on
 * those values.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Boot to the lobby and the start of a level, as a person drives them through the host's commands.
public class StartTests
{
    // A fresh player with its own saved data.
    internal static void Boot(int level = 1, int coins = 60)
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        // These writes come after the file is chosen and before the start, so they land in this
        // player's data.
        PlayerPrefs.SetInt("LevelNum", level);
        PlayerPrefs.SetInt("MyCoin", coins);
        GameHost.Start();
        GameHost.Run(1f);
    }

    [Fact]
    public void BootShowsTheLobbyLevelMapUnlockedToTheSavedLevel()
    {
        StringWriter log = new StringWriter();
        // Output is captured to find the lobby music line written during start-up.
        Console.SetOut(log);
        Boot(3, 75);
        Assert.Equal("LobbyTestScene", SceneManager.GetActiveScene().name);
        Assert.Contains("[Audio] BGM bgm_lobby", log.ToString());
        Assert.Contains("LobbyManager/CoinText (360, 640) \"75\"", GameHost.Command("dump"));

        string map = GameHost.Command("dump levelButton");
        // Every level button line contains ") (o", whether "(on)" or "(off)", so the count equals
        // the number of levels. Exactly 3 are on for saved level 3.
        Assert.Equal(Singleton<NetworkManager>.Instance.levelInfoList.Count, map.Split(") (o").Length - 1);
        Assert.Equal(3, map.Split("(on)").Length - 1);
        Assert.Contains("LevelBallList_1/levelButton2 (440, 1180) (on)", map);
        Assert.Contains("LevelBallList_1/levelButton3 (600, 1180) (off)", map);
        Assert.Contains("LevelBallList_1/levelButton0/levelImage0 (120, 1180) [trophyImage0]", map);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void LevelButtonStartsThatLevelBuiltFromItsData()
    {
        Boot(2);
        // Buttons sit at x = 120 + 160 · index, so x 280 is index 1. That is levelInfoList[1],
        // which is played as level 2.
        GameHost.Command("tap 280 1180");
        GameHost.Run(1f);
        GameInfo_Json level = Singleton<NetworkManager>.Instance.levelInfoList[1];
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameGlobalData.NowPlayLevel);
        Assert.True(PopupSingleton<InGameStartPopup>.Instance.Switch.activeSelf);
        // The scene holds as many tiles as the level's tile_data parses into.
        Assert.Equal(Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(level.tile_data).Count, Singleton<GlobalDataManager>.Instance.TileDataList.Count);
        Assert.Equal(level.moves, Singleton<MoveManager>.Instance.moveCount);
        Assert.Equal(level.star_point_3, GameGlobalData.star_point_3);
        Assert.Equal(level.game_mode, GameGlobalData.GAME_MODE);

        // After three more seconds the start popup has closed and the timeline waits for input,
        // with the level's move count shown.
        GameHost.Run(3f);
        Assert.False(PopupSingleton<InGameStartPopup>.Instance.Switch.activeSelf);
        Assert.Equal(TimelineManager.EventType.ReadyInput, Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value);
        Assert.Contains("MoveManager/MoveCountText (360, 640) \"" + level.moves + "\"", GameHost.Command("dump"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
